/*
 * Checks the calculator's atmosphere classes against fixed conditions, and checks ReticleMatch
 * against reticles whose marks come from BallisticCalculator drops. Each match test stores
 * reticles through TestReticles and runs Match600Reticle or Match1000Reticle with the same
 * ballistic inputs. It expects the reticle built from those inputs first in the mean list, and a
 * reticle of the other type must not disturb the result. GetOptimumSiteIn600 runs after
 * Match600Reticle on the same ReticleMatch, with the id of a reticle that call scored.
 */
using System;
using System.IO;
using System.Linq;
using Belvalia.ReticleCalculator.Classes;
using Xunit;
using AtmosphericTypeOption = Belvalia.SharedLibrary.Enumerations.Reticle.AtmosphericTypeOption;

namespace Belvalia.Tests
{
    /// <summary>
    /// The calculator's atmosphere and trajectory code, and ReticleMatch as Results calls it on
    /// reticles and ranges put in the test database.
    /// </summary>
    public class CalculatorTests
    {
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// A per-run upload folder under the temp path, passed to both insert and delete.
        /// </summary>
        private static readonly string Uploads = Path.Combine(Path.GetTempPath(), "belvalia-" + Run);
        private static readonly int[] Ranges600 = { 100, 200, 300, 350, 400, 450, 500, 550, 600 };
        private static readonly int[] Ranges1000 = { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };

        [Fact]
        public void DensityAltitudeAndAirDensityFollowTheStandardAtmosphere()
        {
            var atmosphere = new Belvalia.Reticle.Atmosphere();
            // Covers a hot, low pressure case near 9,700 ft and, below it, standard sea level air
            // (29.92 Hg, 59 F), which must give a density altitude near zero.
            atmosphere.Calc(0, 24.00, 95, 20, 4);
            Assert.InRange(atmosphere.GetDensityAltitude().Value, 9600, 9750);
            atmosphere.Calc(0, 29.92, 59, 0, 4);
            Assert.InRange(atmosphere.GetDensityAltitude().Value, 0, 30);
            atmosphere.Calc(2500, 29.92, 50, 50, 3);
            Assert.InRange(atmosphere.GetDensityAltitude().Value, 2530, 2630);

            var density = new DensityAltitude();
            density.GetDensityWithInput(0, 24.00, 95, 20, 1);
            // The density for the same hot air is pinned to a band of 0.000001, since the site
            // tests build their marks from it.
            Assert.InRange(density.GetDensity().Value, 0.001773, 0.001774);
            density.GetDensityWithInput(2565, 0, 0, 0, 2);
            Assert.InRange(density.GetDensity().Value, 0.0022030, 0.0022040);
        }

        [Fact]
        public void TheVelocity600ReticleWhoseMarksFitTheG1DropsBestIsChosen()
        {
            using (var reticles = new TestReticles())
            {
                // A type 2 reticle with flat zero marks, which must not affect the 600 list.
                reticles.Add(2, Ranges1000, r => 0);
                long fitting = reticles.Add(1, Ranges600, Drops(true, 0.462, 2650, 0.0021723, 200));
                // The same drops plus 1 MOA at every range, so its mean error should be 1 to two
                // decimals.
                long offset = reticles.Add(1, Ranges600, r => Drops(true, 0.462, 2650, 0.0021723, 200)(r) + 1);

                var match = new ReticleMatch();
                // The fit holds only while the Default atmosphere uses the density the marks were
                // built with.
                match.Match600Reticle(true, 0.462, 2650, 0, 0, 0, 0, (int)AtmosphericTypeOption.Default);
                Assert.Equal(fitting, match.Reticle600MeanList[0].ReticleId);
                Assert.InRange(match.Reticle600MeanList[0].ReticleErrorNumber, 0, 0.01);
                Assert.Equal(1, match.Reticle600MeanList.Single(m => m.ReticleId == offset).ReticleErrorNumber, 2);
            }
        }

        [Fact]
        public void TheFirstReticleInTheListIsScoredAndRecommended()
        {
            using (var reticles = new TestReticles())
            {
                long fitting = reticles.Add(1, Ranges600, Drops(true, 0.505, 2600, 0.0021723, 200));
                reticles.Add(1, Ranges600, r => Drops(true, 0.505, 2600, 0.0021723, 200)(r) + 1);
                // Precondition: the fitting reticle must come first in GetAllReticles, which is
                // the case this test covers.
                Assert.Equal(fitting, BusinessLayer.Reticles.GetAllReticles()[0].ReticleId);

                var match = new ReticleMatch();
                match.Match600Reticle(true, 0.505, 2600, 0, 0, 0, 0, (int)AtmosphericTypeOption.Default);
                Assert.Equal(fitting, match.Reticle600MeanList[0].ReticleId);
                // Needs the mean list from Match600Reticle on the same instance.
                match.GetOptimumSiteIn600(fitting, true, 0.505, 2600, 0, 0, 0, 0, (int)AtmosphericTypeOption.Default);
                // Marks built for a 200 yard zero should give 200 as the optimum.
                Assert.Equal(200, match.OptimumReticle600Zero);
            }
        }

