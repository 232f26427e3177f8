/*
 * Maps PRESSURETEMPERATURE_S_EN rows. Each row holds one pressure in barg for a given material
 * group, rating class, rating class type and temperature in Celsius.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WeltaVex {
    [Table(Name = "PRESSURETEMPERATURE_S_EN")]
    public class PressureTemperatureS_EN {
        [Column(Name = "MATERIAL_GROUP_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int MaterialGroupID { get; private set; }

        [Column(Name = "RATING_CLASS_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int RatingClassID { get; private set; }

        [Column(Name = "RATING_CLASS_TYPE_ID", IsPrimaryKey = true, CanBeNull = false)]
        public int RatingClassTypeID { get; private set; }

        /// <summary>
        /// Temperature is part of the four-column key, so each group, class and type combination
        /// holds one pressure per whole-degree value.
        /// </summary>
        [Column(Name = "TEMP_C", IsPrimaryKey = true, CanBeNull = false)]
        public int TempC { get; private set; }

        [Column(Name = "PRESSURE_BARG", CanBeNull = false)]
        public double PressureBarg { get; private set; }
    }
}
