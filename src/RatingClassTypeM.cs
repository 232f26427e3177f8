/*
 * Maps RATING_CLASS_TYPE_M rows, pairing each rating class type id, which is the key, with its
 * required text name.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WeltaVex {
    [Table(Name = "RATING_CLASS_TYPE_M")]
    public class RatingClassTypeM {
        [Column(Name = "RATING_CLASS_TYPE_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int RatingClassTypeID { get; private set; }

        [Column(Name = "RATING_CLASS_TYPE", CanBeNull = false)]
        public string RatingClassType { get; private set; }
    }
}
