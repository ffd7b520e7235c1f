/*
 * Drives the calculator web site through a Browser, one postback per wizard step, after putting
 * bullets, ammunition, reticles, a scope and part numbers into the database through the business
 * layer. Each test fills a TestData whose Reticle method stores marks equal to the drops from
 * Drops, minus a chosen MOA error at one range, so the site's deviation table must show that
 * error. Start, Choose and Click post the ASP.NET event targets in the order the pages expect.
 * AssertDeviations then reads ResultsData for each reticle type. Disposing TestData removes the
 * rows again, so the using block must wrap every insert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Belvalia.ReticleCalculator.Classes;
using Xunit;

namespace Belvalia.Tests
{
    /// <summary>
    /// The calculator site's wizard driven over HTTP as a user runs it, on bullets, ammunition,
    /// reticles, scopes and part numbers put in through the business layer. Each reticle's marks are
    /// the drops the project's own BallisticCalculator gives for the run's inputs, so it is the best
    /// match whatever other reticles the database holds.
    /// </summary>
    public class CalculatorSiteTests
    {
        /// <summary>
        /// Eight hex characters from a new GUID, added to every name and part number so this run's
        /// rows don't collide with other runs and can be found again with Single.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Ranges stored for type 1 reticles; 350, 450 and 550 are half steps that the 1000 list
        /// lacks.
        /// </summary>
        private static readonly int[] Ranges600 = { 100, 200, 300, 350, 400, 450, 500, 550, 600 };
        /// <summary>
        /// Ranges stored for type 2 reticles, one every 100 yards up to 1000.
        /// </summary>
        private static readonly int[] Ranges1000 = { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };

        /// <summary>
        /// At 0.3 MOA the 600 reticle stays under the limit that the second test crosses with 0.6,
        /// so both reticles are expected under their own Reticle headings.
        /// </summary>
        [Fact]
        public void ACustomBulletInStandardAirGetsTheBestReticlesAndTheirDeviations()
        {
            using (var data = new TestData())
            {
                // G1 0.4137 at 2437 f/s; the 600 reticle's 500 yard mark is 0.3 MOA short of the drop.
                string maker = "Site maker " + Run;
                // InsertBullet returns true on success; the id is then read back by caliber,
                // weight and maker, which Single needs to be unique, and kept for Dispose.
                Assert.True(BusinessLayer.Bullets.InsertBullet(0.277m, 133m, maker, "SP", "Lab", 0.4137m, 0m));
                data.Bullets.Add(BusinessLayer.Bullets.GetG1Bullets(0.277m, 133m, maker).Single().BulletId);
                // The site is expected to compute these same drops for standard air, so the only
                // deviation left is the 0.3 taken off at 500 yards.
                long reticle600 = data.Reticle(1, Ranges600, Drops(true, 0.4137, 2437, 0.0021723), 500, 0.3);
                // A reticle without ranges is never the best match.
                data.Reticle(1, new int[0], null);
                // No deliberate error and a density of its own, so the 1000 yard deviation is
                // expected to be 0.
                long reticle1000 = data.Reticle(2, Ranges1000, Drops(true, 0.4137, 2437, 0.0022037));
                // Puts both reticles in one scope and gives each a part number, which the results
                // and ResultsData pages show.
                data.Scope(reticle600, reticle1000);

                // Choose reads the option list from the current page, so each combo must already
                // be rendered by the previous postback.
                Browser b = Start("CustomAmmunitionButton");
                Choose(b, "CaliberCombo", "0.277");
                Choose(b, "WeightCombo", "133");
                Choose(b, "ManufacturerCombo", maker);
                // The velocity and the Submit event go in one request.
                b.Post(new Dictionary<string, string> { { "$MuzzleVelocityText", "2437" } }, target: "ctl00$MainContent$SubmitButton");
                // DefaultButton keeps the default atmosphere, so no weather fields are posted.
                Click(b, "DefaultButton");
                Click(b, "BestReticleButton");

                Assert.EndsWith("/Results.aspx", b.Url.AbsolutePath);
                Assert.Contains("Velocity™ 600 " + data.Name(reticle600) + " Reticle", b.Html);
                Assert.Contains("Velocity™ 1000 " + data.Name(reticle1000) + " Reticle", b.Html);
                // The image path holds the reticle id and the file name given to InsertReticle.
                Assert.Contains("<img src=\"http://127.0.0.1:8080/Uploads/Reticles/" + reticle600 + "/Image/reticle.png\" />", b.Html);
                Assert.Contains(">Site scope " + Run + "</a>", b.Html);
                // The 200 yard zero matches the zero passed to CalculateBullet in Drops.
                Assert.Contains("Sight In Center Crosshair @ 200 Yards", b.Html);
                Assert.Contains("Bullet Type And BC Source</td><td class=\"ColumnStyle\">SP -- Lab", b.Html);

                // Type 1 is the 600 reticle: 0.3 MOA at 500 yards, or 0.3 x 1.047 x 500 / 100 =
                // 1.5705 inches.
                AssertDeviations(b, "1", "PN600-" + Run, 500, 0.3);
                // Type 2 has no error at 1000 yards, so both the MOA and the inch cells read 0.
                AssertDeviations(b, "2", "PN1000-" + Run, 1000, 0);
            }
        }

        [Fact]
        public void FactoryAmmunitionInMeasuredAirWarnsWhenTheClosestReticleIsOffByMoreThanHalfAMoa()
        {
            // The density comes from the same altitude 0, 24.00 Hg, 95 F and 20 % that the form
            // gets below, so the marks follow the drops the site computes from those entries.
            var air = new DensityAltitude();
            air.GetDensityWithInput(0, 24.00, 95, 20, 1);
            double density = air.GetDensity().Value;
            using (var data = new TestData())
            {
                // G1 0.3911 at 2611 f/s in 95 F, 24.00 Hg, 20 %; the 1000 reticle's 1000 yard mark is
                // 0.6 MOA short of the drop.
                string maker = "Site ammunition " + Run;
                Assert.True(BusinessLayer.Ammunition.InsertAmmunition("7mm-08 " + Run, 140m, maker, "Hunting", 0.3911m, 0m, 2611m));
                data.Ammunition.Add(BusinessLayer.Ammunition.GetG1AmmunitionByManufacturer(maker).Single().AmmunitionId);
                long reticle600 = data.Reticle(1, Ranges600, Drops(true, 0.3911, 2611, density));
                // 0.6 MOA short at 1000 yards, over the half MOA limit named in the test.
                long reticle1000 = data.Reticle(2, Ranges1000, Drops(true, 0.3911, 2611, density), 1000, 0.6);
                data.Scope(reticle600, reticle1000);

                Browser b = Start("FactoryAmmunitionButton");
                Choose(b, "ManufacturerCombo", maker);
                Click(b, "SubmitButton");
                Click(b, "TemperatureButton");
                Click(b, "ModifyButton");
                // TemperatureButton and ModifyButton open the weather fields; TextBox1 to TextBox3
                // take temperature, pressure and humidity in the order of the density call above.
                b.Post(new Dictionary<string, string> { { "$TextBox1", "95" }, { "$TextBox2", "24" }, { "$TextBox3", "20" } }, target: "ctl00$MainContent$BestReticleButton");

                Assert.EndsWith("/Results.aspx", b.Url.AbsolutePath);
                Assert.Contains("Velocity™ 600 " + data.Name(reticle600) + " Reticle", b.Html);
                // Over the limit, the 1000 reticle is named only in the closest match sentence and
                // not under its own heading, which the next line checks.
                Assert.Contains("The Velocity™ 1000 " + data.Name(reticle1000) + " reticle represents the closest match", b.Html);
                Assert.DoesNotContain("Velocity™ 1000 " + data.Name(reticle1000) + " Reticle", b.Html);
                Assert.Contains("Ammunition</td><td class=\"ColumnStyle\">7mm-08 " + Run + " -- Hunting", b.Html);

                // The 600 reticle has no error at 600 yards.
                AssertDeviations(b, "1", "PN600-" + Run, 600, 0);
                AssertDeviations(b, "2", "PN1000-" + Run, 1000, 0.6);
                // b still holds the inch table of type 2 from the last AssertDeviations call, the
                // reticle over the limit.
                Assert.Contains("is not recommended due to deviation", b.Html);
            }
        }

        /// <summary>
        /// A temperature of 121 F is refused: the post lands on Confirmation with the temperature
        /// message instead of reaching Results.
        /// </summary>
        [Fact]
        public void AnOutOfRangeTemperatureIsRefused()
        {
            using (var data = new TestData())
            {
                string maker = "Refused maker " + Run;
                Assert.True(BusinessLayer.Bullets.InsertBullet(0.308m, 150m, maker, "FMJ", "Lab", 0.4m, 0m));
                data.Bullets.Add(BusinessLayer.Bullets.GetG1Bullets(0.308m, 150m, maker).Single().BulletId);
                Browser b = Start("CustomAmmunitionButton");
                Choose(b, "CaliberCombo", "0.308");
                Choose(b, "WeightCombo", "150");
                Choose(b, "ManufacturerCombo", maker);
                b.Post(new Dictionary<string, string> { { "$MuzzleVelocityText", "2600" } }, target: "ctl00$MainContent$SubmitButton");
                Click(b, "TemperatureButton");
                Click(b, "ModifyButton");
                b.Post(new Dictionary<string, string> { { "$TextBox1", "121" } }, target: "ctl00$MainContent$BestReticleButton");

                Assert.EndsWith("/Confirmation.aspx", b.Url.AbsolutePath);
                Assert.Contains(">Please enter a temperature.<br />", b.Html);
            }
        }

        /// <summary>
        /// ResultsData for the reticle type names the reticle's part number and shows the 200 yard
        /// zero's error at the range in MOA, then in inches (MOA x 1.047 x range / 100).
        /// </summary>
        private static void AssertDeviations(Browser b, string reticleType, string partNumber, int range, double error)
        {
            // Reads the table for one reticle type, in MOA first.
            b.Get("/ResultsData.aspx?ReticleType=" + reticleType);
            Assert.Contains("<td class=\"ColumnStyle\">" + partNumber + "</td>", b.Html);
            Assert.Contains("200 Yard Zero<br />(MOA)", b.Html);
            Assert.Equal(error, Cell(b.Html, range), 0.01);
            // Posts the radio button back with DeviationType set, which switches the same page to
            // inches.
            b.Post(new Dictionary<string, string> { { "DeviationType", "InchesRadio" } }, target: "InchesRadio");
            Assert.Contains("200 Yard Zero<br />(Inches)", b.Html);
            // Example: 0.6 MOA at 1000 yards gives 0.6 x 1.047 x 10 = 6.282 inches.
            Assert.Equal(error * 1.047 * range / 100, Cell(b.Html, range), 0.002);
        }

        /// <summary>
        /// The 200 yard zero column of the deviation table's row for the range.
        /// </summary>
        private static double Cell(string html, int range)
        {
            // Captures the cell after the range cell up to the first '<', '*' or space, so a
            // marker after the number is cut off; the optional Red suffix lets highlighted cells
            // match too. The closing td after the range keeps 100 from matching the 1000 row.
            Match row = Regex.Match(html, "<td class=\"ColumnStyle\">" + range + "</td><td class=\"ColumnStyle(?:Red)?\">([^<* ]*)");
            Assert.True(row.Success);
            // Invariant culture makes the dot parse the same on any machine locale.
            return double.Parse(row.Groups[1].Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A new visitor begins, accepts the terms and picks custom or factory ammunition.
        /// </summary>
        private static Browser Start(string ammunitionButton)
        {
            // Calculator is the site's base address held by Browser.
            Browser b = new Browser().Get(Browser.Calculator + "/Default.aspx");
            // Begin and Accept have to come before the ammunition choice.
            Click(b, "BeginButton");
            Click(b, "AcceptButton");
            Click(b, ammunitionButton);
            return b;
        }

        private static void Click(Browser b, string linkButton)
        {
            // WebForms names controls in the master page's MainContent placeholder with the
            // ctl00$MainContent$ prefix, and that full name is the event target the page handles.
            b.Post(target: "ctl00$MainContent$" + linkButton);
        }

        private static void Choose(Browser b, string combo, string text)
        {
            // Finds the select whose attribute text ends with the combo name and a quote, then
            // takes its options up to the first closing select.
            string list = Regex.Match(b.Html, "<select[^>]*" + combo + "\".*?</select>", RegexOptions.Singleline).Value;
            // Takes the value of the option whose text, trimmed of whitespace, equals text; the
            // text is escaped because names hold dots and spaces.
            string value = Regex.Match(list, "value=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</option>").Groups[1].Value;
            // Using the combo as event target fires its postback.
            b.Post(new Dictionary<string, string> { { "$" + combo, value } }, target: "ctl00$MainContent$" + combo);
        }

        private static Func<int, double> Drops(bool isG1, double bc, double velocity, double density)
        {
            var calculator = new BallisticCalculator();
            calculator.CalculateBullet(density, 59d, 1.8, isG1, bc, velocity, 200);
            // The trajectory is computed once; the returned function only looks up the drop at the
            // range's index in Ranges(), so it should only be called with ranges that list holds.
            return range => calculator.Drops()[calculator.Ranges().IndexOf(range)];
        }

        /// <summary>
        /// Rows the test adds, deleted again at the end.
        /// </summary>
        private sealed class TestData : IDisposable
        {
            /// <summary>
            /// Ids of rows the test adds itself, deleted by Dispose.
            /// </summary>
            public readonly List<long> Bullets = new List<long>();
            public readonly List<long> Ammunition = new List<long>();
            private readonly List<long> _reticles = new List<long>();
            /// <summary>
            /// Stays zero until Scope runs; Dispose deletes a scope only when it is set.
            /// </summary>
            private long _scopeId;

            public string Name(long reticleId)
            {
                // Rebuilds the name that Reticle gave: a reticle's index in _reticles equals the
                // Count used when it was added.
                return "Site " + Run + " " + _reticles.IndexOf(reticleId);
            }

            /// <summary>
            /// A reticle whose mark at shortRange is short of the drop by shortBy MOA.
            /// </summary>
            public long Reticle(long reticleTypeId, int[] ranges, Func<int, double> drop, int shortRange = 0, double shortBy = 0)
            {
                string name = "Site " + Run + " " + _reticles.Count;
                // Images are stored under the temp folder.
                Assert.True(BusinessLayer.Reticles.InsertReticle(name, "reticle.png", null, "http://example.com/detail", "http://example.com/web", reticleTypeId, 1m, 2m, System.IO.Path.GetTempPath()));
                // Single finds the new id by its run-unique name.
                long id = BusinessLayer.Reticles.GetAllReticles().Single(r => r.ReticleName == name).ReticleId;
                _reticles.Add(id);
                foreach (int range in ranges)
                {
                    // shortRange 0 is in neither range list, so by default no mark is shifted;
                    // with shortBy 0.3 at 500, the stored mark is drop(500) - 0.3.
                    double mark = drop(range) - (range == shortRange ? shortBy : 0);
                    // Rounding to four decimals stays far below the 0.01 MOA tolerance of
                    // AssertDeviations.
                    Assert.True(BusinessLayer.ReticleRanges.InsertReticleRange(id, range, Math.Round((decimal)mark, 4)));
                }
                return id;
            }

            public void Scope(long reticle600, long reticle1000)
            {
                // InsertScope refuses an empty reticle list, so both reticles go in here.
                Assert.True(BusinessLayer.Scopes.InsertScope("Site scope " + Run, "http://example.com/scope", new ArrayList { reticle600, reticle1000 }));
                _scopeId = BusinessLayer.Scopes.GetScopeByScopeName("Site scope " + Run, false).ScopeId;
                Assert.True(BusinessLayer.ScopeReticleProducts.InsertScopeReticleProduct(_scopeId, reticle600, "PN600-" + Run, "Scope with the 600 reticle"));
                Assert.True(BusinessLayer.ScopeReticleProducts.InsertScopeReticleProduct(_scopeId, reticle1000, "PN1000-" + Run, "Scope with the 1000 reticle"));
            }

            public void Dispose()
            {
                // Part numbers name both a scope and a reticle, so they go first, then the scope,
                // then the reticles and the rows they were built on.
                foreach (long id in _reticles)
                {
                    foreach (var product in BusinessLayer.ScopeReticleProducts.GetScopeReticleProductsForReticle(id))
                    {
                        BusinessLayer.ScopeReticleProducts.DeleteScopeReticleProduct(product.ScopeReticleProductId);
                    }
                }
                if (_scopeId > 0)
                {
                    BusinessLayer.Scopes.DeleteScope(_scopeId);
                }
                _reticles.ForEach(id => BusinessLayer.Reticles.DeleteReticle(id, System.IO.Path.GetTempPath()));
                Bullets.ForEach(id => BusinessLayer.Bullets.DeleteBullet(id));
                Ammunition.ForEach(id => BusinessLayer.Ammunition.DeleteAmmunition(id));
            }
        }
    }
}
