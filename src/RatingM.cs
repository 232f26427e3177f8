/*
 * Maps RATING_M rows. Each rating class, keyed by id, has a required name and a numeric value,
 * plus optional links to a rating system, option group, equivalent and hydrotest group.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.OleDb;

namespace WeltaVex {
    [Table(Name = "RATING_M")]
    public class RatingM {
        [Column(Name = "RATING_CLASS_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int RatingClassID { get; private set; }

        [Column(Name = "RATING_CLASS", CanBeNull = false)]
        public string RatingClass { get; private set; }

        [Column(Name = "RATING_VALUE", CanBeNull = false)]
        public int RatingValue { get; private set; }

        /// <summary>
        /// This is a nullable int because the column allows NULL, so an empty column reads as no
        /// value rather than as zero.
        /// </summary>
        [Column(Name = "RATING_SYSTEM_ID", CanBeNull = true)]
        public int? RatingSystemID { get; private set; }

        [Column(Name = "RATING_OPTION_GROUP_ID", CanBeNull = true)]
        public int? RatingOptionGroupID { get; private set; }

        [Column(Name = "RATING_EQUIV_ID", CanBeNull = true)]
        public int? RatingEquivID { get; private set; }

        [Column(Name = "HYDROTEST_RATING_GROUP_ID", CanBeNull = true)]
        public int? HydrotestRatingGroupID { get; private set; }
    }
}
