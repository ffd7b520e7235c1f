/*
 * Serves the log-on page. Every load empties both message summaries, shows any messages that other
 * pages queued in session, logs off whatever user the session held, and shows the browser problems
 * Global recorded at session start. Setup styles the controls, sets the tab order, clears table
 * session values and configures the master page and the Ajax client events. When the button is
 * clicked, the trimmed credentials go to Users.LogOn. A returned user gets a session User object,
 * a forms authentication cookie and a redirect to Home.aspx; a null user or a ValidationException
 * puts an error in PageValidation and blanks the password.
 */
namespace Belvalia.Web
{
   using Belvalia.BusinessLayer;
   using Belvalia.Controls;
   using Belvalia.Main;
   using Belvalia.ModelLayer.Models;
   using Belvalia.SharedLibrary.Resources.Web;
   using Belvalia.ValidationFramework;
   using Belvalia.WebLibrary;
   using System;
   using System.Threading;
   using System.Web.UI.WebControls;
   using Telerik.Web.UI;

   /// <summary>
   /// Log-on page, flagged in Page_Init as not needing authentication so an anonymous visitor can
   /// open it.
   /// </summary>
   public class Default : WebpageBase
   {
      protected RadAjaxLoadingPanel PageLoadingPanel;
      protected RadAjaxManagerProxy AjaxManagerProxy1;
      protected Literal BrowserProblemMessage;
      protected Literal ControlDisplay;
      protected Image LogOnImage;
      protected Literal WelcomeMessage;
      protected Literal Instructions;
      protected Label LogOnIdLabel;
      protected RadTextBox LogOnIdText;
      protected Label PasswordLabel;
      protected RadTextBox PasswordText;
      protected RadButton LogOnButton;
      /// <summary>
      /// Shows the browser-problem text at a width of 900 px; PageValidation below shows
      /// session-queued and log-on messages at 550 px.
      /// </summary>
      protected Belvalia.Controls.ValidationSummary PageMessages;
      protected Belvalia.Controls.ValidationSummary PageValidation;

      #region Protected Methods and Functions

      /// <summary>
      /// The base-page flags are set in Init so they are in place before Load runs; unlike Home and
      /// Expired, this page is not flagged as authenticated.
      /// </summary>
      protected void Page_Init(object sender, EventArgs e)
      {
         this.PageExpires = false;
         this.HasMenu = true;
         this.IsAuthenticatedPage = false;
      }

      protected void Page_Load(object sender, EventArgs e)
      {
         // Both summaries start empty on every request, postbacks included, so only messages added
         // during this request are shown.
         this.PageMessages.ClearValidationMessages();
         this.PageValidation.ClearValidationMessages();

         this.ControlDisplay.Text = TextAndLabels.ShowControls;

         this.DoPageSetupChores();

         // Session "PageMessage" holds a list of ValidationMessage queued by other pages; it is
         // copied here and then replaced by an empty list, so each queued message is shown once.
         if (Session["PageMessage"] != null)
         {
            this.PageValidation.AddValidationMessages((System.Collections.Generic.List<ModelLayer.Models.General.ValidationMessage>)Session["PageMessage"]);
         }

         Session["PageMessage"] = new System.Collections.Generic.List<ModelLayer.Models.General.ValidationMessage>();

         // Runs on every load, including the postback from the log-on button, because Load runs
         // before click handlers; a log-on attempt therefore always starts from a logged-off
         // session.
         using (SessionLogOff sessLogOff = new SessionLogOff())
         {
            sessLogOff.LogOffUser();
         }

         // Global stores this as one pipe-joined string at session start and never removes it, so
         // it is passed whole and reappears on every load of this page in that session.
         if (Session["BrowserProblems"] != null)
         {
            if (!string.IsNullOrEmpty(Session["BrowserProblems"].ToString()))
            {
               this.PageMessages.AddValidationErrorMessages(Session["BrowserProblems"].ToString());
            }
         }

         if (this.PageMessages.HasValidationMessages())
         {
            this.PageMessages.DisplayValidationMessage();
         }

         if (this.PageValidation.HasValidationMessages())
         {
            this.PageValidation.DisplayValidationMessage();
         }
      }

