/*
 * Answers pressure-temperature rating questions for body materials from an Access database opened
 * through the Jet OLE DB provider, and exposes them to COM clients. Per-class attributes from the
 * RatingM table are loaded lazily into dictionaries on first use and kept for the object's
 * lifetime. A pressure query converts the caller's temperature into the unit of the class's rating
 * system, reads the ordered table for that material and class, interpolates, and converts the
 * result to the caller's pressure unit. Class selection walks one system's classes in ascending
 * rating value and builds on those pressure queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace WeltaVex
{
    /// <summary>
    /// The fixed GUID and ProgId let COM clients create this class by name, and AutoDual gives them
    /// both late-bound and early-bound access to its public members.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F893E0DD-E4EC-4492-AAC2-1B66499502DB")]
    [ProgId("WeltaVex.RatingCheck")]
    [ComVisible(true)]
    public class RatingCheck : IRatingCheck, IRatingCheckS
    {
        // Name of the database provider  
        const string _DBPROVIDER = "Microsoft.Jet.OLEDB.4.0";

        /// <summary>
        /// Each of these dictionaries maps a RatingClassID to one RatingM column; it stays null
        /// until its getter first runs and then holds every row for the rest of the object's life,
        /// so later database edits are not seen.
        /// </summary>
        Dictionary<int, int> _ratingValueDict;
        Dictionary<int, RatingSystem> _ratingSysDict;
        Dictionary<int, int> _optionGroupDict;
        Dictionary<int, int> _equivRatingDict;
        Dictionary<int, int> _hydroRatingGroupDict;
        /// <summary>
        /// Set once in the constructor; every lookup goes through this context.
        /// </summary>
        RatingDB _db;
        /// <summary>
        /// Used for every unit conversion and for parsing unit names in the string overloads.
        /// </summary>
        MNUnits.IUomConvert uomLib;

        public int GetRatingClassValue(int ratingClass)
        {
            int classValue;
            // The whole table is loaded on the first call only; Dictionary.Add throws if RatingM
            // holds the same RatingClassID twice.
            if (_ratingValueDict == null)
            {
                _ratingValueDict = new Dictionary<int, int>();
                var v = from r in _db.RatingM
                        select new { r.RatingClassID, r.RatingValue };
                foreach (var o in v)
                {
                    _ratingValueDict.Add(o.RatingClassID, o.RatingValue);
                }
            }
            // An unknown class leaves classValue at its default, so the caller gets 0 rather than
            // an exception.
            _ratingValueDict.TryGetValue(ratingClass, out classValue);
            return classValue;
        }

        public RatingSystem GetRatingSystem(int ratingClass)
        {
            RatingSystem ratingSys;
            if (_ratingSysDict == null)
            {
                _ratingSysDict = new Dictionary<int, RatingSystem>();
                var v = from r in _db.RatingM
                        select new { r.RatingClassID, r.RatingSystemID };
                foreach (var o in v)
                {
                    // A null system ID becomes 0 and is cast to RatingSystem, so such a class
                    // matches none of the ASME, EN or MFG cases used elsewhere.
                    _ratingSysDict.Add(o.RatingClassID, (RatingSystem)(o.RatingSystemID ?? 0));
                }
            }
            _ratingSysDict.TryGetValue(ratingClass, out ratingSys);
            return ratingSys;
        }

        public int GetRatingOptionGroup(int ratingClass)
        {
            int optionGroup;
            if (_optionGroupDict == null)
            {
                _optionGroupDict = new Dictionary<int, int>();
                var v = from r in _db.RatingM
                        select new { r.RatingClassID, r.RatingOptionGroupID };
                foreach (var o in v)
                {
                    // Null group IDs are stored as 0, which callers cannot tell apart from an
                    // unknown class.
                    _optionGroupDict.Add(o.RatingClassID, (o.RatingOptionGroupID ?? 0));
                }
            }
            _optionGroupDict.TryGetValue(ratingClass, out optionGroup);
            return optionGroup;
        }

        public int GetEquivalentRating(int ratingClass)
        {
            int equivRating;
            if (_equivRatingDict == null)
            {
                _equivRatingDict = new Dictionary<int, int>();
                var v = from r in _db.RatingM
                        select new { r.RatingClassID, r.RatingEquivID };
                foreach (var o in v)
                {
                    // As with the other caches, a null equivalent ID and a missing class both come
                    // back as 0.
                    _equivRatingDict.Add(o.RatingClassID, (o.RatingEquivID ?? 0));
                }
            }
            _equivRatingDict.TryGetValue(ratingClass, out equivRating);
            return equivRating;
        }

        public int GetHydrostaticRatingGroup(int ratingClass)
        {
            int hydroRatingGroup;
            if (_hydroRatingGroupDict == null)
            {
                _hydroRatingGroupDict = new Dictionary<int, int>();
                var v = from r in _db.RatingM
                        select new { r.RatingClassID, r.HydrotestRatingGroupID };
                foreach (var o in v)
                {
                    // Null hydrotest groups are stored as 0, the same value returned for a class
                    // that is not in RatingM.
                    _hydroRatingGroupDict.Add(o.RatingClassID, (o.HydrotestRatingGroupID ?? 0));
                }
            }
            _hydroRatingGroupDict.TryGetValue(ratingClass, out hydroRatingGroup);
            return hydroRatingGroup;
        }

        internal double GetMaxRatingPressureASME(int matl, double tDegF, int ratingClass, RatingClassType classType)
        {
            // The table for an ASME class is in degrees F and psig, so tDegF must already be in
            // degrees F.
            List<PT> t = GetPressureTemperatureTable(matl, ratingClass, classType);
            return GetPressureFromTable(t, tDegF);
        }

        internal double GetMaxRatingPressureEN(int matl, double tDegC, int ratingClass, RatingClassType classType)
        {
            // For an EN class the same table builder returns degrees C and barg, so tDegC must
            // already be converted.
            List<PT> t = GetPressureTemperatureTable(matl, ratingClass, classType);
            return GetPressureFromTable(t, tDegC);
        }

        internal double GetMaxRatingPressureMFG(int ratingClass)
        {
            // Manufacturer classes have no table; the class's rating value itself is taken as the
            // maximum pressure, independent of material and temperature.
            return GetRatingClassValue(ratingClass);
        }

        internal List<int> GetRatingClasses(RatingSystem ratingSys)
        {
            var rc = new List<int>();
            // Sorting by RatingValue gives ascending class order, which GetMinRatingClass and
            // CalcIntermediateRatingClass rely on to find the lowest adequate class and its
            // predecessor.
            var v = (from r in _db.RatingM
                     where r.RatingSystemID == (int)ratingSys
                     orderby r.RatingValue
                     select new { r.RatingClassID });
            foreach (var o in v)
            {
                rc.Add(o.RatingClassID);
            }
            return rc;
        }

        internal List<PT> GetPressureTemperatureTable(int matl, int ratingClass, RatingClassType classType)
        {
            var pt = new List<PT>();
            // Material groups are reached through BodyMaterialsS, so a material with no group or
            // no rows for this class and type yields an empty list; the query is deferred and only
            // runs if enumerated below.
            var v = from p in _db.PressureTemperatureS_ASME
                    join b in _db.BodyMaterialsS on p.MaterialGroupID equals b.MaterialGroupID
                    where p.RatingClassID == ratingClass && p.RatingClassTypeID == (int)classType && b.MaterialID == matl
                    orderby p.TempF
                    select new { p.TempF, p.PressurePsig };
            // The system decides which table is read; for MFG or any other system neither query is
            // enumerated and the empty list is returned.
            switch (GetRatingSystem(ratingClass))
            {
                case RatingSystem.ASME:
                    foreach (var o in v) {
                        PT x = new PT(); 
                        x.t = o.TempF; 
                        x.p = o.PressurePsig; 
                        pt.Add(x); 
                    }
                    break;
                case RatingSystem.EN:
                    var v2 = from p in _db.PressureTemperatureS_EN
                             join b in _db.BodyMaterialsS on p.MaterialGroupID equals b.MaterialGroupID
                             where p.RatingClassID == ratingClass && p.RatingClassTypeID == (int)classType && b.MaterialID == matl
                             orderby p.TempC
                             select new { p.TempC, p.PressureBarg };
                    foreach (var o in v2)
                    {
                        PT x = new PT();
                        x.t = o.TempC;
                        x.p = o.PressureBarg;
                        pt.Add(x);
                    }
                    break;
            }
            return pt;
        }

        /// <summary>
        /// Expects l sorted by ascending t, as GetPressureTemperatureTable produces it.
        /// </summary>
        internal double GetPressureFromTable(List<PT> l, double tIn)
        {
            if (l.Count == 0)
            {
                // An empty table gives zero pressure, so a missing material or class reads as
                // unrated rather than failing.
                return 0.0;
            }
            // Below the lowest tabulated temperature the first pressure is used unchanged, with no
            // extrapolation.
            if (tIn < l[0].t)
            {
                return l[0].p;
            }
            if (tIn > l[l.Count - 1].t)
            {
                return 0.0; // above the threshold for this material
            }
            int t1 = 0, t2 = 0;
            double p1 = 0.0, p2 = 0.0;
            // Rows below tIn keep moving the lower point; the first row above tIn sets the upper
            // point and ends the scan. Example: rows (100, 285), (200, 260), (300, 230) and tIn
            // 150 give lower (100, 285), upper (200, 260) and an interpolated 272.5.
            foreach (PT i in l)
            {
                if (i.t < tIn)
                {
                    t1 = i.t;
                    p1 = i.p;
                    if (t2 < t1)
                    {
                        t2 = t1; p2 = p1;
                    }
                    continue;
                }
                if (i.t > tIn)
                {
                    t2 = i.t;
                    p2 = i.p;
                    break;
                }
                // When i.t == tIn
                return i.p;
            }

            // Interpolation required
            return linearInterpolation(tIn, t1, t2, p1, p2);
        }

        /// <summary>
        /// Returns y at x on the line through (x0, y0) and (x1, y1); for x = 150 between (100, 285)
        /// and (200, 260) that is 285 + 50 * -25 / 100 = 272.5.
        /// </summary>
        internal static double linearInterpolation(double x, double x0, double x1, double y0, double y1)
        {
            // Coincident x values would divide by zero, so the average of the two y values is
            // returned instead.
            if (x1 - x0 == 0)
            {
                return (y0 + y1) / 2.0;
            }
            return (y0 + (x - x0) * (y1 - y0) / (x1 - x0));
        }

        /// <summary>
        /// Writes one fixed-width row per class to the console; the system and option-group columns
        /// fill those caches on the first row.
        /// </summary>
        internal void listRatings()
        {
            Console.WriteLine("{0,-4} {1,-18} {2,-6} {3,-12}", "ID", "Name", "System", "Option Group");
            Console.WriteLine("{0,-4} {1,-18} {2,-6} {3,-12}", new string('-', 4), new string('-', 18), new string('-', 6), new string('-', 12));
            var v = from r in _db.RatingM
                    orderby r.RatingClassID
                    select new { r.RatingClassID, r.RatingClass };
            foreach (var o in v){
                Console.WriteLine("{0,4} {1,-18} {2,6} {3,12}", o.RatingClassID,  o.RatingClass, (int)GetRatingSystem(o.RatingClassID), GetRatingOptionGroup(o.RatingClassID));
            }
        }

        // UOM methods

        public double GetMaxRatingPressure(int matl, MNUnits.UOMTemperature uomTemp, double tIn, int ratingClass, RatingClassType classType, MNUnits.UOMPressure uomPress)
        {
            double tTable, pOut;

            // Each branch converts the input temperature to the table's unit and converts the
            // table pressure from that system's unit to uomPress.
            switch (GetRatingSystem(ratingClass))
            {
                case RatingSystem.ASME:
                    tTable = uomLib.ConvertTemperature(tIn, uomTemp, MNUnits.UOMTemperature.DegF);
                    pOut = GetMaxRatingPressureASME(matl, tTable, ratingClass, classType);
                    return uomLib.ConvertPressure(pOut, MNUnits.UOMPressure.PSIG, uomPress);
                case RatingSystem.EN:
                    tTable = uomLib.ConvertTemperature(tIn, uomTemp, MNUnits.UOMTemperature.DegC);
                    pOut = GetMaxRatingPressureEN(matl, tTable, ratingClass, classType);
                    return uomLib.ConvertPressure(pOut, MNUnits.UOMPressure.BARG, uomPress);
                case RatingSystem.MFG:
                    pOut = GetMaxRatingPressureMFG(ratingClass);
                    return uomLib.ConvertPressure(pOut, MNUnits.UOMPressure.PSIG, uomPress);
                default:
                    // A class whose system is none of the three handled ones gets zero, so
                    // CheckRating passes only for pIn of zero or less.
                    return 0;
            }
        }

        public int GetMinRatingClass(int matl, MNUnits.UOMTemperature uomTemp, double tIn, RatingSystem ratingSys, RatingClassType classType, MNUnits.UOMPressure uomPress, double pIn)
        {
            // Classes are tried from the lowest rating value up, so the first one whose maximum
            // pressure reaches pIn is the smallest adequate class.
            List<int> lstClasses = GetRatingClasses(ratingSys);
            foreach (int c in lstClasses)
            {
                double pOut = GetMaxRatingPressure(matl, uomTemp, tIn, c, classType, uomPress);
                if (pOut >= pIn)
                {
                    return c;
                }
            }
            // Zero means no class of this system covers pIn at this temperature, including when
            // tIn is above every table's range.
            return 0;
        }

        public bool CheckRating(int matl, MNUnits.UOMTemperature uomTemp, double tIn, int ratingClass, RatingClassType classType, MNUnits.UOMPressure uomPress, double pIn)
        {
            double pOut = GetMaxRatingPressure(matl, uomTemp, tIn, ratingClass, classType, uomPress);
            return (pOut >= pIn);
        }

        public int CalcIntermediateRatingClass(int matl, MNUnits.UOMTemperature uomTemp, double tIn, RatingSystem ratingSys, RatingClassType classType, MNUnits.UOMPressure uomPress, double pIn)
        {
            // pIn is compared in uomPress units throughout, as GetMaxRatingPressure returns values
            // in that unit.
            int ratingClass = GetMinRatingClass(matl, uomTemp, tIn, ratingSys, classType, uomPress, pIn);
            if (ratingClass == 0)
            {
                return 0;
            }
            List<int> classes = GetRatingClasses(ratingSys);
            int index = classes.FindIndex(x => x == ratingClass);
            // The lowest class has no predecessor to interpolate from, so its own rating value is
            // returned unrounded.
            if (index == 0)
            {
                return GetRatingClassValue(ratingClass);
            }
            double pHigh = GetMaxRatingPressure(matl, uomTemp, tIn, ratingClass, classType, uomPress);
            double pLow = GetMaxRatingPressure(matl, uomTemp, tIn, classes[index-1], classType, uomPress);
            double vHigh = GetRatingClassValue(ratingClass);
            double vLow = GetRatingClassValue(classes[index-1]);
            // Maps pIn from the pressure span of the two adjacent classes onto their rating
            // values. Example: values 150 and 300, pressures 200 and 500, pIn 320 give 150 + 120 *
            // 150 / 300 = 210.
            double v = RatingCheck.linearInterpolation(pIn, pLow, pHigh, vLow, vHigh);
            // Rounds up to the next multiple of 50, so 210 becomes 250 and 250 stays 250.
            double round = Math.Ceiling(v / 50.0) * 50.0;
            return (int)round;
        }

        // UOM methods which take a string argument for the UOM. These are useful in scripted environments like Excel/VBA and MATLAB.

        public double GetMaxRatingPressure(int matl, string uomTemp, double tIn, int ratingClass, RatingClassType classType, string uomPress)
        {
            // Parses the unit names through uomLib, then delegates to the enum overload; the other
            // string overloads below work the same way.
            return GetMaxRatingPressure(matl, uomLib.GetUOMTemperature(uomTemp), tIn, ratingClass, classType, uomLib.GetUOMPressure(uomPress));
        }

        public int GetMinRatingClass(int matl, string uomTemp, double tIn, RatingSystem ratingSys, RatingClassType classType, string uomPress, double pIn)
        {
            return GetMinRatingClass(matl, uomLib.GetUOMTemperature(uomTemp), tIn, ratingSys, classType, uomLib.GetUOMPressure(uomPress), pIn);            
        }

        public bool CheckRating(int matl, string uomTemp, double tIn, int ratingClass, RatingClassType classType, string uomPress, double pIn)
        {
            return CheckRating(matl, uomLib.GetUOMTemperature(uomTemp), tIn, ratingClass, classType, uomLib.GetUOMPressure(uomPress), pIn);
        }

        public int CalcIntermediateRatingClass(int matl, string uomTemp, double tIn, RatingSystem ratingSys, RatingClassType classType, string uomPress, double pIn)
        {
            return CalcIntermediateRatingClass(matl, uomLib.GetUOMTemperature(uomTemp), tIn, ratingSys, classType, uomLib.GetUOMPressure(uomPress), pIn);
        }

        /// Constructor. Creates the database connection and gets the ValSpeQ path.
        public RatingCheck()
        {
            // Create the database connection
            try
            {
                // Throws if the database cannot be opened, so no instance exists without a
                // connection.
                _db = new RatingDB(GetProdDbConnString());
            }
            catch(Exception e)
            {
                // The provider's exception is kept as InnerException for diagnosis.
                throw new Exception("Error opening rating database", e);
            }

            // Create a UOM library object
            uomLib = new MNUnits.UomConvert();
        }

        internal string prodDbPath()
        {
            string db = String.Empty;
            try
            {
                // Reads the data folder from a key under HKEY_LOCAL_MACHINE; a missing key or
                // value leaves the empty string.
                using (RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(@"Software\ExampleVendor\ValSpeQ\Paths"))
                {
                    if (RegKey != null)
                    {
                        object p = RegKey.GetValue("DataPath");
                        if (p != null)
                        {
                            db = p.ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any registry failure, such as missing permission, also yields an empty path
                // instead of an exception.
                db = String.Empty;
            }
            return db;
        }

        internal string GetProdDbConnString()
        {
            OleDbConnectionStringBuilder connectionString = new OleDbConnectionStringBuilder();
            connectionString.Provider = _DBPROVIDER;
            // With an empty folder Path.Combine returns just the file name, so the database is
            // then looked for by a relative name.
            connectionString.DataSource = Path.Combine(prodDbPath(), "MNSS.mdb");
            // Jet needs this property to open a password-protected database file.
            connectionString["Jet OLEDB:Database Password"] = "DATABASE_PASSWORD_PLACEHOLDER";
            return connectionString.ConnectionString;
        }
    }
}
