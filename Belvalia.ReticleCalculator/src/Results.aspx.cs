/*
 * Shows the last step of an input wizard. It reads ammunition and weather values from session,
 * finds the best reticle for a 600 and a 1000 setting, and shows each one with its image, links,
 * sight-in distance and the scopes that carry it, plus a review of the inputs. On a first request
 * Page_Load calls LoadBestReticles, which fills both ReticleMatch fields and builds the review
 * dialog. It then calls LoadReticle600Data and LoadReticle1000Data, which compute the sight-in
 * distance, save the chosen ids in session and switch to a warning when the error check finds a
 * deviation. On a postback the match fields are empty, so only the scope lists are rebuilt from
 * the ids kept in session. The other handlers redirect to wizard pages, and restart first resets
 * every session value the page reads.
 */
using System;
using System.Globalization;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Collections.Generic;
using Belvalia.ReticleCalculator.Classes;
using Belvalia.ReticleCalculator.Controls;
using Belvalia.ValidationFramework;
using Belvalia.BusinessLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.WebLibrary;
using Belvalia.SharedLibrary.Enumerations;
using Belvalia.SharedLibrary.Enumerations.Reticle;
using Belvalia.ReticleCalculator.Properties;
using Telerik.Web.UI;
using AWESIM;

namespace Belvalia.ReticleCalculator
{
    /// <summary>
    /// class Results
    /// </summary>
    public class Results : WebpageBase
    {
        #region Variables
        /// <summary>
        /// *******************************************
        /// GLOBAL VARIABLES
        /// *******************************************
        /// </summary>
        private ReticleMatch _Recticle600Match;
        /// <summary>
        /// Both match fields are filled only by LoadBestReticles on a first request and stay null
        /// on a postback. Check600ForError, Check1000ForError and the two LoadReticle methods must
        /// therefore run only after LoadBestReticles in the same request.
        /// </summary>
        private ReticleMatch _Recticle1000Match;
        /// <summary>
        /// These flags are instance fields that start as false, and each request gets a new page
        /// instance. The deviation check therefore runs on every first load unless a flag is set
        /// before the LoadReticle calls.
        /// </summary>
        private bool _Ignore600Error;
        private bool _Ignore1000Error;
        #endregion

        #region Controls
        /// <summary>
        /// Receives the whole input table as one HTML string, which LoadReviewDialog passes in
        /// through SetDialogMessage.
        /// </summary>
        protected ReviewInputDialog ReviewInputWindow;
        /// <summary>
        /// Each crumb's click handler below redirects to its wizard page. Page_Load also sets
        /// BulletSelectionCrumb's text and tooltip from the ammunition type.
        /// </summary>
        protected LinkButton SelectAmmunitionCrumb;
        protected LinkButton BulletSelectionCrumb;
        protected LinkButton AtmosphericConditionsCrumb;
        protected LinkButton ConfirmationCrumb;
        protected RadAjaxPanel RadAjaxPanel1;
        protected LinkButton InputButton;
        /// <summary>
        /// Holds the warning markup when the 600 check finds a deviation, and is set to empty text
        /// otherwise.
        /// </summary>
        protected Literal Scope600NotFound;
        protected Literal Reticle600Name;
        protected LinkButton Detail600Button;
        protected Literal Scope600Label;
        /// <summary>
        /// Gets dynamic Literal controls that form list items, so its content must be rebuilt on
        /// each request. ReLoad600ScopeLists does this on postbacks.
        /// </summary>
        protected PlaceHolder Scope600ListHolder;
        /// <summary>
        /// Gets raw HTML: the reticle image wrapped in a link to the reticle's detail page.
        /// </summary>
        protected Literal Image600Link;
        protected HyperLink DetailLink600;
        /// <summary>
        /// Holds the sight-in distance text, which is also copied to session under Optimum600.
        /// </summary>
        protected Literal Optimum600Text;
        protected Literal Scope1000NotFound;
        protected Literal Reticle1000Name;
        protected LinkButton Detail1000Button;
        protected Literal Scope1000Label;
        /// <summary>
        /// Plays the same role for the 1000 reticle as Scope600ListHolder does for the 600 one, and
        /// is rebuilt by ReLoad1000ScopeLists on postbacks.
        /// </summary>
        protected PlaceHolder Scope1000ListHolder;
        protected Literal Image1000Link;
        protected HyperLink DetailLink1000;
        protected Literal Optimum1000Text;
        /// <summary>
        /// Both print buttons are set visible in every branch of the LoadReticle methods, warning
        /// or not.
        /// </summary>
        protected LinkButton PrintButton600;
        protected LinkButton PrintButton1000;
        protected LinkButton BackButton;
        protected LinkButton RestartButton;
        #endregion

