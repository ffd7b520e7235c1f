/*
 * Lists every ammunition record in a Telerik grid and lets an administrator add, edit or delete
 * records. Page_Init builds the grid's columns in code. Page_Load runs the shared setup on every
 * request. On a first load it fills the grid and shows any messages waiting in session. On a
 * postback it reads the selected id and event name from posted hidden inputs and hands them to
 * EditAmmunition or DeleteAmmunition. ItemDataBound gives each row's edit and delete buttons an
 * onclick call to client functions, passing the row's AmmunitionId. Editing and adding both store
 * "FromPage1" and "TableId1" in session before redirecting to AmmunitionAddEdit.aspx.
 */
using System;
using System.Collections.Generic;
using Belvalia.BusinessLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary.Resources;
using Belvalia.SharedLibrary.Resources.Administration;
using Belvalia.ValidationFramework;
using Telerik.Web.UI;
using Belvalia.WebLibrary;
using System.Collections;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Belvalia.SharedLibrary;
using Belvalia.SharedLibrary.Enumerations.General;

namespace Belvalia.Administration {
    public partial class Ammunition : WebpageBase {

        /// <summary>
        /// These constants name the hidden inputs twice: DoPageSetupChores renders them with these
        /// names, and Page_Load reads the posted values back from Request.Form by the same names,
        /// so each pair must stay matched.
        /// </summary>
        public const string FormEditMessageHidden = "EditMessageHidden";
        public const string FormDeleteMessageHidden = "DeleteMessageHidden";
        public const string FormPageEventHidden = "PageEventHidden";
        public const string FormExpand100Grid = "Expand100GridHidden";
        public const string FormSelectedAmmunitionIdHidden = "SelectedAmmunitionIdHidden";

