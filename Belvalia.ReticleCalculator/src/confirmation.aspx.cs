/*
 * Confirms the ammunition and atmospheric inputs that earlier pages left in session state, lets
 * the user edit them, and sends the user on to the results page. Page_Load builds the labels and
 * editors from Session["AtmosphericType"] and Session["AmmunitionType"], then on the first request
 * fills read-only labels from session and shows a computed density altitude.
 * RadAjaxManager_AjaxRequest re-checks single fields as the user types and refreshes that density
 * altitude. ModifyButton_Click swaps the read-only labels for editors, and BestReticleButton_Click
 * checks the values, writes them back to session and redirects to Results.aspx.
 * ModifyButton.Visible decides where values are read from: session while the button is shown, the
 * editors once it is hidden.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Threading;
using System.Globalization;

using Telerik.Web.UI;

using Belvalia.SharedLibrary;
using Enumerations = Belvalia.SharedLibrary.Enumerations;
using Belvalia.ModelLayer.Models;
using Belvalia.WebLibrary;
using Belvalia.BusinessLayer;
using Belvalia.Reticle;

namespace Belvalia.ReticleCalculator {
    /// <summary>
    /// Summary description for Confirmation.
    /// </summary>
	public partial class Confirmation : WebpageBase {

		#region Local Procedures

		/// <summary>
		/// Get density altitude
		/// </summary>
		/// <param name="temperature"></param>
		/// <param name="pressure"></param>
		/// <param name="humidity"></param>
		/// <returns></returns>
		private double GetDensityAltitude (double temperature, double pressure, double humidity) {

			// A new Atmosphere is built on every call, so no state carries over between
			// calculations or between requests.
			Belvalia.Reticle.Atmosphere oAtmosphere = new Belvalia.Reticle.Atmosphere ();
			// The first argument is fixed at 0 and the pressure comes from the caller, which is
			// the reverse of GetDensityAltitudeForAltitude. The mode value 4 is passed as it
			// stands.
			oAtmosphere.Calc (0, pressure, temperature, humidity, 4);

			// A null result from the atmosphere model becomes 0 rather than an exception, so every
			// caller can format the value without checking it.
			double? dblDensityAlt = oAtmosphere.GetDensityAltitude (); // Get Density Altitude in ft
			if (dblDensityAlt == null) {
				return 0;
			}

			// Results below 1 foot are clamped to 0. For example, -350.7 or 0.6 both come back as
			// 0, so the page never shows a negative density altitude from this method.
			if (((double) dblDensityAlt < 1) && dblDensityAlt != null) {
				return 0;
			}

			// Only values of 1 or more reach this line. For example, 3124.4 is returned unchanged
			// and later shown as "3124" by the "#####0" format.
			return (double) dblDensityAlt;
		}

        /// <summary>
        /// Get density altitude
        /// </summary>
        /// <param name="altitude"></param>
        /// <param name="temperature"></param>
        /// <param name="humidity"></param>
        /// <returns></returns>
		private double GetDensityAltitudeForAltitude (double altitude, double temperature, double humidity) {

			// This is the altitude-based path, used when the user entered altitude, temperature
			// and humidity but no pressure.
			Belvalia.Reticle.Atmosphere oAtmosphere = new Belvalia.Reticle.Atmosphere ();
			// Altitude is passed in the first position and a fixed 29.92 in the pressure position,
			// with mode value 3. Only altitude, temperature and humidity vary between calls.
			oAtmosphere.Calc (altitude, 29.92, temperature, humidity, 3);

			double? dblDensityAlt = oAtmosphere.GetDensityAltitude (); // Get Density Altitude in ft
			if (dblDensityAlt == null) {
				return 0;
			}

			// The same clamping as GetDensityAltitude applies here: a null result or one below 1
			// gives 0.
			if (((double) dblDensityAlt < 1) && dblDensityAlt != null) {
				return 0;
			}

			return (double) dblDensityAlt;
		}

		#endregion

		#region Events

        /// <summary>
        /// Page load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e) {

			// The handler and client event names are attached on every request, including
			// postbacks and AJAX callbacks, because event wiring is not kept between requests.
			RadAjaxManager manager = RadAjaxManager.GetCurrent (Page);
			// These name client-side JavaScript functions that run at the start and end of each
			// AJAX request; they must exist in the page markup.
			manager.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
			manager.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";
			// Without this subscription the AtmosphereChanged, BallisticCoefficientChanged and
			// MuzzleVelocityChanged arguments sent from the client would reach no server code.
			manager.AjaxRequest += new RadAjaxControl.AjaxRequestDelegate (RadAjaxManager_AjaxRequest);

			// Labels, tab order and editor limits are set on full page loads and ordinary
			// postbacks but not on AJAX callbacks, so a callback does not reset the controls the
			// user is editing.
			if (!manager.IsAjaxRequest) {
				// Configure tab indices
				SelectAmmunitionCrumb.TabIndex = 1;
				// Tab indices follow the visual order: breadcrumbs first, then the ballistic
				// coefficient and muzzle velocity editors, then the four atmospheric editors, then
				// the action buttons.
				BulletSelectionCrumb.TabIndex = 2;
				AtmosphericConditionsCrumb.TabIndex = 3;
				BallisticCoefficientText.TabIndex = 4;
				MuzzleVelocityText.TabIndex = 5;
				TextBox1.TabIndex = 6;
				TextBox2.TabIndex = 7;
				TextBox3.TabIndex = 8;
				TextBox4.TabIndex = 9;
				BestReticleButton.TabIndex = 10;
				BackButton.TabIndex = 11;
				RestartButton.TabIndex = 12;

				// Set bullet selection toolbar item title (ie.Basic Information, Bullet Selection, Factory Ammo)
                if (Convert.ToInt32(this.Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AmmunitionTypeOption.CustomAmmunition, CultureInfo.InvariantCulture)) {
					// The middle breadcrumb label depends on the ammunition path chosen earlier.
					// For any other AmmunitionType value, such as None, it keeps the text from the
					// markup.
					BulletSelectionCrumb.Text = "Bullet Selection >";
					BulletSelectionCrumb.ToolTip = "Bullet Selection";
                } else if (Convert.ToInt32(this.Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture)) {
					BulletSelectionCrumb.Text = "Factory Ammunition >";
					BulletSelectionCrumb.ToolTip = "Factory Ammunition";
				}

				// Convert.ToBoolean on a missing session key returns false, so an absent IsG1 is
				// shown as G7.
				bool blnIsG1 = Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture);
				BallisticCoefficientTypeLabel.Text = "Ballistic Coefficient Type";
				if (blnIsG1) {
					BallisticCoefficientTypeText.Text = "G1";
				} else {
					BallisticCoefficientTypeText.Text = "G7";
				}
                // Each atmospheric mode reuses TextBox1 to TextBox4 for different quantities, so a
                // box's meaning depends entirely on this session value. The branches below must
                // stay in step with the matching branches in BestReticleButton_Click and
                // RadAjaxManager_AjaxRequest.
                if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Default, CultureInfo.InvariantCulture)) {
					// Default mode has no editable fields. The trailing non-breaking spaces pad
					// the label so the fixed values line up with the other modes.
					TextBox1Label.Text = "Altitude (Feet)&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					TextBox1Label.ToolTip = "Altitude (Feet)";
					// Clearing AssociatedControlID stops the label from rendering a for attribute
					// that points at a hidden editor.
					TextBox1Label.AssociatedControlID = string.Empty;
					TextBox1.Visible = false;
					TextBox1.Value = 0;
                    // In Default mode these values are fixed display text only. The editors are
                    // hidden and set to 0, and nothing in this class writes these numbers to
                    // session.
                    TextBox1Text.Text = "2500<br />";

					TextBox2Label.Text = "Temperature (Degrees F)";
					TextBox2Label.ToolTip = "Temperature (Degrees F)";
					TextBox2Label.AssociatedControlID = string.Empty;
					TextBox2.Visible = false;
					TextBox2.Value = 0;
                    TextBox2Text.Text = "50<br />";

					TextBox3Label.Text = "Pressure (Hg)";
					TextBox3Label.ToolTip = "Pressure (Hg)";
					TextBox3Label.AssociatedControlID = string.Empty;
					TextBox3.Visible = false;
					TextBox3.Value = 0;
                    TextBox3Text.Text = "27.32<br />";

					TextBox4Label.Text = "Humidity (%)";
					TextBox4Label.ToolTip = "Humidity (%)";
					TextBox4Label.AssociatedControlID = string.Empty;
					TextBox4.Visible = false;
					TextBox4.Value = 0;
                    TextBox4Text.Text = "50<br />";
                } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Temperature, CultureInfo.InvariantCulture)) {
                    // In Temperature mode the user supplies temperature, pressure and humidity,
                    // and density altitude is derived and shown in TextBox4Text.
                    TextBox1Label.Text = "Temperature (Degrees F)";
					TextBox1Label.ToolTip = "Temperature (Degrees F)";
					TextBox1Label.AssociatedControlID = "TextBox1";
					TextBox1.Visible = true;
                    TextBox1Text.Text = "<br />";
					// MaxLength 6 allows a value such as "119.99" within the 20 to 120 range with
					// two decimals.
					TextBox1.MaxLength = 6;
					TextBox1.Type = NumericType.Number;
					TextBox1.NumberFormat.DecimalDigits = 2;
					// The RadNumericTextBox bounds are enforced by the control. The server-side
					// checks later only reject values of 0 or below, or a missing value.
					TextBox1.MaxValue = 120;
					TextBox1.MinValue = 20;

                    TextBox2Label.Text = "Pressure (Hg)";
					TextBox2Label.ToolTip = "Pressure (Hg)";
					TextBox2Label.AssociatedControlID = "TextBox2";
					TextBox2.Visible = true;
                    TextBox2Text.Text = "<br />";
					TextBox2.MaxLength = 5;
					TextBox2.Type = NumericType.Number;
					TextBox2.NumberFormat.DecimalDigits = 2;
					TextBox2.MaxValue = 32;
					TextBox2.MinValue = 18;

					TextBox3Label.Text = "Humidity (%)";
					TextBox3Label.ToolTip = "Humidity (%)";
					TextBox3Label.AssociatedControlID = "TextBox3";
					TextBox3.Visible = true;
                    TextBox3Text.Text = "<br />";
					TextBox3.MaxLength = 5;
					TextBox3.Type = NumericType.Number;
					TextBox3.NumberFormat.DecimalDigits = 2;
					TextBox3.MaxValue = 100;
					TextBox3.MinValue = 0;

					// TextBox4 is never edited in this mode. It stays hidden at 0, and its text
					// label holds the computed density altitude.
					TextBox4Label.Text = "Density Altitude (Feet)";
					TextBox4Label.ToolTip = "Density Altitude (Feet)";
					TextBox4Label.AssociatedControlID = string.Empty;
					TextBox4.Visible = false;
					TextBox4.Value = 0;
                    TextBox4Text.Text = "<br />";
                } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Altitude, CultureInfo.InvariantCulture)) {
                    // Altitude mode takes altitude, temperature and humidity. Pressure is not
                    // asked for, and the fixed pressure inside GetDensityAltitudeForAltitude is
                    // used instead.
                    TextBox1Label.Text = "Altitude (Feet)";
					TextBox1Label.ToolTip = "Altitude (Feet)";
					TextBox1Label.AssociatedControlID = "TextBox1";
					TextBox1.Visible = true;
                    TextBox1Text.Text = "<br />";
					TextBox1.MaxLength = 5;
					TextBox1.Type = NumericType.Number;
					// Zero decimal digits and a range of -5000 to 20000 mean whole feet, including
					// negative values, so 0 is a valid altitude here.
					TextBox1.NumberFormat.DecimalDigits = 0;
					TextBox1.MaxValue = 20000;
					TextBox1.MinValue = -5000;

					TextBox2Label.Text = "Temperature (Degrees F)";
					TextBox2Label.ToolTip = "Temperature (Degrees F)";
					TextBox2Label.AssociatedControlID = "TextBox2";
					TextBox2.Visible = true;
                    TextBox2Text.Text = "<br />";
					TextBox2.MaxLength = 6;
					TextBox2.Type = NumericType.Number;
					TextBox2.NumberFormat.DecimalDigits = 2;
					TextBox2.MaxValue = 120;
					TextBox2.MinValue = 20;

					TextBox3Label.Text = "Humidity (%)";
					TextBox3Label.ToolTip = "Humidity (%)";
					TextBox3Label.AssociatedControlID = "TextBox3";
					TextBox3.Visible = true;
                    TextBox3Text.Text = "<br />";
					TextBox3.MaxLength = 5;
					TextBox3.Type = NumericType.Number;
					TextBox3.NumberFormat.DecimalDigits = 2;
					TextBox3.MaxValue = 100;
					TextBox3.MinValue = 0;

					TextBox4Label.Text = "Density Altitude (Feet)";
					TextBox4Label.ToolTip = "Density Altitude (Feet)";
					TextBox4Label.AssociatedControlID = string.Empty;
					TextBox4.Visible = false;
					TextBox4.Value = 0;
                    TextBox4Text.Text = "<br />";
                } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Density, CultureInfo.InvariantCulture)) {
                    // In Density mode the user enters the density altitude directly in TextBox1,
                    // so no calculation is needed. The other three rows are emptied and hidden.
                    TextBox1Label.Text = "Density Altitude (Feet)";
					TextBox1Label.ToolTip = "Density Altitude (Feet)";
					TextBox1Label.AssociatedControlID = "TextBox1";
					TextBox1.Visible = true;
                    TextBox1Text.Text = "<br />";
					TextBox1.MaxLength = 5;
					TextBox1.Type = NumericType.Number;
					TextBox1.NumberFormat.DecimalDigits = 0;
					TextBox1.MaxValue = 20000;
					TextBox1.MinValue = -5000;

					// Blank labels and hidden editors leave the rows in the layout but show
					// nothing in them.
					TextBox2Label.Text = string.Empty;
					TextBox2Label.ToolTip = string.Empty;
					TextBox2Label.AssociatedControlID = string.Empty;
					TextBox2.Visible = false;
					TextBox2.Value = 0;
                    TextBox2Text.Text = "<br />";

					TextBox3Label.Text = string.Empty;
					TextBox3Label.ToolTip = string.Empty;
					TextBox3Label.AssociatedControlID = string.Empty;
					TextBox3.Visible = false;
					TextBox3.Value = 0;
                    TextBox3Text.Text = "<br />";

					TextBox4Label.Text = string.Empty;
					TextBox4Label.ToolTip = string.Empty;
					TextBox4Label.AssociatedControlID = string.Empty;
					TextBox4.Visible = false;
					TextBox4.Value = 0;
                    TextBox4Text.Text = "<br />";
                }
			}

            // Session values are read into the display only on the first request. Later postbacks
            // keep the posted editor values instead of reloading them from session.
            if (!Page.IsPostBack) {
                // Convert.ToBoolean returns false for a missing key, so a session that never set
                // Accepted is sent back to Default.aspx before anything else runs.
                if (!Convert.ToBoolean(this.Session["Accepted"], CultureInfo.InvariantCulture)) {
                    Response.Redirect(SecureBase.GetSecureBase().ToString() + "/Default.aspx");
                }

                // All editors start disabled so the page opens as a read-only confirmation.
                // ModifyButton_Click enables them.
                BallisticCoefficientText.Enabled =
                MuzzleVelocityText.Enabled =
                TextBox1.Enabled =
                TextBox2.Enabled =
                TextBox3.Enabled =
                TextBox4.Enabled = false;

				// Earlier reticle choices are cleared each time this page is first shown, so any
				// result stored from a previous run cannot carry over once the inputs change.
				Session["Reticle600Id"] = 0;
				Session["Reticle1000Id"] = 0;
				Session["Optimum600"] = string.Empty;
				Session["Optimum1000"] = string.Empty;

                if (Convert.ToDouble(Session["MuzzleVelocity"], CultureInfo.InvariantCulture) <= 0) {
                    try {
                        Response.Redirect(SecureBase.GetSecureBase().ToString() + "/AmmunitionSelection.aspx");
                    } catch (ThreadAbortException) {
                    }
                }

                // The ballistic coefficient gets the same guard. Either value at 0 or below means
                // the ammunition step is incomplete.
                if (Convert.ToDouble(Session["BallisticCoefficient"], CultureInfo.InvariantCulture) <= 0) {
                    try {
                        Response.Redirect(SecureBase.GetSecureBase().ToString() + "/AmmunitionSelection.aspx");
                    } catch (ThreadAbortException) {
                    }
                }

				double dblBulletWeight = 0;
                // Factory ammunition takes its weight from the ammunition record. Every other
                // AmmunitionType, custom or not, goes to the bullet table with the same BulletId.
                if (Convert.ToInt32(this.Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture)) {

					Belvalia.ModelLayer.Models.Ammunition oAmmunition = null;
                    // If the lookup returns null, the weight stays 0 and the page shows "0"
                    // instead of failing.
                    oAmmunition = Belvalia.BusinessLayer.Ammunition.GetAmmunitionByAmmunitionId(Convert.ToInt64(Session["BulletId"], CultureInfo.InvariantCulture));
					if (oAmmunition != null) {
                        dblBulletWeight = Convert.ToDouble(oAmmunition.AmmunitionWeight, CultureInfo.InvariantCulture);
					}

                } else {

					Bullet oBullet = null;
                    // BulletId is read as a long and passed to the bullet lookup. A missing key
                    // converts to 0.
                    oBullet = Belvalia.BusinessLayer.Bullets.GetBulletByBulletId(Convert.ToInt64(Session["BulletId"], CultureInfo.InvariantCulture));
					if (oBullet != null) {
                        dblBulletWeight = Convert.ToDouble(oBullet.BulletWeight, CultureInfo.InvariantCulture);
					}

				}
				// The "###0.####" format drops trailing zeros: a weight of 168 shows as "168" and
				// 55.5 as "55.5".
				TextBox5Text.Text = dblBulletWeight.ToString ("###0.####", CultureInfo.InvariantCulture);

                double dblBallisticCoefficient = Convert.ToDouble(Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
                double dblMuzzleVelocity = Convert.ToDouble(Session["MuzzleVelocity"], CultureInfo.InvariantCulture);

                // These limits apply to the editor that ModifyButton_Click later shows. A value
                // outside 0.075 to 1.25 is held back by the control.
                BallisticCoefficientText.MaxLength = 7;
                BallisticCoefficientText.Type = NumericType.Number;
                BallisticCoefficientText.NumberFormat.DecimalDigits = 4;
                BallisticCoefficientText.MaxValue = 1.25;
                BallisticCoefficientText.MinValue = 0.075;
                // The editor is loaded from session now, so ModifyButton_Click and
                // BestReticleButton_Click have a value to work with even if the user never types.
                BallisticCoefficientText.Value = Convert.ToDouble(Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
				// "###0.0###" keeps at least one decimal: 0.5 shows as "0.5" and 0.4567 as
				// "0.4567".
				TextBox6Text.Text = dblBallisticCoefficient.ToString ("###0.0###", CultureInfo.InvariantCulture);
                // The editor is hidden and the formatted label is shown instead until the user
                // asks to modify.
                BallisticCoefficientText.Visible = false;

				MuzzleVelocityText.MaxLength = 4;
				MuzzleVelocityText.Type = NumericType.Number;
				MuzzleVelocityText.NumberFormat.DecimalDigits = 0;
				MuzzleVelocityText.MaxValue = 5000;
				MuzzleVelocityText.MinValue = 400;
                MuzzleVelocityText.Value = Convert.ToDouble(Session["MuzzleVelocity"], CultureInfo.InvariantCulture);
				// "###0" rounds to whole feet per second: 2650.4 shows as "2650".
				TextBox7Text.Text = dblMuzzleVelocity.ToString ("###0", CultureInfo.InvariantCulture);
                MuzzleVelocityText.Visible = false;

                // Atmospheric values are copied from session into the editors first and then read
                // back, so the label and the later calculations use the same numbers.
                if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Altitude, CultureInfo.InvariantCulture)) {
                    TextBox1.Value = Convert.ToDouble(Session["Altitude"], CultureInfo.InvariantCulture);
                    TextBox2.Value = Convert.ToDouble(Session["Temperature"], CultureInfo.InvariantCulture);
                    TextBox3.Value = Convert.ToDouble(Session["Humidity"], CultureInfo.InvariantCulture);

                    decimal decAltitude = 0;
                    // A RadNumericTextBox value may be null, so each read falls back to 0 when
                    // empty.
                    if (TextBox1.Value != null) {
                        decAltitude = (decimal)TextBox1.Value;
					}

                    decimal decTemperature = 0;
                    if (TextBox2.Value != null) {
                        decTemperature = (decimal)TextBox2.Value;
					}

					decimal decHumidity = 0;
					if (TextBox3.Value != null) {
						decHumidity = (decimal) TextBox3.Value;
					}

                    double dblDensityAlt = 0;
					// The density altitude for the confirmation label is computed from altitude,
					// temperature and humidity on this first request. Later changes recompute it
					// in the AJAX handler.
					dblDensityAlt = GetDensityAltitudeForAltitude ((double) decAltitude, (double) decTemperature, (double) decHumidity);

                    // The editors are hidden again because the filled-in values are shown as plain
                    // text until the user clicks Modify.
                    TextBox1.Visible = false;
                    TextBox2.Visible = false;
                    TextBox3.Visible = false;
                    // Altitude is shown without decimals. For example, 2500.6 rounds to "2501".
                    TextBox1Text.Text = decAltitude.ToString ("#####0", CultureInfo.InvariantCulture) + "<br />";
					TextBox2Text.Text = decTemperature.ToString("##0.##", CultureInfo.InvariantCulture) + "<br />";
					TextBox3Text.Text = decHumidity.ToString("##0.##", CultureInfo.InvariantCulture) + "<br />";
					// TextBox4Text shows the clamped result, so a negative density altitude
					// appears as "0".
					TextBox4Text.Text = dblDensityAlt.ToString ("#####0", CultureInfo.InvariantCulture) + "<br />";
                    // Each mode returns straight away. Default mode has no branch here and keeps
                    // the fixed display text set above.
                    return;
                } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Density, CultureInfo.InvariantCulture)) {
                    // Density mode stores its density altitude under the Altitude session key, the
                    // same key BestReticleButton_Click writes in this mode.
                    TextBox1.Value = Convert.ToDouble(Session["Altitude"], CultureInfo.InvariantCulture);

                    // No calculation is needed in Density mode, because the entered value is shown
                    // directly in TextBox1Text.
                    decimal decDensityAlt = 0;
                    if (TextBox1.Value != null) {
                        decDensityAlt = (decimal)TextBox1.Value;
					}

                    TextBox1.Visible = false;
                    TextBox1Text.Text = decDensityAlt.ToString ("#####0", CultureInfo.InvariantCulture) + "<br />";
                    // TextBox2Text to TextBox4Text keep the "<br />" placeholders set earlier in
                    // this mode.
                    return;
                } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Temperature, CultureInfo.InvariantCulture)) {
                    // Temperature mode fills TextBox1, TextBox2 and TextBox3 with temperature,
                    // pressure and humidity, in the order of the labels set above.
                    TextBox1.Value = Convert.ToDouble(Session["Temperature"], CultureInfo.InvariantCulture);
                    TextBox2.Value = Convert.ToDouble(Session["Pressure"], CultureInfo.InvariantCulture);
                    TextBox3.Value = Convert.ToDouble(Session["Humidity"], CultureInfo.InvariantCulture);

                    decimal decTemperature = 0;
                    if (TextBox1.Value != null) {
                        decTemperature = (decimal)TextBox1.Value;
					}

                    decimal decPressure = 0;
                    if (TextBox2.Value != null) {
                        decPressure = (decimal)TextBox2.Value;
					}

                    decimal decHumidity = 0;
                    if (TextBox3.Value != null) {
                        decHumidity = (decimal)TextBox3.Value;
					}

                    double dblDensityAlt = 0;
					// This mode goes through GetDensityAltitude, because pressure is known and
					// altitude is not.
					dblDensityAlt = GetDensityAltitude ((double) decTemperature, (double) decPressure, (double) decHumidity);

                    TextBox1.Visible = false;
                    TextBox2.Visible = false;
                    TextBox3.Visible = false;
					// "##0.##" keeps up to two decimals: 59.456 shows as "59.46" and 60 as "60".
					TextBox1Text.Text = decTemperature.ToString ("##0.##", CultureInfo.InvariantCulture) + "<br />";
					TextBox2Text.Text = decPressure.ToString ("##0.##", CultureInfo.InvariantCulture) + "<br />";
					TextBox3Text.Text = decHumidity.ToString ("##0.##", CultureInfo.InvariantCulture) + "<br />";
					TextBox4Text.Text = dblDensityAlt.ToString ("#####0", CultureInfo.InvariantCulture) + "<br />";
                    // This return ends the first-request path, just as the other mode branches do.
                    return;
                }
            }
        }

        /// <summary>
        /// Back button event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BackButton_Click(object sender, EventArgs e) {
            // Back goes to the atmospheric conditions page. Session values are left untouched, so
            // that page can show them again.
            try {
                Response.Redirect(SecureBase.GetSecureBase().ToString() + "/AtmosphericConditions.aspx");
            } catch (ThreadAbortException) {
            }

        }

        /// <summary>
        /// Select ammunition crumb event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SelectAmmunitionCrumb_Click(object sender, EventArgs e) {
            try {
                Response.Redirect(SecureBase.GetSecureBase().ToString() + "/AmmunitionSelection.aspx");
            } catch (ThreadAbortException) {
            }

        }

        /// <summary>
        /// Bullet selection crumb button event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BulletSelectionCrumb_Click(object sender, EventArgs e) {
            try {
                // The target page depends on the ammunition path. With any other AmmunitionType
                // value, neither redirect runs and the click does nothing.
                if (Convert.ToInt32(this.Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AmmunitionTypeOption.CustomAmmunition, CultureInfo.InvariantCulture)) {
                    Response.Redirect(SecureBase.GetSecureBase().ToString() + "/CustomAmmunition.aspx");
                } else if (Convert.ToInt32(this.Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture)) {
                    // The catch around both redirects absorbs the ThreadAbortException raised when
                    // the response ends.
                    Response.Redirect(SecureBase.GetSecureBase().ToString() + "/FactoryAmmunition.aspx");
                }
            } catch (ThreadAbortException) {
            }
        }

        /// <summary>
        /// Atmostpheric crumb event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void AtmosphericConditionsCrumb_Click(object sender, EventArgs e) {
            try {
                Response.Redirect(SecureBase.GetSecureBase().ToString() + "/AtmosphericConditions.aspx");
            } catch (ThreadAbortException) {
            }
        }

        /// <summary>
        /// Best reticle button event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BestReticleButton_Click(object sender, EventArgs e) {
			try {
				// Earlier error text is cleared first, so only the first failing check below is
				// shown.
				PageEntryError.Text = string.Empty;

				// Check Ballistic Coefficient
				decimal decBallisticCoefficient = 0;
                // While ModifyButton is visible the user has not opened the editors, so session
                // values are used. Once it is hidden, the posted editor values are used instead.
                if (!ModifyButton.Visible) {
					if (BallisticCoefficientText.Value != null) {
						decBallisticCoefficient = (decimal) BallisticCoefficientText.Value;
					}
				} else {
					// Convert.ToDecimal accepts either the double stored by earlier pages or the
					// decimal this method stores, so the session type can differ from one round to
					// the next.
					decBallisticCoefficient = Convert.ToDecimal(Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
				}

				// An empty editor leaves 0 here, so an empty field and a non-positive one get the
				// same message.
				if (decBallisticCoefficient <= 0) {
					string strError = "Please enter a ballistic coefficient.";
					// The message is wrapped in a span with class PageError and the same text in
					// its title attribute, so it also shows as a tooltip.
					PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
					return;
				}

				// Check Muzzle Velocity
				decimal decMuzzleVelocity = 0;
                // Muzzle velocity follows the same session-or-editor rule and the same check for 0
                // or below.
                if (!ModifyButton.Visible) {
					if (MuzzleVelocityText.Value != null) {
						decMuzzleVelocity = (decimal) MuzzleVelocityText.Value;
					}
				} else {
					decMuzzleVelocity = Convert.ToDecimal(Session["MuzzleVelocity"], CultureInfo.InvariantCulture);
				}

				if (decMuzzleVelocity <= 0) {
					string strError = "Please enter a muzzle velocity.";
					PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
					return;
				}

                // Only the fields of the active atmospheric mode are checked and stored. In
                // Default mode none of the three branches run, and only ballistic coefficient and
                // muzzle velocity are saved.
                if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Altitude, CultureInfo.InvariantCulture)) {
					// Check Altitude
					decimal decAltitude = 0;
					// Altitude can be 0 or negative, so a flag records whether a value exists at
					// all instead of testing its sign.
					bool blnAltitude = false;
					if (!ModifyButton.Visible) {
						if (TextBox1.Value != null) {
							decAltitude = (decimal)TextBox1.Value;
							blnAltitude = true;
						}
					} else {
						decAltitude = Convert.ToDecimal(Session["Altitude"], CultureInfo.InvariantCulture);
						blnAltitude = true;
					}

					// An empty altitude editor fails here, while an altitude of 0 or -500 passes.
					if (!blnAltitude) {
						string strError = "Please enter a altitude.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						// These two labels are reset to their placeholder so the rows keep their
						// height after the partial update.
						TextBox2Text.Text = "<br />";
						TextBox3Text.Text = "<br />";
						return;
					}

					// Check Temperature
					decimal decTemperature = 0;
                    if (!ModifyButton.Visible) {
						if (TextBox2.Value != null) {
							decTemperature = (decimal)TextBox2.Value;
						}
					} else {
						decTemperature = Convert.ToDecimal(Session["Temperature"], CultureInfo.InvariantCulture);
					}

					// A temperature of 0 is rejected as if missing. The editor minimum of 20
					// already keeps real input above it.
					if (decTemperature <= 0) {
						string strError = "Please enter a temperature.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					// Check Humidity
					decimal decHumidity = -1;
                    // Humidity starts at -1, so an empty editor fails the check below while a real
                    // 0 percent passes.
                    if (!ModifyButton.Visible) {
						if (TextBox3.Value != null) {
							decHumidity = (decimal)TextBox3.Value;
						}
					} else {
						decHumidity = Convert.ToDecimal(Session["Humidity"], CultureInfo.InvariantCulture);
					}

					// Clearing TextBox4Text removes a density altitude that was computed from the
					// values now in error.
					if (decHumidity < 0) {
						string strError = "Please enter a humidity.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					// Values are written to session only after every check in this mode has
					// passed, so a failed check leaves session unchanged.
					Session["Altitude"] = decAltitude;
					Session["Temperature"] = decTemperature;
					// Pressure is not part of Altitude mode and is zeroed, so a value from another
					// mode does not linger.
					Session["Pressure"] = 0;
					Session["Humidity"] = decHumidity;
                } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Density, CultureInfo.InvariantCulture)) {
					// Check Density Altitude
					decimal decDensityAlt = 0;
					// Density altitude uses the same presence flag as altitude, because 0 and
					// negative feet are valid.
					bool blnDensityAlt = false;
					if (!ModifyButton.Visible) {
						if (TextBox1.Value != null) {
							decDensityAlt = (decimal)TextBox1.Value;
							blnDensityAlt = true;
						}
					} else {
						decDensityAlt = Convert.ToDecimal(Session["Altitude"], CultureInfo.InvariantCulture);
						blnDensityAlt = true;
					}

					if (!blnDensityAlt) {
						string strError = "Please enter a altitude.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox2Text.Text = "<br />";
						TextBox3Text.Text = "<br />";
						TextBox4Text.Text = "<br />";
						return;
					}

					// The density altitude is stored under the Altitude key. The other three keys
					// are zeroed because this mode does not use them.
					Session["Altitude"] = decDensityAlt;
					Session["Temperature"] = 0;
					Session["Pressure"] = 0;
					Session["Humidity"] = 0;
                } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Temperature, CultureInfo.InvariantCulture)) {
					// Check Temperature
					decimal decTemperature = 0;
                    if (!ModifyButton.Visible) {
						if (TextBox1.Value != null) {
							decTemperature = (decimal)TextBox1.Value;
						}
					} else {
						decTemperature = Convert.ToDecimal(Session["Temperature"], CultureInfo.InvariantCulture);
					}

					// In Temperature mode TextBox1 holds temperature, not altitude, so the same
					// editor is read under a different meaning than in the branches above.
					if (decTemperature <= 0) {
						string strError = "Please enter a temperature.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					// Check Pressure
					decimal decPressure = 0;
                    if (!ModifyButton.Visible) {
						if (TextBox2.Value != null) {
							decPressure = (decimal)TextBox2.Value;
						}
					} else {
						decPressure = Convert.ToDecimal(Session["Pressure"], CultureInfo.InvariantCulture);
					}

					// Pressure must be greater than 0. An empty editor reads as 0 and fails here.
					if (decPressure <= 0) {
						string strError = "Please enter a pressure.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					// Check Humidity
					decimal decHumidity = -1;
                    if (!ModifyButton.Visible) {
						if (TextBox3.Value != null) {
							decHumidity = (decimal)TextBox3.Value;
						}
					} else {
						decHumidity = Convert.ToDecimal(Session["Humidity"], CultureInfo.InvariantCulture);
					}

					// Humidity again starts at -1, so only a missing value fails and 0 percent
					// passes.
					if (decHumidity < 0) {
						string strError = "Please enter a humidity.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					// Altitude is zeroed because this mode derives density altitude from pressure
					// instead of storing an altitude.
					Session["Altitude"] = 0;
					Session["Temperature"] = decTemperature;
					Session["Pressure"] = decPressure;
					Session["Humidity"] = decHumidity;
				}

				// The two values are stored as decimals, whichever source they came from, just
				// before leaving for the results page.
				Session["BallisticCoefficient"] = decBallisticCoefficient;
				Session["MuzzleVelocity"] = decMuzzleVelocity;

				// This redirect runs only when every check passed. Each failure above returns
				// early and leaves the user on this page with the error showing.
				Response.Redirect (SecureBase.GetSecureBase().ToString() + "/Results.aspx");
            } catch (ThreadAbortException) {
            }
        }

        /// <summary>
        /// Restart button event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RestartButton_Click(object sender, EventArgs e) {
            try {
				// Resetting Accepted to false means a later first load of this page sends the user
				// back to Default.aspx.
				Session["Accepted"] = false;
				// The enum is stored as the enum itself, and Convert.ToInt32 in the comparisons
				// converts it back to its number.
				Session["AmmunitionType"] = Enumerations.Reticle.AmmunitionTypeOption.None;
				Session["MuzzleVelocity"] = 0;
				Session["BallisticCoefficient"] = 0;
				Session["BulletId"] = 0;
				Session["IsG1"] = true;
				Session["AtmosphericType"] = Enumerations.Reticle.AtmosphericTypeOption.None;
				Session["Temperature"] = 0;
				Session["Pressure"] = 0;
				Session["Humidity"] = 0;
				Session["Altitude"] = 0;
				Session["Reticle600Id"] = 0;
				Session["Reticle1000Id"] = 0;
				Session["Optimum600"] = string.Empty;
				Session["Optimum1000"] = string.Empty;

				// Reticle and optimum keys are reset along with the inputs, so nothing from the
				// previous run stays in session.
				Response.Redirect(SecureBase.GetSecureBase().ToString() + "/AmmunitionSelection.aspx");

			} catch (ThreadAbortException) {
            }
        }

        /// <summary>
        /// Rad ajax manager ajax request event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadAjaxManager_AjaxRequest(object sender, AjaxRequestEventArgs e) {
			// A null argument object gives nothing to dispatch on.
			if (e == null) {
				return;
			}

			// Any earlier message is cleared before the new check, so a field that is now valid
			// removes its old error.
			PageEntryError.Text = string.Empty;

            // The ballistic coefficient and muzzle velocity arguments are matched before the
            // atmospheric mode is read, so they work the same in every mode.
            if (e.Argument == "BallisticCoefficientChanged") {
                // Ajax request to update the text field
                RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
                // ToFocusID is a hidden input filled on the client. Passing it to FocusControl
                // returns focus to that control after the partial update.
                manager.FocusControl(ToFocusID.Value);

				decimal decBallisticCoefficient = 0;
				if (BallisticCoefficientText.Value != null) {
					decBallisticCoefficient = (decimal) BallisticCoefficientText.Value;
				}

				if (decBallisticCoefficient <= 0) {
					string strError = "Please enter a ballistic coefficient.";
					PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
					return;
				}
			} else if (e.Argument == "MuzzleVelocityChanged") {
                // Ajax request to update the text field
                RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
                manager.FocusControl(ToFocusID.Value);

				decimal decMuzzleVelocity = 0;
				if (MuzzleVelocityText.Value != null) {
					decMuzzleVelocity = (decimal) MuzzleVelocityText.Value;
				}

				if (decMuzzleVelocity <= 0) {
					string strError = "Please enter a muzzle velocity.";
					PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
					return;
				}
            } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Altitude, CultureInfo.InvariantCulture)) {
                // Each AtmosphereChangedN argument names the editor that changed. The three
                // branches run the same checks but start with that editor, so its message is the
                // one shown.
                if (e.Argument == "AtmosphereChanged1") {
                    // Ajax request to update the text field
                    RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
                    manager.FocusControl(ToFocusID.Value);

					decimal decAltitude = 0;
					bool blnAltitude = false;
					if (TextBox1.Value != null) {
						decAltitude = (decimal)TextBox1.Value;
						blnAltitude = true;
					}

					if (!blnAltitude) {
						string strError = "Please enter a altitude.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox2Text.Text = "<br />";
						TextBox3Text.Text = "<br />";
						return;
					}

					decimal decTemperature = 0;
					if (TextBox2.Value != null) {
						decTemperature = (decimal)TextBox2.Value;
					}

					// As in BestReticleButton_Click, a temperature of 0 or an empty editor is
					// rejected.
					if (decTemperature <= 0) {
						string strError = "Please enter a temperature.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					// Humidity starts at -1 so that only a missing value fails.
					decimal decHumidity = -1;
					if (TextBox3.Value != null) {
						decHumidity = (decimal)TextBox3.Value;
					}

					if (decHumidity < 0) {
						string strError = "Please enter a humidity.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					// The error text is cleared again after the checks pass, which leaves the area
					// empty for the new result.
					PageEntryError.Text = string.Empty;

					double dblDensityAlt = 0;
					// For example, if GetDensityAltitudeForAltitude returns 4210.7, the label
					// becomes "4211<br />". A result below 1 shows as "0<br />".
					dblDensityAlt = GetDensityAltitudeForAltitude((double)decAltitude, (double)decTemperature, (double)decHumidity);
					TextBox4Text.Text = dblDensityAlt.ToString("#####0", CultureInfo.InvariantCulture) + "<br />";
                } else if (e.Argument == "AtmosphereChanged2") {
                    // Ajax request to update the text field
                    RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
                    manager.FocusControl(ToFocusID.Value);

					// When temperature changed, it is checked first, then altitude, then humidity.
					decimal decTemperature = 0;
					if (TextBox2.Value != null) {
						decTemperature = (decimal)TextBox2.Value;
					}

					if (decTemperature <= 0) {
						string strError = "Please enter a temperature.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					decimal decAltitude = 0;
					bool blnAltitude = false;
					if (TextBox1.Value != null) {
						decAltitude = (decimal)TextBox1.Value;
						blnAltitude = true;
					}

					if (!blnAltitude) {
						string strError = "Please enter a altitude.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox2Text.Text = "<br />";
						TextBox3Text.Text = "<br />";
						return;
					}

					decimal decHumidity = -1;
					if (TextBox3.Value != null) {
						decHumidity = (decimal)TextBox3.Value;
					}

					if (decHumidity < 0) {
						string strError = "Please enter a humidity.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					PageEntryError.Text = string.Empty;

					double dblDensityAlt = 0;
					dblDensityAlt = GetDensityAltitudeForAltitude((double)decAltitude, (double)decTemperature, (double)decHumidity);
					TextBox4Text.Text = dblDensityAlt.ToString("#####0", CultureInfo.InvariantCulture) + "<br />";
                } else if (e.Argument == "AtmosphereChanged3") {
                    // Ajax request to update the text field
                    RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
                    manager.FocusControl(ToFocusID.Value);

					// When humidity changed, it is checked first, then altitude, then temperature.
					decimal decHumidity = -1;
					if (TextBox3.Value != null) {
						decHumidity = (decimal)TextBox3.Value;
					}

					if (decHumidity < 0) {
						string strError = "Please enter a humidity.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					decimal decAltitude = 0;
					bool blnAltitude = false;
					if (TextBox1.Value != null) {
						decAltitude = (decimal)TextBox1.Value;
						blnAltitude = true;
					}

					if (!blnAltitude) {
						string strError = "Please enter a altitude.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox2Text.Text = "<br />";
						TextBox3Text.Text = "<br />";
						return;
					}

					decimal decTemperature = 0;
					if (TextBox2.Value != null) {
						decTemperature = (decimal)TextBox2.Value;
					}

					if (decTemperature <= 0) {
						string strError = "Please enter a temperature.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					PageEntryError.Text = string.Empty;

					double dblDensityAlt = 0;
					dblDensityAlt = GetDensityAltitudeForAltitude((double)decAltitude, (double)decTemperature, (double)decHumidity);
					TextBox4Text.Text = dblDensityAlt.ToString("#####0", CultureInfo.InvariantCulture) + "<br />";
                }
            } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Density, CultureInfo.InvariantCulture)) {
                // Density mode has one editor, so only AtmosphereChanged1 is handled. There is
                // nothing to compute, and the other labels are reset.
                if (e.Argument == "AtmosphereChanged1") {
                    // Ajax request to update the text field
                    RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
                    manager.FocusControl(ToFocusID.Value);

					bool blnDensityAlt = false;
					if (TextBox1.Value != null) {
						// The cast result is thrown away. Only whether TextBox1 has a value
						// decides the check.
						_ = (decimal)TextBox1.Value;
						blnDensityAlt = true;
					}
					
					if (!blnDensityAlt) {
						string strError = "Please enter a altitude.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox2Text.Text = "<br />";
						TextBox3Text.Text = "<br />";
						return;
					}

					// On success the three unused rows are set back to the "<br />" placeholder.
					PageEntryError.Text = string.Empty;
					TextBox2Text.Text = "<br />";
					TextBox3Text.Text = "<br />";
					TextBox4Text.Text = "<br />";
                }
            } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Temperature, CultureInfo.InvariantCulture)) {
                // In Temperature mode TextBox1 to TextBox3 hold temperature, pressure and
                // humidity, and each change recomputes density altitude through
                // GetDensityAltitude.
                if (e.Argument == "AtmosphereChanged1") {
                    // Ajax request to update the text field
                    RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
                    manager.FocusControl(ToFocusID.Value);

					decimal decTemperature = 0;
					if (TextBox1.Value != null) {
						decTemperature = (decimal)TextBox1.Value;
					}
					
					if (decTemperature <= 0) {
						string strError = "Please enter a temperature.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					decimal decPressure = 0;
					if (TextBox2.Value != null) {
						decPressure = (decimal)TextBox2.Value;
					}

					if (decPressure <= 0) {
						string strError = "Please enter a pressure.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					decimal decHumidity = -1;
					if (TextBox3.Value != null) {
						decHumidity = (decimal)TextBox3.Value;
					}

					if (decHumidity < 0) {
						string strError = "Please enter a humidity.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					PageEntryError.Text = string.Empty;

					double dblDensityAlt = 0;
					// For example, if the three values give 1850.2, the label becomes "1850<br
					// />".
					dblDensityAlt = GetDensityAltitude((double)decTemperature, (double)decPressure, (double)decHumidity);
					TextBox4Text.Text = dblDensityAlt.ToString("#####0", CultureInfo.InvariantCulture) + "<br />";
                } else if (e.Argument == "AtmosphereChanged2") {
                    // Ajax request to update the text field
                    RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
                    manager.FocusControl(ToFocusID.Value);

					// When pressure changed, it is checked first, then temperature, then humidity.
					decimal decPressure = 0;
					if (TextBox2.Value != null) {
						decPressure = (decimal)TextBox2.Value;
					}

					if (decPressure <= 0) {
						string strError = "Please enter a pressure.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					decimal decTemperature = 0;
					if (TextBox1.Value != null) {
						decTemperature = (decimal)TextBox1.Value;
					}

					if (decTemperature <= 0) {
						string strError = "Please enter a temperature.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					decimal decHumidity = -1;
					if (TextBox3.Value != null) {
						decHumidity = (decimal)TextBox3.Value;
					}

					if (decHumidity < 0) {
						string strError = "Please enter a humidity.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					PageEntryError.Text = string.Empty;

					double dblDensityAlt = 0;
					dblDensityAlt = GetDensityAltitude((double)decTemperature, (double)decPressure, (double)decHumidity);
					TextBox4Text.Text = dblDensityAlt.ToString("#####0", CultureInfo.InvariantCulture) + "<br />";
                } else if (e.Argument == "AtmosphereChanged3") {
                    // Ajax request to update the text field
                    RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
                    manager.FocusControl(ToFocusID.Value);

					// When humidity changed, it is checked first, then temperature, then pressure.
					decimal decHumidity = -1;
					if (TextBox3.Value != null) {
						decHumidity = (decimal)TextBox3.Value;
					}

					if (decHumidity < 0) {
						string strError = "Please enter a humidity.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					decimal decTemperature = 0;
					if (TextBox1.Value != null) {
						decTemperature = (decimal)TextBox1.Value;
					}

					if (decTemperature <= 0) {
						string strError = "Please enter a temperature.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					decimal decPressure = 0;
					if (TextBox2.Value != null) {
						decPressure = (decimal)TextBox2.Value;
					}

					if (decPressure <= 0) {
						string strError = "Please enter a pressure.<br />";
						PageEntryError.Text = "<span class=" + '"' + "PageError" + '"' + ' ' + "title=" + '"' + strError + '"' + ">" + strError + "</span>";
						TextBox4Text.Text = "<br />";
						return;
					}

					PageEntryError.Text = string.Empty;

					double dblDensityAlt = 0;
					dblDensityAlt = GetDensityAltitude((double)decTemperature, (double)decPressure, (double)decHumidity);
					TextBox4Text.Text = dblDensityAlt.ToString("#####0", CultureInfo.InvariantCulture) + "<br />";
				}
			}
        }

        /// <summary>
        /// Modify button event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ModifyButton_Click(object sender, EventArgs e) {
            // The editor replaces the read-only label. It still holds the value Page_Load loaded
            // from session, or the last posted value.
            BallisticCoefficientText.Enabled = true;
            BallisticCoefficientText.Visible = true;
            TextBox6Text.Visible = false;

            // Muzzle velocity is opened the same way. Both fields become editable in every
            // atmospheric mode, Default included.
            MuzzleVelocityText.Enabled = true;
            MuzzleVelocityText.Visible = true; ;
            TextBox7Text.Visible = false;


            // Default mode has no atmospheric editors to show, so only the two ballistic fields
            // become editable.
            if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Default, CultureInfo.InvariantCulture)) {
                // No text fields
            } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Temperature, CultureInfo.InvariantCulture)) {
                TextBox1.Visible = true;
                TextBox1.Enabled = true;
                TextBox1Text.Text = "<br />";

                TextBox2.Visible = true;
                TextBox2.Enabled = true;
                TextBox2Text.Text = "<br />";

                TextBox3.Visible = true;
                TextBox3.Enabled = true;
                TextBox3Text.Text = "<br />";

				// The editors already hold the values Page_Load loaded from session, so the
				// density altitude below matches what the label showed before.
				decimal decTemperature = 0;
				if (TextBox1.Value != null) {
					decTemperature = (decimal)TextBox1.Value;
				}

				decimal decPressure = 0;
				if (TextBox2.Value != null) {
					decPressure = (decimal)TextBox2.Value;
				}

                decimal decHumidity = 0;
                if (TextBox3.Value != null) {
                    decHumidity = (decimal)TextBox3.Value;
				}

                double dblDensityAlt = 0;
				// An empty editor counts as 0 here. With pressure at 0 the result depends on the
				// Atmosphere model, and GetDensityAltitude turns a null or sub-1 result into 0.
				dblDensityAlt = GetDensityAltitude ((double) decTemperature, (double) decPressure, (double) decHumidity);

				TextBox4Text.Text = dblDensityAlt.ToString ("#####0", CultureInfo.InvariantCulture) + "<br />";
            } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Altitude, CultureInfo.InvariantCulture)) {
                TextBox1.Visible = true;
                TextBox1.Enabled = true;
                TextBox1Text.Text = "<br />";

                TextBox2.Visible = true;
                TextBox2.Enabled = true;
                TextBox2Text.Text = "<br />";

                TextBox3.Visible = true;
                TextBox3.Enabled = true;
                TextBox3Text.Text = "<br />";

				decimal decAltitude = 0;
				if (TextBox1.Value != null) {
					decAltitude = (decimal)TextBox1.Value;
				}
				
				decimal decTemperature = 0;
                if (TextBox2.Value != null) {
                    decTemperature = (decimal)TextBox2.Value;
				}

                decimal decHumidity = 0;
                if (TextBox3.Value != null) {
                    decHumidity = (decimal)TextBox3.Value;
				}

                double dblDensityAlt = 0;
				// The Altitude branch recomputes through GetDensityAltitudeForAltitude, the same
				// as the AJAX handler in this mode.
				dblDensityAlt = GetDensityAltitudeForAltitude ((double) decAltitude, (double) decTemperature, (double) decHumidity);

				TextBox4Text.Text = dblDensityAlt.ToString ("#####0", CultureInfo.InvariantCulture) + "<br />";
            } else if (Convert.ToInt32(this.Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(Enumerations.Reticle.AtmosphericTypeOption.Density, CultureInfo.InvariantCulture)) {
                // Only TextBox1 is opened in Density mode. The other rows are set to placeholders,
                // and no density altitude is computed.
                TextBox1.Visible = true;
                TextBox1.Enabled = true;
                TextBox1Text.Text = "<br />";

                TextBox2Text.Text = "<br />";

                TextBox3Text.Text = "<br />";

                TextBox4Text.Text = "<br />";

				// The value is read here but nothing on the page is updated from it.
				decimal decDensityAlt = 0;
				if (TextBox1.Value != null) {
					decDensityAlt = (decimal)TextBox1.Value;
				}
			}

			// Hiding the button switches BestReticleButton_Click to read from the editors. Visible
			// is kept in view state, so the switch lasts across later postbacks.
			ModifyButton.Visible = false;
		}

		#endregion
	}
}
