/*
 * Runs an administration page that lists scopes in a Telerik RadGrid, with a nested detail table
 * of the reticles that belong to each scope. Page_Init builds every column and the reticle detail
 * table in code. Page_Load renders hidden form inputs, styles, script and Ajax hooks on every
 * request, then either binds the scopes and shows messages left in session (first load) or reads
 * the posted scope id and event to edit or delete a scope (postback). The grid's own events supply
 * data, with NeedDataSource for scopes and DetailTableDataBind for reticles, and attach client
 * click handlers and tooltips to each row's image buttons. Editing and adding both redirect to
 * ScopeAddEdit.aspx, passing the page name and scope id through the session keys FromPage1 and
 * TableId1, with 0 meaning a new scope.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Belvalia.BusinessLayer;
using Belvalia.Controls;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary.Enumerations.General;
using Belvalia.SharedLibrary.Resources.Administration;
using Belvalia.ValidationFramework;
using Belvalia.WebLibrary;
using Belvalia.Main;
using Telerik.Web.UI;
using ValidationSummary = Belvalia.Controls.ValidationSummary;

namespace Belvalia.Administration
{
    /// <summary>
    /// The page class has the same name as Belvalia.BusinessLayer.Scopes, which is why business
    /// calls in this class spell out the full namespace; an unqualified Scopes here means this
    /// page.
    /// </summary>
    public class Scopes : WebpageBase
    {
        // form controls
        public const string FormEditMessageHidden = "EditMessageHidden";
        /// <summary>
        /// These constants are the names of hidden form inputs. The same strings both create the
        /// inputs in DoPageSetupChores and read them back from Request.Form in Page_Load, so a
        /// rename changes both sides together.
        /// </summary>
        public const string FormDeleteMessageHidden = "DeleteMessageHidden";
        /// <summary>
        /// Page_Load acts only when this input's value is exactly "Edit" or "Delete"; any other
        /// value, or an empty one, does nothing.
        /// </summary>
        public const string FormPageEventHidden = "PageEventHidden";
        /// <summary>
        /// The value rendered into this input is the grid's ClientID, so client script can find the
        /// grid element.
        /// </summary>
        public const string FormExpand100Grid = "Expand100GridHidden";
        /// <summary>
        /// This input carries the scope id as text; Page_Load parses it with Convert.ToInt64 using
        /// the invariant culture, and treats a missing or empty value as 0, meaning no scope.
        /// </summary>
        public const string FormSelectedScopeIdHidden = "SelectedScopeIdHidden";

        /// <summary>
        /// These protected fields are bound to the markup controls with the same ids; renaming one
        /// here requires the same change in the page markup.
        /// </summary>
        protected ValidationSummary PageValidation;
        protected OkCancelDialog PageWindow;
        protected RadButton AddScopeButton;
        protected RadAjaxLoadingPanel PageLoadingPanel;
        protected RadAjaxManagerProxy AjaxManagerProxy1;
        protected Literal SelectedScopeIdHidden;
        protected Literal PageEventHidden;
        protected Literal EditMessageHidden;
        protected Literal DeleteMessageHidden;
        protected Literal Expand100Control;
        protected Literal ScopeGridLabel;
        protected Literal ScopesNotFoundLabel;
        protected RadGrid ScopeGrid;

        /// <summary>
        /// Called from DoPageSetupChores, so styles and texts are reapplied on every request,
        /// postbacks included.
        /// </summary>
        private void ChangePageStyle()
        {
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);
            
            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(AddScopeButton, TextAndLabels.Scopes_AddScopeButtonText,
                TextAndLabels.Scopes_AddScopeButtonToolTip, "~/Images/CommonImages/ButtonImages/AddButton.png");
            // Re-enables the add button and clears any client click script on every request, so it
            // always posts back to AddScopeButton_Click.
            AddScopeButton.Enabled = true;
            AddScopeButton.OnClientClicked = "";

            // LoadScopes sets this same label text again and blanks it when there are no scopes to
            // show.
            ScopeGridLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.Scopes_ScopeGridLabelText,
                TextAndLabels.Scopes_ScopeGridLabelToolTip, GeneralPageTextTypeOption.LabelLarge, String.Empty);
            CustomControlStyles.ChangeGridStyle(ScopeGrid);
            PageValidation.ValidationWidth = 600;
        }

        /// <summary>
        /// Gives the add button and the grid their tab order from a fresh TabIndex helper on each
        /// request.
        /// </summary>
        private void ChangePageTabIndex()
        {
            TabIndex tabIndex = new TabIndex();
            AddScopeButton.TabIndex = tabIndex.CurrentTabIndex;
            ScopeGrid.TabIndex = tabIndex.CurrentTabIndex;
        }

        /// <summary>
        /// Runs early in every Page_Load, before the first-load or postback branch, because both
        /// branches rely on the hidden inputs, styles and script it sets up.
        /// </summary>
        private void DoPageSetupChores()
        {

            // The selected id and page event inputs are rendered with empty values on every
            // response, so any value posted back is whatever was put into them on the client after
            // this response.
            SelectedScopeIdHidden.Text = PageUtility.GetHiddenInput(Scopes.FormSelectedScopeIdHidden, String.Empty);
            PageEventHidden.Text = PageUtility.GetHiddenInput(Scopes.FormPageEventHidden, String.Empty);
            // The edit and delete confirmation texts travel to the client in hidden inputs rather
            // than being hard-coded in script.
            EditMessageHidden.Text = PageUtility.GetHiddenInput(Scopes.FormEditMessageHidden,
                TextAndLabels.Scopes_PopupDialogMessageEditText);
            DeleteMessageHidden.Text = PageUtility.GetHiddenInput(Scopes.FormDeleteMessageHidden,
                TextAndLabels.Scopes_PopupDialogMessageDeleteText);
            Expand100Control.Text = PageUtility.GetHiddenInput(Scopes.FormExpand100Grid, ScopeGrid.ClientID);

            ChangePageStyle();
            ChangePageTabIndex();

            // This runs before Page_Load can call EditScope, so the FromPage1 and TableId1 values
            // that EditScope writes are set after any clearing done here.
            SessionUtility.ClearAllTableSessionVariables(Session);

            ((Main100Height) Master)
                .SetPageTitleAndImage(TextAndLabels.Scopes_PageTitle, "Administration/Scopes/PageTitle.png");
            ((Main100Height) Master).SetPageOptions(true, true);

            // get the javascript
            string file = String.Empty;
            // The script path is prefixed with the secure base, the same prefix used for every
            // image URL on this page.
            file = FileLinks.Scopes_ScopesJavaScript;
            file = SecureBase.GetSecureBase() + file;
            ScriptFileManager.AddScriptFile(Page.Header.Controls, Page.AppRelativeVirtualPath, file);

            // The Ajax client hooks and the server AjaxRequest handler are attached on every
            // request, because event wiring does not carry over between requests.
            RadAjaxManager radAjaxManager = RadAjaxManager.GetCurrent(Page);
            radAjaxManager.ClientEvents.OnRequestStart = "ScopesOnAjaxRequestStart";
            radAjaxManager.ClientEvents.OnResponseEnd = "ScopesOnAjaxResponseEnd";
            radAjaxManager.AjaxRequest += RadAjaxManager_AjaxRequest;
        }

        /// <summary>
        /// With dataSourceOnly true, it only assigns the scope list as the grid's DataSource and
        /// returns, for use inside NeedDataSource where the grid binds itself. With false, it also
        /// sets the label, toggles visibility and rebinds the grid. Both modes fetch the full scope
        /// list from the business layer.
        /// </summary>
        private void LoadScopes(bool dataSourceOnly)
        {
            // DO NOT LOAD THE RETICLE SUB-GRID
            IList<Scope> scopes = null;
            scopes = Belvalia.BusinessLayer.Scopes.GetAllScopes(false);

            // loadValues is the inverse of the parameter; the early-return branch below is the
            // data-source-only case.
            bool loadValues = !dataSourceOnly;
            if (!loadValues)
            {
                // this is done in ScopeGrid_NeedDataSource, but is done here as well for when the grid
                // is not expanded first - this allows the datasource to display the data immediately
                ScopeGrid.DataSource = scopes;
                return;
            }

            // load the controls on the page
            ScopeGridLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.Scopes_ScopeGridLabelText,
                TextAndLabels.Scopes_ScopeGridLabelToolTip, GeneralPageTextTypeOption.LabelLarge, String.Empty);

            // A null list and an empty list are treated alike: either one hides the grid and shows
            // the not-found message.
            bool okay = true;
            if (scopes == null)
            {
                okay = false;
            } else if (scopes.Count == 0)
            {
                okay = false;
            }

            if (!okay)
            {
                ScopeGrid.Visible = false;
                ScopeGridLabel.Text = String.Empty;
                ScopesNotFoundLabel.Text =
                    PageUtility.GetGeneralPageText(ApplicationMessages.Scopes_ScopesNotFoundMessage,
                        ApplicationMessages.Scopes_ScopesNotFoundMessage, GeneralPageTextTypeOption.PageTextImportant,
                        String.Empty);
            }
            else
            {
                ScopeGrid.Visible = true;
                ScopesNotFoundLabel.Text = String.Empty;

                ScopeGrid.DataSource = scopes;
                // Resets to the first page so a reload, such as after a delete, never leaves the
                // grid on a page index that no longer exists.
                ScopeGrid.CurrentPageIndex = 0;
                // Rebind raises NeedDataSource, which calls LoadScopes(true) and assigns a freshly
                // fetched list as the data source.
                ScopeGrid.Rebind();

                // Items is checked after Rebind, so it reflects the rows just bound.
                if (ScopeGrid.Items.Count > 0)
                {
                    ScopeGrid.Focus();
                    ScopeGrid.Visible = true;
                    if (ScopeGrid.MasterTableView.Items.Count > 0)
                    {
                        // The first scope row is explicitly set to collapsed, so no reticle detail
                        // table is open after a full load.
                        ScopeGrid.MasterTableView.Items[0].Expanded = false;
                    }
                }
            }
        }

        /// <summary>
        /// Wired in Page_Init and raised when the dialog is created. The edit message is set as the
        /// dialog's starting text; the delete text reaches the client separately through
        /// DeleteMessageHidden.
        /// </summary>
        private void OkCancelDialogLoaded(object sender, EventArgs e)
        {
            // this fires when the okCancelDialog is created, but not displayed
            PageWindow.DialogWindowText = TextAndLabels.Scopes_PopupDialogText;
            PageWindow.DialogWindowToolTip = TextAndLabels.Scopes_PopupDialogToolTip;
            PageWindow.SetDialogMessage(TextAndLabels.Scopes_PopupDialogMessageEditText,
                TextAndLabels.Scopes_PopupDialogMessageEditText, DialogWindowSizeTypeOption.Small);
        }

        /// <summary>
        /// Stores the page name and scope id in session for ScopeAddEdit.aspx, then redirects.
        /// Response.Redirect ends the request by throwing ThreadAbortException, which is caught so
        /// the redirect completes without surfacing as an error.
        /// </summary>
        private void EditScope(Int64 scopeId)
        {
            Session["FromPage1"] = "Scopes";
            Session["TableId1"] = scopeId;
            try
            {
                Response.Redirect("ScopeAddEdit.aspx");
            } catch (System.Threading.ThreadAbortException)
            {
                // do nothing
            }
        }

        /// <summary>
        /// A true result adds a success message and reloads the grid, and false adds an error
        /// message. A ValidationException adds its message as an error, while any other exception
        /// is not caught here and propagates out of Page_Load.
        /// </summary>
        private void DeleteScope(Int64 scopeId)
        {
            bool success = false;
            try
            {
                success = Belvalia.BusinessLayer.Scopes.DeleteScope(scopeId);
                if (success)
                {
                    PageValidation.AddValidationSuccessMessages(ApplicationMessages.Scopes_DeleteSuccessMessage);
                    // A full reload (false means not data-source-only) rebinds the grid, so the
                    // deleted scope disappears in the same response.
                    LoadScopes(false);
                    // Messages are shown at once here; Page_Load's final check shows any that are
                    // still pending, including the error cases.
                    if (PageValidation.HasValidationMessages())
                    {
                        PageValidation.DisplayValidationMessage();
                    }
                }
                else
                {
                    PageValidation.AddValidationErrorMessages(ApplicationMessages.Scopes_DeleteErrorMessage);
                }
            } catch (ValidationException vex)
            {
                PageValidation.AddValidationErrorMessages(vex.Message);
            }
        }

        /// <summary>
        /// Columns and the detail table are built in Page_Init on every request, so the grid
        /// structure exists before view state is restored and postback events such as paging and
        /// expanding can resolve their rows.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            PageExpires = false;
            HasMenu = true;
            IsAuthenticatedPage = true;

            // this fires in the OkCancelDialog
            PageWindow.OkCancelDialogLoaded += OkCancelDialogLoaded;

            // create a grid based on the Scope table
            // http://www.telerik.com/help/aspnet-ajax/nested-grids-same-level-hierarchical-grid-rad-grid.html
            GridTableView scopeTable = ScopeGrid.MasterTableView;
            // ScopeId as the data key is what DetailTableDataBind reads with GetDataKeyValue to
            // find a parent row's reticles.
            scopeTable.DataKeyNames = new[] {"ScopeId"};

            // setup initial columns on the grid
            ScopeGrid.Columns.Clear();
            // Both column collections start empty before the columns below are added, so the
            // column order is exactly the order of the Add calls.
            ScopeGrid.MasterTableView.Columns.Clear();

            // UniqueName EditColumnButton is the key ItemCreated and ItemDataBound use to find
            // this column's ImageButton in each row.
            GridButtonColumn editColumnButton = new GridButtonColumn();
            // Each column is added to its collection before its properties are set, the order
            // RadGrid uses for columns built in code so that their settings are tracked in view
            // state.
            ScopeGrid.MasterTableView.Columns.Add(editColumnButton);
            editColumnButton.ButtonType = GridButtonColumnType.ImageButton;
            editColumnButton.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/EditButton.png";
            editColumnButton.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Scopes_EditColumnText,
                TextAndLabels.Scopes_EditColumnToolTip);
            editColumnButton.Resizable = true;
            editColumnButton.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            editColumnButton.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            editColumnButton.UniqueName = "EditColumnButton";
            editColumnButton.HeaderStyle.Width = new Unit(40, UnitType.Pixel);
            editColumnButton.ItemStyle.Width = new Unit(40, UnitType.Pixel);
            editColumnButton.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // DeleteColumnButton mirrors the edit column; its click script passes the row's
            // ScopeId to DeleteButtonClick.
            GridButtonColumn deleteColumnButton = new GridButtonColumn();
            ScopeGrid.MasterTableView.Columns.Add(deleteColumnButton);
            deleteColumnButton.ButtonType = GridButtonColumnType.ImageButton;
            deleteColumnButton.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/DeleteButton.png";
            deleteColumnButton.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Scopes_DeleteColumnText,
                TextAndLabels.Scopes_DeleteColumnToolTip);
            deleteColumnButton.Resizable = true;
            deleteColumnButton.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            deleteColumnButton.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            deleteColumnButton.UniqueName = "DeleteColumnButton";
            deleteColumnButton.HeaderStyle.Width = new Unit(40, UnitType.Pixel);
            deleteColumnButton.ItemStyle.Width = new Unit(40, UnitType.Pixel);
            deleteColumnButton.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // The visible ScopeId cell text is also the argument written into the edit and delete
            // click scripts in ItemDataBound.
            GridBoundColumn scopeIdColumn = new GridBoundColumn();
            ScopeGrid.MasterTableView.Columns.Add(scopeIdColumn);
            scopeIdColumn.DataField = "ScopeId";
            scopeIdColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Scopes_ScopeIdColumnText,
                TextAndLabels.Scopes_ScopeIdColumnToolTip);
            scopeIdColumn.Resizable = true;
            scopeIdColumn.HeaderStyle.Width = new Unit(100, UnitType.Pixel);
            scopeIdColumn.ItemStyle.Width = new Unit(100, UnitType.Pixel);
            scopeIdColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;

            // The scope name column has no fixed width, so it takes up the space the fixed-width
            // columns leave over.
            GridBoundColumn scopeNameColumn = new GridBoundColumn();
            ScopeGrid.MasterTableView.Columns.Add(scopeNameColumn);
            scopeNameColumn.DataField = "ScopeName";
            scopeNameColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Scopes_ScopeNameColumnText,
                TextAndLabels.Scopes_ScopeNameColumnToolTip);
            scopeNameColumn.Resizable = true;
            scopeNameColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;

            // The web link button opens the URL stored in the hidden ScopeWebLink column;
            // ItemDataBound joins the two in the button's onclick script.
            GridButtonColumn scopeWebLinkButton = new GridButtonColumn();
            ScopeGrid.MasterTableView.Columns.Add(scopeWebLinkButton);
            scopeWebLinkButton.ButtonType = GridButtonColumnType.ImageButton;
            scopeWebLinkButton.ImageUrl = SecureBase.GetSecureBase() + "/Images/Administration/Scopes/ScopeWebLink.png";
            scopeWebLinkButton.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Scopes_ScopeWebLinkColumnText,
                TextAndLabels.Scopes_ScopeWebLinkColumnToolTip);
            scopeWebLinkButton.Resizable = true;
            scopeWebLinkButton.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            scopeWebLinkButton.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            scopeWebLinkButton.UniqueName = "ScopeWebLinkColumnButton";
            scopeWebLinkButton.HeaderStyle.Width = new Unit(100, UnitType.Pixel);
            scopeWebLinkButton.ItemStyle.Width = new Unit(100, UnitType.Pixel);
            scopeWebLinkButton.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // Hidden and not resizable: this column exists only so each row carries ScopeWebLink
            // for ItemDataBound to read by that name.
            GridBoundColumn scopeWebLinkColumn = new GridBoundColumn();
            ScopeGrid.MasterTableView.Columns.Add(scopeWebLinkColumn);
            scopeWebLinkColumn.DataField = "ScopeWebLink";
            scopeWebLinkColumn.HeaderText = String.Empty;
            scopeWebLinkColumn.Resizable = false;
            scopeWebLinkColumn.Visible = false;

            //
            // RETICLE DETAIL GRID
            // - if you leave the sub-grid perpetually open then the data shows quickly, but if you rely on expanding
            //   the sub-grid, then there is a short delay until the data appears
            //
            GridTableView reticleTable = new GridTableView(ScopeGrid)
            {
                Name = "Reticles",
                DataKeyNames = new[] {"ReticleId"},
                DataMember = "Reticles",
            };

            // A hidden ScopeId in each reticle row matches the DetailKeyField of the relation set
            // at the end of Page_Init.
            GridBoundColumn scopeIdInReticleColumn = new GridBoundColumn();
            reticleTable.Columns.Add(scopeIdInReticleColumn);
            scopeIdInReticleColumn.DataField = "ScopeId";
            scopeIdInReticleColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Scopes_ScopeIdColumnText,
                TextAndLabels.Scopes_ScopeIdColumnToolTip);
            scopeIdInReticleColumn.Resizable = true;
            scopeIdInReticleColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
            scopeIdInReticleColumn.Visible = false;

            // The ReticleId cell text also forms the folder segment of the image path built in
            // ItemDataBound.
            GridBoundColumn reticleIdInReticleColumn = new GridBoundColumn();
            reticleTable.Columns.Add(reticleIdInReticleColumn);
            reticleIdInReticleColumn.DataField = "ReticleId";
            reticleIdInReticleColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleIdColumnText,
                TextAndLabels.Reticles_ReticleIdColumnToolTip);
            reticleIdInReticleColumn.Resizable = true;
            reticleIdInReticleColumn.HeaderStyle.Width = new Unit(100, UnitType.Pixel);
            reticleIdInReticleColumn.ItemStyle.Width = new Unit(100, UnitType.Pixel);
            reticleIdInReticleColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;

            GridBoundColumn reticleNameInReticleColumn = new GridBoundColumn();
            reticleTable.Columns.Add(reticleNameInReticleColumn);
            reticleNameInReticleColumn.DataField = "ReticleName";
            reticleNameInReticleColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleNameColumnText,
                TextAndLabels.Reticles_ReticleNameColumnToolTip);
            reticleNameInReticleColumn.Resizable = true;
            reticleNameInReticleColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;

            // Shows ReticleTypeTitle as text; the matching ReticleTypeId is carried in a hidden
            // column further down.
            GridBoundColumn reticleTypeInReticleColumn = new GridBoundColumn();
            reticleTable.Columns.Add(reticleTypeInReticleColumn);
            reticleTypeInReticleColumn.DataField = "ReticleTypeTitle";
            reticleTypeInReticleColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleTypeColumnText,
                TextAndLabels.Reticles_ReticleTypeColumnToolTip);
            reticleTypeInReticleColumn.Resizable = true;
            reticleTypeInReticleColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;

            GridBoundColumn rhoColumn = new GridBoundColumn();
            reticleTable.Columns.Add(rhoColumn);
            rhoColumn.DataField = "Rho";
            // The pattern shows at least one whole digit and between one and four decimals, for
            // example 3.14159 becomes 3.1416, 2 becomes 2.0 and 1234.5 stays 1234.5.
            rhoColumn.DataFormatString = "{0:###0.0###}";
            rhoColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_RhoColumnText,
                TextAndLabels.Reticles_RhoColumnToolTip);
            rhoColumn.Resizable = true;

            GridBoundColumn shiColumn = new GridBoundColumn();
            reticleTable.Columns.Add(shiColumn);
            shiColumn.DataField = "Shi";
            // Shi uses the same one-to-four-decimal pattern as Rho, so both columns line up alike.
            shiColumn.DataFormatString = "{0:###0.0###}";
            shiColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ShiColumnText,
                TextAndLabels.Reticles_ShiColumnToolTip);
            shiColumn.Resizable = true;

            // The image button's click script points at the reticle image file whose name is held
            // in the hidden ReticleImage column.
            GridButtonColumn reticleImageColumnButton = new GridButtonColumn();
            reticleTable.Columns.Add(reticleImageColumnButton);
            reticleImageColumnButton.ButtonType = GridButtonColumnType.ImageButton;
            reticleImageColumnButton.ImageUrl = SecureBase.GetSecureBase() + "/Images/Administration/Reticles/ReticleImage.png";
            reticleImageColumnButton.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleImageColumnText,
                TextAndLabels.Reticles_ReticleImageColumnToolTip);
            reticleImageColumnButton.Resizable = true;
            reticleImageColumnButton.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            reticleImageColumnButton.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            reticleImageColumnButton.UniqueName = "ReticleImageColumnButton";
            reticleImageColumnButton.HeaderStyle.Width = new Unit(100, UnitType.Pixel);
            reticleImageColumnButton.ItemStyle.Width = new Unit(100, UnitType.Pixel);
            reticleImageColumnButton.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // The detail link button and the web link button both call ReticleWebLinkButtonClick,
            // each with the URL from its own hidden column.
            GridButtonColumn reticleDetailLinkColumnButton = new GridButtonColumn();
            reticleTable.Columns.Add(reticleDetailLinkColumnButton);
            reticleDetailLinkColumnButton.ButtonType = GridButtonColumnType.ImageButton;
            reticleDetailLinkColumnButton.ImageUrl = SecureBase.GetSecureBase() + "/Images/Administration/Reticles/ReticleDetailLink.png";
            reticleDetailLinkColumnButton.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleDetailLinkColumnText,
                TextAndLabels.Reticles_ReticleDetailLinkColumnToolTip);
            reticleDetailLinkColumnButton.Resizable = true;
            reticleDetailLinkColumnButton.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            reticleDetailLinkColumnButton.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            reticleDetailLinkColumnButton.UniqueName = "ReticleDetailLinkColumnButton";
            reticleDetailLinkColumnButton.HeaderStyle.Width = new Unit(100, UnitType.Pixel);
            reticleDetailLinkColumnButton.ItemStyle.Width = new Unit(100, UnitType.Pixel);
            reticleDetailLinkColumnButton.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            GridButtonColumn reticleWebLinkColumnButton = new GridButtonColumn();
            reticleTable.Columns.Add(reticleWebLinkColumnButton);
            reticleWebLinkColumnButton.ButtonType = GridButtonColumnType.ImageButton;
            reticleWebLinkColumnButton.ImageUrl = SecureBase.GetSecureBase() + "/Images/Administration/Reticles/ReticleWebLink.png";
            reticleWebLinkColumnButton.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleWebLinkColumnText,
                TextAndLabels.Reticles_ReticleWebLinkColumnToolTip);
            reticleWebLinkColumnButton.Resizable = true;
            reticleWebLinkColumnButton.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            reticleWebLinkColumnButton.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            reticleWebLinkColumnButton.UniqueName = "ReticleWebLinkColumnButton";
            reticleWebLinkColumnButton.HeaderStyle.Width = new Unit(100, UnitType.Pixel);
            reticleWebLinkColumnButton.ItemStyle.Width = new Unit(100, UnitType.Pixel);
            reticleWebLinkColumnButton.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // The hidden ReticleImage, ReticleDetailLink and ReticleWebLink columns hold the
            // values ItemDataBound reads by DataField name to build the reticle buttons' scripts.
            GridBoundColumn reticleImageColumn = new GridBoundColumn();
            reticleTable.Columns.Add(reticleImageColumn);
            reticleImageColumn.DataField = "ReticleImage";
            reticleImageColumn.HeaderText = String.Empty;
            reticleImageColumn.Resizable = false;
            reticleImageColumn.Visible = false;

            GridBoundColumn reticleDetailLinkColumn = new GridBoundColumn();
            reticleTable.Columns.Add(reticleDetailLinkColumn);
            reticleDetailLinkColumn.DataField = "ReticleDetailLink";
            reticleDetailLinkColumn.HeaderText = String.Empty;
            reticleDetailLinkColumn.Resizable = false;
            reticleDetailLinkColumn.Visible = false;

            GridBoundColumn reticleWebLinkColumn = new GridBoundColumn();
            reticleTable.Columns.Add(reticleWebLinkColumn);
            reticleWebLinkColumn.DataField = "ReticleWebLink";
            reticleWebLinkColumn.HeaderText = String.Empty;
            reticleWebLinkColumn.Resizable = false;
            reticleWebLinkColumn.Visible = false;

            GridBoundColumn reticleTypeIdColumn = new GridBoundColumn();
            reticleTable.Columns.Add(reticleTypeIdColumn);
            reticleTypeIdColumn.DataField = "ReticleTypeId";
            reticleTypeIdColumn.HeaderText = String.Empty;
            reticleTypeIdColumn.Resizable = false;
            reticleTypeIdColumn.Visible = false;

            // this tells the sub-grid how to connect to the parent
            GridRelationFields relationFields = new GridRelationFields();
            // The relation joins each reticle row to the scope row whose ScopeId is equal; both
            // sides use the field name ScopeId.
            relationFields.MasterKeyField = "ScopeId";
            relationFields.DetailKeyField = "ScopeId";
            reticleTable.ParentTableRelation.Add(relationFields);
            // With paging off, all reticles of a scope are listed in one detail table.
            reticleTable.AllowPaging = false;

            // attach the reticle sub-grid
            ScopeGrid.MasterTableView.DetailTables.Add(reticleTable);
        }

        /// <summary>
        /// Messages are cleared first and setup chores run next. The first-load branch binds data
        /// and pulls session messages, while the postback branch acts on the posted scope id and
        /// event. Any messages gathered along the way are displayed at the end.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Clearing at the start of each request means only messages added during this request
            // are displayed.
            PageValidation.ClearValidationMessages();
            DoPageSetupChores();

            if (!IsPostBack)
            {
                // On first load, table session values are cleared before binding, so stale ids
                // from earlier pages are not carried along.
                SessionUtility.ClearAllTableSessionVariables(Session);
                // A full load, since false means not data-source-only.
                LoadScopes(false);
                // The instructions message is added only when at least one scope row was bound.
                if (ScopeGrid.Items.Count > 0)
                {
                    ScopeGrid.Visible = true;
                    PageValidation.AddValidationMessage(TextAndLabels.Scopes_Instructions,
                        ValidationTypeOption.Standard);
                }
                else
                {
                    ScopeGrid.Visible = false;
                }

                // Messages that another page stored under PageMessage are shown here once; the key
                // is then replaced with an empty list so they do not appear again.
                if (Session["PageMessage"] != null)
                {
                    PageValidation.AddValidationMessages((List<ValidationMessage>) Session["PageMessage"]);
                }
                // reset the display on the calling page
                Session["PageMessage"] = new List<ValidationMessage>();
            }
            else
            {
                // On postback, Items holds the rows restored by the grid, so the instructions show
                // whenever rows are present without rebinding first.
                if (ScopeGrid.Items.Count > 0)
                {
                    ScopeGrid.Visible = true;
                    PageValidation.AddValidationMessage(TextAndLabels.Scopes_Instructions,
                        ValidationTypeOption.Standard);
                }
                else
                {
                    ScopeGrid.Visible = false;
                }

                // 0 means no scope was selected; only a positive id leads to an edit or delete.
                Int64 selectedScopeId = 0;

                // generally do not want to add validationMessages after this point since that would clear what is already there
                if (Request.Form[Scopes.FormSelectedScopeIdHidden] == null)
                {
                    // do nothing
                }
                else
                {
                    // A posted value such as "42" becomes 42. Text that is not a whole number
                    // makes Convert.ToInt64 throw.
                    if (!String.IsNullOrEmpty(Request.Form[Scopes.FormSelectedScopeIdHidden].ToString()))
                    {
                        selectedScopeId =
                            Convert.ToInt64(Request.Form[Scopes.FormSelectedScopeIdHidden],
                                CultureInfo.InvariantCulture);
                    }
                }

                // Negative ids and 0 fall through without any action.
                if (selectedScopeId > 0)
                {
                    if (Request.Form[Scopes.FormPageEventHidden] != null)
                    {
                        if (!String.IsNullOrEmpty(Request.Form[Scopes.FormPageEventHidden].ToString()))
                        {
                            // The comparison is exact and case-sensitive, so "edit" would not
                            // match.
                            if (Request.Form[Scopes.FormPageEventHidden].ToString() == "Edit")
                            {
                                EditScope(selectedScopeId);
                            }
                            else if (Request.Form[Scopes.FormPageEventHidden].ToString() == "Delete")
                            {
                                DeleteScope(selectedScopeId);
                            }
                        }
                    }
                }
            }

            // show messages on the Grid
            if (PageValidation.HasValidationMessages())
            {
                PageValidation.DisplayValidationMessage();
            }
        }

        /// <summary>
        /// The grid raises this whenever it needs data, for example on rebind, paging or expanding.
        /// Only the scope table is supplied here; reticle rows come from
        /// ScopeGrid_DetailTableDataBind.
        /// </summary>
        protected void ScopeGrid_NeedDataSource(Object sender, GridNeedDataSourceEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // this event fires when the main table is expanded or paged
            // this event always fires several times when the grid is loaded
            if (!e.IsFromDetailTable)
            {
                // Data-source-only mode avoids calling Rebind from inside the grid's own binding
                // cycle.
                LoadScopes(true);
            }

            // show messages on the Grid
            if (PageValidation.HasValidationMessages())
            {
                PageValidation.DisplayValidationMessage();
            }
        }

        /// <summary>
        /// A new page size can make the current page index too large, so paging restarts at the
        /// first page.
        /// </summary>
        protected void ScopeGrid_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            ScopeGrid.CurrentPageIndex = 0;
        }

        /// <summary>
        /// The handler returns without acting, for null arguments and otherwise alike.
        /// </summary>
        protected void RadAjaxManager_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            if (e == null)
            {
                return;
            }
        }

        /// <summary>
        /// Once each row has its data, this writes client onclick scripts onto that row's image
        /// buttons. Every script ends in "return false;" so a click runs the client function and
        /// does not post the page back.
        /// </summary>
        protected void ScopeGrid_ItemDataBound(object sender, GridItemEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // For pager rows, the page size combo box is set from the owning table's PageSize, for
            // example 10 becomes "10".
            if (e.Item is GridPagerItem)
            {
                // this sets the page size counter in the pager
                RadComboBox pageSizeComboBox = (RadComboBox) e.Item.FindControl("PageSizeComboBox");
                CustomControlStyles.ChangeGridPagerSize(
                    pageSizeComboBox, ScopeGrid.MasterTableView.ClientID,
                    e.Item.OwnerTableView.PageSize.ToString(CultureInfo.InvariantCulture));
            }
            else if (e.Item is GridDataItem)
            {
                // Reticle rows and scope rows are told apart by DataMember, which is "Reticles"
                // only for the detail table built in Page_Init.
                if (e.Item.OwnerTableView.DataMember == "Reticles")
                {
                    GridDataItem dataItem = (GridDataItem) e.Item;
                    ImageButton linkButton;
                    // An image-button column renders its ImageButton as the first control in the
                    // cell, which is why Controls[0] is cast.
                    linkButton = (ImageButton)dataItem["ReticleImageColumnButton"].Controls[0];
                    // The image path is built from the hidden ReticleId and ReticleImage cells, so
                    // both columns must stay in the reticle table even though they are not shown.
                    // Cell text is escaped before it is placed inside a quoted script argument.
                    linkButton.Attributes.Add("onclick", "ReticleImageButtonClick('" + SecureBase.GetSecureBase() + "/Uploads/Reticles/" + dataItem["ReticleId"].Text + "/Image/" + HttpUtility.JavaScriptStringEncode(dataItem["ReticleImage"].Text) + "'); return false;");
                    // The link text is escaped with JavaScriptStringEncode, so a quote in the link
                    // cannot end the quoted script argument early.
                    linkButton = (ImageButton)dataItem["ReticleDetailLinkColumnButton"].Controls[0];
                    linkButton.Attributes.Add("onclick", "ReticleWebLinkButtonClick('" + HttpUtility.JavaScriptStringEncode(dataItem["ReticleDetailLink"].Text) + "'); return false;");
                    linkButton = (ImageButton)dataItem["ReticleWebLinkColumnButton"].Controls[0];
                    linkButton.Attributes.Add("onclick", "ReticleWebLinkButtonClick('" + HttpUtility.JavaScriptStringEncode(dataItem["ReticleWebLink"].Text) + "'); return false;");
                }
                else
                {
                    // modify the row
                    GridDataItem dataItem = (GridDataItem) e.Item;
                    ImageButton linkButton;
                    // For scope rows, edit and delete each pass the ScopeId cell text to their
                    // client function, and the web link passes the escaped ScopeWebLink value.
                    linkButton = (ImageButton) dataItem["EditColumnButton"].Controls[0];
                    linkButton.Attributes.Add("onclick",
                        "EditButtonClick('" + dataItem["ScopeId"].Text + "'); return false;");
                    linkButton = (ImageButton) dataItem["DeleteColumnButton"].Controls[0];
                    linkButton.Attributes.Add("onclick",
                        "DeleteButtonClick('" + dataItem["ScopeId"].Text + "'); return false;");
                    linkButton = (ImageButton)dataItem["ScopeWebLinkColumnButton"].Controls[0];
                    linkButton.Attributes.Add("onclick",
                        "ScopeWebLinkButtonClick('" + HttpUtility.JavaScriptStringEncode(dataItem["ScopeWebLink"].Text) + "'); return false;");
                }
            }
        }

        /// <summary>
        /// Fills one reticle detail table when a scope row is expanded, using the parent row's
        /// ScopeId data key set by DataKeyNames in Page_Init.
        /// </summary>
        protected void ScopeGrid_DetailTableDataBind(object sender, GridDetailTableDataBindEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            GridDataItem parentItem = e.DetailTableView.ParentItem;
            // The key value is turned into text and then parsed back to Int64 with the invariant
            // culture, for example 7 becomes "7" and then 7.
            String scopeId = parentItem.GetDataKeyValue("ScopeId").ToString();

            IList<ScopeReticle> reticles = null;
            reticles = Belvalia.BusinessLayer.Reticles.GetReticlesForScope(Convert.ToInt64(scopeId, CultureInfo.InvariantCulture));

            // A null result from the business layer leaves the detail table with a null data
            // source rather than a list.
            if (reticles != null)
            {
                e.DetailTableView.DataSource = reticles;
            }
            else
            {
                e.DetailTableView.DataSource = null;
            }
        }

        /// <summary>
        /// Tooltips are set here rather than in ItemDataBound, because rows are created again on
        /// postbacks even when no data binding happens, so the tooltips survive every request.
        /// </summary>
        protected void ScopeGrid_ItemCreated(object sender, GridItemEventArgs e)
        {
            // used for the tooltips on the buttons
            if (e == null)
            {
                return;
            }

            if (e.Item is GridDataItem)
            {
                // The same DataMember test as in ItemDataBound decides which three buttons a row
                // has and which tooltip texts they get.
                if (e.Item.OwnerTableView.DataMember == "Reticles")
                {
                    // modify the row
                    GridDataItem dataItem = (GridDataItem)e.Item;
                    ImageButton linkButton;
                    linkButton = (ImageButton)dataItem["ReticleImageColumnButton"].Controls[0];
                    linkButton.ToolTip = TextAndLabels.Reticles_ReticleImageButtonToolTip;
                    linkButton = (ImageButton)dataItem["ReticleDetailLinkColumnButton"].Controls[0];
                    linkButton.ToolTip = TextAndLabels.Reticles_ReticleDetailLinkButtonToolTip;
                    linkButton = (ImageButton)dataItem["ReticleWebLinkColumnButton"].Controls[0];
                    linkButton.ToolTip = TextAndLabels.Reticles_ReticleWebLinkButtonToolTip;
                }
                else
                {
                    // modify the row
                    GridDataItem dataItem = (GridDataItem)e.Item;
                    ImageButton linkButton;
                    linkButton = (ImageButton)dataItem["EditColumnButton"].Controls[0];
                    linkButton.ToolTip = TextAndLabels.Scopes_EditButtonToolTip;
                    linkButton = (ImageButton)dataItem["DeleteColumnButton"].Controls[0];
                    linkButton.ToolTip = TextAndLabels.Scopes_DeleteButtonToolTip;
                    linkButton = (ImageButton)dataItem["ScopeWebLinkColumnButton"].Controls[0];
                    linkButton.ToolTip = TextAndLabels.Scopes_ScopeWebLinkButtonToolTip;
                }
            }
        }

        /// <summary>
        /// The expand/collapse column is created by the grid itself because the master table has a
        /// detail table. This handler narrows it to 30 pixels, since there is no column object in
        /// Page_Init to style.
        /// </summary>
        protected void ScopeGrid_ColumnCreated(object sender, GridColumnCreatedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (e.Column is GridExpandColumn)
            {
                e.Column.HeaderStyle.Width = new Unit(30, UnitType.Pixel);
                e.Column.ItemStyle.Width = new Unit(30, UnitType.Pixel);
            }
        }

        /// <summary>
        /// Uses the same session handshake as EditScope, with TableId1 set to 0 so
        /// ScopeAddEdit.aspx receives no existing scope id; the caught ThreadAbortException is the
        /// one Response.Redirect raises to end the request.
        /// </summary>
        protected void AddScopeButton_Click(Object sender, EventArgs e)
        {
            Session["FromPage1"] = "Scopes";
            Session["TableId1"] = 0;
            try
            {
                Response.Redirect("ScopeAddEdit.aspx");
            } catch (System.Threading.ThreadAbortException)
            {
                // do nothing
            }
        }
    }
}
