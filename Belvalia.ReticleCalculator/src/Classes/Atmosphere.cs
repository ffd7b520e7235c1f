using Belvalia.ReticleCalculator.Classes;

namespace Belvalia.Reticle
{
    /// <summary>
    /// Density altitude in feet for the confirm page, worked out by the last Calc.
    /// </summary>
    public class Atmosphere
    {
        private double? _DensityAltitude;

        /// <summary>
        /// Mode 4: station pressure, temperature and humidity; altitude is ignored.
        /// Mode 3: altitude with temperature and humidity; the pressure is the sea level pressure
        /// (29.92), from which the station pressure at that altitude is found.
        /// Any other mode gives no result.
        /// </summary>
        public void Calc(double altitude, double pressure, double temperature, double humidity, int mode)
        {
            _DensityAltitude = null;
            if (mode == 4)
            {
                _DensityAltitude = StandardAtmosphere.Result(StandardAtmosphere.DensityAltitude(StandardAtmosphere.DensityRatio(pressure, temperature, humidity)));
            }
            else if (mode == 3)
            {
                _DensityAltitude = StandardAtmosphere.Result(StandardAtmosphere.DensityAltitude(StandardAtmosphere.DensityRatio(StandardAtmosphere.StationPressure(altitude, pressure), temperature, humidity)));
            }
        }

        /// <summary>
        /// Density altitude in feet after Calc, or null.
        /// </summary>
        public double? GetDensityAltitude()
        {
            return _DensityAltitude;
        }
    }
}
