using System;
using WeltaVex;

namespace Example
{
    /// <summary>
    /// Does a caller's part, as a spreadsheet macro or a script does through COM: makes a
    /// RatingCheck, lists the rating classes, then asks with unit names as strings.
    /// </summary>
    class Program
    {
        static void Main()
        {
            RatingCheck rc = new RatingCheck();
            rc.listRatings();
            Console.WriteLine();
            Console.WriteLine("Allowed pressure, material 1, 150 DegF, CLASS 150, STD, in PSIG: {0}",
                rc.GetMaxRatingPressure(1, "DegF", 150, 1, RatingClassType.STD, "PSIG"));
            Console.WriteLine("Smallest ASME class for material 1 at 150 DegF and 500 PSIG: {0}",
                rc.GetMinRatingClass(1, "DegF", 150, RatingSystem.ASME, RatingClassType.STD, "PSIG", 500));
            Console.WriteLine("Does CLASS 150 hold 500 PSIG for material 1 at 150 DegF: {0}",
                rc.CheckRating(1, "DegF", 150, 1, RatingClassType.STD, "PSIG", 500));
            Console.WriteLine("Intermediate ASME class for material 1 at 100 DegF and 1000 PSIG: {0}",
                rc.CalcIntermediateRatingClass(1, "DegF", 100, RatingSystem.ASME, RatingClassType.STD, "PSIG", 1000));
        }
    }
}
