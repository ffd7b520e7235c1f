using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Belvalia.BusinessLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.Main;
using Belvalia.SharedLibrary.Resources.Administration;
using Belvalia.WebLibrary;
using System.Globalization;
using Belvalia.ValidationFramework;

namespace Belvalia.Administration
{
    // The ReticleRangeAddEdit Class
    public class ReticleRangeAddEdit : WebpageBase
    {
        #region Page Controls
        protected RadAjaxLoadingPanel PageLoadingPanel;
        protected RadAjaxManagerProxy AjaxManagerProxy1;
        protected Literal RequiredFieldMessage;
        protected Literal ReticleRangeIdLabel;
        protected Literal ReticleRangeIdInfo;
        protected Label ReticleLabel;
        protected RadComboBox ReticleCombo;
        protected Label RangeLabel;
        protected RadNumericTextBox RangeText;
        protected Label BallisticDropLabel;
        protected RadNumericTextBox BallisticDropText;
        protected RadButton UpdateButton;
        protected RadButton CancelButton;
        protected Belvalia.Controls.ValidationSummary PageValidation;
        #endregion

        #region Private Variables
        private long _ReticleId = 0; // The reticle Id
        #endregion

        #region Methods
        // Change the page style
        private void ChangePageStyle()
        {
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);

