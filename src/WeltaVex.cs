/*
 * Declares the rating vocabulary and contracts exposed to COM clients: two enums select a rating
 * system and a class type, a small internal struct holds one pressure-temperature point, and two
 * interfaces declare the same nine rating queries, one taking units as UOMTemperature and
 * UOMPressure values and the other taking them as strings.
 */
using System;
using MNUnits;
using System.Data.Linq;

namespace WeltaVex
{
	/// <summary>
	/// The fixed GUID gives COM clients a stable identity for this enum, and changing it makes it a
	/// different type to those clients.
	/// </summary>
	[System.Runtime.InteropServices.Guid("F75B363A-E2C6-492E-AE6F-49FA41ABB82A")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum RatingSystem
	{
        /// <summary>
        /// Values are explicit, so reordering members does not change the numbers that COM clients
        /// pass in or store.
        /// </summary>
        ASME = 1, // ASME rating
		EN = 2,
		MFG = 4
	}

	[System.Runtime.InteropServices.Guid("AECBF6A0-8946-43BA-B3A7-7123A4688952")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum RatingClassType
	{
		STD = 1,
		SPECIAL = 2
	}

	/// <summary>
	/// Internal, so it is not visible to COM; it pairs an integer temperature t with a pressure p.
	/// </summary>
	internal struct PT
	{
		public int t;
		public double p;
	}

	[System.Runtime.InteropServices.Guid("07142EA4-100E-427A-99AA-34D2E23C5E0D")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public interface IRatingCheck
	{
		double GetMaxRatingPressure(int matl, UOMTemperature uomTemp, double tIn, int ratingClass, RatingClassType classType, UOMPressure uomPress);
		int GetMinRatingClass(int matl, UOMTemperature uomTemp, double tIn, RatingSystem ratingSys, RatingClassType classType, UOMPressure uomPress, double pIn);
		bool CheckRating(int matl, UOMTemperature uomTemp, double tIn, int ratingClass, RatingClassType classType, UOMPressure uomPress, double pIn);
		int CalcIntermediateRatingClass(int matl, UOMTemperature uomTemp, double tIn, RatingSystem ratingSys, RatingClassType classType, UOMPressure uomPress, double pIn);
		int GetRatingClassValue(int ratingClass);
		RatingSystem GetRatingSystem(int ratingClass);
		int GetRatingOptionGroup(int ratingClass);
		int GetEquivalentRating(int ratingClass);
		int GetHydrostaticRatingGroup(int ratingClass);
	}
	/// <summary>
	/// Mirrors IRatingCheck member for member, except that the temperature and pressure units
	/// arrive as strings instead of unit types.
	/// </summary>
	[System.Runtime.InteropServices.Guid("45D0A599-7326-4DF2-9B0A-CB8279CDE194")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public interface IRatingCheckS
	{
		double GetMaxRatingPressure(int matl, string uomTemp, double tIn, int ratingClass, RatingClassType classType, string uomPress);
		int GetMinRatingClass(int matl, string uomTemp, double tIn, RatingSystem ratingSys, RatingClassType classType, string uomPress, double pIn);
		bool CheckRating(int matl, string uomTemp, double tIn, int ratingClass, RatingClassType classType, string uomPress, double pIn);
		int CalcIntermediateRatingClass(int matl, string uomTemp, double tIn, RatingSystem ratingSys, RatingClassType classType, string uomPress, double pIn);
		int GetRatingClassValue(int ratingClass);
		RatingSystem GetRatingSystem(int ratingClass);
		int GetRatingOptionGroup(int ratingClass);
		int GetEquivalentRating(int ratingClass);
		int GetHydrostaticRatingGroup(int ratingClass);
	}
}
