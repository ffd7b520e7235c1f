/*
 * Lets a signed-in user add a new ammunition record or edit an existing one. The session value
 * "TableId1" chooses the mode: zero means add, and any other value is the id of the record to load
 * and update. On the first request Page_Load sets default numbers and, when editing, loads the
 * record before filling the three combo boxes, which preselect the item whose text matches the
 * loaded names. The update button reads the combos' typed text and the numeric boxes and calls the
 * business layer's insert or update. On success it queues a message in session "PageMessage" and
 * redirects to the page named by session "FromPage1". Validation messages gathered during a
 * request are shown at the end of each handler.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Web.UI.WebControls;
using Belvalia.BusinessLayer;
using Belvalia.Main;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary;
using Belvalia.SharedLibrary.Enumerations.General;
using Belvalia.SharedLibrary.Resources.Administration;
using Belvalia.WebLibrary;

#endregion

namespace Belvalia.Administration
{
    /// <summary>
    /// Page code-behind; the protected fields below are bound by name to the controls declared in
    /// the page markup.
    /// </summary>
    public class AmmunitionAddEdit : WebpageBase
    {
        #region Controls

        /// <summary>
        /// Collects messages during a request; Page_Load and UpdateButton_Click display them only
        /// when at least one was added.
        /// </summary>
        protected Belvalia.Controls.ValidationSummary     PageValidation;
        protected Telerik.Web.UI.RadAjaxLoadingPanel        PageLoadingPanel;
        protected Telerik.Web.UI.RadAjaxManagerProxy        AjaxManagerProxy1;
        protected Literal                                   RequiredFieldMessage;
        protected Literal                                   AmmunitionIdLabel;
        protected Literal                                   AmmunitionIdInfo;
        protected Label                                     ManufacturerLabel;
        protected Telerik.Web.UI.RadComboBox                ManufacturerCombo;
        protected Label                                     CartridgeLabel;
        protected Telerik.Web.UI.RadComboBox                CartridgeCombo;
        protected Label                                     DescriptionLabel;
        protected Telerik.Web.UI.RadComboBox                DescriptionCombo;
        protected Label                                     AmmunitionWeightLabel;
        protected Telerik.Web.UI.RadNumericTextBox          AmmunitionWeightText;
        protected Label                                     G1BallisticCoefficientLabel;
        protected Telerik.Web.UI.RadNumericTextBox          G1BallisticCoefficientText;
        protected Label                                     G7BallisticCoefficientLabel;
        protected Telerik.Web.UI.RadNumericTextBox          G7BallisticCoefficientText;
        protected Label                                     MuzzleVelocityLabel;
        protected Telerik.Web.UI.RadNumericTextBox          MuzzleVelocityText;
        protected Telerik.Web.UI.RadButton                  UpdateButton;
        protected Telerik.Web.UI.RadButton                  CancelButton;

        #endregion

        #region Declarations

        /// <summary>
        /// These hold the decoded names of the loaded record, passing them from LoadAmmunitionData
        /// to the three Load methods within the first request. A new page instance serves each
        /// request, so on a postback they start empty again.
        /// </summary>
        private string _Manufacturer         = string.Empty;
        private string _Cartridge            = string.Empty;
        private string _Description          = string.Empty;

        #endregion

        #region Event Procedures

        /// <summary>
        /// Sets the base page's expiry, menu and authentication flags during Init, so they are in
        /// place before Page_Load runs.
        /// </summary>
        protected void Page_Init(Object sender, EventArgs e)
        {
           this.PageExpires         = true;
           this.HasMenu             = true;
           this.IsAuthenticatedPage = true;
        }
        /// <summary>
        /// Messages are cleared first, so each request starts from an empty list before setup and
        /// loading add to it.
        /// </summary>
        protected void Page_Load(Object sender, EventArgs e)
        {
            this.PageValidation.ClearValidationMessages();

            // Runs on every request, before the first-load block, because it may redirect away and
            // it restyles the controls each time.
            this.DoPageSetupChores();

            if (!IsPostBack)
            {
                // These defaults equal each box's MinValue set in ChangePageStyle (weight 10,
                // coefficients 0, velocity 400). In edit mode LoadAmmunitionData overwrites them.
                this.AmmunitionWeightText.Value    = 10d;
                this.G1BallisticCoefficientText.Value = 0d;
                this.G7BallisticCoefficientText.Value = 0d;
                this.MuzzleVelocityText.Value      = 400d;

                this.PageValidation.AddValidationMessage(TextAndLabels.AmmunitionAddEdit_InstructionsText, ValidationTypeOption.Standard);

                // Empty names mean no combo item matches by text in add mode, so each Load method
                // leaves its first item selected.
                this._Manufacturer = string.Empty;
                this._Cartridge    = string.Empty;
                this._Description  = string.Empty;

                // Convert.ToInt64 returns 0 for a null object, so a missing "TableId1" is treated
                // the same as add mode.
                if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) != 0)
                {
                    // This must run before the three Load calls, because they compare list text
                    // with the names it stores in the private fields.
                    this.LoadAmmunitionData();
                }

                this.LoadManufacturers();
                this.LoadCartridges();
                this.LoadDescriptions();
            }
            else
            {
                // The instruction text is added again on postback because the message list was
                // cleared at the top of this method.
                this.PageValidation.AddValidationMessage(TextAndLabels.AmmunitionAddEdit_InstructionsText, ValidationTypeOption.Standard);
            }

            // Nothing is displayed when the list is empty, so the summary stays hidden.
            if (this.PageValidation.HasValidationMessages())
            {
                this.PageValidation.DisplayValidationMessage();
            }
        }
        /// <summary>
        /// On success UpdateAmmunition redirects and this display step is not reached; on failure
        /// it shows the error messages that were added.
        /// </summary>
        protected void UpdateButton_Click(Object sender, EventArgs e)
        {
            this.UpdateAmmunition();

            if (this.PageValidation.HasValidationMessages())
            {
                this.PageValidation.DisplayValidationMessage();
            }
        }
        /// <summary>
        /// Returns to Home when "FromPage1" is "Home"; any other value goes to the ammunition list.
        /// Response.Redirect ends the request by raising ThreadAbortException, which is caught so
        /// it is not treated as an error.
        /// </summary>
        protected void CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.Session["FromPage1"].ToString() == "Home")     { Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");                          }
                else                                                    { Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Ammunition.aspx");     }
            }
            catch (ThreadAbortException) { }
        }

        #endregion

        #region Subroutines

        /// <summary>
        /// Applies captions, tooltips, sizes and input limits to every control; it runs on each
        /// request from DoPageSetupChores.
        /// </summary>
        private void ChangePageStyle()
        {
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(this.PageLoadingPanel);
            // The submit button caption depends on the mode: with "TableId1" at 0 it shows the add
            // text, otherwise the update text.
            if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0) { CustomControlStyles.ChangeSubmitButtonStyle(this.UpdateButton, TextAndLabels.AmmunitionAddEdit_AddButtonText, TextAndLabels.AmmunitionAddEdit_AddButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");       }
            else                                                                              { CustomControlStyles.ChangeSubmitButtonStyle(this.UpdateButton, TextAndLabels.AmmunitionAddEdit_UpdateButtonText, TextAndLabels.AmmunitionAddEdit_UpdateButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");    }
            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(this.CancelButton, TextAndLabels.AmmunitionAddEdit_CancelButtonText, TextAndLabels.AmmunitionAddEdit_CancelButtonToolTip, "~/Images/CommonImages/ButtonImages/CancelButton.png");
            this.CancelButton.Enabled                                          = true;
            this.UpdateButton.Enabled                                          = true;
            this.RequiredFieldMessage.Text                                  = PageUtility.GetRequiredFieldInstructions();
            CustomControlStyles.ChangeLabelStyle(this.ManufacturerLabel, TextAndLabels.AmmunitionAddEdit_ManufacturerLabelText, TextAndLabels.AmmunitionAddEdit_ManufacturerLabelToolTip, true);
            CustomControlStyles.ChangeDropDownStyle(this.ManufacturerCombo, TextAndLabels.AmmunitionAddEdit_ManufacturerComboToolTip, true);
            this.ManufacturerCombo.Width                                     = Unit.Pixel(300);
            this.ManufacturerCombo.Height                                    = Unit.Pixel(200);
            this.ManufacturerCombo.MarkFirstMatch                            = true;
            // Custom text lets the user type a name that is not in the list; UpdateAmmunition
            // saves the combo Text, not the selected value, so typed names are kept up to 100
            // characters.
            this.ManufacturerCombo.AllowCustomText                           = true;
            this.ManufacturerCombo.MaxLength                                 = 100;
            CustomControlStyles.ChangeLabelStyle(this.CartridgeLabel, TextAndLabels.AmmunitionAddEdit_CartridgeLabelText, TextAndLabels.AmmunitionAddEdit_CartridgeLabelToolTip, true);
            CustomControlStyles.ChangeDropDownStyle(this.CartridgeCombo, TextAndLabels.AmmunitionAddEdit_CartridgeComboToolTip, true);
            this.CartridgeCombo.Width                                        = Unit.Pixel(300);
            this.CartridgeCombo.Height                                       = Unit.Pixel(200);
            this.CartridgeCombo.MarkFirstMatch                               = true;
            this.CartridgeCombo.AllowCustomText                              = true;
            this.CartridgeCombo.MaxLength                                    = 100;
            CustomControlStyles.ChangeLabelStyle(this.DescriptionLabel, TextAndLabels.AmmunitionAddEdit_DescriptionLabelText, TextAndLabels.AmmunitionAddEdit_DescriptionLabelToolTip, true);
            CustomControlStyles.ChangeDropDownStyle(this.DescriptionCombo, TextAndLabels.AmmunitionAddEdit_DescriptionComboToolTip, true);
            this.DescriptionCombo.Width                                      = Unit.Pixel(300);
            this.DescriptionCombo.Height                                     = Unit.Pixel(200);
            this.DescriptionCombo.MarkFirstMatch                             = true;
            this.DescriptionCombo.AllowCustomText                            = true;
            this.DescriptionCombo.MaxLength                                  = 100;
            // Weight accepts 10 to 1200 with one decimal; the longest value, "1200.0", is six
            // characters, which matches MaxLength 6.
            CustomControlStyles.ChangeLabelStyle(this.AmmunitionWeightLabel, TextAndLabels.AmmunitionAddEdit_AmmunitionWeightLabelText, TextAndLabels.AmmunitionAddEdit_AmmunitionWeightLabelToolTip, true);
            CustomControlStyles.ChangeNumericTextBoxStyle(this.AmmunitionWeightText, TextAndLabels.AmmunitionAddEdit_AmmunitionWeightTextToolTip, true);
            this.AmmunitionWeightText.Width                                  = Unit.Pixel(295);
            this.AmmunitionWeightText.MaxLength                              = 6;
            this.AmmunitionWeightText.Type                                   = Telerik.Web.UI.NumericType.Number;
            this.AmmunitionWeightText.NumberFormat.DecimalDigits             = 1;
            this.AmmunitionWeightText.MaxValue                               = 1200;
            this.AmmunitionWeightText.MinValue                               = 10;
            // The G1 and G7 coefficients accept 0 to 1.25 with four decimals; "1.2500" is six
            // characters and fits within MaxLength 7.
            CustomControlStyles.ChangeLabelStyle(this.G1BallisticCoefficientLabel, TextAndLabels.AmmunitionAddEdit_G1BallisticCoefficientLabelText, TextAndLabels.AmmunitionAddEdit_G1BallisticCoefficientLabelToolTip, true);
            CustomControlStyles.ChangeNumericTextBoxStyle(this.G1BallisticCoefficientText, TextAndLabels.AmmunitionAddEdit_G1BallisticCoefficientTextToolTip, true);
            this.G1BallisticCoefficientText.Width                            = Unit.Pixel(295);
            this.G1BallisticCoefficientText.MaxLength                        = 7;
            this.G1BallisticCoefficientText.Type                             = Telerik.Web.UI.NumericType.Number;
            this.G1BallisticCoefficientText.NumberFormat.DecimalDigits       = 4;
            this.G1BallisticCoefficientText.MaxValue                         = 1.25;
            this.G1BallisticCoefficientText.MinValue                         = 0;
            CustomControlStyles.ChangeLabelStyle(this.G7BallisticCoefficientLabel, TextAndLabels.AmmunitionAddEdit_G7BallisticCoefficientLabelText, TextAndLabels.AmmunitionAddEdit_G7BallisticCoefficientLabelToolTip, true);
            CustomControlStyles.ChangeNumericTextBoxStyle(this.G7BallisticCoefficientText, TextAndLabels.AmmunitionAddEdit_G7BallisticCoefficientTextToolTip, true);
            this.G7BallisticCoefficientText.Width                            = Unit.Pixel(295);
            this.G7BallisticCoefficientText.MaxLength                        = 7;
            this.G7BallisticCoefficientText.Type                             = Telerik.Web.UI.NumericType.Number;
            this.G7BallisticCoefficientText.NumberFormat.DecimalDigits       = 4;
            this.G7BallisticCoefficientText.MaxValue                         = 1.25;
            this.G7BallisticCoefficientText.MinValue                         = 0;
            // Muzzle velocity accepts whole numbers from 400 to 5000; "5000" is four characters,
            // which matches MaxLength 4.
            CustomControlStyles.ChangeLabelStyle(this.MuzzleVelocityLabel, TextAndLabels.AmmunitionAddEdit_MuzzleVelocityLabelText, TextAndLabels.AmmunitionAddEdit_MuzzleVelocityLabelToolTip, true);
            CustomControlStyles.ChangeNumericTextBoxStyle(this.MuzzleVelocityText, TextAndLabels.AmmunitionAddEdit_MuzzleVelocityTextToolTip, true);
            this.MuzzleVelocityText.Width                                    = Unit.Pixel(295);
            this.MuzzleVelocityText.MaxLength                                = 4;
            this.MuzzleVelocityText.Type                                     = Telerik.Web.UI.NumericType.Number;
            this.MuzzleVelocityText.NumberFormat.DecimalDigits               = 0;
            this.MuzzleVelocityText.MaxValue                                 = 5000;
            this.MuzzleVelocityText.MinValue                                 = 400;
            this.PageValidation.ValidationWidth                              = 850;
            // Pressing Enter in any field submits through the update button, so it runs
            // UpdateButton_Click.
            this.Form.DefaultButton                                          = this.UpdateButton.UniqueID;
        }
        /// <summary>
        /// The seven input controls share one tab index value, so browsers tab through them in
        /// markup order. Each button takes the value returned by its own IncrementTabIndex call.
        /// </summary>
        private void ChangePageTabIndex()
        {
            var pageTabIndex = new TabIndex();
            this.ManufacturerCombo.TabIndex           = pageTabIndex.CurrentTabIndex;
            this.CartridgeCombo.TabIndex              = pageTabIndex.CurrentTabIndex;
            this.DescriptionCombo.TabIndex            = pageTabIndex.CurrentTabIndex;
            this.AmmunitionWeightText.TabIndex        = pageTabIndex.CurrentTabIndex;
            this.G1BallisticCoefficientText.TabIndex  = pageTabIndex.CurrentTabIndex;
            this.G7BallisticCoefficientText.TabIndex  = pageTabIndex.CurrentTabIndex;
            this.MuzzleVelocityText.TabIndex          = pageTabIndex.CurrentTabIndex;
            this.UpdateButton.TabIndex                = pageTabIndex.IncrementTabIndex();
            this.CancelButton.TabIndex                = pageTabIndex.IncrementTabIndex();
        }
        /// <summary>
        /// Shared setup for every request: access check, styling, tab order, master page title,
        /// client Ajax hooks and initial focus.
        /// </summary>
        private void DoPageSetupChores()
        {
            // Only arrivals from the ammunition list or Home are accepted. The runtime raises a
            // caught ThreadAbortException again at the end of the catch block, so the rest of the
            // page does not run after this redirect.
            if (this.Session["FromPage1"].ToString() != "Ammunition" && this.Session["FromPage1"].ToString() != "Home")
            {
                try { Response.Redirect(SecureBase.GetSecureBase() + "/InvalidAccess.aspx"); }
                catch (ThreadAbortException) { }
            }

            this.ChangePageStyle();
            this.ChangePageTabIndex();

            ((MainStandardForm) this.Master).SetPageTitleAndImage(TextAndLabels.AmmunitionAddEdit_PageTitle, "Administration/AmmunitionAddEdit/PageTitle.png");
            ((MainStandardForm) this.Master).SetPageOptions(true, true);

            // The two names refer to client-side script functions the page must provide; they run
            // when an Ajax request starts and when its response ends.
            var radAjaxManager = Telerik.Web.UI.RadAjaxManager.GetCurrent(this.Page);
            radAjaxManager.ClientEvents.OnRequestStart  = "OnAjaxRequestStart";
            radAjaxManager.ClientEvents.OnResponseEnd   = "OnAjaxResponseEnd";

            // Places the cursor in the first field, which is also first in the tab order set
            // above.
            this.ManufacturerCombo.Focus();
        }
        /// <summary>
        /// Reads the id from session and fills the form from the stored record. If no record comes
        /// back, the fields keep their defaults and the names stay empty.
        /// </summary>
        private void LoadAmmunitionData()
        {
            var ammunitionId = Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture);
            ModelLayer.Models.Ammunition ammunition = null;

            try
            {
                ammunition = BusinessLayer.Ammunition.GetAmmunitionByAmmunitionId(ammunitionId);
                if (ammunition != null)
                {
                    // Literals render their text as-is, so the appended "<br />" tags become line
                    // breaks beneath the id.
                    this.AmmunitionIdLabel.Text                             = PageUtility.GetGeneralPageText(TextAndLabels.AmmunitionAddEdit_AmmunitionIdLabelText + "<br />", TextAndLabels.AmmunitionAddEdit_AmmunitionIdLabelToolTip, GeneralPageTextTypeOption.LabelForText, string.Empty);
                    this.AmmunitionIdInfo.Text                              = ammunition.AmmunitionId.ToString(CultureInfo.InvariantCulture) + "<br /><br />";

                    // The stored names are HTML-encoded. They are decoded here so they can be
                    // compared with the list item text during preselection, and the combo Text
                    // below shows the decoded form.
                    this._Manufacturer                                   = Server.HtmlDecode(ammunition.ManufacturerName);
                    this._Cartridge                                      = Server.HtmlDecode(ammunition.Cartridge);
                    this._Description                                    = Server.HtmlDecode(ammunition.AmmunitionDescription);

                    this.ManufacturerCombo.Text                             = this._Manufacturer;
                    this.CartridgeCombo.Text                                = this._Cartridge;
                    this.DescriptionCombo.Text                              = this._Description;
                    // Stored values are decimals; they are cast to nullable double because the
                    // numeric boxes hold double values.
                    this.AmmunitionWeightText.Value                         = (double?) ammunition.AmmunitionWeight;
                    this.G1BallisticCoefficientText.Value                   = (double?) ammunition.G1BallisticCoefficient;
                    this.G7BallisticCoefficientText.Value                   = (double?) ammunition.G7BallisticCoefficient;
                    this.MuzzleVelocityText.Value                           = (double?) ammunition.MuzzleVelocity;
                }
            }
            catch (ValidationFramework.ValidationException vex)
            {
                // A record that failed to load disables the submit button, so the user cannot save
                // over it; the error text goes to the summary.
                this.UpdateButton.Enabled = false;
                this.PageValidation.AddValidationErrorMessages(vex.Message);
            }
        }
        /// <summary>
        /// Binds the manufacturer list, then picks the selection. Item 0 is the default, and the
        /// loop moves the selection to the first item whose text exactly equals _Manufacturer (a
        /// case-sensitive comparison).
        /// </summary>
        private void LoadManufacturers()
        {
            IList<Manufacturer> getManufacturers = null;

            this.ManufacturerCombo.Items.Clear();
            getManufacturers              = Manufacturers.GetAllAmmunitionManufacturers();
            this.ManufacturerCombo.DataValueField  = "ManufacturerId";
            this.ManufacturerCombo.DataTextField   = "ManufacturerTitle";
            this.ManufacturerCombo.DataSource      = getManufacturers;
            this.ManufacturerCombo.DataBind();

            // With an empty list nothing is selected, and the loop below does not run because
            // Count - 1 is -1.
            if (this.ManufacturerCombo.Items.Count > 0)
            {
                this.ManufacturerCombo.SelectedValue = this.ManufacturerCombo.Items[0].Value;
                this.ManufacturerCombo.SelectedIndex = 0;
            }

            // Example: items "A", "B" with _Manufacturer "B" select index 1. If no item matches,
            // item 0 stays selected; in add mode the name is empty, so no item matches.
            for (var counter = 0; counter <= this.ManufacturerCombo.Items.Count - 1; counter++)
            {
                if (this.ManufacturerCombo.Items[counter].Text == this._Manufacturer)
                {
                    this.ManufacturerCombo.SelectedValue = this.ManufacturerCombo.Items[counter].Value;
                    this.ManufacturerCombo.SelectedIndex = counter;
                    break;
                }
            }
        }
        /// <summary>
        /// Same bind-then-match pattern as LoadManufacturers, with items from
        /// GetAllAmmunitionCartridges matched against _Cartridge.
        /// </summary>
        private void LoadCartridges()
        {
            IList<Manufacturer> getManufacturers = null;

            this.CartridgeCombo.Items.Clear();
            getManufacturers              = Manufacturers.GetAllAmmunitionCartridges();
            // The list items use the same ManufacturerId and ManufacturerTitle properties as the
            // manufacturer list, so these field names must match that type.
            this.CartridgeCombo.DataValueField  = "ManufacturerId";
            this.CartridgeCombo.DataTextField   = "ManufacturerTitle";
            this.CartridgeCombo.DataSource      = getManufacturers;
            this.CartridgeCombo.DataBind();

            if (this.CartridgeCombo.Items.Count > 0)
            {
                this.CartridgeCombo.SelectedValue = this.CartridgeCombo.Items[0].Value;
                this.CartridgeCombo.SelectedIndex = 0;
            }

            for (var counter = 0; counter <= this.CartridgeCombo.Items.Count - 1; counter++)
            {
                if (this.CartridgeCombo.Items[counter].Text == this._Cartridge)
                {
                    this.CartridgeCombo.SelectedValue = this.CartridgeCombo.Items[counter].Value;
                    this.CartridgeCombo.SelectedIndex = counter;
                    break;
                }
            }
        }
        /// <summary>
        /// Same bind-then-match pattern again, with items from GetAllAmmunitionDescriptions matched
        /// against _Description.
        /// </summary>
        private void LoadDescriptions()
        {
            IList<Manufacturer> getManufacturers = null;

            this.DescriptionCombo.Items.Clear();
            getManufacturers              = Manufacturers.GetAllAmmunitionDescriptions();
            this.DescriptionCombo.DataValueField  = "ManufacturerId";
            this.DescriptionCombo.DataTextField   = "ManufacturerTitle";
            this.DescriptionCombo.DataSource      = getManufacturers;
            this.DescriptionCombo.DataBind();

            if (this.DescriptionCombo.Items.Count > 0)
            {
                this.DescriptionCombo.SelectedValue = this.DescriptionCombo.Items[0].Value;
                this.DescriptionCombo.SelectedIndex = 0;
            }

            for (var counter = 0; counter <= this.DescriptionCombo.Items.Count - 1; counter++)
            {
                if (this.DescriptionCombo.Items[counter].Text == this._Description)
                {
                    this.DescriptionCombo.SelectedValue = this.DescriptionCombo.Items[counter].Value;
                    this.DescriptionCombo.SelectedIndex = counter;
                    break;
                }
            }
        }
        /// <summary>
        /// Gathers the form values and inserts or updates depending on "TableId1". On success it
        /// queues a message and redirects; otherwise it adds an error for UpdateButton_Click to
        /// show.
        /// </summary>
        private void UpdateAmmunition()
        {
            var manufacturer                = string.Empty;
            var cartridge                   = string.Empty;
            var description                 = string.Empty;
            var ammunitionWeight            = 0m;
            var ballisticCoefficientG1      = 0m;
            var ballisticCoefficientG7      = 0m;
            var muzzleVelocity              = 0m;
            var successful                  = false;

            // The combo Text is trimmed, so a name typed with leading or trailing spaces is saved
            // without them, whether it was picked from the list or typed freely.
            manufacturer            = this.ManufacturerCombo.Text.Trim();
            cartridge               = this.CartridgeCombo.Text.Trim();
            description             = this.DescriptionCombo.Text.Trim();

            // The boxes hold doubles and the business layer takes decimals; any box left empty
            // keeps the 0 assigned above.
            if (this.AmmunitionWeightText.Value.HasValue)            { ammunitionWeight       = (decimal) this.AmmunitionWeightText.Value.Value;      }
            if (this.G1BallisticCoefficientText.Value.HasValue)      { ballisticCoefficientG1 = (decimal) this.G1BallisticCoefficientText.Value.Value;}
            if (this.G7BallisticCoefficientText.Value.HasValue)      { ballisticCoefficientG7 = (decimal) this.G7BallisticCoefficientText.Value.Value;}
            if (this.MuzzleVelocityText.Value.HasValue)              { muzzleVelocity          = (decimal) this.MuzzleVelocityText.Value.Value;        }

            // The id is read once here. The mode checks below read the same session value again,
            // which gives the same result within this request.
            var ammunitionId = Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture);

            try
            {
                if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                {
                    // Arguments follow the business layer's order, with cartridge and weight
                    // before manufacturer and description; swapping strings here would store them
                    // in the wrong columns.
                    successful = BusinessLayer.Ammunition.InsertAmmunition(cartridge, ammunitionWeight, manufacturer, description,
                                                                           ballisticCoefficientG1, ballisticCoefficientG7, muzzleVelocity);
                }
                else
                {
                    successful = BusinessLayer.Ammunition.UpdateAmmunition(ammunitionId, cartridge, ammunitionWeight, manufacturer, description,
                                                                           ballisticCoefficientG1, ballisticCoefficientG7, muzzleVelocity);
                }

                if (successful)
                {
                    // The message list lives in session and is created only when missing, so it
                    // survives the redirect below; the add or update wording follows the mode.
                    if (this.Session["PageMessage"] == null) { this.Session["PageMessage"] = new List<ValidationMessage>(); }
                    if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                    { ((List<ValidationMessage>) this.Session["PageMessage"]).Add(new ValidationMessage(ApplicationMessages.AmmunitionAddEdit_AddSuccessMessage, ValidationTypeOption.Success)); }
                    else
                    { ((List<ValidationMessage>) this.Session["PageMessage"]).Add(new ValidationMessage(ApplicationMessages.AmmunitionAddEdit_UpdateSuccessMessage, ValidationTypeOption.Success)); }

                    // The redirect target mirrors the cancel button: Home when "FromPage1" is
                    // "Home", otherwise the ammunition list.
                    try
                    {
                        if (this.Session["FromPage1"].ToString() == "Home") { Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");                      }
                        else                                                { Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Ammunition.aspx"); }
                    }
                    catch (ThreadAbortException) { }
                }
                else
                {
                    // A false result without an exception becomes the add or update error, chosen
                    // by the same mode test.
                    if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                    {
                        this.PageValidation.AddValidationMessage(ApplicationMessages.AmmunitionAddEdit_AddErrorMessage, ValidationTypeOption.Error);
                    }
                    else
                    {
                        this.PageValidation.AddValidationMessage(ApplicationMessages.AmmunitionAddEdit_UpdateErrorMessage, ValidationTypeOption.Error);
                    }
                }
            }
            catch (ValidationFramework.ValidationException vex)
            {
                // Business-layer validation failures become error messages that UpdateButton_Click
                // then displays; no redirect happens in that case.
                this.PageValidation.AddValidationErrorMessages(vex.Message);
            }
        }

        #endregion
    }
}
