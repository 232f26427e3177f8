/*
 * Checks RatingCheck's public lookups against the rating database read from the working directory.
 * The expected values follow from that database's rows. Tests on its internal rules use small
 * hand-made tables or the same rows. Unit names go in either as MNUnits enums or as strings, and
 * the expected values in other units are worked out with the stub's conversion factors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MNUnits;
using Xunit;

namespace WeltaVex.Tests
{
    /// <summary>
    /// Each test makes a RatingCheck as a caller does, so it reads the shipped MNSS.mdb from the
    /// working directory. Material 1 is in ASME group 1 and EN group 3.
    /// </summary>
    public class RatingCheckTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own RatingCheck.
        /// </summary>
        readonly RatingCheck rc = new RatingCheck();

        // The jobs, one test each

        [Fact]
        public void AllowedPressureOfAnAsmeClassInterpolatesItsTable()
        {
            Assert.Equal(272.5, rc.GetMaxRatingPressure(1, UOMTemperature.DegF, 150, 1, RatingClassType.STD, UOMPressure.PSIG), 6);
        }

        [Fact]
        public void AllowedPressureOfAnEnClassIsReadInBarg()
        {
            Assert.Equal(16.0, rc.GetMaxRatingPressure(1, "DegC", 50, 5, RatingClassType.STD, "BARG"), 6);
            Assert.Equal(15.76, rc.GetMaxRatingPressure(1, "DegC", 60, 5, RatingClassType.STD, "BARG"), 6);
            // The same 15.76 barg in psig: 1 bar is 100 kPa and 1 psi is 6.894757 kPa, so it is
            // 15.76 × 100 / 6.894757.
            Assert.Equal(15.76 * 100 / 6.894757, rc.GetMaxRatingPressure(1, "DegC", 60, 5, RatingClassType.STD, "PSIG"), 6);
        }

        [Fact]
        public void AllowedPressureOfAnMfgClassIsItsClassValueInPsig()
        {
            // At 900 °C an MFG class still gives its class value, so temperature plays no part for
            // it.
            Assert.Equal(2000.0, rc.GetMaxRatingPressure(2, UOMTemperature.DegC, 900, 9, RatingClassType.STD, UOMPressure.PSIG), 6);
        }

        [Fact]
        public void SmallestClassIsTheFirstInValueOrderThatHoldsThePressure()
        {
            // CLASS 600 holds 500 psig too.
            Assert.Equal(2, rc.GetMinRatingClass(1, UOMTemperature.DegF, 150, RatingSystem.ASME, RatingClassType.STD, UOMPressure.PSIG, 500));
        }

        [Fact]
        public void CheckRatingComparesWithTheAllowedPressure()
        {
            // Inclusive check: a pressure equal to the allowed 272.5 psig passes, and 273 fails.
            Assert.True(rc.CheckRating(1, UOMTemperature.DegF, 150, 1, RatingClassType.STD, UOMPressure.PSIG, 272.5));
            Assert.False(rc.CheckRating(1, UOMTemperature.DegF, 150, 1, RatingClassType.STD, UOMPressure.PSIG, 273));
        }

        [Fact]
        public void IntermediateClassInterpolatesTheClassValueAndRoundsUpToFifty()
        {
            // Between CLASS 300 (740 psig) and CLASS 600 (1480 psig): 405.4, rounded up.
            Assert.Equal(450, rc.CalcIntermediateRatingClass(1, UOMTemperature.DegF, 100, RatingSystem.ASME, RatingClassType.STD, UOMPressure.PSIG, 1000));
        }

        [Fact]
        public void ClassLookupsAnswerFromRatingM()
        {
            Assert.Equal(600, rc.GetRatingClassValue(3));
            Assert.Equal(RatingSystem.EN, rc.GetRatingSystem(5));
            Assert.Equal(2, rc.GetRatingOptionGroup(3));
            Assert.Equal(6, rc.GetEquivalentRating(2));
            Assert.Equal(3, rc.GetHydrostaticRatingGroup(6));
        }

        [Fact]
        public void CallsTakeUnitNamesAsStrings()
        {
            // Lower-case names work because the unit lookup parses enum names ignoring case.
            Assert.Equal(2, rc.GetMinRatingClass(2, "degf", 100, RatingSystem.ASME, RatingClassType.STD, "psig", 700));
            Assert.True(rc.CheckRating(2, "DegF", 100, 2, RatingClassType.STD, "PSIG", 720));
            Assert.Equal(450, rc.CalcIntermediateRatingClass(1, "DegF", 100, RatingSystem.ASME, RatingClassType.STD, "PSIG", 1000));
        }

        [Fact]
        public void ListRatingsPrintsEveryClassInIdOrder()
        {
            // Console.Out is global, so it is restored in finally even if listRatings throws;
            // otherwise later output would still go into this StringWriter.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                rc.listRatings();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Drops empty lines and the first two lines of output, then trims each row (which also
            // removes any '\r') and collapses runs of spaces. The column padding then does not
            // affect the comparison.
            IEnumerable<string> rows = output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Skip(2).Select(l => Regex.Replace(l.Trim(), " +", " "));
            Assert.Equal(new[] { "1 CLASS 150 1 1", "2 CLASS 300 1 1", "3 CLASS 600 1 2", "5 PN 16 2 3", "6 PN 40 2 3", "9 MFG 2000 4 0" }, rows);
        }

        // The rules the jobs rest on

        [Fact]
        public void PressureFromTableHoldsBelowTheTableAndEndsAboveIt()
        {
            var table = new List<PT> { new PT { t = 100, p = 285 }, new PT { t = 200, p = 260 }, new PT { t = 300, p = 230 } };
            // Trace: an empty table gives 0; 20 lies below the first t of 100 and gives its 285;
            // 301 lies past the last t of 300 and gives 0; exactly 200 gives 260; 150 lies midway
            // between 285 and 260 and gives 272.5.
            Assert.Equal(0.0, rc.GetPressureFromTable(new List<PT>(), 150));
            Assert.Equal(285.0, rc.GetPressureFromTable(table, 20));
            Assert.Equal(0.0, rc.GetPressureFromTable(table, 301));
            Assert.Equal(260.0, rc.GetPressureFromTable(table, 200));
            Assert.Equal(272.5, rc.GetPressureFromTable(table, 150), 6);
        }

        [Fact]
        public void InterpolationBetweenEqualXGivesTheMean()
        {
            // With both x values 2, no slope can be formed, and the result is the mean of 4 and 6.
            Assert.Equal(5.0, RatingCheck.linearInterpolation(3, 2, 2, 4, 6));
        }

        [Fact]
        public void IntermediateClassOfTheLowestClassIsItsValueAndOfNoClassIsZero()
        {
            // 200 psig at 100 °F fits the lowest ASME class, so the result is that class's own
            // value, 150, with nothing to interpolate. 1500 psig fits no class, which gives 0.
            Assert.Equal(150, rc.CalcIntermediateRatingClass(1, UOMTemperature.DegF, 100, RatingSystem.ASME, RatingClassType.STD, UOMPressure.PSIG, 200));
            Assert.Equal(0, rc.CalcIntermediateRatingClass(1, UOMTemperature.DegF, 100, RatingSystem.ASME, RatingClassType.STD, UOMPressure.PSIG, 1500));
        }

        [Fact]
        public void SmallestClassIsZeroWhenNoClassHoldsThePressure()
        {
            Assert.Equal(0, rc.GetMinRatingClass(1, UOMTemperature.DegF, 100, RatingSystem.ASME, RatingClassType.STD, UOMPressure.PSIG, 1500));
        }

        [Fact]
        public void AllowedPressureConvertsIntoAndOutOfTheTableUnits()
        {
            // 93.33 °C is 200 °F, where CLASS 600 allows 1360 psig.
            Assert.Equal(1360 * 6.894757 / 100, rc.GetMaxRatingPressure(1, UOMTemperature.DegC, 93.33, 3, RatingClassType.STD, UOMPressure.BARG), 2);
        }

        [Fact]
        public void AllowedPressureIsZeroForAnUnknownSystemOrAClassTypeWithNoRows()
        {
            // Class 4 has no row, and CLASS 150 has no SPECIAL rows; each case gives 0 rather than
            // an exception.
            Assert.Equal(0.0, rc.GetMaxRatingPressure(1, UOMTemperature.DegF, 150, 4, RatingClassType.STD, UOMPressure.PSIG));
            Assert.Equal(0.0, rc.GetMaxRatingPressure(1, UOMTemperature.DegF, 150, 1, RatingClassType.SPECIAL, UOMPressure.PSIG));
        }

        [Fact]
        public void LookupsOfAnUnknownClassOrANullGroupGiveZero()
        {
            // Class 4 is missing, and class 9 is the MFG row whose last listed column is 0. Each
            // lookup falls back to 0 or the enum default.
            Assert.Equal(0, rc.GetRatingClassValue(4));
            Assert.Equal(default(RatingSystem), rc.GetRatingSystem(4));
            Assert.Equal(0, rc.GetRatingOptionGroup(9));
            Assert.Equal(0, rc.GetEquivalentRating(9));
            Assert.Equal(0, rc.GetHydrostaticRatingGroup(9));
        }
    }
}
