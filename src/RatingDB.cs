/*
 * Gives LINQ to SQL query access to the rating tables over an OLE DB connection.
 */
using System.Data.Linq;

namespace WeltaVex {
    public class RatingDB : DataContext {
        public Table<RatingM> RatingM;
        public Table<RatingSystemM> RatingSystemM;
        public Table<RatingClassTypeM> RatingClassTypeM;
        public Table<RatingMatlListL> RatingMatlListL;
        public Table<BodyMaterialsS> BodyMaterialsS;
        public Table<MaterialGroupM> MaterialGroupM;
        public Table<PressureTemperatureS_ASME> PressureTemperatureS_ASME;
        public Table<PressureTemperatureS_EN> PressureTemperatureS_EN; // Material GroupID = MaterialGroupM.MaterialGroupID

        /// <summary>
        /// The string is passed unchanged to OleDbConnection, and DataContext's constructor then
        /// fills each public Table field for querying.
        /// </summary>
        public RatingDB(string connectionInfo) : base(new System.Data.OleDb.OleDbConnection(connectionInfo)) { }
    }
}