        /// <summary>
        /// ****************************************************
        /// Local Methods
        /// ****************************************************
        /// </summary>
        private bool Check600ForError()
        {
            // The result starts false and turns true only on the first error entry outside the
            // allowed band.
            bool bResult = false;
            // The id is read from session, so LoadReticle600Data must store Reticle600Id before
            // this check runs, which it does.
            long lId = Convert.ToInt64(Session["Reticle600Id"], CultureInfo.InvariantCulture);
            // The flag becomes true only when the reticle saved in session as the 600 choice has
            // an entry in the error list outside the range -0.5 to 0.5. Errors of exactly ±0.5
            // still pass. If either list is null, or the id appears in neither list, the result
            // stays false and no warning is shown.
            if ((_Recticle600Match.Reticle600MeanList != null) && (_Recticle600Match.Reticle600ErrorList != null))
            {
                // The mean list acts as a gate. The error list is scanned only for a mean entry
                // whose id equals the session id, so a reticle missing from the mean list never
                // raises a warning.
                foreach (ReticleError rMeanError in _Recticle600Match.Reticle600MeanList)
                {
                    // Once a deviation is found, the outer loop stops. The inner break only leaves
                    // the error scan.
                    if (bResult == true)
                    {
                        break;
                    }
                    else
                    {
                        // Example: session id 7, mean list ids 3 and 7, error entries (7, 0.4),
                        // (3, 0.9), (7, -0.51). Mean entry 3 is skipped. During the scan for 7,
                        // the entry (3, 0.9) is skipped because its id differs, and -0.51 is below
                        // -0.5, so the result is true.
                        if (rMeanError.ReticleId == lId)
                        {
                            // The whole error list is walked for the matching id, so its entries
                            // do not need to be grouped or sorted by reticle.
                            foreach (ReticleError rError in _Recticle600Match.Reticle600ErrorList)
                            {
                                // Every error entry for the chosen reticle is checked, not just
                                // the first, so a single entry past 0.5 is enough. For example,
                                // errors of 0.2, -0.3 and 0.6 give true.
                                if (rError.ReticleId == rMeanError.ReticleId)
                                {
                                    if (rError.ReticleErrorNumber > Convert.ToDouble(.5, CultureInfo.InvariantCulture))
                                    {
                                        bResult = true;
                                        break;
                                    }
                                    else if (rError.ReticleErrorNumber < Convert.ToDouble(-.5, CultureInfo.InvariantCulture))
                                    {
                                        bResult = true;
                                        break;
                                    }
                                    else
                                    {
                                        // Both continue statements just move on to the next entry,
                                        // as falling through to the end of the loop body would.
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
            // A false result keeps the normal reticle display in LoadReticle600Data.
            return bResult;
        }

        /// <summary>
        /// Reads only the 1000 match field and session, so LoadBestReticles must have set
        /// _Recticle1000Match earlier in this request.
        /// </summary>
        private bool Check1000ForError()
        {
            bool bResult = false;
            // A missing key converts to 0, and the scan then looks only for mean entries whose id
            // is 0.
            long lId = Convert.ToInt64(Session["Reticle1000Id"], CultureInfo.InvariantCulture);
            // This uses the same rule as Check600ForError, applied to the 1000 lists and to the id
            // saved under Reticle1000Id.
            if ((_Recticle1000Match.Reticle1000MeanList != null) && (_Recticle1000Match.Reticle1000ErrorList != null))
            {
                // If an id were repeated in the mean list, the error list would be scanned again
                // for it. The outer break ends the search as soon as one deviation is found.
                foreach (ReticleError rMeanError in _Recticle1000Match.Reticle1000MeanList)
                {
                    if (bResult == true)
                    {
                        break;
                    }
                    else
                    {
                        if (rMeanError.ReticleId == lId)
                        {
                            // Example: errors of 0.5, -0.5 and 0.49 for the chosen id all lie
                            // inside the band, so the result stays false. A single 0.5001 would
                            // make it true.
                            foreach (ReticleError rError in _Recticle1000Match.Reticle1000ErrorList)
                            {
                                if (rError.ReticleId == rMeanError.ReticleId)
                                {
                                    // The limits are the same ±0.5 as the 600 check. Values
                                    // exactly at the limit count as within range.
                                    if (rError.ReticleErrorNumber > Convert.ToDouble(.5, CultureInfo.InvariantCulture))
                                    {
                                        bResult = true;
                                        break;
                                    }
                                    else if (rError.ReticleErrorNumber < Convert.ToDouble(-.5, CultureInfo.InvariantCulture))
                                    {
                                        bResult = true;
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
            // The result decides between the warning and the normal display in
            // LoadReticle1000Data.
            return bResult;
        }

        /// <summary>
        /// Returns a density altitude in feet, computed by an AWESIMBridge instance from weather
        /// readings. In this class only LoadReviewDialog calls it, for the table row.
        /// </summary>
        private double GetDensityAltitude(double temperature, double pressure, double humidity)
        {
            AWESIMBridge anApi;
            double? d;
            // A new bridge is created on each call, so no result carries over between calls.
            anApi = new AWESIMBridge();
            // Station pressure, temperature and humidity go in with an altitude of 0. The result
            // is read from AltitudeFeet.
            anApi.simulateA(0, pressure, temperature, humidity, ReferenceDimension.HpfFeet);
            // AltitudeFeet is a nullable double, and a missing value is turned into 0 just below.
            d = anApi.AltitudeFeet;
            if (!d.HasValue)
            {
                return 0;
            }
            // Any result below 1 foot, including negative values and a missing result, is shown as
            // 0.
            if ((double)d < 1)
            {
                return 0;
            }
            // Example: a result of 4321.7 comes back unchanged and the review shows it as "4322"
            // with the "#####0" format, while a result of 0.6 comes back as 0.
            return (double)d;
        }

        /// <summary>
        /// This is the counterpart of GetDensityAltitude for when an altitude was entered. It takes
        /// no pressure parameter and uses its own fixed pressure.
        /// </summary>
        private double GetDensityAltitudeForAltitude(double altitude, double temperature, double humidity)
        {
            AWESIMBridge anApi;
            double? d;
            // As in GetDensityAltitude, each call works on its own bridge instance.
            anApi = new AWESIMBridge();
            // The known altitude is paired with a fixed pressure of 29.92, and the result is read
            // from HpfFeet instead of AltitudeFeet.
            anApi.simulateA(altitude, 29.92000, temperature, humidity, ReferenceDimension.XmbCelsius);
            // HpfFeet is also nullable, and a missing value gives 0.
            d = anApi.HpfFeet;
            if (!d.HasValue)
            {
                return 0;
            }
            // As in GetDensityAltitude, results that are null or below 1 come back as 0.
            if ((double)d < 1)
            {
                return 0;
            }
            // The caller shows this value as the Density Altitude row, rounded to whole feet.
            return (double)d;
        }

        /// <summary>
        /// Method LoadReviewDialog
        /// </summary>
        private void LoadReviewDialog()
        {
            double BallisticCoefficient = Convert.ToDouble(Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
            double MuzzleVelocity = Convert.ToDouble(Session["MuzzleVelocity"], CultureInfo.InvariantCulture);
            bool IsG1 = Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture);
            double Altitude = Convert.ToDouble(Session["Altitude"], CultureInfo.InvariantCulture);
            double Temperature = Convert.ToDouble(Session["Temperature"], CultureInfo.InvariantCulture);
            double Pressure = Convert.ToDouble(Session["Pressure"], CultureInfo.InvariantCulture);
            double Humidity = Convert.ToDouble(Session["Humidity"], CultureInfo.InvariantCulture);
            // The table is built as one HTML string from markup pieces in the project resources.
            // Each row is the row top, a left cell with the label, a right cell with the value,
            // then the row bottom.
            StringBuilder sb = new StringBuilder();
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableTop);
            // odd records which style top currently holds, and each toggle reads it to load the
            // other style for the next row.
            bool odd = true;
            string top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
            // These defaults stay when the lookup fails or finds nothing, so the formatting below
            // always has numbers and strings to work with.
            double BulletCaliber = 0;
            double BulletWeight = 0;
            string Manufacturer = string.Empty;
            string BulletTypeBCSource = string.Empty;
            // Factory ammunition has no caliber, so BulletCaliber stays 0 in that branch. The
            // caliber row is only written for custom bullets.
            if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture))
            {
                // In this branch the BulletId session value is treated as an ammunition id, not a
                // bullet id.
                Belvalia.ModelLayer.Models.Ammunition anAmmunition;
                anAmmunition = null;
                // A ValidationException on lookup is swallowed. The weight then stays 0 and the
                // manufacturer and description text stay empty, so the review still renders.
                try
                {
                    // Only ValidationException is caught here. Any other exception from the lookup
                    // propagates out of this method.
                    anAmmunition = Belvalia.BusinessLayer.Ammunition.GetAmmunitionByAmmunitionId(Convert.ToInt64(Session["BulletId"], CultureInfo.InvariantCulture));
                }
                catch (ValidationException)
                {
                }
                if (anAmmunition != null)
                {
                    BulletWeight = Convert.ToDouble(anAmmunition.AmmunitionWeight, CultureInfo.InvariantCulture);
                    Manufacturer = anAmmunition.ManufacturerName;
                    // Example: a cartridge "X" with description "Y" gives "X -- Y", which appears
                    // in the Ammunition row.
                    BulletTypeBCSource = anAmmunition.Cartridge + " -- " + anAmmunition.AmmunitionDescription;
                }
            }
            else
            {
                // For custom ammunition, and for any type that is not FactoryAmmunition, BulletId
                // is looked up as a bullet.
                Bullet aBullet;
                aBullet = null;
                try
                {
                    // As in the factory branch, a ValidationException leaves every bullet value at
                    // its default.
                    aBullet = Bullets.GetBulletByBulletId(Convert.ToInt64(Session["BulletId"], CultureInfo.InvariantCulture));
                }
                catch (ValidationException)
                {
                }
                if (aBullet != null)
                {
                    BulletWeight = Convert.ToDouble(aBullet.BulletWeight, CultureInfo.InvariantCulture);
                    BulletCaliber = Convert.ToDouble(aBullet.BulletCaliber, CultureInfo.InvariantCulture);
                    Manufacturer = aBullet.ManufacturerName;
                    // Bullet type and BC source are joined the same way, as "type -- source", for
                    // the custom rows.
                    BulletTypeBCSource = aBullet.BulletType + " -- " + aBullet.BulletSource;
                }
            }
            // The coefficient type row is written first for every ammunition type.
            sb.Append(top);
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
            sb.Append("Ballistic Coefficient Type");
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
            // Any value other than true, including a missing IsG1 key, shows G7.
            if (IsG1 == true)
            {
                sb.Append("G1");
            }
            else
            {
                sb.Append("G7");
            }
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
            // Each row flips odd and swaps the opening markup, so rows alternate styles. The first
            // row uses the alternate style. Any row added or removed must keep this toggle after
            // it.
            if (odd == true)
            {
                odd = false;
                top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
            }
            else
            {
                odd = true;
                top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
            }

            // Custom ammunition adds four rows in this order: caliber, weight, manufacturer, and
            // type with BC source.
            if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.CustomAmmunition, CultureInfo.InvariantCulture))
            {
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Bullet Caliber (in)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                // "###0.####" keeps up to four decimals and drops trailing zeros, so 0.308 shows
                // "0.308", 0.30849 shows "0.3085", and a failed lookup shows "0".
                sb.Append(BulletCaliber.ToString("###0.####", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }

                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Bullet Weight (gr)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append(BulletWeight.ToString("###0.####", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }

                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                // The escaped backslash puts one backslash between the two words on the page.
                sb.Append("Manufacturer\\Brand");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append(Manufacturer);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }

                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Bullet Type And BC Source");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append(BulletTypeBCSource);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
            }
            else if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture))
            {
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Manufacturer\\Brand");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append(Manufacturer);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }

                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Ammunition");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                // This row shows the combined cartridge and description text built during the
                // ammunition lookup.
                sb.Append(BulletTypeBCSource);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }

                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Bullet Weight (gr)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                // Uses the same four-decimal weight format as the custom branch, so a failed
                // lookup shows "0".
                sb.Append(BulletWeight.ToString("###0.####", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
            }
            // The coefficient row and the velocity row follow for every ammunition type, before
            // the atmospheric rows.
            sb.Append(top);
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
            sb.Append("Ballistic Coefficient");
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
            // The format "###0.0###" always keeps one decimal place, so a coefficient of 0.5 shows
            // as "0.5" and 1 shows as "1.0".
            sb.Append(BallisticCoefficient.ToString("###0.0###", CultureInfo.InvariantCulture));
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
            if (odd == true)
            {
                odd = false;
                top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
            }
            else
            {
                odd = true;
                top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
            }
            sb.Append(top);
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
            sb.Append("Muzzle Velocity (f/s)");
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
            // The velocity is rounded to a whole number of feet per second, so 2750.6 shows as
            // "2751".
            sb.Append(MuzzleVelocity.ToString("###0", CultureInfo.InvariantCulture));
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
            if (odd == true)
            {
                odd = false;
                top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
            }
            else
            {
                odd = true;
                top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
            }

            // Each atmospheric option shows different rows. Temperature shows entered temperature,
            // pressure and humidity plus a computed density altitude. Altitude shows altitude and
            // computes density altitude from it. Density shows the stored altitude directly as
            // density altitude. Any other value shows fixed default figures.
            if (Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AtmosphericTypeOption.Temperature, CultureInfo.InvariantCulture))
            {
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Temperature (Degrees F)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                // "##0.##" keeps at most two decimals and drops trailing zeros, so 59.456 shows
                // "59.46" and 70 shows "70".
                sb.Append(Temperature.ToString("##0.##", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Pressure (Hg)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                // Pressure is shown with the same two-decimal format as temperature and humidity.
                sb.Append(Pressure.ToString("##0.##", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Humidity (%)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append(Humidity.ToString("##0.##", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
                // For this option, the altitude from session is replaced by the value computed
                // from the weather inputs.
                Altitude = 0;
                // GetDensityAltitude turns a null result or any value below 1 into 0, so this row
                // can show "0".
                Altitude = GetDensityAltitude(Temperature, Pressure, Humidity);
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Density Altitude (Feet)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                // "#####0" rounds to whole feet and never prints a decimal point.
                sb.Append(Altitude.ToString("#####0", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                // The last row of each branch has no toggle, because only the table bottom follows
                // it.
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
            }
            else if (Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AtmosphericTypeOption.Altitude, CultureInfo.InvariantCulture))
            {
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Altitude (Feet)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                // Here Altitude is still the session value, shown as it was entered.
                sb.Append(Altitude.ToString("#####0", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Temperature (Degrees F)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append(Temperature.ToString("##0.##", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Humidity (%)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append(Humidity.ToString("##0.##", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
                double DensityAltitude = 0;
                // The density altitude is computed from the session altitude with the entered
                // temperature and humidity. The session pressure is not used in this branch.
                DensityAltitude = GetDensityAltitudeForAltitude(Altitude, Temperature, Humidity);
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Density Altitude (Feet)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append(DensityAltitude.ToString("#####0", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
            }
            else if (Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AtmosphericTypeOption.Density, CultureInfo.InvariantCulture))
            {
                // Under Density the value stored in Altitude is displayed as density altitude without
                // any conversion.
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Density Altitude (Feet)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                // Example: a stored value of 6500 shows as "6500", and 6500.4 also shows as
                // "6500".
                sb.Append(Altitude.ToString("#####0", CultureInfo.InvariantCulture));
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
            }
            else
            {
                // Other atmospheric types, including None, show fixed figures and not the session
                // values.
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Altitude (Feet)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                // These fixed figures are written as literal strings, so no number format applies
                // and they do not change with session values.
                sb.Append("2500");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Temperature (Degrees F)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append("50");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Pressure (Hg)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append("27.32");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
                if (odd == true)
                {
                    odd = false;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableRowTop;
                }
                else
                {
                    odd = true;
                    top = Belvalia.ReticleCalculator.Properties.Resources.InputTableAlternateRowTop;
                }
                sb.Append(top);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableLeftColumnTop);
                sb.Append("Humidity (%)");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnTop);
                sb.Append("50");
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableColumnBottom);
                sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableRowBottom);
            }
            // Closes the table that InputTableTop opened, after whichever atmospheric branch ran.
            sb.Append(Belvalia.ReticleCalculator.Properties.Resources.InputTableBottom);
            // The dialog gets new markup on each first load. On postbacks this method is not
            // called, so the dialog keeps what the page restored.
            ReviewInputWindow.SetDialogMessage(sb.ToString());
        }

        /// <summary>
        /// Method LoadBestReticles
        /// </summary>
        private void LoadBestReticles()
        {
            // All matching inputs come from session values set on the earlier pages. Missing keys
            // convert to 0, or to false for IsG1.
            double BallisticCoefficient = Convert.ToDouble(Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
            // Elevation is read from the Altitude key, the same value that the review shows either
            // as altitude or as density altitude, depending on the atmospheric type.
            double MuzzleVelocity = Convert.ToDouble(Session["MuzzleVelocity"], CultureInfo.InvariantCulture);
            double Elevation = Convert.ToDouble(Session["Altitude"], CultureInfo.InvariantCulture);
            double Temperature = Convert.ToDouble(Session["Temperature"], CultureInfo.InvariantCulture);
            double Pressure = Convert.ToDouble(Session["Pressure"], CultureInfo.InvariantCulture);
            double Humidity = Convert.ToDouble(Session["Humidity"], CultureInfo.InvariantCulture);
            //analyze 600
            _Recticle600Match = new ReticleMatch();
            // Both ranges use the same inputs. The atmospheric type is passed along so the matcher
            // can interpret altitude, temperature and pressure.
            _Recticle600Match.Match600Reticle(Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture), BallisticCoefficient, MuzzleVelocity, Elevation, Temperature, Pressure, Humidity, Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture));
            //analyze 1000
            _Recticle1000Match = new ReticleMatch();
            // Each range has its own ReticleMatch object. The 600 lists and zero are read only
            // from the first object, and the 1000 ones only from the second.
            _Recticle1000Match.Match1000Reticle(Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture), BallisticCoefficient, MuzzleVelocity, Elevation, Temperature, Pressure, Humidity, Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture));
            // The review dialog is built after matching on every first load, so it reflects the
            // inputs that were just matched.
            LoadReviewDialog();
        }

        /// <summary>
        /// Rebuilds the 600 scope list on postbacks from the reticle id that LoadReticle600Data
        /// saved in session. It does not touch the match object, which is null on a postback.
        /// </summary>
        private void ReLoad600ScopeLists()
        {
            // A missing key converts to 0, which skips the rebuild below.
            long lId = Convert.ToInt64(Session["Reticle600Id"], CultureInfo.InvariantCulture);
            // An id of 0 or less means no reticle was chosen, for example after a restart. The
            // holder and label are then left untouched.
            if (lId > 0)
            {
                IList<Scope> lScopeList = null;
                // The full scope list is fetched again on every postback and filtered here, not by
                // the lookup.
                lScopeList = Scopes.GetAllScopes(true);
                Literal liTag = null;
                Literal liEndTag = null;
                Literal anchorLink = null;
                // Dynamic controls are not kept between requests, so the list is built again from
                // the full scope catalogue each time.
                Scope600ListHolder.Controls.Clear();
                // A null scope list leaves the holder empty, but the label is still set below.
                if (lScopeList != null)
                {
                    foreach (Scope anScope in lScopeList)
                    {
                        if (anScope.ScopeReticles != null)
                        {
                            foreach (ScopeReticle aScopeReticle in anScope.ScopeReticles)
                            {
                                // Example: with session id 9, a scope carrying reticles 4 and 9
                                // yields one list item, and a scope carrying neither adds nothing.
                                if (aScopeReticle.ReticleId == lId)
                                {
                                    liTag = new Literal();
                                    liTag.Text = "<li>";
                                    liEndTag = new Literal();
                                    liEndTag.Text = "</li>";
                                    Scope600ListHolder.Controls.Add(liTag);
                                    anchorLink = new Literal();
                                    // The anchor opens the scope's web link in a new tab, with the
                                    // scope name as its text.
                                    anchorLink.Text = "<a target=" + '"' + "_blank" + '"' + " href=" + '"' + anScope.ScopeWebLink + '"' + ">" + anScope.ScopeName + "</a>";
                                    Scope600ListHolder.Controls.Add(anchorLink);
                                    Scope600ListHolder.Controls.Add(liEndTag);
                                    // The break lists each scope at most once, even if it carries
                                    // the same reticle twice.
                                    break;
                                }
                            }
                        }
                    }
                }
                // The label is set after any rebuild, even when no scope matched and the list is
                // empty.
                Scope600Label.Text = "Available Scope List";
            }
        }

        /// <summary>
        /// Does for the 1000 list on postbacks what ReLoad600ScopeLists does for the 600 list,
        /// reading Reticle1000Id instead.
        /// </summary>
        private void ReLoad1000ScopeLists()
        {
            long lId = Convert.ToInt64(Session["Reticle1000Id"], CultureInfo.InvariantCulture);
            // This follows the same rule as ReLoad600ScopeLists: nothing is rebuilt until a
            // positive 1000 reticle id is in session.
            if (lId > 0)
            {
                IList<Scope> lScopeList = null;
                // The whole catalogue is fetched again and filtered against the 1000 id.
                lScopeList = Scopes.GetAllScopes(true);
                Literal liTag = null;
                Literal liEndTag = null;
                Literal anchorLink = null;
                // Clearing first keeps a second call in the same request from doubling the items.
                Scope1000ListHolder.Controls.Clear();
                if (lScopeList != null)
                {
                    foreach (Scope anScope in lScopeList)
                    {
                        if (anScope.ScopeReticles != null)
                        {
                            foreach (ScopeReticle aScopeReticle in anScope.ScopeReticles)
                            {
                                // Only scopes that carry the session reticle id add an item, and
                                // at most one each because of the break.
                                if (aScopeReticle.ReticleId == lId)
                                {
                                    liTag = new Literal();
                                    liTag.Text = "<li>";
                                    liEndTag = new Literal();
                                    liEndTag.Text = "</li>";
                                    Scope1000ListHolder.Controls.Add(liTag);
                                    anchorLink = new Literal();
                                    anchorLink.Text = "<a target=" + '"' + "_blank" + '"' + " href=" + '"' + anScope.ScopeWebLink + '"' + ">" + anScope.ScopeName + "</a>";
                                    Scope1000ListHolder.Controls.Add(anchorLink);
                                    Scope1000ListHolder.Controls.Add(liEndTag);
                                    break;
                                }
                            }
                        }
                    }
                }
                // As in the 600 version, the label is set even when no scope carries the reticle.
                Scope1000Label.Text = "Available Scope List";
            }
        }

        /// <summary>
        /// Fills the 600 section for one reticle id. It needs _Recticle600Match from
        /// LoadBestReticles, because it computes the sight-in zero on that object and runs
        /// Check600ForError on its lists.
        /// </summary>
        private void LoadReticle600Data(long reticleId)
        {
            double BallisticCoefficient = Convert.ToDouble(Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
            double MuzzleVelocity = Convert.ToDouble(Session["MuzzleVelocity"], CultureInfo.InvariantCulture);
            double Elevation = Convert.ToDouble(Session["Altitude"], CultureInfo.InvariantCulture);
            double Temperature = Convert.ToDouble(Session["Temperature"], CultureInfo.InvariantCulture);
            double Pressure = Convert.ToDouble(Session["Pressure"], CultureInfo.InvariantCulture);
            double Humidity = Convert.ToDouble(Session["Humidity"], CultureInfo.InvariantCulture);
            // This call fills OptimumReticle600Zero, which the text below reads, so it must come
            // before that text is built.
            _Recticle600Match.GetOptimumSiteIn600(reticleId, Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture), BallisticCoefficient, MuzzleVelocity, Elevation, Temperature, Pressure, Humidity, Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture));
            // The id is saved before the error check and before any postback, because
            // Check600ForError and ReLoad600ScopeLists read it back from session.
            Session["Reticle600Id"] = reticleId;
            Belvalia.ModelLayer.Models.Reticle aReticle = null;
            // The reticle record is used without a null check, so the id must belong to an
            // existing reticle.
            aReticle = Reticles.GetReticleByReticleId(reticleId);
            Reticle600Name.Text = "Velocity™ 600 " + aReticle.ReticleName + " Reticle";
            // Example: with UploadLocation "U", id 12 and image "r.png", the src is
            // "U/Uploads/Reticles/12/Image/r.png". A missing setting makes the src start with
            // "/Uploads".
            string reticleImageLink = "<img src=" + '"' + ConfigurationManager.AppSettings["UploadLocation"] + "/Uploads/Reticles/" + reticleId + "/Image/" + aReticle.ReticleImage + '"' + " />";
            // The image opens the reticle detail link in a new tab, and DetailLink600 points to
            // the same address.
            Image600Link.Text = "<a target=" + '"' + "_blank" + '"' + " href=" + '"' + aReticle.ReticleDetailLink + '"' + ">" + reticleImageLink + "</a>";
            DetailLink600.NavigateUrl = aReticle.ReticleDetailLink;
            // JavaScriptStringEncode escapes quotes and backslashes so the web link fits inside
            // the single-quoted script string. The return false keeps the button from posting
            // back.
            Detail600Button.OnClientClick = "window.open('" + HttpUtility.JavaScriptStringEncode(aReticle.ReticleWebLink) + "');return false;";
            // A zero of 0 or less leaves the text empty instead of showing a non-positive
            // distance. The format "####.####" drops trailing zeros, so 312.5 shows as "312.5".
            if (_Recticle600Match.OptimumReticle600Zero > 0)
            {
                Optimum600Text.Text = "For Optimum Results Sight In Center Crosshair @ " + (_Recticle600Match.OptimumReticle600Zero).ToString("####.####", CultureInfo.InvariantCulture) + " Yards";
            }
            else
            {
                Optimum600Text.Text = string.Empty;
            }
            //Reload scope list with scopes that contain reticle
            IList<Scope> lScopeList = null;
            // This is the same scope search as ReLoad600ScopeLists, but it matches against the id
            // passed in, not the session value.
            lScopeList = Scopes.GetAllScopes(true);
            Literal liTag = null;
            Literal liEndTag = null;
            Literal anchorLink = null;
            // The holder is cleared first so that repeated loads do not stack duplicate list
            // items.
            Scope600ListHolder.Controls.Clear();
            if (lScopeList != null)
            {
                foreach (Scope anScope in lScopeList)
                {
                    if (anScope.ScopeReticles != null)
                    {
                        // Each scope is listed at most once. The break stops after the first of
                        // its reticles that matches, even if the scope carries the same reticle
                        // more than once.
                        foreach (ScopeReticle aScopeReticle in anScope.ScopeReticles)
                        {
                            if (aScopeReticle.ReticleId == reticleId)
                            {
                                liTag = new Literal();
                                liTag.Text = "<li>";
                                liEndTag = new Literal();
                                liEndTag.Text = "</li>";
                                Scope600ListHolder.Controls.Add(liTag);
                                anchorLink = new Literal();
                                anchorLink.Text = "<a target=" + '"' + "_blank" + '"' + " href=" + '"' + anScope.ScopeWebLink + '"' + ">" + anScope.ScopeName + "</a>";
                                Scope600ListHolder.Controls.Add(anchorLink);
                                Scope600ListHolder.Controls.Add(liEndTag);
                                // The break stops scanning this scope's reticles once it has been
                                // listed.
                                break;
                            }
                            else
                            {
                                // A non-matching reticle just moves the scan on, with the same
                                // effect as reaching the end of the loop body.
                                continue;
                            }
                        }
                    }
                }
            }
            // The label is set here and may be blanked again by the warning branch below.
            Scope600Label.Text = "Available Scope List";
            // The zero text is stored before the warning branch may clear the label, so the
            // session keeps the computed text even when the page shows the warning.
            Session["Optimum600"] = Optimum600Text.Text;
            // When _Ignore600Error is false, the error check decides between the warning and the
            // normal display. Nothing shown in this class sets it to true.
            if (_Ignore600Error == false)
            {
                // On a deviation, the reticle name, image, detail links, scope list and zero text
                // are all cleared and replaced by the warning text. The print button stays visible
                // either way.
                if (Check600ForError() == true)
                {
                    string Message600 = string.Empty;
                    string Message600Text = string.Empty;
                    Message600 = "<span class=" + '"' + "PageMessage" + '"' + ">" + Message600Text + "</span>";
                    // The warning names the chosen reticle, even though the reticle name label
                    // itself is blanked below.
                    Message600Text = "The Velocity™ 600 " + aReticle.ReticleName + " reticle represents the closest match to the data you entered for your ballistic profile, that is specific to your rifle.<br /><br />Please click on the “Show Detailed Results” button to determine if this reticle match meets your accuracy requirements.<br /><br />For optimum reticle accuracy (performance), Belvalia Optics recommends that you maintain .5 MOA, or less, deviation at your intended shooting distances. (e.g. 200-500 yards would have less than .5 MOA deviation)";
                    Message600 = Message600 + "<span class=" + '"' + "PageMessageSmall" + '"' + ">" + Message600Text + "</span>";
                    // The warning takes the place of the reticle details in the 600 section.
                    Scope600NotFound.Text = Message600;
                    // Hiding and blanking these leaves only the warning and the print button in
                    // the 600 section.
                    Image600Link.Visible = false;
                    DetailLink600.Visible = false;
                    Reticle600Name.Text = string.Empty;
                    Detail600Button.Visible = false;
                    // Clearing removes the list items added earlier in this same call.
                    Scope600ListHolder.Controls.Clear();
                    Scope600Label.Text = string.Empty;
                    Optimum600Text.Text = string.Empty;
                    PrintButton600.Visible = true;
                }
                else
                {
                    // In the normal case the warning is blanked and every detail control is shown,
                    // so visibility never depends on the markup defaults.
                    Scope600NotFound.Text = string.Empty;
                    Image600Link.Visible = true;
                    DetailLink600.Visible = true;
                    Detail600Button.Visible = true;
                    PrintButton600.Visible = true;
                }
            }
            else
            {
                // With the check skipped, the section is shown the same way as when no deviation
                // is found.
                Scope600NotFound.Text = string.Empty;
                Image600Link.Visible = true;
                DetailLink600.Visible = true;
                Detail600Button.Visible = true;
                PrintButton600.Visible = true;
            }
        }

        /// <summary>
        /// This is the 1000 counterpart of LoadReticle600Data and needs _Recticle1000Match from
        /// LoadBestReticles in the same request.
        /// </summary>
        private void LoadReticle1000Data(long reticleId)
        {
            double BallisticCoefficient = Convert.ToDouble(Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
            double MuzzleVelocity = Convert.ToDouble(Session["MuzzleVelocity"], CultureInfo.InvariantCulture);
            double Elevation = Convert.ToDouble(Session["Altitude"], CultureInfo.InvariantCulture);
            double Temperature = Convert.ToDouble(Session["Temperature"], CultureInfo.InvariantCulture);
            double Pressure = Convert.ToDouble(Session["Pressure"], CultureInfo.InvariantCulture);
            double Humidity = Convert.ToDouble(Session["Humidity"], CultureInfo.InvariantCulture);
            // This call fills OptimumReticle1000Zero, which the sight-in text below reads.
            _Recticle1000Match.GetOptimumSiteIn1000(reticleId, Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture), BallisticCoefficient, MuzzleVelocity, Elevation, Temperature, Pressure, Humidity, Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture));
            // This must be stored before Check1000ForError and before any postback, because both
            // read the id back from session.
            Session["Reticle1000Id"] = reticleId;
            Belvalia.ModelLayer.Models.Reticle aReticle = null;
            // As in the 600 section, the record is used without a null check, so the id must
            // belong to an existing reticle.
            aReticle = Reticles.GetReticleByReticleId(reticleId);
            Reticle1000Name.Text = "Velocity™ 1000 " + aReticle.ReticleName + " Reticle";
            // The image path has the same layout as in the 600 section, built with the 1000
            // reticle id.
            string reticleImageLink = "<img src=" + '"' + ConfigurationManager.AppSettings["UploadLocation"] + "/Uploads/Reticles/" + reticleId + "/Image/" + aReticle.ReticleImage + '"' + " />";
            Image1000Link.Text = "<a target=" + '"' + "_blank" + '"' + " href=" + '"' + aReticle.ReticleDetailLink + '"' + ">" + reticleImageLink + "</a>";
            DetailLink1000.NavigateUrl = aReticle.ReticleDetailLink;
            // The web link is escaped for the single-quoted script string, and returning false
            // keeps the click on the client side.
            Detail1000Button.OnClientClick = "window.open('" + HttpUtility.JavaScriptStringEncode(aReticle.ReticleWebLink) + "');return false;";
            // Only a positive 1000 zero is shown, using the same format as the 600 text.
            if (_Recticle1000Match.OptimumReticle1000Zero > 0)
            {
                Optimum1000Text.Text = "For Optimum Results Sight In Center Crosshair @ " + (_Recticle1000Match.OptimumReticle1000Zero).ToString("####.####", CultureInfo.InvariantCulture) + " Yards";
            }
            else
            {
                Optimum1000Text.Text = string.Empty;
            }
            //Reload scope list with scopes that contain reticle
            IList<Scope> lScopeList = null;
            lScopeList = Scopes.GetAllScopes(true);
            Literal liTag = null;
            Literal liEndTag = null;
            Literal anchorLink = null;
            // The holder is emptied before the items for this reticle are added.
            Scope1000ListHolder.Controls.Clear();
            if (lScopeList != null)
            {
                foreach (Scope anScope in lScopeList)
                {
                    if (anScope.ScopeReticles != null)
                    {
                        foreach (ScopeReticle aScopeReticle in anScope.ScopeReticles)
                        {
                            // Only the first matching reticle of a scope adds an item, so each
                            // scope appears at most once.
                            if (aScopeReticle.ReticleId == reticleId)
                            {
                                liTag = new Literal();
                                liTag.Text = "<li>";
                                liEndTag = new Literal();
                                liEndTag.Text = "</li>";
                                Scope1000ListHolder.Controls.Add(liTag);
                                anchorLink = new Literal();
                                anchorLink.Text = "<a target=" + '"' + "_blank" + '"' + " href=" + '"' + anScope.ScopeWebLink + '"' + ">" + anScope.ScopeName + "</a>";
                                Scope1000ListHolder.Controls.Add(anchorLink);
                                Scope1000ListHolder.Controls.Add(liEndTag);
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
            }
            // The label is set here and may be cleared by the warning branch below.
            Scope1000Label.Text = "Available Scope List";
            // The text is stored before the warning branch can blank the label.
            Session["Optimum1000"] = Optimum1000Text.Text;
            // This follows the same display rule as the 600 section. A deviation beyond ±0.5
            // replaces every reticle detail with the warning.
            if (_Ignore1000Error == false)
            {
                // A true result hides the 1000 details and shows the warning instead.
                if (Check1000ForError() == true)
                {
                    string Message1000 = string.Empty;
                    string Message1000Text = string.Empty;
                    Message1000 = "<span class=" + '"' + "PageMessage" + '"' + ">" + Message1000Text + "</span>";
                    // The sample range in this text, 200-800 yards, differs from the 200-500 in
                    // the 600 text.
                    Message1000Text = "The Velocity™ 1000 " + aReticle.ReticleName + " reticle represents the closest match to the data you entered for your ballistic profile, that is specific to your rifle.<br /><br />Please click on the “Show Detailed Results” button to determine if this reticle match meets your accuracy requirements.<br /><br />For optimum reticle accuracy (performance), Belvalia Optics recommends that you maintain .5 MOA, or less, deviation at your intended shooting distances. (e.g. 200-800 yards would have less than .5 MOA deviation)";
                    Message1000 = Message1000 + "<span class=" + '"' + "PageMessageSmall" + '"' + ">" + Message1000Text + "</span>";
                    // The warning takes the place of the 1000 reticle details.
                    Scope1000NotFound.Text = Message1000;
                    Image1000Link.Visible = false;
                    DetailLink1000.Visible = false;
                    Reticle1000Name.Text = string.Empty;
                    Detail1000Button.Visible = false;
                    Scope1000ListHolder.Controls.Clear();
                    Scope1000Label.Text = string.Empty;
                    Optimum1000Text.Text = string.Empty;
                    PrintButton1000.Visible = true;
                }
                else
                {
                    // In the normal case every 1000 detail control is set visible and the warning
                    // text is emptied.
                    Scope1000NotFound.Text = string.Empty;
                    Image1000Link.Visible = true;
                    DetailLink1000.Visible = true;
                    Detail1000Button.Visible = true;
                    PrintButton1000.Visible = true;
                }
            }
            else
            {
                // With the check skipped, the display matches the no-deviation case.
                Scope1000NotFound.Text = string.Empty;
                Image1000Link.Visible = true;
                DetailLink1000.Visible = true;
                Detail1000Button.Visible = true;
                PrintButton1000.Visible = true;
            }
        }

        /// <summary>
        /// ****************************************************
        /// Event Handlers
        /// ****************************************************
        /// </summary>
        protected void SelectAmmunitionCrumb_Click(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response by raising
            // ThreadAbortException. The empty catch lets that expected exception pass without
            // further handling, and no code after the redirect runs.
            try
            {
                // GetSecureBase supplies the base address that every redirect in this class starts
                // with.
                Response.Redirect(SecureBase.GetSecureBase() + "/AmmunitionSelection.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Sends the user back to the bullet or factory ammunition page, whichever matches the
        /// session type.
        /// </summary>
        protected void BulletSelectionCrumb_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the CustomAmmunition and FactoryAmmunition types redirect. Any other type
                // leaves the user on this page.
                if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.CustomAmmunition, CultureInfo.InvariantCulture))
                {
                    Response.Redirect(SecureBase.GetSecureBase() + "/CustomAmmunition.aspx");
                }
                else if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture))
                {
                    Response.Redirect(SecureBase.GetSecureBase() + "/FactoryAmmunition.aspx");
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        protected void AtmosphericConditionsCrumb_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the weather input page, with the session values left as they are.
                Response.Redirect(SecureBase.GetSecureBase() + "/AtmosphericConditions.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        protected void ConfirmationCrumb_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes to the confirmation page, with the session values left as they are.
                Response.Redirect(SecureBase.GetSecureBase() + "/Confirmation.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// The back button goes to the same page as the confirmation crumb.
        /// </summary>
        protected void BackButton_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect(SecureBase.GetSecureBase() + "/Confirmation.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Runs on every request. The crumb text is set before the postback split, so both paths
        /// show the right label.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The crumb text follows the ammunition type on every request. A type that is neither
            // CustomAmmunition nor FactoryAmmunition leaves the text as it is in the markup.
            if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.CustomAmmunition, CultureInfo.InvariantCulture))
            {
                BulletSelectionCrumb.Text = "Bullet Selection >";
                BulletSelectionCrumb.ToolTip = "Bullet Selection";
            }
            else if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture))
            {
                BulletSelectionCrumb.Text = "Factory Ammunition >";
                BulletSelectionCrumb.ToolTip = "Factory Ammunition";
            }
            // A first request runs the full match and loads both reticles. A postback only
            // rebuilds the scope lists, because those are added as dynamic controls and are gone
            // after each round trip, while the other labels keep their values.
            if (!Page.IsPostBack)
            {
                // A missing or false Accepted value sends the user to Default.aspx.
                if (Convert.ToBoolean(Session["Accepted"], CultureInfo.InvariantCulture) == false)
                {
                    // This redirect sits outside any try block, so it ends the request here and
                    // the matching below does not run for such a visit.
                    Response.Redirect(SecureBase.GetSecureBase() + "/Default.aspx");
                }
                //determine best reticle matches
                LoadBestReticles();
                // The first entry of each mean list is taken as the best match on first load, so
                // LoadBestReticles must run first and each list must hold at least one entry here.
                LoadReticle600Data(_Recticle600Match.Reticle600MeanList[0].ReticleId);
                // The 1000 section is loaded after the 600 section, so an exception in the 600
                // load also stops the 1000 one.
                LoadReticle1000Data(_Recticle1000Match.Reticle1000MeanList[0].ReticleId);
            }
            else
            {
                // Postbacks rebuild from the reticle ids kept in session, not from the match
                // objects, because those fields are empty on a new page instance.
                ReLoad600ScopeLists();
                // The order does not matter here, because each method touches only its own holder
                // and label.
                ReLoad1000ScopeLists();
            }
        }

        /////////////////////////////////////////////////////////////////Bottom Buttons/////////////////////////////////////////////////////////////////////
        protected void RestartButton_Click(object sender, EventArgs e)
        {
            // The try covers the whole reset, so the redirect's ThreadAbortException is caught
            // only after every value is written.
            try
            {
                // Every wizard value is reset to its default so that the next run starts empty.
                // Clearing Accepted sends a direct visit to this page back to Default.aspx.
                Session["Accepted"] = false;
                // Enum values are stored as they are, and readers get them back with
                // Convert.ToInt32, which accepts enum values.
                Session["AmmunitionType"] = AmmunitionTypeOption.None;
                Session["MuzzleVelocity"] = 0;
                Session["BallisticCoefficient"] = 0;
                Session["BulletId"] = 0;
                // IsG1 is reset to true, so a new run starts with the G1 coefficient type.
                Session["IsG1"] = true;
                Session["AtmosphericType"] = AtmosphericTypeOption.None;
                Session["Temperature"] = 0;
                Session["Pressure"] = 0;
                Session["Humidity"] = 0;
                Session["Altitude"] = 0;
                // Resetting the ids to 0 makes the reload of the scope lists skip, since it only
                // rebuilds for positive ids.
                Session["Reticle600Id"] = 0;
                Session["Reticle1000Id"] = 0;
                // Both sight-in texts saved by the LoadReticle methods are emptied.
                Session["Optimum600"] = string.Empty;
                Session["Optimum1000"] = string.Empty;
                // Restart sends the user to the ammunition selection page, the same target as
                // SelectAmmunitionCrumb.
                Response.Redirect(SecureBase.GetSecureBase() + "/AmmunitionSelection.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }
    }
}
