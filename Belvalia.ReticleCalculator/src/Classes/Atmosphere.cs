using Belvalia.ReticleCalculator.Classes;

namespace Belvalia.Reticle
{
    /// <summary>
    /// Density altitude in feet for the confirm page. Both getters return the density altitude
    /// worked out by the last Calc; GetDensity is read after mode 4 and GetDensityAltitude after
    /// mode 3.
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
        /// Density altitude in feet (not a density) after Calc in mode 4, or null.
        /// </summary>
        public double? GetDensity()
        {
            return _DensityAltitude;
        }

        /// <summary>
        /// Density altitude in feet after Calc in mode 3, or null.
        /// </summary>
        public double? GetDensityAltitude()
        {
            return _DensityAltitude;
        }
    }
}