        /// <summary>
        /// Styles the loading panel, the add button and the grid, and sets the grid label text;
        /// runs on every request from DoPageSetupChores.
        /// </summary>
        private void ChangePageStyle() {
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);
            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(AddAmmunitionButton, TextAndLabels.Ammunition_AddAmmunitionButtonText, TextAndLabels.Ammunition_AddAmmunitionButtonToolTip, "~/Images/CommonImages/ButtonImages/AddButton.png");
            AddAmmunitionButton.Enabled = true;
            // An empty OnClientClicked means no client handler runs before the add button posts
            // back, so the click always reaches AddAmmunitionButton_Click.
            AddAmmunitionButton.OnClientClicked = "";
            AmmunitionGridLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.Ammunition_AmmunitionGridLabelText, TextAndLabels.Ammunition_AmmunitionGridLabelToolTip, GeneralPageTextTypeOption.PageText, String.Empty);
            CustomControlStyles.ChangeGridStyle(AmmunitionGrid);
            PageValidation.ValidationWidth = 600;
        }

        private void ChangePageTabIndex() {
            // A new TabIndex is created for each call, and the add button takes its value before
            // the grid does.
            TabIndex tabIndex = new TabIndex();
            AddAmmunitionButton.TabIndex = tabIndex.CurrentTabIndex;
            AmmunitionGrid.TabIndex = tabIndex.CurrentTabIndex;
        }

        /// <summary>
        /// Runs at the start of every Page_Load, on first loads and postbacks alike, because the
        /// hidden inputs, styles, script link and Ajax handlers all belong to the page instance of
        /// a single request and are not restored on their own.
        /// </summary>
        private void DoPageSetupChores() {
            SelectedAmmunitionIdHidden.Text = PageUtility.GetHiddenInput(FormSelectedAmmunitionIdHidden, String.Empty);
            PageEventHidden.Text = PageUtility.GetHiddenInput(FormPageEventHidden, String.Empty);
            EditMessageHidden.Text = PageUtility.GetHiddenInput(FormEditMessageHidden, TextAndLabels.Ammunition_PopupDialogMessageEditText);
            DeleteMessageHidden.Text = PageUtility.GetHiddenInput(FormDeleteMessageHidden, TextAndLabels.Ammunition_PopupDialogMessageDeleteText);
            // The expand input carries the grid's ClientID, so it must be written after the grid
            // exists, which Page_Init guarantees.
            this.Expand100Control.Text = PageUtility.GetHiddenInput(Ammunition.FormExpand100Grid, this.AmmunitionGrid.ClientID);
            this.ChangePageStyle();
            this.ChangePageTabIndex();
            // Table session variables are cleared on every request. EditAmmunition and
            // AddAmmunitionButton_Click then set "TableId1" after this clear, so their values
            // survive into the redirect.
            SessionUtility.ClearAllTableSessionVariables(this.Session);
            ((Main.Main100Height)this.Master).SetPageTitleAndImage(TextAndLabels.Ammunition_PageTitle, "Administration/Ammunition/PageTitle.png");
            ((Main.Main100Height)this.Master).SetPageOptions(true, true);
            string jsFileName = String.Empty;
            jsFileName = FileLinks.Ammunition_AmmunitionJavaScript;
            // The secure base is prefixed to the script path from FileLinks before the file is
            // added to the page header.
            jsFileName = SecureBase.GetSecureBase() + jsFileName;
            ScriptFileManager.AddScriptFile(this.Page.Header.Controls, this.Page.AppRelativeVirtualPath, jsFileName);
            // The client event names must match functions in the added script file. The server
            // AjaxRequest handler is attached again on each request because event subscriptions do
            // not persist between page instances.
            var ram = RadAjaxManager.GetCurrent(this.Page);
            ram.ClientEvents.OnRequestStart = "AmmunitionOnAjaxRequestStart";
            ram.ClientEvents.OnResponseEnd = "AmmunitionOnAjaxResponseEnd";
            ram.AjaxRequest += new RadAjaxControl.AjaxRequestDelegate(RadAjaxManager_AjaxRequest);
        }

        /// <summary>
        /// With dataSourceOnly true, only DataSource is assigned, which is what the grid's
        /// NeedDataSource event needs. With false, the label, the not-found text and the grid's
        /// visibility are rebuilt as well, and the grid is rebound from the first page.
        /// </summary>
        private void LoadAmmunition(bool dataSourceOnly) {

            IList<Belvalia.ModelLayer.Models.Ammunition> ammunition = null;

            ammunition = Belvalia.BusinessLayer.Ammunition.GetAllAmmunition();
            if (dataSourceOnly == true) {
                this.AmmunitionGrid.DataSource = ammunition;
            } else {
                this.AmmunitionGridLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.Ammunition_AmmunitionGridLabelText, TextAndLabels.Ammunition_AmmunitionGridLabelToolTip, GeneralPageTextTypeOption.PageText, String.Empty);
                // A null list and an empty list are handled the same way: the grid is hidden, its
                // label is blanked and the not-found message is shown.
                if (ammunition == null) {
                    AmmunitionGrid.Visible = false;
                    this.AmmunitionGridLabel.Text = String.Empty;
                    // The same resource string is passed as both the text and the tooltip.
                    this.AmmunitionNotFoundLabel.Text = PageUtility.GetGeneralPageText(ApplicationMessages.Ammunition_AmmunitionNotFoundMessage, ApplicationMessages.Ammunition_AmmunitionNotFoundMessage, GeneralPageTextTypeOption.PageTextImportant, String.Empty);
                } else {
                    if (ammunition.Count == 0) {
                        AmmunitionGrid.Visible = false;
                        this.AmmunitionGridLabel.Text = String.Empty;
                        this.AmmunitionNotFoundLabel.Text = PageUtility.GetGeneralPageText(ApplicationMessages.Ammunition_AmmunitionNotFoundMessage, ApplicationMessages.Ammunition_AmmunitionNotFoundMessage, GeneralPageTextTypeOption.PageTextImportant, String.Empty);
                    } else {
                        this.AmmunitionGrid.Visible = true;
                        this.AmmunitionNotFoundLabel.Text = String.Empty;
                        this.AmmunitionGrid.DataSource = ammunition;
                        // Returning to page 0 before Rebind means that after a delete the list
                        // starts again at its first page, even if the deleted row was on a later
                        // page.
                        this.AmmunitionGrid.CurrentPageIndex = 0;
                        this.AmmunitionGrid.Rebind();
                        // Items.Count reflects the rows just produced by Rebind, so the grid takes
                        // focus only when at least one row was rendered.
                        if (this.AmmunitionGrid.Items.Count > 0) {
                            AmmunitionGrid.Focus();
                            AmmunitionGrid.Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The grid's columns are created here rather than in Page_Load, so they exist on every
        /// request before view state is loaded. This lets the grid restore paging and row state
        /// against the same column set.
        /// </summary>
        protected void Page_Init( object sender, EventArgs e ) {
            this.PageExpires = false;
            this.HasMenu = true;
            this.IsAuthenticatedPage = true;

            // The dialog's text is supplied only when PageWindow raises OkCancelDialogLoaded.
            this.PageWindow.OkCancelDialogLoaded += new EventHandler(OkCancelDialogLoaded);

            // Both the grid's and the master table's column collections are emptied, so the
            // columns below are never added twice.
            AmmunitionGrid.Columns.Clear();
            this.AmmunitionGrid.MasterTableView.Columns.Clear();
            GridButtonColumn buttonColumn = new GridButtonColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(buttonColumn);
            buttonColumn.ButtonType = GridButtonColumnType.ImageButton;
            buttonColumn.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/EditButton.png";
            buttonColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_EditColumnText, TextAndLabels.Ammunition_EditColumnToolTip);
            buttonColumn.Resizable = true;
            buttonColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            buttonColumn.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            // ItemDataBound and ItemCreated look up "EditColumnButton" by this UniqueName, and
            // "DeleteColumnButton" is used the same way, so renaming either breaks the button
            // wiring.
            buttonColumn.UniqueName = "EditColumnButton";
            buttonColumn.HeaderStyle.Width = new Unit(40, UnitType.Pixel);
            buttonColumn.ItemStyle.Width = new Unit(40, UnitType.Pixel);
            buttonColumn = new GridButtonColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(buttonColumn);
            buttonColumn.ButtonType = GridButtonColumnType.ImageButton;
            buttonColumn.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/DeleteButton.png";
            buttonColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_DeleteColumnText, TextAndLabels.Ammunition_DeleteColumnToolTip);
            buttonColumn.Resizable = true;
            buttonColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            buttonColumn.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            buttonColumn.UniqueName = "DeleteColumnButton";
            buttonColumn.HeaderStyle.Width = new Unit(40, UnitType.Pixel);
            buttonColumn.ItemStyle.Width = new Unit(40, UnitType.Pixel);
            GridBoundColumn boundColumn = new GridBoundColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(boundColumn);
            // The rendered AmmunitionId cell text is the value ItemDataBound passes to the client
            // click functions, so this column must stay in the grid.
            boundColumn.DataField = "AmmunitionId";
            boundColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_AmmunitionIdColumnText, TextAndLabels.Ammunition_AmmunitionIdColumnToolTip);
            boundColumn.Resizable = true;
            boundColumn = new GridBoundColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(boundColumn);
            boundColumn.DataField = "ManufacturerName";
            boundColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_ManufacturerNameColumnText, TextAndLabels.Ammunition_ManufacturerNameColumnToolTip);
            boundColumn.Resizable = true;
            boundColumn = new GridBoundColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(boundColumn);
            boundColumn.DataField = "Cartridge";
            boundColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_CartridgeColumnText, TextAndLabels.Ammunition_CartridgeColumnToolTip);
            boundColumn.Resizable = true;
            boundColumn = new GridBoundColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(boundColumn);
            boundColumn.DataField = "AmmunitionDescription";
            boundColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_AmmunitionDescriptionColumnText, TextAndLabels.Ammunition_AmmunitionDescriptionColumnToolTip);
            boundColumn.Resizable = true;
            boundColumn = new GridBoundColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(boundColumn);
            boundColumn.DataField = "AmmunitionWeight";
            // In this format, 150.0 shows as "150", 0.45678 as "0.4568" and 12.5 as "12.5".
            boundColumn.DataFormatString = "{0:###0.####}";
            boundColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_AmmunitionWeightColumnText, TextAndLabels.Ammunition_AmmunitionWeightColumnToolTip);
            boundColumn.Resizable = true;
            boundColumn = new GridBoundColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(boundColumn);
            boundColumn.DataField = "G1BallisticCoefficient";
            // One decimal is always shown and up to four are allowed, so 1 becomes "1.0", 0.5
            // becomes "0.5" and 0.2345678 becomes "0.2346".
            boundColumn.DataFormatString = "{0:###0.0###}";
            boundColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_G1BallisticCoefficientColumnText, TextAndLabels.Ammunition_G1BallisticCoefficientColumnToolTip);
            boundColumn.Resizable = true;
            boundColumn = new GridBoundColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(boundColumn);
            boundColumn.DataField = "G7BallisticCoefficient";
            boundColumn.DataFormatString = "{0:###0.0###}";
            boundColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_G7BallisticCoefficientColumnText, TextAndLabels.Ammunition_G7BallisticCoefficientColumnToolTip);
            boundColumn.Resizable = true;
            boundColumn = new GridBoundColumn();
            this.AmmunitionGrid.MasterTableView.Columns.Add(boundColumn);
            boundColumn.DataField = "MuzzleVelocity";
            // The value is rounded to a whole number, so 2750.6 shows as "2751".
            boundColumn.DataFormatString = "{0:###0}";
            boundColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Ammunition_MuzzleVelocityColumnText, TextAndLabels.Ammunition_MuzzleVelocityColumnToolTip);
            boundColumn.Resizable = true;
        }

        protected void Page_Load(object sender, EventArgs e) {
            // Messages are cleared first so that only those added during this request are
            // displayed at the end.
            this.PageValidation.ClearValidationMessages();
            this.DoPageSetupChores();

            long ammunitionId;
            // A first load fetches the data and sets up messages; a postback keeps the rows
            // restored from view state and acts on the posted hidden inputs.
            if( this.Page.IsPostBack == false ) {
                SessionUtility.ClearAllTableSessionVariables(this.Session);
                this.LoadAmmunition(false);
                if( this.AmmunitionGrid.Items.Count > 0 ) {
                    this.AmmunitionGrid.Visible = true;
                    this.PageValidation.AddValidationMessage(TextAndLabels.Ammunition_Instructions, ValidationTypeOption.Standard);
                } else {
                    AmmunitionGrid.Visible = false;
                }
                // Messages stored under "PageMessage" are shown once. The key is then replaced
                // with an empty list, so the same messages do not appear on the next first load.
                if( this.Session["PageMessage"] != null ) {
                    this.PageValidation.AddValidationMessages((List<ValidationMessage>)this.Session["PageMessage"]);
                }
                this.Session["PageMessage"] = new List<ValidationMessage>();
            } else {
                // On a postback, Items holds the rows restored from view state, so no data fetch
                // happens here.
                if( this.AmmunitionGrid.Items.Count > 0 ) {
                    this.AmmunitionGrid.Visible = true;
                    this.PageValidation.AddValidationMessage(TextAndLabels.Ammunition_Instructions, ValidationTypeOption.Standard);
                } else {
                    AmmunitionGrid.Visible = false;
                }
                // An id of 0 means no action. An empty or missing input keeps it at 0, and a
                // non-numeric value makes Convert.ToInt64 throw FormatException.
                ammunitionId = 0;
                if (this.Request.Form[FormSelectedAmmunitionIdHidden] != null) {
                    if (!String.IsNullOrEmpty(this.Request.Form[FormSelectedAmmunitionIdHidden].ToString()))
                        ammunitionId = Convert.ToInt64(this.Request.Form[FormSelectedAmmunitionIdHidden], CultureInfo.InvariantCulture);
                }
                // Only a positive id triggers an action. The event value must be exactly "Edit" or
                // "Delete", case included, and any other value is ignored.
                if (ammunitionId > 0) {
                    if (this.Request.Form[FormPageEventHidden] != null) {
                        if (!String.IsNullOrEmpty(this.Request.Form[FormPageEventHidden].ToString())) {
                            if (this.Request.Form[FormPageEventHidden].ToString() == "Edit") {
                                this.EditAmmunition(ammunitionId);
                            } else if (this.Request.Form[FormPageEventHidden].ToString() == "Delete") {
                                this.DeleteAmmunition(ammunitionId);
                            }
                        }
                    }
                }
            }
            // Shows together everything added during this request, including messages from
            // DeleteAmmunition.
            if( this.PageValidation.HasValidationMessages() ) {
                this.PageValidation.DisplayValidationMessage();
            }
        }

        /// <summary>
        /// Sets the dialog's title, tooltip and message when PageWindow signals that it has loaded;
        /// the edit message text is passed both times.
        /// </summary>
        private void OkCancelDialogLoaded(object sender, EventArgs e) {
            this.PageWindow.DialogWindowText = TextAndLabels.Ammunition_PopupDialogText;
            this.PageWindow.DialogWindowToolTip = TextAndLabels.Ammunition_PopupDialogToolTip;
            PageWindow.SetDialogMessage(TextAndLabels.Ammunition_PopupDialogMessageEditText, TextAndLabels.Ammunition_PopupDialogMessageEditText, DialogWindowSizeTypeOption.Medium);
        }

        /// <summary>
        /// Attached in DoPageSetupChores. It returns when no arguments are given and does nothing
        /// otherwise.
        /// </summary>
        protected void RadAjaxManager_AjaxRequest(object sender, AjaxRequestEventArgs e) {
            if( e == null ) {
                return;
            }
        }

        /// <summary>
        /// Telerik raises this event whenever the grid needs its data again, such as on paging or a
        /// Rebind. For that reason it only supplies the data and leaves visibility and labels
        /// unchanged.
        /// </summary>
        protected void AmmunitionGrid_NeedDataSource(object sender, GridNeedDataSourceEventArgs e) {
            this.LoadAmmunition(true);
            if( this.PageValidation.HasValidationMessages() ) {
                this.PageValidation.DisplayValidationMessage();
            }
        }

        protected void AmmunitionGrid_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e) {
            // After the page size changes, the grid returns to its first page so the page index
            // cannot point past the new page count.
            this.AmmunitionGrid.CurrentPageIndex = 0;
        }

        /// <summary>
        /// The selected id goes into session under "TableId1" for the add/edit page.
        /// Response.Redirect ends the request by throwing ThreadAbortException, which is caught so
        /// it is not treated as an error.
        /// </summary>
        private void EditAmmunition(long ammunitionId) {
            this.Session["FromPage1"] = "Ammunition";
            this.Session["TableId1"] = ammunitionId;
            try {
                this.Response.Redirect("AmmunitionAddEdit.aspx");
            } catch( System.Threading.ThreadAbortException ) {
            }
        }

        /// <summary>
        /// When the business layer returns true, a success message is added and the grid is
        /// reloaded. False adds the generic delete error. A ValidationException shows its own
        /// message, and any other exception propagates.
        /// </summary>
        private void DeleteAmmunition(long ammunitionId) {
            bool result = false;
            try {
                result = Belvalia.BusinessLayer.Ammunition.DeleteAmmunition(ammunitionId);
                if (result == true) {
                    this.PageValidation.AddValidationSuccessMessages(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.Ammunition_DeleteSuccessMessage);
                    this.LoadAmmunition(false);
                    if (this.PageValidation.HasValidationMessages()) {
                        this.PageValidation.DisplayValidationMessage();
                    }
                } else {
                    this.PageValidation.AddValidationErrorMessages(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.Ammunition_DeleteErrorMessage);
                }
            } catch (ValidationException ex) {
                this.PageValidation.AddValidationErrorMessages(ex.Message);
            }
        }

        /// <summary>
        /// Pager rows have their page-size combo box styled to the current page size. Data rows
        /// have their edit and delete buttons wired to client functions.
        /// </summary>
        protected void AmmunitionGrid_ItemDataBound( object sender, GridItemEventArgs e ) {
            if( e == null ) {
                return;
            }
            if( e.Item is GridPagerItem ) {
                // "PageSizeComboBox" is expected in the pager template; the cast fails if a
                // different control type has that ID.
                RadComboBox comboBox = (RadComboBox)e.Item.FindControl("PageSizeComboBox");
                CustomControlStyles.ChangeGridPagerSize(comboBox, this.AmmunitionGrid.MasterTableView.ClientID, e.Item.OwnerTableView.PageSize.ToString(CultureInfo.InvariantCulture));
            } else {
                if( e.Item is GridDataItem ) {
                    GridDataItem dataItem = (GridDataItem)e.Item;
                    ImageButton imageButton = (ImageButton)dataItem["EditColumnButton"].Controls[0];
                    // For a row whose id cell reads 42, the onclick becomes
                    // "EditButtonClick('42'); return false;". The return false cancels the image
                    // button's own postback, so the client function controls what is submitted.
                    imageButton.Attributes.Add("onclick", "EditButtonClick('" + dataItem["AmmunitionId"].Text + "'); return false;");
                    imageButton = (ImageButton)dataItem["DeleteColumnButton"].Controls[0];
                    imageButton.Attributes.Add("onclick", "DeleteButtonClick('" + dataItem["AmmunitionId"].Text + "'); return false;");
                }
            }
        }

        /// <summary>
        /// ItemCreated fires both when rows are bound and when they are rebuilt from view state on
        /// postbacks, so the tooltips set here are present on every request.
        /// </summary>
        protected void AmmunitionGrid_ItemCreated( object sender, GridItemEventArgs e ) {
            if( e == null ) {
                return;
            }
            if( e.Item is GridDataItem ) {
                GridDataItem dataItem = (GridDataItem)e.Item;
                ImageButton imageButtonEdit = (ImageButton)dataItem["EditColumnButton"].Controls[0];
                imageButtonEdit.ToolTip = TextAndLabels.Ammunition_EditButtonToolTip;
                ImageButton imageButtonDelete = (ImageButton)dataItem["DeleteColumnButton"].Controls[0];
                imageButtonDelete.ToolTip = TextAndLabels.Ammunition_DeleteButtonToolTip;
            }
        }

        protected void AddAmmunitionButton_Click(object sender, EventArgs e) {
            this.Session["FromPage1"] = "Ammunition";
            // "TableId1" is 0 here, whereas EditAmmunition stores the selected record's id.
            // Otherwise the redirect works the same way as in EditAmmunition.
            this.Session["TableId1"] = 0;
            try {
                this.Response.Redirect("AmmunitionAddEdit.aspx");
            } catch( System.Threading.ThreadAbortException ) {
            }
        }
    }
}
