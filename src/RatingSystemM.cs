/*
 * Maps RATING_SYSTEM_M rows, pairing each rating system id, which is the key, with its required
 * name text.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.OleDb;

namespace WeltaVex {
    [Table(Name = "RATING_SYSTEM_M")]
    public class RatingSystemM {
        [Column(Name = "RATING_SYSTEM_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int RatingSystemID { get; private set; }

        [Column(Name = "RATING_SYSTEM", CanBeNull = false)]
        public string RatingSystem { get; private set; }
    }
}