      /// <summary>
      /// Page_Load has already run and emptied PageValidation, so only log-on errors and any
      /// session-queued messages are displayed here; after a successful log-on the redirect ends
      /// the request before this check.
      /// </summary>
      protected void LogOnButton_Click(object sender, EventArgs e)
      {
         this.LoginToBelvaliaManually();

         if (this.PageValidation.HasValidationMessages())
         {
            this.PageValidation.DisplayValidationMessage();
         }
      }

      #endregion

      #region Private Methods and Functions

      /// <summary>
      /// Caps both text boxes at 50 characters and 300 px and masks the password; setting the
      /// form's DefaultButton makes Enter in either box submit through the log-on button.
      /// </summary>
      private void ChangePageStyle()
      {
         CustomControlStyles.ChangeAjaxLoadingPanelStyle(this.PageLoadingPanel);

         this.LogOnImage.ImageUrl = "~/Images/CommonImages/BelvaliaLogo.png";
         this.LogOnImage.AlternateText = TextAndLabels.DefaultLogOn_LogOnImageAlt;
         this.LogOnImage.BorderStyle = System.Web.UI.WebControls.BorderStyle.None;

         CustomControlStyles.ChangeSubmitButtonStyle(this.LogOnButton, TextAndLabels.DefaultLogOn_LogOnButtonText, TextAndLabels.DefaultLogOn_LogOnButtonToolTip, "~/Images/Web/Default/LogOnButton.png");

         this.LogOnButton.Enabled = true;

         CustomControlStyles.ChangeTextBoxStyle(this.LogOnIdText, Belvalia.SharedLibrary.Resources.General.TextAndLabels.General_LogOnTextToolTip, true);
         this.LogOnIdText.Width = Unit.Pixel(300);
         this.LogOnIdText.MaxLength = 50;

         CustomControlStyles.ChangeTextBoxStyle(this.PasswordText, Belvalia.SharedLibrary.Resources.General.TextAndLabels.General_PasswordTextToolTip, true);
         this.PasswordText.Width = Unit.Pixel(300);
         this.PasswordText.MaxLength = 50;
         this.PasswordText.TextMode = InputMode.Password;

         // Both texts are built by PageUtility.GetGeneralPageText from a text resource and a
         // tooltip resource, as plain page text.
         this.WelcomeMessage.Text = PageUtility.GetGeneralPageText(TextAndLabels.DefaultLogOn_WelcomeMessageText, TextAndLabels.DefaultLogOn_WelcomeMessageToolTip, Belvalia.SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.PageText, string.Empty);
         this.Instructions.Text = PageUtility.GetGeneralPageText(TextAndLabels.DefaultLogOn_InstructionsText, TextAndLabels.DefaultLogOn_InstructionsToolTip, Belvalia.SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.PageText, string.Empty);

         CustomControlStyles.ChangeLabelStyle(this.LogOnIdLabel, Belvalia.SharedLibrary.Resources.General.TextAndLabels.General_LogOnLabelText, Belvalia.SharedLibrary.Resources.General.TextAndLabels.General_LogOnLabelToolTip, true);
         CustomControlStyles.ChangeLabelStyle(this.PasswordLabel, Belvalia.SharedLibrary.Resources.General.TextAndLabels.General_PasswordLabelText, Belvalia.SharedLibrary.Resources.General.TextAndLabels.General_PasswordLabelToolTip, true);

         this.PageMessages.ValidationWidth = 900;
         this.PageValidation.ValidationWidth = 550;

         this.Form.DefaultButton = this.LogOnButton.UniqueID;
      }

      /// <summary>
      /// The TabIndex helper gives the id box the current index and each later control the next
      /// increment, producing the order id, password, button.
      /// </summary>
      private void ChangePageTabIndex()
      {
         TabIndex tabIndex = new TabIndex();

         this.LogOnIdText.TabIndex = tabIndex.CurrentTabIndex;
         this.PasswordText.TabIndex = tabIndex.IncrementTabIndex();
         this.LogOnButton.TabIndex = tabIndex.IncrementTabIndex();
      }

