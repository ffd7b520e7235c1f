// Stand-in for the outside AWESIM atmosphere library, which cannot be had: only the members the
// calculator's results page calls. It works out density altitude with the standard atmosphere
// formulas (ISA troposphere, US units).
using System;

namespace AWESIM
{
    /// <summary>
    /// What simulateA is given: HpfFeet for a station pressure (the altitude is ignored),
    /// XmbCelsius for an altitude with a sea level pressure. The inputs are in feet, inches of
    /// mercury, degrees Fahrenheit and percent humidity in both.
    /// </summary>
    public enum ReferenceDimension
    {
        HpfFeet,
        XmbCelsius
    }

    /// <summary>
    /// Density altitude calculator. After simulateA, AltitudeFeet and HpfFeet both hold the
    /// density altitude in feet, or null when it cannot be worked out.
    /// </summary>
    public class AWESIMBridge
    {
        public double? AltitudeFeet { get; private set; }

        public double? HpfFeet { get; private set; }

        public void simulateA(double altitude, double pressure, double temperature, double humidity, ReferenceDimension reference)
        {
            double stationPressure = pressure;
            if (reference == ReferenceDimension.XmbCelsius)
            {
                // Station pressure at the altitude, so that the pressure altitude equals it.
                stationPressure = pressure * Math.Pow(1 - 6.8756e-6 * altitude, 5.25588);
            }
            double? densityAltitude = null;
            if (stationPressure > 0)
            {
                // Vapour pressure (Tetens) in inHg, virtual temperature, density ratio.
                double celsius = (temperature - 32) / 1.8;
                double vapourPressure = humidity / 100 * 6.1078 * Math.Pow(10, 7.5 * celsius / (celsius + 237.3)) / 33.8639;
                double virtualTemperature = (temperature + 459.67) / (1 - 0.378 * vapourPressure / stationPressure);
                double densityRatio = stationPressure / 29.92126 * (518.67 / virtualTemperature);
                double result = 145442.16 * (1 - Math.Pow(densityRatio, 0.234969));
                if (!double.IsNaN(result) && !double.IsInfinity(result))
                {
                    densityAltitude = result;
                }
            }
            AltitudeFeet = densityAltitude;
            HpfFeet = densityAltitude;
        }
    }
}