        [Fact]
        public void TheVelocity1000ReticleWhoseMarksFitTheG7DropsInTheMeasuredAirIsChosen()
        {
            var air = new DensityAltitude();
            air.GetDensityWithInput(0, 24.00, 95, 20, 1);
            double density = air.GetDensity().Value;
            using (var reticles = new TestReticles())
            {
                reticles.Add(1, Ranges600, r => 0);
                // The same G7 drops at another density, so its marks miss the drops for the
                // measured air.
                long seaLevel = reticles.Add(2, Ranges1000, Drops(false, 0.243, 2700, 0.0023769, 200));
                long fitting = reticles.Add(2, Ranges1000, Drops(false, 0.243, 2700, density, 200));

                var match = new ReticleMatch();
                // The Temperature option with 95 F, 24.00 Hg and 20 % reproduces the density
                // computed above.
                match.Match1000Reticle(false, 0.243, 2700, 0, 95, 24.00, 20, (int)AtmosphericTypeOption.Temperature);
                Assert.Equal(fitting, match.Reticle1000MeanList[0].ReticleId);
                // The reticle built for the other air must be off by more than 0.1 on average.
                Assert.True(match.Reticle1000MeanList.Single(m => m.ReticleId == seaLevel).ReticleErrorNumber > 0.1);
            }
        }

        [Fact]
        public void TheZeroSweepPicksTheZeroWithTheLeastError()
        {
            using (var reticles = new TestReticles())
            {
                reticles.Add(2, Ranges1000, r => 0);
                // Marks built for a 175 yard zero; the sweep should find 175 rather than the 200
                // used elsewhere.
                long zeroedAt175 = reticles.Add(1, Ranges600, Drops(true, 0.5, 2800, 0.0021723, 175));

                var match = new ReticleMatch();
                match.Match600Reticle(true, 0.5, 2800, 0, 0, 0, 0, (int)AtmosphericTypeOption.Default);
                match.GetOptimumSiteIn600(zeroedAt175, true, 0.5, 2800, 0, 0, 0, 0, (int)AtmosphericTypeOption.Default);
                Assert.Equal(175, match.OptimumReticle600Zero);
                // One error entry per range of the reticle, each within 0.01 MOA.
                Assert.Equal(Ranges600.Length, match.Reticle600OptimumErrorList.Count);
                Assert.All(match.Reticle600OptimumErrorList, e => Assert.InRange(e.ReticleErrorNumber, -0.01, 0.01));
            }
        }

        private static Func<int, double> Drops(bool isG1, double bc, double velocity, double density, int zero)
        {
            var calculator = new BallisticCalculator();
            calculator.CalculateBullet(density, 59d, 1.8, isG1, bc, velocity, zero);
            return range => calculator.Drops()[calculator.Ranges().IndexOf(range)];
        }

        /// <summary>
        /// Reticles with ranges in the test database, deleted again at the end.
        /// </summary>
        private sealed class TestReticles : IDisposable
        {
            private readonly System.Collections.Generic.List<long> _ids = new System.Collections.Generic.List<long>();

            public long Add(long reticleTypeId, int[] ranges, Func<int, double> drop)
            {
                // A run-unique name, so Single finds exactly this row.
                string name = "Match " + Run + " " + _ids.Count;
                Assert.True(BusinessLayer.Reticles.InsertReticle(name, "cross.png", null, "http://example.com/d", "http://example.com/w", reticleTypeId, 1m, 2m, Uploads));
                long id = BusinessLayer.Reticles.GetAllReticles().Single(r => r.ReticleName == name).ReticleId;
                _ids.Add(id);
                foreach (int range in ranges)
                {
                    // One row per range, rounded to four decimals.
                    Assert.True(BusinessLayer.ReticleRanges.InsertReticleRange(id, range, Math.Round((decimal)drop(range), 4)));
                }
                return id;
            }

            public void Dispose()
            {
                foreach (long id in _ids)
                {
                    BusinessLayer.Reticles.DeleteReticle(id, Uploads);
                }
            }
        }
    }
}