            // Set up the add/update button
            if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) == 0)
            {
                CustomControlStyles.ChangeSubmitButtonStyle(UpdateButton, TextAndLabels.ReticleRangeAddEdit_AddButtonText, TextAndLabels.ReticleRangeAddEdit_AddButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");
            }
            else
            {
                CustomControlStyles.ChangeSubmitButtonStyle(UpdateButton, TextAndLabels.ReticleRangeAddEdit_UpdateButtonText, TextAndLabels.ReticleRangeAddEdit_UpdateButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");
            }
            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(CancelButton, TextAndLabels.ReticleRangeAddEdit_CancelButtonText, TextAndLabels.ReticleRangeAddEdit_CancelButtonToolTip, "~/Images/CommonImages/ButtonImages/CancelButton.png");
            CancelButton.Enabled = true;
            UpdateButton.Enabled = true;

            // Required field message
            RequiredFieldMessage.Text = PageUtility.GetRequiredFieldInstructions();

            // Set up the reticle combo
            CustomControlStyles.ChangeLabelStyle(ReticleLabel, TextAndLabels.ReticleRangeAddEdit_ReticleLabelText, TextAndLabels.ReticleRangeAddEdit_ReticleLabelToolTip, true);
            CustomControlStyles.ChangeDropDownStyle(ReticleCombo, TextAndLabels.ReticleRangeAddEdit_ReticleComboToolTip, true);
            ReticleCombo.Width = new Unit(400, UnitType.Pixel);

            // Set up the range text
            CustomControlStyles.ChangeLabelStyle(RangeLabel, TextAndLabels.ReticleRangeAddEdit_RangeLabelText, TextAndLabels.ReticleRangeAddEdit_RangeLabelToolTip, true);
            CustomControlStyles.ChangeNumericTextBoxStyle(RangeText, TextAndLabels.ReticleRangeAddEdit_RangeTextToolTip, true);
            RangeText.Width = new Unit(295, UnitType.Pixel);
            // Nine characters fit the widest allowed entry at four decimals. For example,
            // "1000.0000" is 9 characters.
            RangeText.MaxLength = 9;
            RangeText.Type = NumericType.Number;
            RangeText.NumberFormat.DecimalDigits = 4;
            // Range is limited to 0 through 1000.
            RangeText.MaxValue = 1000.0;
            RangeText.MinValue = 0.0;

            // Set up the ballistic drop text
            CustomControlStyles.ChangeLabelStyle(BallisticDropLabel, TextAndLabels.ReticleRangeAddEdit_BallisticDropLabelText, TextAndLabels.ReticleRangeAddEdit_BallisticDropLabelToolTip, true);
            CustomControlStyles.ChangeNumericTextBoxStyle(BallisticDropText, TextAndLabels.ReticleRangeAddEdit_BallisticDropTextToolTip, true);
            BallisticDropText.Width = new Unit(295, UnitType.Pixel);
            // Nine characters also fit the most negative drop, "-100.0000".
            BallisticDropText.MaxLength = 9;
            BallisticDropText.Type = NumericType.Number;
            BallisticDropText.NumberFormat.DecimalDigits = 4;
            // Ballistic drop may be negative and is limited to -100 through 100.
            BallisticDropText.MaxValue = 100.0;
            BallisticDropText.MinValue = -100.0;

            PageValidation.ValidationWidth = 850;
            // Pressing Enter in the form submits through the update button.
            Form.DefaultButton = UpdateButton.UniqueID;
        }

        // Change the page tab Index
        private void ChangePageTabIndex()
        {
            TabIndex objTabIndex = new TabIndex();
            // The three inputs share one tab index, so among themselves they follow document
            // order. Only the buttons get their own increasing indexes after them.
            ReticleCombo.TabIndex = objTabIndex.CurrentTabIndex;
            RangeText.TabIndex = objTabIndex.CurrentTabIndex;
            BallisticDropText.TabIndex = objTabIndex.CurrentTabIndex;
            UpdateButton.TabIndex = objTabIndex.IncrementTabIndex();
            CancelButton.TabIndex = objTabIndex.IncrementTabIndex();
        }

        // Do page set-up chores
        private void DoPageSetupChores()
        {
            // Don't allow entry from any page other than the reticle ranges or home page
            if ((Session["FromPage1"].ToString() != "ReticleRanges") && (Session["FromPage1"].ToString() != "Home"))
            {
                // Response.Redirect ends the request by throwing ThreadAbortException, so the
                // catch keeps that expected exception from being handled as an error. Only entries
                // from the reticle ranges list or the home page get past this check.
                try
                {
                    // Go to the invalid access page
                    Response.Redirect(SecureBase.GetSecureBase() + "/InvalidAccess.aspx");
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // Do nothing
                }
            }

            ChangePageStyle(); // Change the page style
            ChangePageTabIndex(); // Change the page tab index

            // Set the application title
            MainStandardForm objPage = (MainStandardForm)Master;
            objPage.SetPageTitleAndImage(TextAndLabels.ReticleRangeAddEdit_PageTitle, "Administration/ReticleRangeAddEdit/PageTitle.png");
            objPage.SetPageOptions(true, true);

            // Set the startup Ajax events
            RadAjaxManager ajaxManager = RadAjaxManager.GetCurrent(Page);
            // These names must match client-side script functions on the page or master page.
            ajaxManager.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
            ajaxManager.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";

            // Set the focus on the reticle combo
            ReticleCombo.Focus();
        }

        // Load the reticle range data
        private void LoadReticleRangeData()
        {
            // Set up the local variables
            long luReticleRangeId = Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture);
            ReticleRange objReticleRange = null;

            // Try to load the reticle range data
            try
            {
                objReticleRange = Belvalia.BusinessLayer.ReticleRanges.GetReticleRangeByReticleRangeId(luReticleRangeId);
                if (objReticleRange != null)
                {
                    // Set the reticle range Id
                    ReticleRangeIdLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.ReticleRangeAddEdit_ReticleRangeIdLabelText + "<br />", TextAndLabels.ReticleRangeAddEdit_ReticleRangeIdLabelToolTip, SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.LabelForText, string.Empty);
                    // The trailing breaks separate the Id from the fields below it.
                    ReticleRangeIdInfo.Text = objReticleRange.ReticleRangeId.ToString(CultureInfo.InvariantCulture) + "<br /><br />";

                    // Set the value back to the properties of the class
                    _ReticleId = objReticleRange.ReticleId;

                    // Do not allow editing of the reticle combo box, just display the selected item
                    ReticleCombo.Enabled = false;

                    // Set the reticle range info
                    RangeText.Value = (Double)objReticleRange.Range;
                    BallisticDropText.Value = (Double)objReticleRange.BallisticDrop;
                }
            }
            catch (ValidationException exceptionValidations)
            {
                // If the record fails to load, saving is blocked, because there are no valid
                // values to update.
                UpdateButton.Enabled = false;
                PageValidation.AddValidationErrorMessages(exceptionValidations.Message);
            }
        }

        // Load the reticles
        private void LoadReticles()
        {
            // Set up the local variables
            IList<Reticle> objReticle = null;

            // Clear out the combo items
            ReticleCombo.Items.Clear();

            // Load the items
            objReticle = Belvalia.BusinessLayer.Reticles.GetAllReticles();
            ReticleCombo.DataValueField = "ReticleId";
            ReticleCombo.DataTextField = "ReticleName";
            ReticleCombo.DataSource = objReticle;
            ReticleCombo.DataBind();
            if (ReticleCombo.Items.Count > 0)
            {
                // Defaults to the first reticle, so an add with no matching TableId2 still has a
                // selection. The loop below overrides it when a match is found.
                ReticleCombo.SelectedValue = ReticleCombo.Items[0].Value;
                ReticleCombo.SelectedIndex = 0;
            }

            // Locate the appropriate reticle and set the combobox and its selected index
            for (int i = 0; i <= ReticleCombo.Items.Count - 1; i++)
            {
                // Values are compared as invariant strings. For example, _ReticleId 42 matches an
                // item whose Value is "42". If nothing matches, the first item stays selected.
                if (ReticleCombo.Items[i].Value == _ReticleId.ToString(CultureInfo.InvariantCulture))
                {
                    ReticleCombo.SelectedValue = ReticleCombo.Items[i].Value;
                    ReticleCombo.SelectedIndex = i;
                    break;
                }
            }
        }

        // Update the reticle range
        private void UpdateReticleRange()
        {
            // Set up the local variables
            long luReticleId = 0;
            decimal decRange = 0;
            decimal decBallisticDrop = 0;
            bool blnState = false;

            // Get the selected reticle Id; with no reticles listed it stays 0, which the business
            // layer refuses.
            long.TryParse(ReticleCombo.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out luReticleId);

            if (RangeText.Value != null)
            {
                // RadNumericTextBox.Value is a nullable double and needs an explicit cast to
                // decimal. An empty box leaves the value at 0.
                decRange = (Decimal)RangeText.Value;
            }
            if (BallisticDropText.Value != null)
            {
                decBallisticDrop = (Decimal)BallisticDropText.Value;
            }

            long luReticleRangeId = 0;
            luReticleRangeId = Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture);

            // Update/Insert the reticle range
            try
            {
                // TableId1 of 0 means a new entry is being added. Any other value is the Id of the
                // range being edited. The same test picks the button text, the success message and
                // the error message.
                if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                {
                    blnState = Belvalia.BusinessLayer.ReticleRanges.InsertReticleRange(luReticleId, decRange, decBallisticDrop);
                }
                else
                {
                    blnState = Belvalia.BusinessLayer.ReticleRanges.UpdateReticleRange(luReticleRangeId, luReticleId, decRange, decBallisticDrop);
                }
                // A false result with no exception means the insert or update did not happen. The
                // page stays open and shows an error instead of redirecting.
                if (blnState == true)
                {
                    // Set the page message for the next page
                    if (Session["PageMessage"] == null)
                    {
                        Session["PageMessage"] = new List<ValidationMessage>();
                    }
                    if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                    {
                        ((List<ValidationMessage>)Session["PageMessage"]).Add(new ValidationMessage(ApplicationMessages.ReticleRangeAddEdit_AddSuccessMessage, SharedLibrary.Enumerations.General.ValidationTypeOption.Success));
                    }
                    else
                    {
                        ((List<ValidationMessage>)Session["PageMessage"]).Add(new ValidationMessage(ApplicationMessages.ReticleRangeAddEdit_UpdateSuccessMessage, SharedLibrary.Enumerations.General.ValidationTypeOption.Success));
                    }

                    // Go to the appropriate page
                    try
                    {
                        if (Session["FromPage1"].ToString() == "Home")
                        {
                            Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
                        }
                        else
                        {
                            // Marks this page as the origin so the range list knows where the user
                            // came back from.
                            Session["FromPage1"] = "ReticleRangeAddEdit";
                            Response.Redirect(SecureBase.GetSecureBase() + "/Administration/ReticleRanges.aspx");
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // Do nothing
                    }
                }
                else
                {
                    // Set the error message
                    if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                    {
                        PageValidation.AddValidationMessage(ApplicationMessages.ReticleRangeAddEdit_AddErrorMessage, SharedLibrary.Enumerations.General.ValidationTypeOption.Error);
                    }
                    else
                    {
                        PageValidation.AddValidationMessage(ApplicationMessages.ReticleRangeAddEdit_UpdateErrorMessage, SharedLibrary.Enumerations.General.ValidationTypeOption.Error);
                    }
                }
            }
            catch (ValidationException exceptionValidations)
            {
                PageValidation.AddValidationErrorMessages(exceptionValidations.Message);
            }
        }
        #endregion

        #region Internal Events
        // Initialize this page
        protected void Page_Init(object sender, EventArgs e)
        {
            // These base-page flags are set in Init, before Page_Load runs its setup.
            PageExpires = true;
            HasMenu = true;
            IsAuthenticatedPage = true;
        }

        // Load the page
        protected void Page_Load(object sender, EventArgs e)
        {
            // Messages are cleared and the instructions are added again on every request. This
            // happens before the click handlers run, so their messages are appended after the
            // instructions.
            PageValidation.ClearValidationMessages(); // Clear any default or lingering messages
            DoPageSetupChores(); // Do page set-up chores

            // Get any necessary information on the first time in
            if ((!IsPostBack))
            {
                // Get the information from the session; the list page leaves it empty when no
                // reticles exist, which reads as 0.
                long.TryParse(Convert.ToString(Session["TableId2"], CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out _ReticleId);

                // Set the default range and ballisticdrop
                RangeText.Value = 0;
                BallisticDropText.Value = 0;

                // Set the initial page message
                PageValidation.AddValidationMessage(TextAndLabels.ReticleRangeAddEdit_InstructionsText, SharedLibrary.Enumerations.General.ValidationTypeOption.Standard);

                // Get the reticle range information when editing
                if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) != 0)
                {
                    // Loading the record replaces the reticle Id taken from TableId2 with the
                    // record's own ReticleId. It must run before LoadReticles so that the combo
                    // selects the reticle that belongs to the record.
                    LoadReticleRangeData(); // Load the reticle range data
                }

                // _ReticleId is only set on the first request and is not kept across postbacks.
                // The combo's selection on later requests therefore comes from the control's
                // posted state.
                LoadReticles(); // Load the reticle combo
            }
            else
            {
                // Set the initial page message
                PageValidation.AddValidationMessage(TextAndLabels.ReticleRangeAddEdit_InstructionsText, SharedLibrary.Enumerations.General.ValidationTypeOption.Standard);
            }

            // Display page messages, if applicable
            if (PageValidation.HasValidationMessages())
            {
                PageValidation.DisplayValidationMessage();
            }
        }

        // Handle the update button clicked event
        protected void UpdateButton_Click(object sender, EventArgs e)
        {
            UpdateReticleRange();
            // UpdateReticleRange only returns here when it did not redirect. In that case any
            // error added to the validation messages is shown.
            if (PageValidation.HasValidationMessages())
            {
                PageValidation.DisplayValidationMessage(); // An error occurred, display the message
            }
        }

        // Handle the cancel button clicked event
        protected void CancelButton_Click(object sender, EventArgs e)
        {
            // Go to the appropriate page
            try
            {
                // This uses the same return rule as a successful save: go to home if the user came
                // from there, otherwise go to the range list.
                if (Session["FromPage1"].ToString() == "Home")
                {
                    Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
                }
                else
                {
                    Session["FromPage1"] = "ReticleRangeAddEdit";
                    Response.Redirect(SecureBase.GetSecureBase() + "/Administration/ReticleRanges.aspx");
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Do nothing
            }
        }
        #endregion
    }
}
