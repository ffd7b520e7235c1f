/*
 * Shows every bullet record in a Telerik RadGrid and lets the user add, edit or delete one.
 * Page_Init builds the grid columns in code on every request. Page_Load then runs the shared setup
 * (hidden inputs, styling, tab order, script file, master page title). On the first visit it loads
 * the grid. On a postback it reads the selected bullet id and an "Edit" or "Delete" event name
 * from hidden form fields and acts on them. Edit and add hand off to BulletAddEdit.aspx through
 * the session keys "FromPage1" and "TableId1". Messages are collected in PageValidation and shown
 * at the end of Page_Load or after a grid reload.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using Belvalia.BusinessLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary.Enumerations.General;
using Belvalia.ValidationFramework;
using Belvalia.WebLibrary;
using Telerik.Web.UI;

namespace Belvalia.Administration {
    /// <summary>
    /// Page class behind the bullet list; its row buttons call client functions with a bullet id,
    /// and the page reads that id back from the posted form.
    /// </summary>
    public class Bullets : WebpageBase {
        #region Public Constants

        // These constants have to match the identifiers set in the hidden inputs
        public const String FormEditMessageHidden = "EditMessageHidden";
        /// <summary>
        /// Carries the delete confirmation text, filled from resources in DoPageSetupChores.
        /// </summary>
        public const String FormDeleteMessageHidden = "DeleteMessageHidden";
        /// <summary>
        /// Carries the requested action; Page_Load only acts on the exact, case-sensitive values
        /// "Edit" and "Delete".
        /// </summary>
        public const String FormPageEventHidden = "PageEventHidden";
        /// <summary>
        /// Carries the grid's ClientID, so the value is only known once BulletGrid exists.
        /// </summary>
        public const String FormExpand100Grid = "Expand100GridHidden";

        // These constants have to match the identifiers in the page
        public const String FormSelectedBulletIdHidden = "SelectedBulletIdHidden";

        #endregion

        #region Page Controls

        /// <summary>
        /// Collects success, error and instruction messages during a request; cleared at the start
        /// of each Page_Load.
        /// </summary>
        protected global::Belvalia.Controls.ValidationSummary PageValidation;
        /// <summary>
        /// Dialog whose texts are filled in by OkCancelDialogLoaded when it raises its loaded
        /// event.
        /// </summary>
        protected global::Belvalia.Controls.OkCancelDialog PageWindow;
        protected RadButton AddBulletButton;
        protected RadAjaxLoadingPanel PageLoadingPanel;
        protected RadAjaxManagerProxy AjaxManagerProxy1;
        /// <summary>
        /// Receives the markup of the hidden input named by FormSelectedBulletIdHidden; Page_Load
        /// reads the posted value of that input to pick the bullet.
        /// </summary>
        protected System.Web.UI.WebControls.Literal SelectedBulletIdHidden;
        protected System.Web.UI.WebControls.Literal PageEventHidden;
        protected System.Web.UI.WebControls.Literal EditMessageHidden;
        protected System.Web.UI.WebControls.Literal DeleteMessageHidden;
        protected System.Web.UI.WebControls.Literal Expand100Control;
        protected System.Web.UI.WebControls.Literal BulletGridLabel;
        protected System.Web.UI.WebControls.Literal BulletsNotFoundLabel;
        protected RadGrid BulletGrid;

        #endregion

        #region Private Methods

        /// <summary>
        /// Applies shared styles and resource texts to the loading panel, add button, grid label,
        /// grid and validation summary.
        /// </summary>
        private void ChangePageStyle() {
            // AjaxLoadingPanel
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);

            // AddBulletButton
            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(AddBulletButton,
                                                               SharedLibrary.Resources.Administration.TextAndLabels.
                                                                   Bullets_AddBulletButtonText,
                                                               SharedLibrary.Resources.Administration.TextAndLabels.
                                                                   Bullets_AddBulletButtonToolTip,
                                                               "~/Images/CommonImages/ButtonImages/AddButton.png");
            AddBulletButton.Enabled = true;
            // Cleared so that no client script handler name is attached to the add button.
            AddBulletButton.OnClientClicked = "";

            // BulletGridLabel
            BulletGridLabel.Text = PageUtility.GetGeneralPageText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletGridLabelText,
                                                                    SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletGridLabelToolTip,
                                                                    GeneralPageTextTypeOption.LabelLarge, string.Empty);

            // BulletGrid
            CustomControlStyles.ChangeGridStyle(BulletGrid);

            // PageValidation
            PageValidation.ValidationWidth = 600;
        }
        /// <summary>
        /// Gives the add button and then the grid their tab indexes, both read from CurrentTabIndex
        /// of one TabIndex object in that order.
        /// </summary>
        private void ChangePageTabIndex() {
            #region Actions/Dialog Tab Index 100s

            TabIndex currentIndex = new TabIndex();

            AddBulletButton.TabIndex = currentIndex.CurrentTabIndex;

            BulletGrid.TabIndex = currentIndex.CurrentTabIndex;

            #endregion
        }
        /// <summary>
        /// Runs on every request, first visit or postback, before Page_Load branches; the hidden
        /// inputs are re-emitted each time, with an empty id and event value.
        /// </summary>
        private void DoPageSetupChores() {
            SelectedBulletIdHidden.Text = PageUtility.GetHiddenInput(FormSelectedBulletIdHidden, string.Empty);
            PageEventHidden.Text = PageUtility.GetHiddenInput(FormPageEventHidden, string.Empty);
            EditMessageHidden.Text = PageUtility.GetHiddenInput(FormEditMessageHidden, SharedLibrary.Resources.Administration.TextAndLabels.Bullets_PopupDialogMessageEditText);
            DeleteMessageHidden.Text = PageUtility.GetHiddenInput(FormDeleteMessageHidden, SharedLibrary.Resources.Administration.TextAndLabels.Bullets_PopupDialogMessageDeleteText);
            // The grid's ClientID is handed to the page as a hidden input so client script can
            // locate the rendered grid.
            Expand100Control.Text = PageUtility.GetHiddenInput(FormExpand100Grid, BulletGrid.ClientID);
            
            ChangePageStyle();
            ChangePageTabIndex();
            
            // Clear all session variables for actions
            SessionUtility.ClearAllTableSessionVariables(Session);

            // The cast requires this page's master to be Main.Main100Height; any other master
            // makes the cast throw InvalidCastException.
            var mainMaster = (Main.Main100Height) this.Master;
            mainMaster.SetPageTitleAndImage(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_PageTitle, "Administration/Bullets/PageTitle.png");
            mainMaster.SetPageOptions(true, true);

            // Add scripts to header
            string fileRef = String.Empty;
            fileRef = SharedLibrary.Resources.Administration.FileLinks.Bullets_BulletsJavaScript;
            // The resource path is prefixed with the secure base so the script reference is
            // absolute for the site.
            fileRef = WebLibrary.SecureBase.GetSecureBase() + fileRef;
            ScriptFileManager.AddScriptFile(Page.Header.Controls, Page.AppRelativeVirtualPath, fileRef);

            // The same manager gets the client request hooks and the server AjaxRequest handler;
            // the page object is new per request, so the handler is attached once per request.
            RadAjaxManager ajaxManager = RadAjaxManager.GetCurrent(Page);

            // Client OnRequestStart
            ajaxManager.ClientEvents.OnRequestStart = "BulletsOnAjaxRequestStart";
            ajaxManager.ClientEvents.OnResponseEnd = "BulletsOnAjaxResponseEnd";
            ajaxManager.AjaxRequest += RadAjaxManager_AjaxRequest;
        }
        /// <summary>
        /// Fetches all bullets. With dataSourceOnly true it only hands them to the grid, as
        /// NeedDataSource needs. With false it also resets the label, visibility and not-found
        /// message and rebinds the grid.
        /// </summary>
        private void LoadBullets(bool dataSourceOnly) {
            IList<Bullet> bullets = null;
            bullets = BusinessLayer.Bullets.GetAllBullets();
            
            // DataSourceOnly
            if (dataSourceOnly) {
                // In the NeedDataSource path the grid binds itself after the event, so only
                // DataSource is set here.
                BulletGrid.DataSource = bullets;
                return;
            } else {
                BulletGridLabel.Text = PageUtility.GetGeneralPageText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletGridLabelText,
                                                                        SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletGridLabelToolTip,
                                                                        GeneralPageTextTypeOption.LabelLarge, string.Empty);

                // A null list and an empty list are handled alike: the grid and its label are
                // hidden and the not-found message is shown instead.
                if (bullets == null) {
                    BulletGrid.Visible = false;
                    BulletGridLabel.Text = String.Empty;
                    BulletsNotFoundLabel.Text = PageUtility.GetGeneralPageText(SharedLibrary.Resources.Administration.ApplicationMessages.Bullets_BulletsNotFoundMessage,
                                                                               SharedLibrary.Resources.Administration.ApplicationMessages.Bullets_BulletsNotFoundMessage,
                                                                               GeneralPageTextTypeOption.PageTextImportant, string.Empty);
                } else {
                    if (bullets.Count == 0) {
                        BulletGrid.Visible = false;
                        BulletGridLabel.Text = String.Empty;
                        BulletsNotFoundLabel.Text = PageUtility.GetGeneralPageText(SharedLibrary.Resources.Administration.ApplicationMessages.Bullets_BulletsNotFoundMessage,
                                                                                   SharedLibrary.Resources.Administration.ApplicationMessages.Bullets_BulletsNotFoundMessage,
                                                                                   GeneralPageTextTypeOption.PageTextImportant, string.Empty);
                    } else {
                        BulletGrid.Visible = true;
                        
                        BulletsNotFoundLabel.Text = String.Empty;

                        BulletGrid.DataSource = bullets;
                        // Every full load returns to the first page, so after a delete the user
                        // sees page 1 rather than the page they were on.
                        BulletGrid.CurrentPageIndex = 0;
                        // Rebind raises NeedDataSource, which calls LoadBullets(true) and fetches
                        // the list again before the rows are created.
                        BulletGrid.Rebind();

                        // Focus is set only when the bind produced rows; the grid is already
                        // visible from this branch.
                        if (BulletGrid.Items.Count > 0) {
                            BulletGrid.Focus();
                            BulletGrid.Visible = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills the dialog title, tooltip and message from resources; the edit message text is
        /// passed as both message arguments, and the delete text reaches the client only through
        /// DeleteMessageHidden.
        /// </summary>
        private void OkCancelDialogLoaded(Object sender, EventArgs e) {
            PageWindow.DialogWindowText = SharedLibrary.Resources.Administration.TextAndLabels.Bullets_PopupDialogText;
            PageWindow.DialogWindowToolTip = SharedLibrary.Resources.Administration.TextAndLabels.Bullets_PopupDialogToolTip;
            PageWindow.SetDialogMessage(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_PopupDialogMessageEditText,
                                        SharedLibrary.Resources.Administration.TextAndLabels.Bullets_PopupDialogMessageEditText,
                                        DialogWindowSizeTypeOption.Medium);
        }
        /// <summary>
        /// Stores the calling page name and the bullet id in the session, then redirects to the
        /// add/edit page, which reads them from there.
        /// </summary>
        private void EditBullet(long bulletId) {
            Session["FromPage1"] = "Bullets";
            Session["TableId1"] = bulletId;
            try {
                // Response.Redirect with a URL alone ends the request by raising
                // ThreadAbortException, which the catch below absorbs.
                Response.Redirect("BulletAddEdit.aspx");
            }
            catch (System.Threading.ThreadAbortException) {
                // ignore
            }
        }
        /// <summary>
        /// Deletes through the business layer and reports the outcome. False adds an error message.
        /// A ValidationException adds its own message. Messages that are not shown here are shown
        /// by the final block of Page_Load.
        /// </summary>
        private void DeleteBullet(long bulletId) {
            Boolean delete = false;

            try {
                delete = BusinessLayer.Bullets.DeleteBullet(bulletId);

                if (delete) {

                    PageValidation.AddValidationSuccessMessages(SharedLibrary.Resources.Administration.ApplicationMessages.Bullets_DeleteSuccessMessage);

                    // After a successful delete the grid is reloaded in full so the removed row
                    // disappears and the page index returns to 0.
                    LoadBullets(false);
                    if (PageValidation.HasValidationMessages()) {
                        PageValidation.DisplayValidationMessage();
                    }
                } else {
                    PageValidation.AddValidationErrorMessages(SharedLibrary.Resources.Administration.ApplicationMessages.Bullets_DeleteErrorMessage);
                }
            }
            catch (ValidationException vex) {
                PageValidation.AddValidationErrorMessages(vex.Message);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Sets the page flags and wires the dialog event. It also builds every grid column in code
        /// on each request, in Init, before view state is restored, so the grid has the same
        /// columns to match its saved state against.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e) {
            PageExpires = false;
            HasMenu = true;
            IsAuthenticatedPage = true;

            // OkCancelDialogLoaded Event Handler
            PageWindow.OkCancelDialogLoaded += OkCancelDialogLoaded;

            #region Create Grid Columns

            // Both column collections are emptied first, so rebuilding on each request never
            // duplicates columns.
            BulletGrid.Columns.Clear();
            BulletGrid.MasterTableView.Columns.Clear();

            // Edit Column
            var editColumn = new GridButtonColumn();
            BulletGrid.MasterTableView.Columns.Add(editColumn);
            editColumn.ButtonType = GridButtonColumnType.ImageButton;
            editColumn.ImageUrl = WebLibrary.SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/EditButton.png";
            editColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_EditColumnText,
                                                                  SharedLibrary.Resources.Administration.TextAndLabels.Bullets_EditColumnToolTip);
            editColumn.Resizable = true;
            editColumn.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
            editColumn.ItemStyle.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Middle;
            // ItemCreated and ItemDataBound look up this cell by "EditColumnButton"; renaming it
            // breaks both lookups.
            editColumn.UniqueName = "EditColumnButton";
            editColumn.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(40);
            editColumn.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(40);

            // Delete Column
            var deleteColumn = new GridButtonColumn();
            BulletGrid.MasterTableView.Columns.Add(deleteColumn);
            deleteColumn.ButtonType = GridButtonColumnType.ImageButton;
            deleteColumn.ImageUrl = WebLibrary.SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/DeleteButton.png";
            deleteColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_DeleteColumnText,
                                                                    SharedLibrary.Resources.Administration.TextAndLabels.Bullets_DeleteColumnToolTip);
            deleteColumn.Resizable = true;
            deleteColumn.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
            deleteColumn.ItemStyle.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Middle;
            // Looked up as "DeleteColumnButton" in ItemCreated and ItemDataBound, so this name
            // must stay in step with them.
            deleteColumn.UniqueName = "DeleteColumnButton";
            deleteColumn.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(40);
            deleteColumn.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(40);

            // Bullet Id
            var bulletIdColumn = new GridBoundColumn();
            BulletGrid.MasterTableView.Columns.Add(bulletIdColumn);
            // ItemDataBound reads the row id from dataItem["BulletId"], so this column supplies
            // the id passed to the client edit and delete functions.
            bulletIdColumn.DataField = "BulletId";
            bulletIdColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletIdColumnText,
                                                                      SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletIdColumnToolTip);
            bulletIdColumn.Resizable = true;

            // Manufacturer Name
            var manufacturerNameColumn = new GridBoundColumn();
            BulletGrid.MasterTableView.Columns.Add(manufacturerNameColumn);
            manufacturerNameColumn.DataField = "ManufacturerName";
            manufacturerNameColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_ManufacturerNameColumnText,
                                                                              SharedLibrary.Resources.Administration.TextAndLabels.Bullets_ManufacturerNameColumnToolTip);
            manufacturerNameColumn.Resizable = true;

            // Bullet Type
            var bulletTypeColumn = new GridBoundColumn();
            BulletGrid.MasterTableView.Columns.Add(bulletTypeColumn);
            bulletTypeColumn.DataField = "BulletType";
            bulletTypeColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletTypeColumnText,
                                                                        SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletTypeColumnToolTip);
            bulletTypeColumn.Resizable = true;

            // Bullet Source
            var bulletSourceColumn = new GridBoundColumn();
            BulletGrid.MasterTableView.Columns.Add(bulletSourceColumn);
            bulletSourceColumn.DataField = "BulletSource";
            bulletSourceColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletSourceColumnText,
                                                                          SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletSourceColumnToolTip);
            bulletSourceColumn.Resizable = true;

            // Bullet Caliber
            var bulletCaliberColumn = new GridBoundColumn();
            BulletGrid.MasterTableView.Columns.Add(bulletCaliberColumn);
            bulletCaliberColumn.DataField = "BulletCaliber";
            // At least one integer digit and one decimal digit, up to four decimals: 308 shows as
            // "308.0" and 7.62 as "7.62".
            bulletCaliberColumn.DataFormatString = "{0:###0.0###}";
            bulletCaliberColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletCaliberColumnText,
                                                                           SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletCaliberColumnToolTip);
            bulletCaliberColumn.Resizable = true;

            // Bullet Weight
            var bulletWeightColumn = new GridBoundColumn();
            BulletGrid.MasterTableView.Columns.Add(bulletWeightColumn);
            bulletWeightColumn.DataField = "BulletWeight";
            // Unlike caliber, no decimal digit is forced: 168 shows as "168" and 55.5 as "55.5".
            bulletWeightColumn.DataFormatString = "{0:###0.####}";
            bulletWeightColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletWeightColumnText,
                                                                          SharedLibrary.Resources.Administration.TextAndLabels.Bullets_BulletWeightColumnToolTip);
            bulletWeightColumn.Resizable = true;

            // G1 Ballistic Coefficient
            var g1BallisticCoefficientColumn = new GridBoundColumn();
            BulletGrid.MasterTableView.Columns.Add(g1BallisticCoefficientColumn);
            g1BallisticCoefficientColumn.DataField = "G1BallisticCoefficient";
            // Same pattern as caliber, so a coefficient of 0.5 shows as "0.5" and 1 as "1.0".
            g1BallisticCoefficientColumn.DataFormatString = "{0:###0.0###}";
            g1BallisticCoefficientColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_G1BallisticCoefficientColumnText,
                                                                                    SharedLibrary.Resources.Administration.TextAndLabels.
                                                                                        Bullets_G1BallisticCoefficientColumnToolTip);
            g1BallisticCoefficientColumn.Resizable = true;

            // G7 Ballistic Coefficient
            var g7BallisticCoefficientColumn = new GridBoundColumn();
            BulletGrid.MasterTableView.Columns.Add(g7BallisticCoefficientColumn);
            g7BallisticCoefficientColumn.DataField = "G7BallisticCoefficient";
            g7BallisticCoefficientColumn.DataFormatString = "{0:###0.0###}";
            g7BallisticCoefficientColumn.HeaderText = PageUtility.GetGridHeaderText(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_G7BallisticCoefficientColumnText,
                                                                                    SharedLibrary.Resources.Administration.TextAndLabels.
                                                                                        Bullets_G7BallisticCoefficientColumnToolTip);
            g7BallisticCoefficientColumn.Resizable = true;

            #endregion
        }
        /// <summary>
        /// Clears messages, runs the shared setup, then branches on IsPostBack. A first visit loads
        /// the grid and any carried-over session messages. A postback dispatches the requested edit
        /// or delete. Any collected messages are displayed at the end.
        /// </summary>
        protected void Page_Load(Object sender, EventArgs e) {
            PageValidation.ClearValidationMessages();

            DoPageSetupChores();

            if (!Page.IsPostBack) {
                SessionUtility.ClearAllTableSessionVariables(Session);

                LoadBullets(false);
                // The row count after LoadBullets(false) decides whether the instructions message
                // is added.
                if (BulletGrid.Items.Count > 0) {
                    BulletGrid.Visible = true;
                    PageValidation.AddValidationMessage(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_Instructions, ValidationTypeOption.Standard);
                }
                else {
                    BulletGrid.Visible = false;
                }

                // Messages stored under "PageMessage" must be a List of ValidationMessage for this
                // cast; they are shown once and then replaced by an empty list.
                if (Session["PageMessage"] != null) {
                    PageValidation.AddValidationMessages((List<ValidationMessage>) Session["PageMessage"]);
                }

                // Clear session messages.
                Session["PageMessage"] = new List<ValidationMessage>();
            }
            else {
                
                // On postback the instructions are added only if the grid holds rows at this point
                // in the request.
                if (BulletGrid.Items.Count > 0) {
                    BulletGrid.Visible = true;
                    PageValidation.AddValidationMessage(SharedLibrary.Resources.Administration.TextAndLabels.Bullets_Instructions, ValidationTypeOption.Standard);
                }
                else {
                    BulletGrid.Visible = false;
                }

                // A missing or empty posted id leaves bulletId at 0, and then no action is taken.
                // Text such as "42" becomes 42. Non-numeric text makes Convert.ToInt64 throw
                // FormatException.
                Int64 bulletId = 0;
                if (Request.Form[FormSelectedBulletIdHidden] != null) {
                    if (!String.IsNullOrEmpty(Request.Form[FormSelectedBulletIdHidden])) {
                        bulletId = Convert.ToInt64(Request.Form[FormSelectedBulletIdHidden], CultureInfo.InvariantCulture);
                    }
                }
                // Only a positive id together with exactly "Edit" or "Delete" triggers an action;
                // any other event value is ignored.
                if (bulletId > 0) {
                    if (Request.Form[FormPageEventHidden] != null) {
                        if (!String.IsNullOrEmpty(Request.Form[FormPageEventHidden])) {
                            if (Request.Form[FormPageEventHidden] == "Edit") {
                                EditBullet(bulletId);
                            } else if (Request.Form[FormPageEventHidden] == "Delete") {
                                DeleteBullet(bulletId);
                            }
                        }
                    }
                }
            }

            #region Page Validation Messages

            // Shows everything collected during this request: instructions, session messages and
            // delete results.
            if (PageValidation.HasValidationMessages()) {
                PageValidation.DisplayValidationMessage();
            }

            #endregion
        }
        /// <summary>
        /// Supplies the full bullet list whenever the grid asks for data, for example on paging,
        /// sorting or after Rebind.
        /// </summary>
        protected void BulletGrid_NeedDataSource(Object sender, GridNeedDataSourceEventArgs e) {
            LoadBullets(true);
            if (PageValidation.HasValidationMessages()) {
                PageValidation.DisplayValidationMessage();
            }
        }
        protected void BulletGrid_PageSizeChanged(Object sender, GridPageSizeChangedEventArgs e) {
            // Returning to page 0 keeps the current page within range after the page size changes.
            BulletGrid.CurrentPageIndex = 0;
        }
        protected void RadAjaxManager_AjaxRequest(Object sender, AjaxRequestEventArgs e) {
            if (e == null) {
                return;
            }
        }
        /// <summary>
        /// Styles the pager's page size combo box and wires the edit and delete image buttons of
        /// each data row to client-side functions.
        /// </summary>
        protected void BulletGrid_ItemDataBound(Object sender, GridItemEventArgs e) {
            if (e == null) {
                return;
            }
            
            if (e.Item is GridPagerItem) {
                
                var pageSizeComboBox = (RadComboBox) e.Item.FindControl("PageSizeComboBox");
                // The current page size is passed as invariant text so the combo box can show the
                // selected size.
                CustomControlStyles.ChangeGridPagerSize(pageSizeComboBox, BulletGrid.MasterTableView.ClientID, e.Item.OwnerTableView.PageSize.ToString(CultureInfo.InvariantCulture));
            } else if (e.Item is GridDataItem) {
                
                var dataItem = (GridDataItem) e.Item;
                
                // Edit and Delete Buttons
                var imgBut = (System.Web.UI.WebControls.ImageButton) dataItem["EditColumnButton"].Controls[0];
                // The row's BulletId cell text is passed to EditButtonClick, and "return false"
                // cancels the image button's own postback. Page_Load later reads the id and action
                // back from the hidden inputs.
                imgBut.Attributes.Add("onclick", "EditButtonClick('" + dataItem["BulletId"].Text + "'); return false;");
                imgBut = (System.Web.UI.WebControls.ImageButton) dataItem["DeleteColumnButton"].Controls[0];
                imgBut.Attributes.Add("onclick", "DeleteButtonClick('" + dataItem["BulletId"].Text + "'); return false;");
            }
        }
        /// <summary>
        /// Sets tooltips in ItemCreated rather than ItemDataBound because ItemCreated also runs
        /// when rows are recreated without a fresh bind, so the tooltips persist across postbacks.
        /// </summary>
        protected void BulletGrid_ItemCreated(Object sender, GridItemEventArgs e) {
            if (e == null) {
                return;
            }
            // Tooltips on the edit / delete images.

            if (e.Item is GridDataItem) {
                var dataItem = (GridDataItem) e.Item;
                
                var imgBut = (System.Web.UI.WebControls.ImageButton) dataItem["EditColumnButton"].Controls[0];
                imgBut.ToolTip = SharedLibrary.Resources.Administration.TextAndLabels.Bullets_EditButtonToolTip;
                imgBut = (System.Web.UI.WebControls.ImageButton) dataItem["DeleteColumnButton"].Controls[0];
                imgBut.ToolTip = SharedLibrary.Resources.Administration.TextAndLabels.Bullets_DeleteButtonToolTip;
            }
        }
        /// <summary>
        /// Uses the same session hand-off as EditBullet, but with TableId1 set to 0 rather than an
        /// existing bullet id.
        /// </summary>
        protected void AddBulletButton_Click(Object sender, EventArgs e) {
            Session["FromPage1"] = "Bullets";
            Session["TableId1"] = 0;
            try {
                Response.Redirect("BulletAddEdit.aspx");
            }
            catch (System.Threading.ThreadAbortException) {
                // ignore
            }
        }
        #endregion

    }
}
