// Stand-in for the MNUnits units library, which can't be had here: a small replacement with only
// the members that WeltaVex calls, doing the real conversions.
using System;

namespace MNUnits
{
    public enum UOMTemperature
    {
        DegC,
        DegF
    }

    public enum UOMPressure
    {
        PSIG,
        kg_cm2g,
        BARG
    }

    public interface IUomConvert
    {
        double ConvertTemperature(double value, UOMTemperature from, UOMTemperature to);
        double ConvertPressure(double value, UOMPressure from, UOMPressure to);
        UOMTemperature GetUOMTemperature(string name);
        UOMPressure GetUOMPressure(string name);
    }

    public class UomConvert : IUomConvert
    {
        /// <summary>
        /// kPa in one unit of each UOMPressure, in the enum's order. All are gauge pressures, so no
        /// atmospheric offset applies between them.
        /// </summary>
        static readonly double[] _kPa = { 6.894757, 98.0665, 100.0 };

        /// <summary>
        /// Converts through °C: °F = °C × 1.8 + 32.
        /// </summary>
        public double ConvertTemperature(double value, UOMTemperature from, UOMTemperature to)
        {
            double degC = (from == UOMTemperature.DegF) ? (value - 32.0) / 1.8 : value;
            return (to == UOMTemperature.DegF) ? degC * 1.8 + 32.0 : degC;
        }

        public double ConvertPressure(double value, UOMPressure from, UOMPressure to)
        {
            return value * _kPa[(int)from] / _kPa[(int)to];
        }

        /// <summary>
        /// Takes the enum name, case ignored; an unknown name throws as Enum.Parse does.
        /// </summary>
        public UOMTemperature GetUOMTemperature(string name)
        {
            return (UOMTemperature)Enum.Parse(typeof(UOMTemperature), name, true);
        }

        public UOMPressure GetUOMPressure(string name)
        {
            return (UOMPressure)Enum.Parse(typeof(UOMPressure), name, true);
        }
    }
}
