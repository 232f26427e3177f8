/*
 * Maps MATERIAL_GROUP_M rows, giving each material group, keyed by its own id, the rating system
 * id it belongs to.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WeltaVex {
    [Table(Name = "MATERIAL_GROUP_M")]
    public class MaterialGroupM {
        [Column(Name = "MATERIAL_GROUP_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int MaterialGroupID { get; private set; }

        [Column(Name = "RATING_SYSTEM_ID", CanBeNull = false)]
        public int RatingSystemID { get; private set; }
    }
}