      /// <summary>
      /// Called from every Page_Load, so styling, tab order and master-page options are applied
      /// again on each postback.
      /// </summary>
      private void DoPageSetupChores()
      {
         this.ChangePageStyle();

         this.ChangePageTabIndex();

         // Clears the table-related session values, as every page here except SessionTimeout does
         // during setup.
         WebLibrary.SessionUtility.ClearAllTableSessionVariables(this.Session);

         ((MainStandardForm)this.Master).SetPageTitleAndImage(TextAndLabels.DefaultLogOn_PageTitle, "Web/Default/PageTitle.png");
         ((MainStandardForm)this.Master).SetPageOptions(false, false);

         // Gets the page's current RadAjaxManager; the two names are client JavaScript functions
         // that must exist on the page, run when each Ajax request starts and when its response
         // ends.
         RadAjaxManager radAjaxMgr = RadAjaxManager.GetCurrent(this.Page);
         radAjaxMgr.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
         radAjaxMgr.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";

         this.LogOnIdText.Focus();
      }

      /// <summary>
      /// Any ThreadAbortException raised by Response.Redirect in LoginUser is caught and ignored
      /// here; the runtime raises it again at the end of the catch block, so the request still ends
      /// after the redirect.
      /// </summary>
      private void LoginToBelvaliaManually()
      {
         string logonId = string.Empty;
         string password = string.Empty;
         ModelLayer.Models.User currentUser = null;

         // Both values are trimmed, so spaces around the password are dropped: " secret " is
         // checked as "secret".
         logonId = this.LogOnIdText.Text.Trim();
         password = this.PasswordText.Text.Trim();

         try
         {
            // A null result means no matching account; validation failures arrive as
            // ValidationException, whose message is shown as is.
            currentUser = BusinessLayer.Users.LogOn(logonId, password);

            if (currentUser != null)
            {
               this.LoginUser(currentUser);
            }
            else
            {
               this.PageValidation.AddValidationErrorMessages(Belvalia.SharedLibrary.Resources.General.ApplicationMessages.General_UserAccountNotFound);
               // Only the password is blanked, so the user keeps the typed id and retypes the
               // password.
               this.PasswordText.Text = string.Empty;
            }
         }
         catch (ValidationException valEx)
         {
            this.PageValidation.AddValidationErrorMessages(valEx.Message);
            this.PasswordText.Text = string.Empty;
         }
         catch (ThreadAbortException)
         {
         }
      }

      /// <summary>
      /// Marks the page user, stores a session User object, replaces any forms log-on with a new
      /// ticket cookie and redirects to Home; the order matters because the redirect ends the
      /// request.
      /// </summary>
      private void LoginUser(ModelLayer.Models.User currentUser)
      {
         WebLibrary.Session.User sessUser = null;

         this.UserId = currentUser.UserId;

         sessUser = new WebLibrary.Session.User();

         sessUser.UserId = this.UserId;
         // The LogOnId is read again from the text box and trimmed the same way as the value that
         // passed LogOn.
         sessUser.LogOnId = this.LogOnIdText.Text.Trim();

         // Drops any existing forms authentication before the new ticket is issued.
         System.Web.Security.FormsAuthentication.SignOut();

         Session["User"] = sessUser;

         // Version 1, named with the user id in invariant culture (42 gives "42"), valid 60
         // minutes from now to match the 60-minute session timeout set in Global, not persistent,
         // with user data "1", which Application_AuthenticateRequest splits on '|' into the role
         // list ["1"].
         System.Web.Security.FormsAuthenticationTicket fat = new System.Web.Security.FormsAuthenticationTicket(1, this.UserId.ToString(System.Globalization.CultureInfo.InvariantCulture), System.DateTime.Now, System.DateTime.Now.AddMinutes(60), false, "1");

         string encryptedFat = null;

         encryptedFat = System.Web.Security.FormsAuthentication.Encrypt(fat);

         // No Expires is set, so this is a browser-session cookie; Secure follows the RequireSSL
         // setting and HttpOnly keeps client script from reading it.
         System.Web.HttpCookie formCookie = new System.Web.HttpCookie(System.Web.Security.FormsAuthentication.FormsCookieName, encryptedFat);
         formCookie.Secure = System.Web.Security.FormsAuthentication.RequireSSL;
         formCookie.HttpOnly = true;

         this.Response.Cookies.Add(formCookie);

         // Response.Redirect raises ThreadAbortException, which LoginToBelvaliaManually catches.
         this.Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
      }

      #endregion
   }
}
