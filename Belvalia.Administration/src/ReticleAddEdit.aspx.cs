/*
 * Runs an ASP.NET Web Forms page that adds a new reticle or edits an existing one.
 * Session["TableId1"] sets the mode: zero means add, any other value is the id of the reticle to
 * edit. Session["FromPage1"] must be "Reticles" or "Home", or the request is sent to the
 * invalid-access page; the same value decides where Cancel and a successful save go. Page_Load
 * runs setup on every request, and on first load it fills the form from the stored reticle before
 * binding the type combo, which reads the type id that LoadReticleData left in _ReticleType. The
 * update button collects the inputs, calls the business layer to insert or update, queues a
 * success message in session and redirects, or shows the error messages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Belvalia.Main;
using Belvalia.BusinessLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary;
using Belvalia.SharedLibrary.Resources.Administration;
using Belvalia.SharedLibrary.Resources.General;
using Belvalia.ValidationFramework;
using Belvalia.WebLibrary;
using TextAndLabels = Belvalia.SharedLibrary.Resources.Administration.TextAndLabels;
using ApplicationMessages = Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages;
using FileLinks = Belvalia.SharedLibrary.Resources.General.FileLinks;

namespace Belvalia.Administration
{
    /// <summary>
    /// Code-behind page; the protected fields below are wired by ASP.NET to the markup controls
    /// whose IDs match their names.
    /// </summary>
    public class ReticleAddEdit : WebpageBase
    {
        #region Controls

        protected RadAjaxLoadingPanel PageLoadingPanel;
        protected RadAjaxManagerProxy AjaxManagerProxy1;
        protected Literal RequiredFieldMessage;
        /// <summary>
        /// Filled only in edit mode, so an add form shows no id.
        /// </summary>
        protected Literal ReticleIdLabel;
        protected Literal ReticleIdInfo;
        protected System.Web.UI.WebControls.Label ReticleNameLabel;
        protected RadTextBox ReticleNameText;
        protected System.Web.UI.WebControls.Label ReticleImageLabel;
        protected FileUpload ReticleImageUpload;
        /// <summary>
        /// Gets line breaks only in edit mode, to make room for the current-image link.
        /// </summary>
        protected Literal ReticleImageBreak;
        /// <summary>
        /// Holds the current-image label plus an HTML link to the uploaded file, built in
        /// LoadReticleData.
        /// </summary>
        protected Literal CurrentReticleImage;
        protected System.Web.UI.WebControls.Label ReticleDetailLinkLabel;
        protected RadTextBox ReticleDetailLinkText;
        protected System.Web.UI.WebControls.Label ReticleWebLinkLabel;
        protected RadTextBox ReticleWebLinkText;
        protected System.Web.UI.WebControls.Label ReticleTypeLabel;
        protected RadComboBox ReticleTypeCombo;
        protected System.Web.UI.WebControls.Label RhoLabel;
        /// <summary>
        /// Limited to 0 through 100 with four decimals in ChangePageStyle, then converted to
        /// decimal on save.
        /// </summary>
        protected RadNumericTextBox RhoText;
        protected System.Web.UI.WebControls.Label ShiLabel;
        protected RadNumericTextBox ShiText;
        protected RadButton ReticleUpdateButton;
        protected RadButton CancelButton;
        protected Belvalia.Controls.ValidationSummary PageValidation;

        #endregion

        #region Fields

        /// <summary>
        /// Type id of the reticle being edited, used by LoadReticleTypes to preselect the combo. It
        /// is a plain field, so it only holds a value within the first-load request that sets it.
        /// </summary>
        private long _ReticleType = 0;

        #endregion

        #region Events

        #region Page Events

        /// <summary>
        /// Sets the WebpageBase expiry, menu and authentication flags during Init, before Page_Load
        /// runs.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            this.PageExpires = true;
            this.HasMenu = true;
            this.IsAuthenticatedPage = true;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Clears old messages so each request builds its own list before the instructions are
            // added.
            this.PageValidation.ClearValidationMessages();

            // Runs on every request, postbacks included, so the access check, styling and tab
            // order are applied each time.
            this.DoPageSetupChores();

            if (this.Page.IsPostBack == false)
            {
                // Zero defaults for add mode; LoadReticleData overwrites them when editing.
                this.RhoText.Value = 0;
                this.ShiText.Value = 0;
                this._ReticleType = 0;

                this.PageValidation.AddValidationMessage(TextAndLabels.ReticleAddEdit_InstructionsText, SharedLibrary.Enumerations.General.ValidationTypeOption.Standard);

                // Convert.ToInt64 turns a missing session value into 0, so an absent TableId1 is
                // treated as add mode.
                if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) != 0)
                {
                    this.LoadReticleData();
                }
                // Must come after LoadReticleData, because the selected item is chosen by matching
                // _ReticleType.
                this.LoadReticleTypes();
            }
            else
            {
                // Postbacks add the instructions again, since they were cleared at the start of
                // the load.
                this.PageValidation.AddValidationMessage(TextAndLabels.ReticleAddEdit_InstructionsText, SharedLibrary.Enumerations.General.ValidationTypeOption.Standard);
            }

            // Errors added by LoadReticleData are shown together with the instructions.
            if (this.PageValidation.HasValidationMessages())
            {
                this.PageValidation.DisplayValidationMessage();
            }
        }

        #endregion

        #region Button Events

        /// <summary>
        /// Runs after Page_Load on the postback, so the instructions are already in the message
        /// list when save errors are added.
        /// </summary>
        protected void UpdateButton_Click(object sender, EventArgs e)
        {
            this.UpdateReticle();

            if (this.PageValidation.HasValidationMessages())
            {
                this.PageValidation.DisplayValidationMessage();
            }
        }

        protected void CancelButton_Click(object sender, EventArgs e)
        {
            // Response.Redirect ends the request by throwing ThreadAbortException; the empty catch
            // keeps it from being treated as an error.
            try
            {
                // Returns to the page that opened this one: "Home" goes to Home.aspx, and any
                // other value goes to the reticle list.
                if (this.Session["FromPage1"].ToString() == "Home")
                {
                    this.Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
                }
                else
                {
                    this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Reticles.aspx");
                }
            }
            catch (System.Threading.ThreadAbortException) { }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Applies text, tooltips and input limits to each control. In add mode the image label and
        /// upload are passed true as their last argument and the button reads Add; in edit mode
        /// they are passed false and the button reads Update.
        /// </summary>
        private void ChangePageStyle()
        {
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(this.PageLoadingPanel);

            if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
            {
                CustomControlStyles.ChangeSubmitButtonStyle(this.ReticleUpdateButton, TextAndLabels.ReticleAddEdit_AddButtonText, TextAndLabels.ReticleAddEdit_AddButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");
                CustomControlStyles.ChangeLabelStyle(this.ReticleImageLabel, TextAndLabels.ReticleAddEdit_ReticleImageLabelText, TextAndLabels.ReticleAddEdit_ReticleImageLabelToolTip, true);
                CustomControlStyles.ChangeUploadStyle(this.ReticleImageUpload, TextAndLabels.ReticleAddEdit_ReticleImageUploadToolTip, true);
            }
            else
            {
                CustomControlStyles.ChangeSubmitButtonStyle(this.ReticleUpdateButton, TextAndLabels.ReticleAddEdit_UpdateButtonText, TextAndLabels.ReticleAddEdit_UpdateButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");
                CustomControlStyles.ChangeLabelStyle(this.ReticleImageLabel, TextAndLabels.ReticleAddEdit_ReticleImageLabelText, TextAndLabels.ReticleAddEdit_ReticleImageLabelToolTip, false);
                CustomControlStyles.ChangeUploadStyle(this.ReticleImageUpload, TextAndLabels.ReticleAddEdit_ReticleImageUploadToolTip, false);
            }

            HttpBrowserCapabilities browser = null;

            browser = this.Request.Browser;

            // Firefox gets a separate CSS class for the upload control.
            if (browser.Browser == "Firefox")
            {
                this.ReticleImageUpload.CssClass = "UploadControlFirefox";
            }

            // Cancel is styled with the non-Ajax button variant, unlike the submit button.
            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(this.CancelButton, TextAndLabels.ReticleAddEdit_CancelButtonText, TextAndLabels.ReticleAddEdit_CancelButtonToolTip, "~/Images/CommonImages/ButtonImages/CancelButton.png");

            this.CancelButton.Enabled = true;
            this.ReticleUpdateButton.Enabled = true;

            this.RequiredFieldMessage.Text = PageUtility.GetRequiredFieldInstructions();

            CustomControlStyles.ChangeLabelStyle(this.ReticleNameLabel, TextAndLabels.ReticleAddEdit_ReticleNameLabelText, TextAndLabels.ReticleAddEdit_ReticleNameLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(this.ReticleNameText, TextAndLabels.ReticleAddEdit_ReticleNameTextToolTip, true);
            this.ReticleNameText.Width = Unit.Pixel(300);
            // Caps the name at 100 characters on input.
            this.ReticleNameText.MaxLength = 100;

            CustomControlStyles.ChangeLabelStyle(this.ReticleDetailLinkLabel, TextAndLabels.ReticleAddEdit_ReticleDetailLinkLabelText, TextAndLabels.ReticleAddEdit_ReticleDetailLinkLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(this.ReticleDetailLinkText, TextAndLabels.ReticleAddEdit_ReticleDetailLinkTextToolTip, true);
            this.ReticleDetailLinkText.Width = Unit.Pixel(300);
            this.ReticleDetailLinkText.MaxLength = 200;

            CustomControlStyles.ChangeLabelStyle(this.ReticleWebLinkLabel, TextAndLabels.ReticleAddEdit_ReticleWebLinkLabelText, TextAndLabels.ReticleAddEdit_ReticleWebLinkLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(this.ReticleWebLinkText, TextAndLabels.ReticleAddEdit_ReticleWebLinkTextToolTip, true);
            this.ReticleWebLinkText.Width = Unit.Pixel(300);
            this.ReticleWebLinkText.MaxLength = 200;

            CustomControlStyles.ChangeLabelStyle(this.ReticleTypeLabel, TextAndLabels.ReticleAddEdit_ReticleTypeLabelText, TextAndLabels.ReticleAddEdit_ReticleTypeLabelToolTip, true);
            CustomControlStyles.ChangeDropDownStyle(this.ReticleTypeCombo, TextAndLabels.ReticleAddEdit_ReticleTypeComboToolTip, true);
            this.ReticleTypeCombo.Width = Unit.Pixel(200);

            CustomControlStyles.ChangeLabelStyle(this.RhoLabel, TextAndLabels.ReticleAddEdit_RhoLabelText, TextAndLabels.ReticleAddEdit_RhoLabelToolTip, true);
            CustomControlStyles.ChangeNumericTextBoxStyle(this.RhoText, TextAndLabels.ReticleAddEdit_RhoTextToolTip, true);
            this.RhoText.Width = Unit.Pixel(295);
            // Nine characters fits the widest allowed value, 100.0000, given the four decimal
            // places and the 0 to 100 range below.
            this.RhoText.MaxLength = 9;
            this.RhoText.Type = Telerik.Web.UI.NumericType.Number;
            this.RhoText.NumberFormat.DecimalDigits = 4;
            this.RhoText.MaxValue = 100;
            this.RhoText.MinValue = 0;

            CustomControlStyles.ChangeLabelStyle(this.ShiLabel, TextAndLabels.ReticleAddEdit_ShiLabelText, TextAndLabels.ReticleAddEdit_ShiLabelToolTip, true);
            CustomControlStyles.ChangeNumericTextBoxStyle(this.ShiText, TextAndLabels.ReticleAddEdit_ShiTextToolTip, true);
            this.ShiText.Width = Unit.Pixel(295);
            // Same limits as Rho: nine characters, four decimals, 0 through 100.
            this.ShiText.MaxLength = 9;
            this.ShiText.Type = Telerik.Web.UI.NumericType.Number;
            this.ShiText.NumberFormat.DecimalDigits = 4;
            this.ShiText.MaxValue = 100;
            this.ShiText.MinValue = 0;

            this.PageValidation.ValidationWidth = 850;
            // Pressing Enter in the form submits through the update button.
            this.Form.DefaultButton = this.ReticleUpdateButton.UniqueID;
        }

        /// <summary>
        /// Sets tab order. Every input shares the same CurrentTabIndex value, so the browser orders
        /// them by their position in the page; each button then takes the value returned by
        /// IncrementTabIndex.
        /// </summary>
        private void ChangePageTabIndex()
        {
            TabIndex ReticlesTabIndex = new TabIndex();

            this.ReticleNameText.TabIndex = ReticlesTabIndex.CurrentTabIndex;
            this.ReticleImageUpload.TabIndex = ReticlesTabIndex.CurrentTabIndex;
            this.ReticleDetailLinkText.TabIndex = ReticlesTabIndex.CurrentTabIndex;
            this.ReticleWebLinkText.TabIndex = ReticlesTabIndex.CurrentTabIndex;
            this.ReticleTypeCombo.TabIndex = ReticlesTabIndex.CurrentTabIndex;
            this.RhoText.TabIndex = ReticlesTabIndex.CurrentTabIndex;
            this.ShiText.TabIndex = ReticlesTabIndex.CurrentTabIndex;

            this.ReticleUpdateButton.TabIndex = ReticlesTabIndex.IncrementTabIndex();
            this.CancelButton.TabIndex = ReticlesTabIndex.IncrementTabIndex();
        }

        /// <summary>
        /// Does the standard page setup chores 
        /// </summary>
        private void DoPageSetupChores()
        {
            // Convert.ToString gives an empty string for a missing session value, so a request
            // without FromPage1 is also redirected.
            if (((Convert.ToString(this.Session["FromPage1"]) != "Reticles") && (Convert.ToString(this.Session["FromPage1"]) != "Home")) == true)
            {
                try
                {
                    // The empty catch absorbs the ThreadAbortException that Response.Redirect uses
                    // to end the request.
                    this.Response.Redirect(SecureBase.GetSecureBase() + "/InvalidAccess.aspx");
                }
                catch (System.Threading.ThreadAbortException) { }
            }

            this.ChangePageStyle();

            this.ChangePageTabIndex();

            ((MainStandardForm)this.Master).SetPageTitleAndImage(TextAndLabels.ReticleAddEdit_PageTitle, "Administration/ReticleAddEdit/PageTitle.png");
            ((MainStandardForm)this.Master).SetPageOptions(true, true);

            // Points the page's Ajax manager at client functions that run at the start and end of
            // each Ajax request.
            RadAjaxManager radAjaxManager1 = RadAjaxManager.GetCurrent(this.Page);

            radAjaxManager1.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
            radAjaxManager1.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";

            // Puts the cursor in the name box, the first field in tab order.
            this.ReticleNameText.Focus();
        }

        /// <summary>
        /// Loads the associated Reticle data (for update)
        /// </summary>
        private void LoadReticleData()
        {
            long reticleId = 0;

            reticleId = Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture);

            Reticle newReticle = null;

            try
            {
                newReticle = Belvalia.BusinessLayer.Reticles.GetReticleByReticleId(reticleId);

                if (newReticle != null)
                {
                    // The label text gets a trailing break so the id value appears on the next
                    // line.
                    this.ReticleIdLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.ReticleAddEdit_ReticleIdLabelText + "<br />", TextAndLabels.ReticleAddEdit_ReticleIdLabelToolTip, SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.LabelForText, string.Empty);
                    this.ReticleIdInfo.Text = newReticle.ReticleId.ToString(CultureInfo.InvariantCulture) + "<br /><br />";

                    // Stored text is HTML-decoded before it goes into the text boxes, so entities
                    // show as plain characters.
                    this.ReticleNameText.Text = this.Server.HtmlDecode(newReticle.ReticleName);

                    this.CurrentReticleImage.Text = PageUtility.GetGeneralPageText(TextAndLabels.ReticleAddEdit_CurrentReticleImageText, TextAndLabels.ReticleAddEdit_CurrentReticleImageToolTip, SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.LabelForText, string.Empty);

                    this.ReticleDetailLinkText.Text = this.Server.HtmlDecode(newReticle.ReticleDetailLink);
                    this.ReticleWebLinkText.Text = this.Server.HtmlDecode(newReticle.ReticleWebLink);
                    // Rho and Shi are stored as decimals, but the numeric text box holds a double.
                    this.RhoText.Value = (double)newReticle.Rho;
                    this.ShiText.Value = (double)newReticle.Shi;

                    // Kept for LoadReticleTypes, which runs after this method on first load.
                    this._ReticleType = newReticle.ReticleTypeId;

                    // FileLinks.GeneralLink is a template whose [Class], [Target], [Title], [Text]
                    // and [Link] placeholders are replaced one at a time.
                    string strImageLink = FileLinks.GeneralLink;
                    strImageLink = strImageLink.Replace("[Class]", "Link");
                    strImageLink = strImageLink.Replace("[Target]", "_blank");
                    strImageLink = strImageLink.Replace("[Title]", TextAndLabels.ReticleAddEdit_CurrentReticleImageToolTip);
                    // Decoding and then encoding prevents double encoding: a stored "a&amp;b"
                    // becomes "a&b" and then "a&amp;b" again, not "a&amp;amp;b".
                    strImageLink = strImageLink.Replace("[Text]", HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(newReticle.ReticleImage)));
                    // The URL is built from the id and the stored file name. For reticle 12 with
                    // image "scope.png" it ends in "/Uploads/Reticles/12/Image/scope.png", and it
                    // is attribute-encoded before insertion.
                    strImageLink = strImageLink.Replace("[Link]", HttpUtility.HtmlAttributeEncode(SecureBase.GetSecureBase() + "/Uploads/Reticles/" + newReticle.ReticleId + "/Image/" + newReticle.ReticleImage));

                    this.CurrentReticleImage.Text += "<br />" + strImageLink;

                    this.ReticleImageBreak.Text = "<br /><br />";
                }
            }
            catch (ValidationException ex)
            {
                // A failed load disables the update button for this render and shows the exception
                // text as errors.
                this.ReticleUpdateButton.Enabled = false;
                this.PageValidation.AddValidationErrorMessages(ex.Message);
            }
        }

        /// <summary>
        /// Update the Reticle properties
        /// </summary>
        private void UpdateReticle()
        {
            bool validData = false;

            string reticleName = string.Empty;
            string reticleImage = string.Empty;
            string reticleDetailLink = string.Empty;
            string reticleWebLink = string.Empty;
            decimal rho = 0;
            decimal shi = 0;
            long reticleType = 0;

            reticleName = this.ReticleNameText.Text.Trim();
            // With no file posted, reticleImage stays an empty string; the posted-file object is
            // passed to the business layer either way.
            if (this.ReticleImageUpload.HasFile == true)
            {
                reticleImage = this.ReticleImageUpload.FileName;
            }
            reticleDetailLink = this.ReticleDetailLinkText.Text.Trim();
            reticleWebLink = this.ReticleWebLinkText.Text.Trim();
            // Combo values are ReticleTypeId values bound in LoadReticleTypes, parsed as a long.
            reticleType = Convert.ToInt64(this.ReticleTypeCombo.SelectedItem.Value, CultureInfo.InvariantCulture);
            // A cleared numeric box has a null Value, which is saved as 0.
            if (this.RhoText.Value.HasValue)
            {
                rho = (decimal)this.RhoText.Value.Value;
            }
            if (this.ShiText.Value.HasValue)
            {
                shi = (decimal)this.ShiText.Value.Value;
            }

            long reticleId = 0;

            reticleId = Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture);

            try
            {
                if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                {
                    // The lowercased physical application path is passed along with the posted
                    // file.
                    validData = Belvalia.BusinessLayer.Reticles.InsertReticle(reticleName, reticleImage, this.ReticleImageUpload.PostedFile, reticleDetailLink, reticleWebLink, reticleType, rho, shi, this.Request.PhysicalApplicationPath.ToLower(CultureInfo.InvariantCulture));
                }
                else
                {
                    validData = Belvalia.BusinessLayer.Reticles.UpdateReticle(reticleId, reticleName, reticleImage, this.ReticleImageUpload.PostedFile, reticleDetailLink, reticleWebLink, reticleType, rho, shi, this.Request.PhysicalApplicationPath.ToLower(CultureInfo.InvariantCulture));
                }

                if (validData == true)
                {
                    // Creates the session message list if it is absent, so the success message
                    // survives the redirect below.
                    if (this.Session["PageMessage"] == null)
                    {
                        this.Session["PageMessage"] = new List<ValidationMessage>();
                    }

                    if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                    {
                        ((List<ValidationMessage>)this.Session["PageMessage"]).Add(new ValidationMessage(ApplicationMessages.ReticleAddEdit_AddSuccessMessage, SharedLibrary.Enumerations.General.ValidationTypeOption.Success));
                    }
                    else
                    {
                        ((List<ValidationMessage>)this.Session["PageMessage"]).Add(new ValidationMessage(ApplicationMessages.ReticleAddEdit_UpdateSuccessMessage, SharedLibrary.Enumerations.General.ValidationTypeOption.Success));
                    }

                    try
                    {
                        // A successful save goes back to the page that opened this one, following
                        // the same rule as Cancel.
                        if (this.Session["FromPage1"].ToString() == "Home")
                        {
                            this.Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
                        }
                        else
                        {
                            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Reticles.aspx");
                        }
                    }
                    catch (System.Threading.ThreadAbortException) { }
                }
                else
                {
                    // A false result keeps the user on the page with the entered values and an add
                    // or update error.
                    if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                    {
                        this.PageValidation.AddValidationMessage(ApplicationMessages.ReticleAddEdit_AddErrorMessage, SharedLibrary.Enumerations.General.ValidationTypeOption.Error);
                    }
                    else
                    {
                        this.PageValidation.AddValidationMessage(ApplicationMessages.ReticleAddEdit_UpdateErrorMessage, SharedLibrary.Enumerations.General.ValidationTypeOption.Error);
                    }
                }
            }
            catch (ValidationException ex)
            {
                // Business-rule failures arrive as a ValidationException, and its message is shown
                // as errors.
                this.PageValidation.AddValidationErrorMessages(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the type combo from every stored reticle type, with ReticleTypeId as the value
        /// and ReticleTypeTitle as the text. It selects the first item, then the item matching
        /// _ReticleType. For types 1, 2 and 3 with _ReticleType 3, index 2 is chosen; in add mode,
        /// where _ReticleType is 0, the first item stays selected unless some item has the value 0.
        /// </summary>
        private void LoadReticleTypes()
        {
            IList<ReticleType> thisDataSource = null;
            int count = 0;

            this.ReticleTypeCombo.Items.Clear();

            thisDataSource = Belvalia.BusinessLayer.Reticles.GetAllReticleTypes();

            this.ReticleTypeCombo.DataValueField = "ReticleTypeId";
            this.ReticleTypeCombo.DataTextField = "ReticleTypeTitle";
            this.ReticleTypeCombo.DataSource = thisDataSource;
            this.ReticleTypeCombo.DataBind();

            // An empty list skips the default selection, and the loop below does not run.
            if (ReticleTypeCombo.Items.Count > 0)
            {
                this.ReticleTypeCombo.SelectedValue = this.ReticleTypeCombo.Items[0].Value;
                this.ReticleTypeCombo.SelectedIndex = 0;
            }

            // Stops at the first match, so duplicate values resolve to the earliest item.
            for (count = 0; count <= (ReticleTypeCombo.Items.Count - 1); count++)
            {
                if (Convert.ToInt64(ReticleTypeCombo.Items[count].Value, CultureInfo.InvariantCulture) == this._ReticleType)
                {
                    this.ReticleTypeCombo.SelectedValue = this.ReticleTypeCombo.Items[count].Value;
                    this.ReticleTypeCombo.SelectedIndex = count;
                    break;
                }
            }
        }

        #endregion
    }
}
