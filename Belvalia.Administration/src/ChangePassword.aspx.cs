/*
 * Lets a signed-in user change their own password. Page_Init sets flags on the WebpageBase parent.
 * Page_Load rebuilds styles, tab order, title and AJAX hooks on every request, and shows
 * instructions only on the first GET. When the update button is clicked, the three trimmed fields
 * and the session user go to the business layer. On success, a message is queued in session and
 * the user is redirected home. On failure, the fields are cleared and error messages are shown on
 * the same page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Threading;
using Belvalia.Controls;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary.Enumerations.General;
using Belvalia.ValidationFramework;
using Belvalia.WebLibrary;
using Belvalia.WebLibrary.Session;
using Telerik.Web.UI;
using ValidationSummary=Belvalia.Controls.ValidationSummary;

namespace Belvalia.Administration
{
    public partial class ChangePassword : WebpageBase
    {
        protected void Page_Init(object sender, EventArgs e)
        {
            PageExpires = true;
            HasMenu = true;
            IsAuthenticatedPage = true;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Clearing first stops messages from an earlier request building up on this one.
            PageValidation.ClearValidationMessages();
            // This runs on postbacks too, because styles and captions are set in code rather than
            // kept in markup.
            DoPageSetupChores();

            // first time setup
            if (!Page.IsPostBack)
            {
                // On a postback this is skipped, and the click handler adds its own success or
                // error messages instead.
                PageValidation.AddValidationMessage(SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_ChangePasswordInstructionsText, ValidationTypeOption.Standard);
            }

            // On a postback, Page_Load runs before UpdateButton_Click, so messages added by the
            // click are shown by the handler itself, not here.
            if (PageValidation.HasValidationMessages())
            {
                PageValidation.DisplayValidationMessage();
            }
        }

        private void ChangePageStyle()
        {
            // set the style of the web page controls
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);
            // The update button is also enabled here on every request.
            CustomControlStyles.ChangeSubmitButtonStyle(UpdateButton, SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_UpdateButtonText, SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_UpdateButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");
            UpdateButton.Enabled = true;

            // systemwide required field instruction message
            RequiredFieldMessage.Text = PageUtility.GetRequiredFieldInstructions();

            // controls
            CustomControlStyles.ChangeLabelStyle(PasswordLabel, SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_CurrentPasswordLabelText, SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_CurrentPasswordLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(PasswordText, SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_CurrentPasswordTextToolTip, true);
            PasswordText.Width = new Unit(275, UnitType.Pixel);
            // A cap of 50 characters applies to all three password boxes, and Password mode masks
            // what is typed.
            PasswordText.MaxLength = 50;
            PasswordText.TextMode = InputMode.Password;

            CustomControlStyles.ChangeLabelStyle(NewPasswordLabel, SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_NewPasswordLabelText, SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_NewPasswordLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(NewPasswordText, SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_NewPasswordTextToolTip, true);
            NewPasswordText.Width = new Unit(275, UnitType.Pixel);
            NewPasswordText.MaxLength = 50;
            NewPasswordText.TextMode = InputMode.Password;

            CustomControlStyles.ChangeLabelStyle(ConfirmPasswordLabel, SharedLibrary.Resources.General.TextAndLabels.General_ConfirmPasswordLabelText, SharedLibrary.Resources.General.TextAndLabels.General_ConfirmPasswordLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(ConfirmPasswordText, SharedLibrary.Resources.General.TextAndLabels.General_ConfirmPasswordTextToolTip, true);
            ConfirmPasswordText.Width = new Unit(275, UnitType.Pixel);
            ConfirmPasswordText.MaxLength = 50;
            ConfirmPasswordText.TextMode = InputMode.Password;

            PageValidation.ValidationWidth = 850;

            // Pressing Enter in any field submits through UpdateButton, so it runs the same click
            // handler.
            Form.DefaultButton = UpdateButton.UniqueID;
        }

        private void ChangePageTabIndex()
        {
            TabIndex keepTabs = new TabIndex();

            // All three boxes get the same CurrentTabIndex value, so the browser orders them by
            // their position in the page. The button then gets the value returned by
            // IncrementTabIndex.
            PasswordText.TabIndex = keepTabs.CurrentTabIndex;
            NewPasswordText.TabIndex = keepTabs.CurrentTabIndex;
            ConfirmPasswordText.TabIndex = keepTabs.CurrentTabIndex;
            UpdateButton.TabIndex = keepTabs.IncrementTabIndex();
        }

        private void DoPageSetupChores()
        {
            ChangePageStyle();
            ChangePageTabIndex();
            SessionUtility.ClearAllTableSessionVariables(Session);

            ((Main.MainStandardForm)Master).SetPageTitleAndImage(SharedLibrary.Resources.Administration.TextAndLabels.ChangePassword_PageTitle, "Administration/ChangePassword/PageTitle.png");
            ((Main.MainStandardForm)Master).SetPageOptions(true, true);

            // Looks up the page's RadAjaxManager and wires its client-side events, by name, to
            // script functions that run when an AJAX request starts and when its response ends.
            RadAjaxManager proxy = RadAjaxManager.GetCurrent(Page);
            proxy.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
            proxy.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";

            PasswordText.Focus(); 
        }

        private void UpdateUserPassword()
        {
            string currentPassword = String.Empty;
            string newPassword = String.Empty;
            string confirmPassword = String.Empty;
            bool userUpdated = false;

            // Trimming means leading or trailing spaces are never part of a password; for example,
            // " abc " is checked and stored as "abc".
            currentPassword = PasswordText.Text.Trim();
            newPassword = NewPasswordText.Text.Trim();
            confirmPassword = ConfirmPasswordText.Text.Trim();
            try
            {
                // UpdateUser gets the user id and logon id from the session User object plus the
                // three strings. It returns false or throws ValidationException when the change is
                // refused.
                userUpdated = Belvalia.BusinessLayer.Users.UpdateUser(((Belvalia.WebLibrary.Session.User)Session["User"]).UserId, ((Belvalia.WebLibrary.Session.User)Session["User"]).LogOnId, currentPassword, newPassword, confirmPassword);
                if (userUpdated)
                {
                    // The list is created only when missing, so an existing session queue is
                    // appended to, not replaced. This carries the message across the redirect,
                    // which PageValidation alone cannot do.
                    if (Session["PageMessage"] == null)
                    {
                        Session["PageMessage"] = new List<ValidationMessage>();
                    }
                    ((List<ValidationMessage>)Session["PageMessage"]).Add(new ValidationMessage(SharedLibrary.Resources.Administration.ApplicationMessages.ChangePassword_UpdateSuccessMessage, ValidationTypeOption.Success));

                    // Response.Redirect ends the request by aborting the thread. The empty catch
                    // keeps that ThreadAbortException from being handled as an error, and the
                    // runtime raises it again after the catch.
                    try
                    {
                        Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
                    }
                    catch (ThreadAbortException)
                    {
                    }
                }
                else
                {
                    // Blanking the boxes means no typed password is sent back to the browser with
                    // the error.
                    PasswordText.Text = String.Empty;
                    NewPasswordText.Text = String.Empty;
                    ConfirmPasswordText.Text = String.Empty;
                    PageValidation.AddValidationMessage(SharedLibrary.Resources.Administration.ApplicationMessages.ChangePassword_UpdateErrorMessage, ValidationTypeOption.Error);
                }
            }
            catch (ValidationException eValidationException)
            {
                PasswordText.Text = String.Empty;
                NewPasswordText.Text = String.Empty;
                ConfirmPasswordText.Text = String.Empty;
                // The exception's Message is handed to PageValidation as the error text; the click
                // handler then displays it.
                PageValidation.AddValidationErrorMessages(eValidationException.Message);
            }
        }

        protected void UpdateButton_Click(object sender, EventArgs e)
        {
            UpdateUserPassword();
            if (PageValidation.HasValidationMessages())
            {
                PageValidation.DisplayValidationMessage();
            }
        }
    }
}
