/*
 * Maps RATING_MATL_LIST_L rows, giving each rating class, which is the key, an optional rating
 * material list id that is null when the column holds NULL.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WeltaVex {
    [Table(Name = "RATING_MATL_LIST_L")]
    public class RatingMatlListL {
        [Column(Name = "RATING_CLASS_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int RatingClassID { get; private set; }

        [Column(Name = "RATING_MATL_LIST_ID", CanBeNull = true)]
        public int? RatingMatlListID { get; private set; }
    }
}
