/*
 * Maps PRESSURETEMPERATURE_S_ASME rows. Each row holds one pressure in psig for a given material
 * group, rating class, rating class type and temperature in Fahrenheit.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WeltaVex {
    [Table(Name = "PRESSURETEMPERATURE_S_ASME")]
    public class PressureTemperatureS_ASME {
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
        [Column(Name = "TEMP_F", IsPrimaryKey = true, CanBeNull = false)]
        public int TempF { get; private set; }

        [Column(Name = "PRESSURE_PSIG", CanBeNull = false)]
        public double PressurePsig { get; private set; }
    }
}
