/*
 * Lets a visitor describe custom ammunition for the reticle calculation. The visitor picks a G1 or
 * G7 ballistic coefficient type, narrows caliber, weight, manufacturer and bullet through four
 * cascading combo boxes, and enters a muzzle velocity. Each Load method reads the selection of the
 * combo before it, so the chain must run in that order, and a change upstream reloads everything
 * after it. On the first request, Page_Load restores earlier choices from session state. The
 * selection handlers copy the chosen bullet's weight and coefficient into the entry fields, and
 * SubmitButton_Click validates the entries, stores them in session and moves on to the atmospheric
 * conditions page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Globalization;

using Belvalia.BusinessLayer;
using Belvalia.ModelLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.SharedLibrary.Enumerations;
using Belvalia.SharedLibrary.Enumerations.Reticle;
using Belvalia.ValidationFramework;
using Belvalia.WebLibrary;

using Telerik.Web.UI;

namespace Belvalia.ReticleCalculator
{
    /// <summary>
    /// Code-behind page whose control fields are matched to the markup by ID. State that must last
    /// between requests lives in session keys such as Accepted, IsG1, BulletId,
    /// BallisticCoefficient and MuzzleVelocity, not in the instance fields, which start fresh on
    /// every request.
    /// </summary>
    public class CustomAmmunition : WebpageBase
    {
        /// <summary>
        /// Hidden input whose value RadAjaxManager_AjaxRequest passes to FocusControl, so focus
        /// lands on the control it names after an AJAX round trip.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden ToFocusID;
        protected Telerik.Web.UI.RadAjaxManagerProxy AjaxManagerProxy1;
        protected System.Web.UI.WebControls.LinkButton SelectAmmunitionCrumb;
        protected System.Web.UI.WebControls.Label BallisticCoefficientTypeLabel;
        /// <summary>
        /// G1Radio and G7Radio act as one choice. The CheckedChanged handlers keep them opposite,
        /// and each Load method picks the G1 or G7 query from G1Radio.Checked alone.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton G1Radio;
        protected System.Web.UI.WebControls.RadioButton G7Radio;
        protected System.Web.UI.WebControls.Literal BulletsNotFoundText;
        protected System.Web.UI.WebControls.Label BulletWeightLabel;
        /// <summary>
        /// Shows the selected bullet's weight as text formatted with ###0.####. When nothing is
        /// found, the Load methods write 10.0 here.
        /// </summary>
        protected System.Web.UI.WebControls.Label BulletWeightText;
        protected System.Web.UI.WebControls.Label CaliberLabel;
        protected Telerik.Web.UI.RadComboBox CaliberCombo;
        protected System.Web.UI.WebControls.Label BallisticCoefficientLabel;
        /// <summary>
        /// Coefficient entry, limited in Page_Load to 0.075–1.25 with four decimals. The Load
        /// methods write 0.075 here when no bullet is found, so that fallback sits on the lower
        /// bound.
        /// </summary>
        protected Telerik.Web.UI.RadNumericTextBox BallisticCoefficientText;
        protected System.Web.UI.WebControls.Label WeightLabel;
        protected Telerik.Web.UI.RadComboBox WeightCombo;
        protected System.Web.UI.WebControls.Label MuzzleVelocityLabel;
        protected Telerik.Web.UI.RadNumericTextBox MuzzleVelocityText;
        protected System.Web.UI.WebControls.Label ManufacturerLabel;
        protected Telerik.Web.UI.RadComboBox ManufacturerCombo;
        protected System.Web.UI.WebControls.Literal PageEntryError;
        protected System.Web.UI.WebControls.Label BulletLabel;
        protected Telerik.Web.UI.RadComboBox BulletCombo;
        protected System.Web.UI.WebControls.LinkButton SubmitButton;
        protected System.Web.UI.WebControls.LinkButton BackButton;
        protected System.Web.UI.WebControls.LinkButton RestartButton;

        /// <summary>
        /// Caption for the bullet combo's coefficient column, read by BulletCombo_DataBound.
        /// LoadBullets and the radio handlers set it for the chosen type; it starts at the G1
        /// caption on every request.
        /// </summary>
        private string _BallisticCoefficientColumnTitle = "Avg G1 Ballistic Coefficient";
        /// <summary>
        /// Shared by both radio handlers. It is true only while one handler flips its sibling
        /// radio, so neither handler's body can run during that flip.
        /// </summary>
        private bool _InCheck;

        // Load Metods

        private void LoadCalibers()
        {
            // Rebuilds the caliber list, the root of the cascade. Items come from the G1 or G7
            // caliber query, with ManufacturerId as the value and ManufacturerTitle as the text.
            // The first item is selected so LoadWeights has a selection to read.
            IList<Manufacturer> _ManufacturerList = null;

            // Starting empty means Items.Count below reflects only this query's result, and every
            // later Load method tests that count.
            CaliberCombo.Items.Clear();

            if (G1Radio.Checked == true)
            {
                _ManufacturerList = Manufacturers.GetG1BulletCalibers();
            }
            else
            {
                _ManufacturerList = Manufacturers.GetG7BulletCalibers();
            }

            CaliberCombo.DataValueField = "ManufacturerId";
            // The text field is what LoadWeights parses as a decimal caliber and what Page_Load
            // compares with the stored bullet's caliber formatted as ###0.####, e.g. 0.308 as
            // "0.308".
            CaliberCombo.DataTextField = "ManufacturerTitle";
            CaliberCombo.DataSource = _ManufacturerList;
            CaliberCombo.DataBind();

            CaliberCombo.EnableViewState = true;
            CaliberCombo.MarkFirstMatch = false;
            // Custom text is off so the user can only pick a bound item, whose text the next Load
            // method parses as a decimal.
            CaliberCombo.AllowCustomText = false;

            // Selecting the first item by value and index gives the downstream queries a concrete
            // caliber even when nothing was restored from session.
            if (CaliberCombo.Items.Count > 0)
            {
                CaliberCombo.SelectedValue = CaliberCombo.Items[0].Value;
                CaliberCombo.SelectedIndex = 0;

                CaliberLabel.Visible = true;
                CaliberCombo.Visible = true;

                BulletsNotFoundText.Text = "";
            }
            else
            {
                // No calibers exist for this type, so the combo is hidden, the message is shown,
                // and weight and coefficient fall back to 10.0 and 0.075. LoadWeights,
                // LoadManufacturers and LoadBullets then hide their own combos, because each tests
                // CaliberCombo.Items.Count.
                CaliberLabel.Visible = false;
                CaliberCombo.Visible = false;

                String _ErrorMessage = "<br />No bullets were found for the selected ballistic coefficient type.";

                // The message appears both as the span's title tooltip and as its text. Any later
                // Load method that finds items clears the literal again.
                BulletsNotFoundText.Text = "<span class=" + @"""" + "PageError" + @"""" + " title=" + @"""" + _ErrorMessage + @"""" + ">" + _ErrorMessage + "</span>";
                BulletWeightText.Text = "10.0";
                BallisticCoefficientText.Value = 0.075;
            }
        }

        private void LoadWeights()
        {
            // Rebuilds the weight list for the selected caliber. The caliber text is parsed with
            // the invariant culture, so "0.308" becomes 0.308m on any server locale; text that
            // isn't an invariant decimal throws FormatException.
            IList<Manufacturer> _ManufacturerList = null;

            WeightCombo.Items.Clear();

            // Without a caliber list there is no SelectedItem to parse, so the combo is hidden and
            // the method stops before querying.
            if (CaliberCombo.Items.Count <= 0)
            {
                WeightLabel.Visible = false;
                WeightCombo.Visible = false;

                return;
            }

            if (this.G1Radio.Checked == true)
            {
                _ManufacturerList = Manufacturers.GetG1BulletWeights(System.Convert.ToDecimal(this.CaliberCombo.SelectedItem.Text, CultureInfo.InvariantCulture));
            }
            else
            {
                _ManufacturerList = Manufacturers.GetG7BulletWeights(System.Convert.ToDecimal(this.CaliberCombo.SelectedItem.Text, CultureInfo.InvariantCulture));
            }

            WeightCombo.DataValueField = "ManufacturerId";
            WeightCombo.DataTextField = "ManufacturerTitle";
            WeightCombo.DataSource = _ManufacturerList;
            WeightCombo.DataBind();

            WeightCombo.EnableViewState = true;
            WeightCombo.MarkFirstMatch = false;
            WeightCombo.AllowCustomText = false;

            // Same pattern as LoadCalibers: select the first weight so LoadManufacturers can read
            // it, or hide the combo and write the 10.0 / 0.075 fallbacks.
            if (WeightCombo.Items.Count > 0)
            {
                WeightCombo.SelectedValue = WeightCombo.Items[0].Value;
                WeightCombo.SelectedIndex = 0;

                WeightLabel.Visible = true;
                WeightCombo.Visible = true;

                BulletsNotFoundText.Text = "";
            }
            else
            {
                WeightLabel.Visible = false;
                WeightCombo.Visible = false;

                String _ErrorMessage = "No bullets were found for the selected ballistic coefficient type.";

                BulletsNotFoundText.Text = "<span class=" + @"""" + "PageError" + @"""" + " title=" + @"""" + _ErrorMessage + @"""" + ">" + _ErrorMessage + "</span>";
                BulletWeightText.Text = "10.0";
                BallisticCoefficientText.Value = 0.075;
            }
        }

        private void LoadManufacturers()
        {
            // Rebuilds the manufacturer list, filtered by both the selected caliber and the
            // selected weight. Each is parsed as an invariant decimal, e.g. caliber "0.308" and
            // weight "168" become 0.308m and 168m.
            IList<Manufacturer> _ManufacturerList = null;

            ManufacturerCombo.Items.Clear();

            // Each upstream list is checked separately. If either is empty there is nothing to
            // filter by, so this combo is left empty and hidden, which in turn makes LoadBullets
            // hide the bullet combo.
            if (CaliberCombo.Items.Count <= 0)
            {
                ManufacturerLabel.Visible = false;
                ManufacturerCombo.Visible = false;

                return;
            }

            if (WeightCombo.Items.Count <= 0)
            {
                ManufacturerLabel.Visible = false;
                ManufacturerCombo.Visible = false;

                return;
            }

            if (this.G1Radio.Checked == true)
            {
                _ManufacturerList = Manufacturers.GetG1BulletManufacturers(System.Convert.ToDecimal(this.CaliberCombo.SelectedItem.Text, CultureInfo.InvariantCulture), System.Convert.ToDecimal(this.WeightCombo.SelectedItem.Text, CultureInfo.InvariantCulture));
            }
            else
            {
                _ManufacturerList = Manufacturers.GetG7BulletManufacturers(System.Convert.ToDecimal(this.CaliberCombo.SelectedItem.Text, CultureInfo.InvariantCulture), System.Convert.ToDecimal(this.WeightCombo.SelectedItem.Text, CultureInfo.InvariantCulture));
            }

            ManufacturerCombo.DataValueField = "ManufacturerId";
            ManufacturerCombo.DataTextField = "ManufacturerTitle";
            ManufacturerCombo.DataSource = _ManufacturerList;
            ManufacturerCombo.DataBind();

            ManufacturerCombo.EnableViewState = true;
            ManufacturerCombo.MarkFirstMatch = false;
            ManufacturerCombo.AllowCustomText = false;

            // The first manufacturer is selected so LoadBullets has a name to read. LoadBullets
            // passes the item's text, not its value, to the bullet query.
            if (ManufacturerCombo.Items.Count > 0)
            {
                ManufacturerCombo.SelectedValue = ManufacturerCombo.Items[0].Value;
                ManufacturerCombo.SelectedIndex = 0;

                ManufacturerLabel.Visible = true;
                ManufacturerCombo.Visible = true;

                BulletsNotFoundText.Text = "";
            }
            else
            {
                ManufacturerLabel.Visible = false;
                ManufacturerCombo.Visible = false;

                String _ErrorMessage = "No bullets were found for the selected ballistic coefficient type.";

                BulletsNotFoundText.Text = "<span class=" + @"""" + "PageError" + @"""" + " title=" + @"""" + _ErrorMessage + @"""" + ">" + _ErrorMessage + "</span>";
                BulletWeightText.Text = "10.0";
                BallisticCoefficientText.Value = 0.075;
            }
        }

        private void LoadBullets()
        {
            // Final step of the cascade. It lists bullets matching caliber, weight and
            // manufacturer name, sets the coefficient column caption, and copies the first
            // bullet's weight and coefficient into the entry fields.
            IList<Bullet> _BulletList = null;

            BulletCombo.Items.Clear();

            // There is one guard for each upstream combo. If any of them is empty, the bullet
            // combo stays empty and hidden, and this method leaves the weight and coefficient
            // fields as they are.
            if (CaliberCombo.Items.Count <= 0)
            {
                BulletLabel.Visible = false;
                BulletCombo.Visible = false;

                return;
            }
            
            if (WeightCombo.Items.Count <= 0)
            {
                BulletLabel.Visible = false;
                BulletCombo.Visible = false;

                return;
            }

            if (ManufacturerCombo.Items.Count <= 0)
            {
                BulletLabel.Visible = false;
                BulletCombo.Visible = false;

                return;
            }

            // The caption must be set before DataBind, because BulletCombo_DataBound reads this
            // field when binding finishes.
            if (G1Radio.Checked == true)
            {
                _BallisticCoefficientColumnTitle = "Avg G1 Ballistic Coefficient";
            }
            else
            {
                _BallisticCoefficientColumnTitle = "G7 Ballistic Coefficient";
            }

            

            if (G1Radio.Checked == true)
            {
                _BulletList = Bullets.GetG1Bullets(System.Convert.ToDecimal(this.CaliberCombo.SelectedItem.Text, CultureInfo.InvariantCulture), System.Convert.ToDecimal(this.WeightCombo.SelectedItem.Text, CultureInfo.InvariantCulture), this.ManufacturerCombo.SelectedItem.Text);

                // On each returned bullet, ManufacturerName is replaced by the G1 coefficient as
                // text, e.g. 0.4620 becomes "0.462". Anything bound to that property on these
                // objects therefore shows the coefficient.
                foreach(Bullet _Bullet in _BulletList)
                {
                    _Bullet.ManufacturerName = _Bullet.G1BallisticCoefficient.ToString("###0.####", CultureInfo.InvariantCulture);
                }
            }
            else
            {
                _BulletList = Bullets.GetG7Bullets(System.Convert.ToDecimal(this.CaliberCombo.SelectedItem.Text, CultureInfo.InvariantCulture), System.Convert.ToDecimal(this.WeightCombo.SelectedItem.Text, CultureInfo.InvariantCulture), this.ManufacturerCombo.SelectedItem.Text);

                // Same overwrite, this time with the G7 coefficient, for the G7 list.
                foreach (Bullet _Bullet in _BulletList)
                {
                    _Bullet.ManufacturerName = _Bullet.G7BallisticCoefficient.ToString("###0.####", CultureInfo.InvariantCulture);
                }
            }

            // No value or text fields are set here. BulletCombo_ItemDataBound builds each item's
            // text from type and source and its value from BulletId.
            BulletCombo.DataSource = _BulletList;
            BulletCombo.DataBind();

            BulletCombo.EnableViewState = true;
            BulletCombo.MarkFirstMatch = false;
            BulletCombo.AllowCustomText = false;

            // When items exist, the first bullet is selected and its weight and coefficient fill
            // the fields, e.g. a weight of 168.0 shows as "168". With no items, the fields keep
            // their earlier values.
            if (BulletCombo.Items.Count > 0)
            {
                BulletCombo.SelectedValue = BulletCombo.Items[0].Value;
                BulletCombo.SelectedIndex = 0;

                if (_BulletList != null)
                {
                    if (_BulletList.Count > 0)
                    {
                        this.BulletWeightText.Text = _BulletList[0].BulletWeight.ToString("###0.####", CultureInfo.InvariantCulture);

                        if (this.G1Radio.Checked == true)
                        {
                            // Cast to double because the numeric textbox holds a double value.
                            this.BallisticCoefficientText.Value = (double)_BulletList[0].G1BallisticCoefficient;
                        }
                        else
                        {
                            this.BallisticCoefficientText.Value = (double)_BulletList[0].G7BallisticCoefficient;
                        }
                    }
                    else
                    {
                        BulletWeightText.Text = "10.0";
                        BallisticCoefficientText.Value = 0.075;
                    }
                }
                else
                {
                    BulletWeightText.Text = "10.0";
                    BallisticCoefficientText.Value = 0.075;
                }
            }

            // Label and combo are shown only when binding produced at least one bullet.
            if (BulletCombo.Items.Count > 0)
            {
                BulletLabel.Visible = true;
                BulletCombo.Visible = true;
            }
            else
            {
                BulletLabel.Visible = false;
                BulletCombo.Visible = false;
            }
        }

        // Other Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request to set the tab order, clear the entry error and wire the AJAX
            // events. Only on the first request does it check acceptance, clear earlier reticle
            // results, restore entries from session and rebuild the cascade, reselecting the
            // stored bullet's caliber, weight, manufacturer and bullet in turn.
            Belvalia.ModelLayer.Models.Bullet _Bullet = null;
            Int32 _Index = 0;

            // Tab order follows the cascade: type, caliber, weight, manufacturer and bullet, then
            // the two numeric entries and the buttons.
            SelectAmmunitionCrumb.TabIndex = 1;
            G1Radio.TabIndex = 2;
            G7Radio.TabIndex = 3;
            CaliberCombo.TabIndex = 4;
            WeightCombo.TabIndex = 5;
            ManufacturerCombo.TabIndex = 6;
            BulletCombo.TabIndex = 7;
            BallisticCoefficientText.TabIndex = 8;
            MuzzleVelocityText.TabIndex = 9;
            SubmitButton.TabIndex = 10;
            BackButton.TabIndex = 11;
            RestartButton.TabIndex = 12;

            // Reset on every request so an error message shows only on the request that produced
            // it.
            this.PageEntryError.Text = @"<br />";

            // The AjaxRequest handler is attached on every request, postbacks included, because
            // event subscriptions are not kept between requests. The two client event strings name
            // script functions that run before and after each AJAX request.
            RadAjaxManager _RadAjaxManager = Telerik.Web.UI.RadAjaxManager.GetCurrent(this.Page);

            _RadAjaxManager.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
            _RadAjaxManager.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";
            _RadAjaxManager.AjaxRequest += new Telerik.Web.UI.RadAjaxControl.AjaxRequestDelegate(RadAjaxManager_AjaxRequest);

            // Response.Redirect in this block ends the request with ThreadAbortException. The
            // empty catch keeps that from surfacing as an error, and the runtime raises the abort
            // again after the catch, so nothing after the redirect runs.
            try
            {
                if (this.Page.IsPostBack == false)
                {
                    // Convert.ToBoolean turns a missing session value into false, so a session
                    // that never set Accepted to true is sent to Default.aspx.
                    if (Convert.ToBoolean(this.Session["Accepted"], CultureInfo.InvariantCulture) == false)
                    {
                        Response.Redirect(SecureBase.GetSecureBase() + "/Default.aspx");
                    }

                    // Marks custom ammunition as the chosen type and clears both stored reticle
                    // ids and optimum values, so results from an earlier pass are not carried
                    // forward.
                    Session["AmmunitionType"] = AmmunitionTypeOption.CustomAmmunition;
                    Session["Reticle600Id"] = 0;
                    Session["Reticle1000Id"] = 0;
                    Session["Optimum600"] = String.Empty;
                    Session["Optimum1000"] = String.Empty;

                    // Muzzle velocity accepts whole numbers from 400 to 5000, with at most four
                    // characters.
                    MuzzleVelocityText.MaxLength = 4;
                    MuzzleVelocityText.Type = Telerik.Web.UI.NumericType.Number;
                    MuzzleVelocityText.NumberFormat.DecimalDigits = 0;
                    MuzzleVelocityText.MaxValue = 5000;
                    MuzzleVelocityText.MinValue = 400;

                    // Coefficient accepts values from 0.075 to 1.25 with up to four decimals.
                    BallisticCoefficientText.MaxLength = 7;
                    BallisticCoefficientText.Type = Telerik.Web.UI.NumericType.Number;
                    BallisticCoefficientText.NumberFormat.DecimalDigits = 4;
                    BallisticCoefficientText.MaxValue = 1.25;
                    BallisticCoefficientText.MinValue = 0.075;

                    if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.CustomAmmunition, CultureInfo.InvariantCulture))
                    {
                        if (Convert.ToDouble(this.Session["MuzzleVelocity"], CultureInfo.InvariantCulture) > 0)
                        {
                            MuzzleVelocityText.Value = Convert.ToDouble(this.Session["MuzzleVelocity"], CultureInfo.InvariantCulture);
                        }

                        if (Convert.ToDouble(this.Session["BallisticCoefficient"], CultureInfo.InvariantCulture) > 0)
                        {
                            BallisticCoefficientText.Value = Convert.ToDouble(this.Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
                        }
                    }

                    _Bullet = null;

                    // The stored BulletId may not resolve. A ValidationException from the lookup
                    // leaves _Bullet null, so every list keeps its first item and nothing is
                    // reselected.
                    try
                    {
                        _Bullet = Bullets.GetBulletByBulletId(Convert.ToInt64(Session["BulletId"], CultureInfo.InvariantCulture));
                    }
                    catch (ValidationException)
                    {
                    }

                    // The stored type sets the radios before any list loads, since every Load
                    // method branches on G1Radio.Checked. A missing IsG1 converts to false, which
                    // selects G7.
                    if (Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture) == true)
                    {
                        G1Radio.Checked = true;
                        G7Radio.Checked = false;
                    }
                    else
                    {
                        G1Radio.Checked = false;
                        G7Radio.Checked = true;
                    }

                    // Each Load is followed by reselecting the stored bullet's entry in that list,
                    // because the next Load reads this combo's SelectedItem. The caliber match
                    // compares item text with the caliber formatted as ###0.####; if nothing
                    // matches, the first item stays selected.
                    LoadCalibers();
                    if (_Bullet != null)
                    {
                        if (CaliberCombo.Items.Count > 0)
                        {
                            for (_Index = 0; _Index <= CaliberCombo.Items.Count - 1; _Index++)
                            {
                                if (CaliberCombo.Items[_Index].Text == _Bullet.BulletCaliber.ToString("###0.####", CultureInfo.InvariantCulture))
                                {
                                    CaliberCombo.SelectedValue = CaliberCombo.Items[_Index].Value;
                                    CaliberCombo.SelectedIndex = _Index;

                                    break;
                                }
                            }
                        }
                    }

                    // Weight is matched the same way, e.g. a stored 168.0 is formatted as "168"
                    // and compared with each item text.
                    LoadWeights();
                    if (_Bullet != null)
                    {
                        if (WeightCombo.Items.Count > 0)
                        {
                            for (_Index = 0; _Index <= WeightCombo.Items.Count - 1; _Index++)
                            {
                                if (WeightCombo.Items[_Index].Text == _Bullet.BulletWeight.ToString("###0.####", CultureInfo.InvariantCulture))
                                {
                                    WeightCombo.SelectedValue = WeightCombo.Items[_Index].Value;
                                    WeightCombo.SelectedIndex = _Index;

                                    break;
                                }
                            }
                        }
                    }
                    
                    // Manufacturers are matched by exact, case-sensitive comparison of the item
                    // text with the stored bullet's ManufacturerName.
                    LoadManufacturers();
                    if (_Bullet != null)
                    {
                        if (ManufacturerCombo.Items.Count > 0)
                        {
                            for (_Index = 0; _Index <= ManufacturerCombo.Items.Count - 1; _Index++)
                            {
                                if (ManufacturerCombo.Items[_Index].Text == _Bullet.ManufacturerName)
                                {
                                    ManufacturerCombo.SelectedValue = ManufacturerCombo.Items[_Index].Value;
                                    ManufacturerCombo.SelectedIndex = _Index;

                                    break;
                                }
                            }
                        }
                    }

                    // Bullets are matched by value. BulletCombo_ItemDataBound sets each value to
                    // BulletId.ToString with the invariant culture, the same conversion used here,
                    // so the two strings are comparable.
                    LoadBullets();
                    if (_Bullet != null)
                    {
                        if (BulletCombo.Items.Count > 0)
                        {
                            for (_Index = 0; _Index <= BulletCombo.Items.Count - 1; _Index++)
                            {
                                if (BulletCombo.Items[_Index].Value == _Bullet.BulletId.ToString(CultureInfo.InvariantCulture))
                                {
                                    BulletCombo.SelectedValue = BulletCombo.Items[_Index].Value;
                                    BulletCombo.SelectedIndex = _Index;

                                    break;
                                }
                            }
                        }
                    }

                    CaliberCombo.Height = new Unit(200, UnitType.Pixel);
                    WeightCombo.Height = new Unit(200, UnitType.Pixel);
                    ManufacturerCombo.Height = new Unit(200, UnitType.Pixel);
                    BulletCombo.Height = new Unit(200, UnitType.Pixel);

                    CaliberCombo.Width = new Unit(300, UnitType.Pixel);
                    WeightCombo.Width = new Unit(300, UnitType.Pixel);
                    ManufacturerCombo.Width = new Unit(300, UnitType.Pixel);

                      // Runs after LoadBullets, which has overwritten weight and coefficient with
                      // the first listed bullet's values, so the stored entries are applied again
                      // and take precedence. Here the coefficient must be at least 0.075: a stored
                      // 0.05 passes the earlier > 0 test but is replaced by LoadBullets and not
                      // restored.
                      if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.CustomAmmunition, CultureInfo.InvariantCulture))
                    {
                        if (_Bullet != null)
                        {
                            Double _PreviousSelectedBulletWeight = Convert.ToDouble(_Bullet.BulletWeight, CultureInfo.InvariantCulture);

                            this.BulletWeightText.Text = _PreviousSelectedBulletWeight.ToString("###0.####", CultureInfo.InvariantCulture);
                        }

                        if (Convert.ToDouble(this.Session["BallisticCoefficient"], CultureInfo.InvariantCulture) >= 0.075)
                        {
                            this.BallisticCoefficientText.Value = Convert.ToDouble(this.Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
                        }

                        // A stored velocity under 400, including a missing one read as 0, empties
                        // the field instead of showing a value below the textbox minimum.
                        if (Convert.ToDouble(this.Session["MuzzleVelocity"], CultureInfo.InvariantCulture) >= 400)
                        {
                            this.MuzzleVelocityText.Value = Convert.ToDouble(this.Session["MuzzleVelocity"], CultureInfo.InvariantCulture); ;
                        }
                        else
                        {
                            this.MuzzleVelocityText.Value = null;
                        }
                    }
                    else
                    {
                        this.MuzzleVelocityText.Value = null;
                    }

                    // Focus starts on muzzle velocity, the one entry the cascade never prefills.
                    this.MuzzleVelocityText.Focus();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        protected void CaliberCombo_SelectedIndexChanged(object sender, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            // A new caliber affects everything below it, so weights, manufacturers and bullets
            // reload in cascade order, each selecting its first item for the next to read.
            LoadWeights();
            LoadManufacturers();
            LoadBullets();
        }

        protected void WeightCombo_SelectedIndexChanged(object sender, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            // Caliber is unchanged, so only the lists that depend on weight reload.
            LoadManufacturers();
            LoadBullets();
        }

        protected void ManufacturerCombo_SelectedIndexChanged(object sender, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            // Only the bullet list depends on the manufacturer.
            LoadBullets();
        }

        protected void G1Radio_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keeps the two radios opposite, sets the column caption for the new type, then
            // rebuilds all four lists because every query depends on the coefficient type.
            // _InCheck is cleared before the reloads, so it guards only the sibling flip.
            if (this._InCheck == false)
            {
                _InCheck = true;

                if (this.G1Radio.Checked == true)
                {
                    _BallisticCoefficientColumnTitle = "Avg G1 Ballistic Coefficient";

                    G7Radio.Checked = false;
                }
                else
                {
                    _BallisticCoefficientColumnTitle = "G7 Ballistic Coefficient";

                    G7Radio.Checked = true;
                }

                _InCheck = false;

                LoadCalibers();
                LoadWeights();
                LoadManufacturers();
                LoadBullets();
            }
        }

        protected void G7Radio_CheckedChanged(object sender, System.EventArgs e)
        {
            // Mirror of G1Radio_CheckedChanged with the roles of the two radios swapped; both
            // handlers share _InCheck.
            if (this._InCheck == false)
            {
                _InCheck = true;

                if (this.G7Radio.Checked == true)
                {
                    _BallisticCoefficientColumnTitle = "G7 Ballistic Coefficient";
                    
                    G1Radio.Checked = false;
                }
                else
                {
                    _BallisticCoefficientColumnTitle = "Ave. G1 Ballistic Coefficient";

                    G1Radio.Checked = true;
                }

                _InCheck = false;

                LoadCalibers();
                LoadWeights();
                LoadManufacturers();
                LoadBullets();
            }
        }

        protected void BulletCombo_DataBound(object sender, EventArgs e)
        {
            // Raised after BulletCombo finishes binding. It copies the caption chosen in
            // LoadBullets into the Literal named BallisticCoefficientColumnLabel inside the
            // combo's header template.
            Literal _BallisticCoefficientColumnLabel = (Literal) this.BulletCombo.Header.FindControl("BallisticCoefficientColumnLabel");
            _BallisticCoefficientColumnLabel.Text = _BallisticCoefficientColumnTitle;
        }

        protected void BulletCombo_ItemDataBound(object sender, RadComboBoxItemEventArgs e)
        {
            // Runs once per bound bullet. The item text reads "type -- source", and the value is
            // the BulletId in invariant form, the same string Page_Load compares and that
            // BulletCombo_SelectedIndexChanged and SubmitButton_Click parse back with
            // Convert.ToInt64.
            if (e == null)
            {
                return;
            }

            e.Item.Text = ((Bullet)e.Item.DataItem).BulletType + " -- " + ((Bullet)e.Item.DataItem).BulletSource;
            e.Item.Value = ((Bullet)e.Item.DataItem).BulletId.ToString(CultureInfo.InvariantCulture);
        }

        protected void BulletCombo_SelectedIndexChanged(object sender, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            // Looks the chosen bullet up again by the id in the selected value, then copies its
            // weight and its coefficient for the current type into the fields. If the lookup
            // returns null, the 10.0 / 0.075 fallbacks are used.
            Belvalia.ModelLayer.Models.Bullet _Bullet = null;

            _Bullet = Bullets.GetBulletByBulletId(Convert.ToInt64(this.BulletCombo.SelectedValue, CultureInfo.InvariantCulture));

            if (_Bullet != null)
            {
                this.BulletWeightText.Text = _Bullet.BulletWeight.ToString("###0.####", CultureInfo.InvariantCulture);

                if (this.G1Radio.Checked == true)
                {
                    this.BallisticCoefficientText.Value = (double)_Bullet.G1BallisticCoefficient;
                }
                else
                {
                    this.BallisticCoefficientText.Value = (double)_Bullet.G7BallisticCoefficient;
                }
            }
            else
            {
                BulletWeightText.Text = "10.0";
                BallisticCoefficientText.Value = 0.075;
            }
        }

        protected void SelectAmmunitionCrumb_Click(object sender, System.EventArgs e)
        {
            // Returns to the ammunition selection page without changing session state. The catch
            // absorbs the abort that Response.Redirect raises.
            try
            {
                Response.Redirect(SecureBase.GetSecureBase() + "/AmmunitionSelection.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        protected void BackButton_Click(object sender, System.EventArgs e)
        {
            // Same target and abort handling as the breadcrumb link.
            try
            {
                Response.Redirect(SecureBase.GetSecureBase() + "/AmmunitionSelection.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        protected void SubmitButton_Click(object sender, System.EventArgs e)
        {
            // Validates the coefficient first and the velocity second, stopping at the first
            // problem with a message and focus on that field, so with both empty only the
            // coefficient error shows. On success it stores type, coefficient, velocity and bullet
            // id in session, where Page_Load reads them back, and redirects to atmospheric
            // conditions.
            try
            {
                String _ErrorMessage = "";
                decimal _BallisticCoefficient = 0;
                decimal _MuzzleVelocity = 0;

                this.PageEntryError.Text = @"<br />";

                // An empty textbox leaves the value at 0, which the next check reports as missing.
                if (this.BallisticCoefficientText.Value != null)
                {
                    _BallisticCoefficient = (decimal)this.BallisticCoefficientText.Value.Value;
                }

                if (_BallisticCoefficient <= 0)
                {
                    _ErrorMessage = "Please enter a ballistic coefficient.";

                    this.PageEntryError.Text = "<span class=" + @"""" + "PageError" + @"""" + " title=" + @"""" + _ErrorMessage + @"""" + ">" + _ErrorMessage + "</span>";
                    this.BallisticCoefficientText.Focus();

                    return;
                }

                if (this.MuzzleVelocityText.Value != null)
                {
                    _MuzzleVelocity = (decimal)this.MuzzleVelocityText.Value.Value;
                }

                if (_MuzzleVelocity <= 0)
                {
                    _ErrorMessage = "Please enter a muzzle velocity.";

                    this.PageEntryError.Text = "<span class=" + @"""" + "PageError" + @"""" + " title=" + @"""" + _ErrorMessage + @"""" + ">" + _ErrorMessage + "</span>";
                    this.MuzzleVelocityText.Focus();

                    return;
                }

                if (this.G1Radio.Checked == true)
                {
                    Session["IsG1"] = true;
                }
                else
                {
                    Session["IsG1"] = false;
                }

                Session["BallisticCoefficient"] = _BallisticCoefficient;
                Session["MuzzleVelocity"] = _MuzzleVelocity;
                
                // Set to 0 first so an empty bullet list never leaves an id from an earlier
                // submission in session. When items exist, the selected value, a BulletId string,
                // is parsed back.
                Session["BulletId"] = 0;

                if (BulletCombo.Items.Count > 0)
                {
                    Session["BulletId"] = Convert.ToInt64(BulletCombo.SelectedValue, CultureInfo.InvariantCulture);
                }
                
                Response.Redirect(SecureBase.GetSecureBase() + "/AtmosphericConditions.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        protected void RestartButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Resets every session key this flow uses to its starting value, with IsG1 back to
                // true. Because Accepted becomes false, returning to this page redirects to
                // Default.aspx until acceptance is recorded again.
                Session["Accepted"] = false;
                Session["AmmunitionType"] = AmmunitionTypeOption.None;
                Session["MuzzleVelocity"] = 0;
                Session["BallisticCoefficient"] = 0;
                Session["BulletId"] = 0;
                Session["IsG1"] = true;
                Session["AtmosphericType"] = AtmosphericTypeOption.None;
                Session["Temperature"] = 0;
                Session["Pressure"] = 0;
                Session["Humidity"] = 0;
                Session["Altitude"] = 0;
                Session["Reticle600Id"] = 0;
                Session["Reticle1000Id"] = 0;
                Session["Optimum600"] = String.Empty;
                Session["Optimum1000"] = String.Empty;

                Response.Redirect(SecureBase.GetSecureBase() + "/AmmunitionSelection.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        protected void RadAjaxManager_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            // Handles AJAX requests raised from the client with a plain string argument. For a
            // coefficient or velocity change, it returns focus to the control named in ToFocusID
            // and shows the missing-value message when the field is empty or not above 0. Nothing
            // is stored in session, and any other argument only clears the error text.
            String _ErrorMessage = "";
            decimal _BallisticCoefficient = 0;
            decimal _MuzzleVelocity = 0;

            if (e == null)
            {
                return;
            }

            this.PageEntryError.Text = @"<br />";
            
            if (e.Argument == "BallisticCoefficientChanged")
            {
                RadAjaxManager _RadAjaxManager = Telerik.Web.UI.RadAjaxManager.GetCurrent(this.Page);
                _RadAjaxManager.FocusControl(this.ToFocusID.Value);

                if (this.BallisticCoefficientText.Value != null)
                {
                    _BallisticCoefficient = (decimal)this.BallisticCoefficientText.Value.Value;
                }

                if (_BallisticCoefficient <= 0)
                {
                    _ErrorMessage = "Please enter a ballistic coefficient.";

                    this.PageEntryError.Text = "<span class=" + @"""" + "PageError" + @"""" + " title=" + @"""" + _ErrorMessage + @"""" + ">" + _ErrorMessage + "</span>";
                }
            }
            else if (e.Argument == "MuzzleVelocityChanged")
            {
                RadAjaxManager _RadAjaxManager = Telerik.Web.UI.RadAjaxManager.GetCurrent(this.Page);
                _RadAjaxManager.FocusControl(this.ToFocusID.Value);

                if (this.MuzzleVelocityText.Value != null)
                {
                    _MuzzleVelocity = (decimal)this.MuzzleVelocityText.Value.Value;
                }

                if (_MuzzleVelocity <= 0)
                {
                    _ErrorMessage = "Please enter a muzzle velocity.";

                    this.PageEntryError.Text = "<span class=" + @"""" + "PageError" + @"""" + " title=" + @"""" + _ErrorMessage + @"""" + ">" + _ErrorMessage + "</span>";
                }
            }
        }
    }
}
