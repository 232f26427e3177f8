/*
 * Maps BODYMATERIALS_S rows. Each row links a material to a rating material list and a material
 * group, and all three columns together form the key.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WeltaVex {
    [Table(Name = "BODYMATERIALS_S")]
    public class BodyMaterialsS {
        [Column(Name = "MATERIAL_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int MaterialID { get; private set; }

        [Column(Name = "RATING_MATL_LIST_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int RatingMatlListID { get; private set; }

        [Column(Name = "MATERIAL_GROUP_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int MaterialGroupID { get; private set; }
    }
}
