/*
 * Lets a user create a new scope or edit an existing one, with a name, a web link and a checkbox
 * list of reticles. Session["TableId1"] picks the mode: zero means add, and any other value is the
 * id of the scope to edit. Session["FromPage1"] must be "Scopes" or "Home" for the page to
 * proceed, and it also chooses where the user goes after saving or cancelling. On the first load,
 * Page_Load runs setup, then LoadScopeData fills _sReticles before LoadReticles binds the list, so
 * the scope's existing reticles come up checked. On an update click, UpdateScope collects the
 * checked reticle ids, calls the business layer's insert or update, and on success queues a
 * message in Session["PageMessage"] and redirects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Web.UI.WebControls;
using Belvalia.BusinessLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.Main;
using Belvalia.SharedLibrary.Enumerations.General;
using Belvalia.ValidationFramework;
using Belvalia.WebLibrary;
using Telerik.Web.UI;
using SecureBase = Belvalia.WebLibrary.SecureBase;
using TabIndex = Belvalia.WebLibrary.TabIndex;

namespace Belvalia.Administration
{
    // <summary>
    // Add/Edit scopes.
    // </summary>
    public partial class ScopeAddEdit : WebpageBase
    {
        /// <summary>
        /// The _s reticles
        /// </summary>
        private IList<ScopeReticle> _sReticles = null;

        ///****************************************************************************
        /// <summary>
        /// This method is used to change the styles used on this page.
        /// </summary>
        ///***************************************************************************/
        private void ChangePageStyle()
        {
            // Restyles the loading panel and every visible control on each request, because
            // Page_Load calls this through DoPageSetupChores on postbacks too.
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(this.PageLoadingPanel);

            // Change my button images etc.
            if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) == 0)
            {
                // Convert.ToInt64 returns 0 for a null session value, so a missing TableId1 is
                // treated as add mode and the button shows the add wording; any other id gets the
                // update wording.
                CustomControlStyles.ChangeSubmitButtonStyle(this.ScopeUpdateButton,
                    Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_AddButtonText,
                    Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_AddButtonToolTip,
                   "~/Images/CommonImages/ButtonImages/OkButton.png");
            }
            else
            {
                CustomControlStyles.ChangeSubmitButtonStyle(this.ScopeUpdateButton,
                    Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_UpdateButtonText,
                    Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_UpdateButtonToolTip,
                    "~/Images/CommonImages/ButtonImages/OkButton.png");
            }

            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(this.CancelButton,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_CancelButtonText,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_CancelButtonToolTip,
               "~/Images/CommonImages/ButtonImages/CancelButton.png");

            // Both buttons are re-enabled on every request; LoadScopeData runs after this and may
            // disable the update button again for the current render.
            this.CancelButton.Enabled = true;
            this.ScopeUpdateButton.Enabled = true;

            // Change Label styles
            RequiredFieldMessage.Text = PageUtility.GetRequiredFieldInstructions();

            CustomControlStyles.ChangeLabelStyle(this.ScopeNameLabel,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeNameLabelText,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeNameLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(this.ScopeNameText,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeNameTextToolTip, true);
            // The text box length limits set here cap what UpdateScope can read, since it only
            // trims the text before sending it on.
            this.ScopeNameText.Width = new Unit(300, UnitType.Pixel);
            this.ScopeNameText.MaxLength = 100;

            CustomControlStyles.ChangeLabelStyle(this.ScopeWebLinkLabel,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeWebLinkLabelText,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeWebLinkLabelToolTip, true);
            CustomControlStyles.ChangeTextBoxStyle(this.ScopeWebLinkText,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeWebLinkTextToolTip, true);
            // The web link box allows 200 characters, twice the 100 allowed for the name.
            this.ScopeWebLinkText.Width = new Unit(300, UnitType.Pixel);
            this.ScopeWebLinkText.MaxLength = 200;

            CustomControlStyles.ChangeLabelStyle(this.ScopeReticlesLabel,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeReticlesLabelText,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeReticlesLabelToolTip, true);
            CustomControlStyles.ChangeListBoxStyle(this.ScopeReticlesList,
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeReticlesListToolTip, true);
            this.ScopeReticlesList.Width = new Unit(300, UnitType.Pixel);
            this.ScopeReticlesList.Height = new Unit(200, UnitType.Pixel);
            // Checkboxes are what LoadReticles sets and UpdateScope reads; without them, items
            // would have no Checked state for the user to change.
            this.ScopeReticlesList.CheckBoxes = true;

            // Widens the validation summary so that messages fit the page.
            this.PageValidation.ValidationWidth = 850;

            // Set the default button on the page.
            this.Form.DefaultButton = this.ScopeUpdateButton.UniqueID;
        }

        ///****************************************************************************
        /// <summary>
        /// This method is used to change the tab indices and then set the global tab
        /// index variable accordingly.  This corrects tab indices that might be way off.
        /// </summary>
        ///***************************************************************************/
        private void ChangePageTabIndex()
        {
            // The TabIndex helper hands out the indices; only the two buttons advance its counter.
            TabIndex tabIndex = new TabIndex();

            // Name and web link share the starting index, so the browser orders them by their
            // position in the markup; the update and cancel buttons take the next two values.
            this.ScopeNameText.TabIndex = tabIndex.CurrentTabIndex;
            this.ScopeWebLinkText.TabIndex = tabIndex.CurrentTabIndex;
            this.ScopeUpdateButton.TabIndex = tabIndex.IncrementTabIndex();
            this.CancelButton.TabIndex = tabIndex.IncrementTabIndex();
        }

        ///****************************************************************************
        /// <summary>
        /// This method handles all of the page setup chores that need to be
        /// taken care of.
        /// </summary>
        ///***************************************************************************/
        private void DoPageSetupChores()
        {
            // Only arrivals from the Scopes list or the Home page may use this page; any other
            // origin is sent to the invalid-access page.
            if (((Session["FromPage1"].ToString() != "Scopes") && (Session["FromPage1"].ToString() != "Home")))
            {
                try
                {
                    // Response.Redirect ends the response by raising ThreadAbortException, which
                    // is caught here so it is not treated as an error.
                    Response.Redirect(SecureBase.GetSecureBase() + "/InvalidAccess.aspx");
                }
                catch (ThreadAbortException ex)
                {
                }
            }

            // Change styles and do other page set-up chores.
            this.ChangePageStyle();
            // Tab indices are set after styling, so the styling calls do not overwrite them.
            this.ChangePageTabIndex();

            // Set the page title and image.
            ((MainStandardForm)this.Master).SetPageTitleAndImage(
                Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_PageTitle,
                "Administration/ScopeAddEdit/PageTitle.png");

            ((MainStandardForm)this.Master).SetPageOptions(true, true);

            // Setup the Ajax loading panels and timers.
            RadAjaxManager ajaxManager = RadAjaxManager.GetCurrent(this.Page);

            // The client handlers are named only by string, so renaming the script functions
            // requires changing these values.
            ajaxManager.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
            ajaxManager.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";

            // Puts the cursor in the name box, the first field in the tab order.
            this.ScopeNameText.Focus();
        }

        ///****************************************************************************
        /// <summary>
        /// This method is used to load the scope data if needed.
        /// </summary>
        ///***************************************************************************/
        private void LoadScopeData()
        {
            long scopeId = 0;

            // A null or zero TableId1 gives 0 here; Page_Load only calls this method when the id
            // is non-zero.
            scopeId = Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture);

            Scope scope = null;

            try
            {
                // When no scope comes back, the fields stay empty and _sReticles stays null, so
                // LoadReticles checks nothing.
                scope = Belvalia.BusinessLayer.Scopes.GetScopeByScopeId(scopeId, true);
                if (scope != null)
                {
                    // Stored for LoadReticles, which Page_Load calls right after this method;
                    // reversing that order would leave every reticle unchecked.
                    _sReticles = scope.ScopeReticles;

                    // The id label and value are only filled in edit mode, so in add mode they
                    // render empty.
                    this.ScopeIdLabel.Text = PageUtility.GetGeneralPageText
                        (Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeIdLabelText + "<br />",
                        Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_ScopeIdLabelToolTip,
                        GeneralPageTextTypeOption.LabelForText, string.Empty);
                    // Formatted with the invariant culture and followed by two line breaks for
                    // spacing in the page layout.
                    this.ScopeIdInfo.Text = scope.ScopeId.ToString(CultureInfo.InvariantCulture) + "<br /><br />";

                    // HTML-decoded before display, so entity-encoded text such as "&amp;" shows as
                    // "&" in the box.
                    this.ScopeNameText.Text = Server.HtmlDecode(scope.ScopeName);
                    this.ScopeWebLinkText.Text = Server.HtmlDecode(scope.ScopeWebLink);
                }
            }
            catch (ValidationException ex)
            {
                // A load failure disables saving for this render and shows the validation text in
                // the summary.
                this.ScopeUpdateButton.Enabled = false;
                this.PageValidation.AddValidationErrorMessages(ex.Message);
            }
        }

        ///****************************************************************************
        /// <summary>
        /// This method is used to load all of the reticles in our application
        /// into the ListBox.
        /// </summary>
        ///***************************************************************************/
        private void LoadReticles()
        {
            IList<Reticle> reticles = null;
            int i = 0;
            int j = 0;
            // Clearing first keeps a second call from adding every reticle twice.
            this.ScopeReticlesList.Items.Clear();

            // Each item's value is the ReticleId and its text is the ReticleName, so item values
            // are the ids as strings.
            reticles = BusinessLayer.Reticles.GetAllReticles();
            this.ScopeReticlesList.DataValueField = "ReticleId";
            this.ScopeReticlesList.DataTextField = "ReticleName";
            this.ScopeReticlesList.DataSource = reticles;
            this.ScopeReticlesList.DataBind();

            // Null in add mode or when the scope was not found; in both cases every item is left
            // unchecked.
            if (_sReticles != null)
            {
                // Each list item is compared with each of the scope's reticles by string, and the
                // inner loop stops at the first match. For example, item value "12" and a scope
                // reticle with id 12 formatted as "12" gives a match, so that item is checked. The
                // work grows with items times scope reticles.
                for (i = 0; (i <= (this.ScopeReticlesList.Items.Count - 1)); i++)
                {
                    
                    for(j = 0;(j <= (_sReticles.Count - 1 )); j++)
                    {
                        if (this.ScopeReticlesList.Items[i].Value == _sReticles[j].ReticleId.ToString(CultureInfo.InvariantCulture))
                        {
                            this.ScopeReticlesList.Items[i].Checked = true;
                            break;
                        }
                    }
                }
            }
        }

        ///****************************************************************************
        /// <summary>
        /// This method handles updating and inserting a scope.
        /// </summary>
        ///***************************************************************************/
        private void UpdateScope()
        {
            bool result = false;
            string scopeNameText = string.Empty;
            string scopeWebLinkText = string.Empty;
            // Holds the checked reticle values as strings, not as numbers.
            ArrayList list = new ArrayList();

            scopeNameText = this.ScopeNameText.Text.Trim();
            scopeWebLinkText = this.ScopeWebLinkText.Text.Trim();

            // For items with values "3", "7" and "9" where only 3 and 9 are checked, the list
            // becomes ["3", "9"]; with nothing checked, an empty list is passed on.
            for (int i = 0; i <= this.ScopeReticlesList.Items.Count - 1; i++)
            {
                if (this.ScopeReticlesList.Items[i].Checked)
                {
                        list.Add(this.ScopeReticlesList.Items[i].Value);
                }
            }

            long scopeId = 0;

            // Read once for the update call; the mode checks below read the session again.
            scopeId = Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture);

            try
            {
                // Insert takes no id; the business layer receives only the name, link and reticle
                // list.
                if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                {
                    result = Belvalia.BusinessLayer.Scopes.InsertScope(scopeNameText, scopeWebLinkText, list);

                }
                else
                {
                    result = Belvalia.BusinessLayer.Scopes.UpdateScope(scopeId, scopeNameText, scopeWebLinkText, list);
                }


            
                // A false result means the business layer reported failure without throwing, so an
                // error message is shown and the user stays on the page.
                if (result)
                {
                    // The message list lives in the session so that it survives the redirect; an
                    // existing list is appended to, not replaced.
                    if (this.Session["PageMessage"] == null)
                    {
                        // Create an empty collection for the page message.
                        this.Session["PageMessage"] = new List<ValidationMessage>();
                    }

                    if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                    {
                        ((List<ValidationMessage>)this.Session["PageMessage"]).Add(
                            new ValidationMessage(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ScopeAddEdit_AddSuccessMessage, ValidationTypeOption.Success));
                    }
                    else
                    {
                        ((List<ValidationMessage>)this.Session["PageMessage"]).Add(
                            new ValidationMessage(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ScopeAddEdit_UpdateSuccessMessage, ValidationTypeOption.Success));
                    }

                    // Returns the user to wherever they came from, Home or the Scopes list.
                    try
                    {
                        if (this.Session["FromPage1"].ToString() == "Home")
                        {
                            this.Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
                        }
                        else
                        {
                            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Scopes.aspx");
                        }
                    }
                    catch (ThreadAbortException ex)
                    {
                    }
                }
                else
                {
                    // The failure message names the attempted action: add when the id is zero,
                    // update otherwise.
                    if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) == 0)
                    {
                        PageValidation.AddValidationMessage(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ScopeAddEdit_AddErrorMessage, ValidationTypeOption.Error);
                    }
                    else
                    {
                        PageValidation.AddValidationMessage(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ScopeAddEdit_UpdateErrorMessage, ValidationTypeOption.Error);
                    }
                }
            }
            catch (ValidationException ex)
            {
                // Only validation failures are reported here; any other exception passes up to the
                // caller.
                PageValidation.AddValidationErrorMessages((ex).Message);
            }
        }

        #region Events

        ///****************************************************************************
        /// <summary>
        /// This method is called when the page is initializing.
        /// </summary>
        ///***************************************************************************/
        protected void Page_Init(object sender, System.EventArgs e)
        {
            // Sets page-level flags in the Page_Init handler, before Page_Load and its session
            // checks run.
            this.PageExpires = true;
            this.HasMenu = true;

            // This is an authenticated page.
            this.IsAuthenticatedPage = true;
        }

        ///****************************************************************************
        /// <summary>
        /// This method is called when the page is loading.
        /// </summary>
        ///***************************************************************************/
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Clearing first keeps messages from an earlier request from showing again.
            this.PageValidation.ClearValidationMessages();

            // Handle page set-up chores.
            this.DoPageSetupChores();

            // Data is loaded and bound only on the first request; on a postback the fields and
            // checkboxes are not reloaded, so UpdateScope reads the user's edits.
            if (!(this.Page.IsPostBack))
            {
                this.PageValidation.AddValidationMessage
                    (Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_InstructionsText,
                    ValidationTypeOption.Standard);

                // In add mode there is no scope to load, and the fields start empty.
                if (Convert.ToInt64(Session["TableId1"], CultureInfo.InvariantCulture) != 0)
                {
                    this.LoadScopeData();
                }

                // Must run after LoadScopeData, which supplies _sReticles for checking the scope's
                // reticles.
                this.LoadReticles();
            }
            else
            {
                this.PageValidation.AddValidationMessage(
                    Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ScopeAddEdit_InstructionsText,
                    ValidationTypeOption.Standard);
            }

            // Display any validation messages.
            if (this.PageValidation.HasValidationMessages())
            {
                // Shows the instructions together with any load error added above.
                this.PageValidation.DisplayValidationMessage();
            }
        }

        ///****************************************************************************
        /// <summary>
        /// This method is called when the update button is clicked.
        /// </summary>
        ///***************************************************************************/
        protected void UpdateButton_Click(Object sender, EventArgs e)
        {
            // Do the update and handle any validation issues.
            this.UpdateScope();

            // On success the redirect normally ends the request, so this mostly shows the add or
            // update errors.
            if (this.PageValidation.HasValidationMessages())
            {
                this.PageValidation.DisplayValidationMessage();
            }
        }

        ///****************************************************************************
        /// <summary>
        /// This method is called when the cancel button is clicked.
        /// </summary>
        ///***************************************************************************/
        protected void CancelButton_Click(Object sender, EventArgs e)
        {
            try
            {
                // Leaves without saving and returns to the same place a successful save would.
                if (this.Session["FromPage1"].ToString() == "Home")
                {
                    this.Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
                }
                else
                {
                    this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Scopes.aspx");
                }
            }
            catch (ThreadAbortException ex)
            {
            }
        }

        #endregion
    }
}
