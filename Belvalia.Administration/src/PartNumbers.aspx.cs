/*
 * Runs an administration page that lists scope-reticle products in a Telerik RadGrid, with edit
 * and delete image buttons on each row and a button to add a new one. Page_Init builds the grid
 * columns in code, and Page_Load does the shared setup on every request: hidden inputs, styles,
 * the script file and the Ajax hooks. On the first load it fills the grid and shows any messages
 * left in session. On a postback it reads the selected id and an event word from two hidden form
 * fields and calls EditPartNumber or DeletePartNumber. Edit and add both put FromPage1 and
 * TableId1 in session and redirect to PartNumberAddEdit.aspx.
 */
namespace Belvalia.Administration
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Telerik.Web.UI;
    using Belvalia.WebLibrary;
    using Belvalia.Controls;
    using SecurityLibrary = Belvalia.SharedLibrary;
    using ClassLibrary = Belvalia.SharedLibrary;
    using ResourceLibrary = Belvalia.SharedLibrary;
    using ResourceText = Belvalia.SharedLibrary.Resources.Administration.TextAndLabels;
    using ResourceFiles = Belvalia.SharedLibrary.Resources.Administration.FileLinks;
    using Models = Belvalia.ModelLayer.Models;
    using BusinessLayer = Belvalia.BusinessLayer;

    public class PartNumbers : WebpageBase
    {
        /// <summary>
        /// Names of the hidden form inputs. The same constants are used when the inputs are written
        /// in DoPageSetupChores and when Request.Form is read in Page_Load, so both sides stay in
        /// step through these strings.
        /// </summary>
        public const string FormEditMessageHidden = "EditMessageHidden";
        public const string FormDeleteMessageHidden = "DeleteMessageHidden";
        public const string FormPageEventHidden = "PageEventHidden";
        public const string FormExpand100Grid = "Expand100GridHidden";
        public const string FormSelectedPartNumberIdHidden = "SelectedPartNumberIdHidden";

        /// <summary>
        /// Controls the code-behind works with. None is created in this class, so each must already
        /// exist by Page_Init, where PageWindow and PartNumberGrid are first used.
        /// </summary>
        protected RadButton AddPartNumberButton;
        protected RadAjaxLoadingPanel PageLoadingPanel;
        protected RadAjaxManagerProxy AjaxManagerProxy1;
        protected Literal SelectedPartNumberIdHidden;
        protected Literal PageEventHidden;
        protected Literal EditMessageHidden;
        protected Literal DeleteMessageHidden;
        protected Literal Expand100Control;
        protected Literal PartNumberGridLabel;
        protected Literal PartNumbersNotFoundLabel;
        protected RadGrid PartNumberGrid;
        protected Belvalia.Controls.ValidationSummary PageValidation;
        protected OkCancelDialog PageWindow;

        #region Private Methods

        /// <summary>
        /// Applies the shared look to the loading panel, add button, grid label and grid.
        /// OnClientClicked is cleared so no client script stands between the add button and its
        /// server Click handler.
        /// </summary>
        private void ChangePageStyle()
        {
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(this.PageLoadingPanel);

            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(this.AddPartNumberButton, ResourceText.PartNumbers_AddPartNumberButtonText, ResourceText.PartNumbers_AddPartNumberButtonToolTip, "~/Images/CommonImages/ButtonImages/AddButton.png");
            this.AddPartNumberButton.Enabled = true;
            this.AddPartNumberButton.OnClientClicked = "";

            // This label text is set again in LoadPartNumbers(false), which blanks it when there
            // are no rows.
            this.PartNumberGridLabel.Text = PageUtility.GetGeneralPageText(ResourceText.PartNumbers_PartNumberGridLabelText, ResourceText.PartNumbers_PartNumberGridLabelToolTip, ClassLibrary.Enumerations.General.GeneralPageTextTypeOption.PageText, string.Empty);

            CustomControlStyles.ChangeGridStyle(this.PartNumberGrid);

            // Width of the validation summary area: 600.
            this.PageValidation.ValidationWidth = 600;
        }

        /// <summary>
        /// Takes both tab indexes from one TabIndex instance, with the add button assigned before
        /// the grid.
        /// </summary>
        private void ChangePageTabIndex()
        {
            TabIndex tabIndexer = new TabIndex();

            this.AddPartNumberButton.TabIndex = tabIndexer.CurrentTabIndex;
            this.PartNumberGrid.TabIndex = tabIndexer.CurrentTabIndex;
        }

        /// <summary>
        /// Called from Page_Load on every request, postbacks included, so all of this setup is
        /// redone each time.
        /// </summary>
        private void DoPageSetupChores()
        {

            // The selected id and page event inputs are written with empty values, so each
            // response starts with no selection; a postback only carries an id and event if they
            // are set again before it is sent.
            this.SelectedPartNumberIdHidden.Text = PageUtility.GetHiddenInput(FormSelectedPartNumberIdHidden, string.Empty);
            this.PageEventHidden.Text = PageUtility.GetHiddenInput(FormPageEventHidden, string.Empty);
            this.EditMessageHidden.Text = PageUtility.GetHiddenInput(FormEditMessageHidden, ResourceText.PartNumbers_PopupDialogMessageEditText);
            this.DeleteMessageHidden.Text = PageUtility.GetHiddenInput(FormDeleteMessageHidden, ResourceText.PartNumbers_PopupDialogMessageDeleteText);
            // Gives the grid's ClientID to the page as a hidden value, so page script can find the
            // rendered grid element by that value.
            this.Expand100Control.Text = PageUtility.GetHiddenInput(FormExpand100Grid, PartNumberGrid.ClientID);


            this.ChangePageStyle();
            this.ChangePageTabIndex();

            // Runs before any click handler in the request, so the session values set later by
            // EditPartNumber or AddPartNumberButton_Click are not cleared by it.
            SessionUtility.ClearAllTableSessionVariables(this.Session);

            ((Belvalia.Main.Main100Height)this.Master).SetPageTitleAndImage(ResourceText.PartNumbers_PageTitle, "Administration/PartNumbers/PageTitle.png");

            ((Belvalia.Main.Main100Height)this.Master).SetPageOptions(true, true);


            // The script path is the secure base joined to the path from the resource file, and
            // the result is added to the page header.
            string jsFile = string.Empty;

            jsFile = ResourceFiles.PartNumbers_PartNumbersJavaScript;
            jsFile = SecureBase.GetSecureBase() + jsFile;
            ScriptFileManager.AddScriptFile(this.Page.Header.Controls, Page.AppRelativeVirtualPath, jsFile);


            // The Ajax manager is fetched for this page and the client function names are set on
            // it. The server AjaxRequest handler is attached again on every request because event
            // subscriptions do not last across requests.
            RadAjaxManager ajaxManager = RadAjaxManager.GetCurrent(this.Page);

            ajaxManager.ClientEvents.OnRequestStart = "PartNumbersOnAjaxRequestStart";
            ajaxManager.ClientEvents.OnResponseEnd = "PartNumbersOnAjaxResponseEnd";
            ajaxManager.AjaxRequest += new RadAjaxControl.AjaxRequestDelegate(this.RadAjaxManager_AjaxRequest);
        }

        /// <summary>
        /// With dataSourceOnly true it only gives the grid its DataSource, which is all
        /// NeedDataSource needs because the grid then binds itself. With false it also sets
        /// visibility and labels and rebinds at once.
        /// </summary>
        private void LoadPartNumbers(bool dataSourceOnly)
        {
            IList<Models.ScopeReticleProduct> newPartNumberList = null;

            newPartNumberList = BusinessLayer.ScopeReticleProducts.GetAllScopeReticleProducts();

            if (dataSourceOnly == true)
            {
                this.PartNumberGrid.DataSource = newPartNumberList;
            }
            else
            {
                this.PartNumberGridLabel.Text = PageUtility.GetGeneralPageText(ResourceText.PartNumbers_PartNumberGridLabelText, ResourceText.PartNumbers_PartNumberGridLabelToolTip, ClassLibrary.Enumerations.General.GeneralPageTextTypeOption.PageText, string.Empty);

                // A null list and an empty list are handled the same way: the grid and its label
                // are hidden and the not-found message is shown.
                if (newPartNumberList == null)
                {
                    this.PartNumberGrid.Visible = false;
                    this.PartNumberGridLabel.Text = string.Empty;

                    this.PartNumbersNotFoundLabel.Text = PageUtility.GetGeneralPageText(ClassLibrary.Resources.Administration.ApplicationMessages.PartNumbers_PartNumbersNotFoundMessage, ClassLibrary.Resources.Administration.ApplicationMessages.PartNumbers_PartNumbersNotFoundMessage, ClassLibrary.Enumerations.General.GeneralPageTextTypeOption.PageTextImportant, string.Empty);
                }
                else if (newPartNumberList.Count == 0)
                {
                    this.PartNumberGrid.Visible = false;
                    this.PartNumberGridLabel.Text = string.Empty;

                    this.PartNumbersNotFoundLabel.Text = PageUtility.GetGeneralPageText(ClassLibrary.Resources.Administration.ApplicationMessages.PartNumbers_PartNumbersNotFoundMessage, ClassLibrary.Resources.Administration.ApplicationMessages.PartNumbers_PartNumbersNotFoundMessage, ClassLibrary.Enumerations.General.GeneralPageTextTypeOption.PageTextImportant, string.Empty);
                }
                else
                {
                    this.PartNumberGrid.Visible = true;
                    this.PartNumbersNotFoundLabel.Text = string.Empty;

                    this.PartNumberGrid.DataSource = newPartNumberList;
                    // Starts at the first page, so after a delete the grid is not left on a page
                    // index past the end of the shorter list.
                    this.PartNumberGrid.CurrentPageIndex = 0;
                    // Rebind makes RadGrid raise NeedDataSource, which runs LoadPartNumbers(true)
                    // and fetches the list a second time.
                    this.PartNumberGrid.Rebind();

                    if (this.PartNumberGrid.Items.Count > 0)
                    {
                        this.PartNumberGrid.Focus();
                        this.PartNumberGrid.Visible = true;

                        if (this.PartNumberGrid.MasterTableView.Items.Count > 0)
                        {
                            // The first row is kept collapsed after a rebind.
                            this.PartNumberGrid.MasterTableView.Items[0].Expanded = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hooked up in Page_Init. It sets the dialog's title and tooltip and passes the edit
        /// message text in both message arguments, at the XSmall dialog size.
        /// </summary>
        private void OkCancelDialogLoaded(object sender, EventArgs e)
        {
            this.PageWindow.DialogWindowText = ResourceText.PartNumbers_PopupDialogText;
            this.PageWindow.DialogWindowToolTip = ResourceText.PartNumbers_PopupDialogToolTip;
            this.PageWindow.SetDialogMessage(ResourceText.PartNumbers_PopupDialogMessageEditText, ResourceText.PartNumbers_PopupDialogMessageEditText, ClassLibrary.Enumerations.General.DialogWindowSizeTypeOption.XSmall);
        }

        /// <summary>
        /// Passes the id to the add/edit page through session rather than the URL, with FromPage1
        /// naming this page as the caller.
        /// </summary>
        private void EditPartNumber(long partNumberId)
        {
            this.Session["FromPage1"] = "PartNumbers";
            this.Session["TableId1"] = partNumberId;

            try
            {
                // Redirect ends the response by throwing ThreadAbortException; catching it keeps
                // that normal exit from being treated as an error.
                Response.Redirect("PartNumberAddEdit.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// On success it adds a success message, reloads the grid and shows the messages at once.
        /// On failure, or on a ValidationException, it only adds an error message, which the check
        /// at the end of Page_Load then shows. Other exceptions are not caught here.
        /// </summary>
        private void DeletePartNumber(long partNumberId)
        {
            bool deleteOK = false;

            try
            {
                deleteOK = BusinessLayer.ScopeReticleProducts.DeleteScopeReticleProduct(partNumberId);

                if (deleteOK == true)
                {
                    this.PageValidation.AddValidationSuccessMessages(ClassLibrary.Resources.Administration.ApplicationMessages.PartNumbers_DeleteSuccessMessage);

                    this.LoadPartNumbers(false);
                    if (this.PageValidation.HasValidationMessages() == true)
                    {
                        this.PageValidation.DisplayValidationMessage();
                    }
                }
                else
                {
                    this.PageValidation.AddValidationErrorMessages(ClassLibrary.Resources.Administration.ApplicationMessages.PartNumbers_DeleteErrorMessage);
                }
            }
            catch (ValidationFramework.ValidationException ve)
            {
                this.PageValidation.AddValidationErrorMessages(ve.Message);
            }
        }
        #endregion

        #region Page Events

        /// <summary>
        /// Flags for WebpageBase are set before any loading. Columns are rebuilt on every request,
        /// including postbacks, so the grid can restore their state from view state.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            this.PageExpires = false;
            this.HasMenu = true;
            this.IsAuthenticatedPage = true;

            this.PageWindow.OkCancelDialogLoaded += new EventHandler(this.OkCancelDialogLoaded);

            //create the columns
            this.PartNumberGrid.Columns.Clear();
            // Both column collections are cleared first, so repeated Init runs cannot add
            // duplicate columns.
            this.PartNumberGrid.MasterTableView.Columns.Clear();

            GridButtonColumn editColumn = new GridButtonColumn();
            // Each column is added to the collection before its properties are set. RadGrid needs
            // that order for the settings to be kept in view state.
            this.PartNumberGrid.MasterTableView.Columns.Add(editColumn);
            editColumn.ButtonType = GridButtonColumnType.ImageButton;
            editColumn.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/EditButton.png";
            editColumn.HeaderText = PageUtility.GetGridHeaderText(ResourceText.PartNumbers_EditColumnText, ResourceText.PartNumbers_EditColumnToolTip);
            editColumn.Resizable = true;
            editColumn.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
            editColumn.ItemStyle.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Middle;
            // ItemDataBound and ItemCreated look up the cell by this name, so the two must match.
            editColumn.UniqueName = "EditColumnButton";
            editColumn.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(40);
            editColumn.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(40);
            editColumn.HeaderStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;

            GridButtonColumn deleteColumn = new GridButtonColumn();
            this.PartNumberGrid.MasterTableView.Columns.Add(deleteColumn);
            deleteColumn.ButtonType = GridButtonColumnType.ImageButton;
            deleteColumn.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/DeleteButton.png";
            deleteColumn.HeaderText = PageUtility.GetGridHeaderText(ResourceText.PartNumbers_DeleteColumnText, ResourceText.PartNumbers_DeleteColumnToolTip);
            deleteColumn.Resizable = true;
            deleteColumn.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
            deleteColumn.ItemStyle.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Middle;
            // Same lookup rule as EditColumnButton: the row events find the delete cell by this
            // name.
            deleteColumn.UniqueName = "DeleteColumnButton";
            deleteColumn.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(40);
            deleteColumn.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(40);
            deleteColumn.HeaderStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;

            GridBoundColumn bcProductNumberId = new GridBoundColumn();
            this.PartNumberGrid.MasterTableView.Columns.Add(bcProductNumberId);
            // No UniqueName is set, so the grid uses the DataField as the column name. That is
            // what item["ScopeReticleProductId"] looks up when building the button scripts.
            bcProductNumberId.DataField = "ScopeReticleProductId";
            bcProductNumberId.HeaderText = PageUtility.GetGridHeaderText(ResourceText.PartNumbers_PartNumberIdColumnText, ResourceText.PartNumbers_PartNumberIdColumnToolTip);
            bcProductNumberId.Resizable = true;
            bcProductNumberId.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(100);
            bcProductNumberId.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(100);
            bcProductNumberId.HeaderStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Left;

            GridBoundColumn bcPartNumber = new GridBoundColumn();
            this.PartNumberGrid.MasterTableView.Columns.Add(bcPartNumber);
            bcPartNumber.DataField = "PartNumber";
            bcPartNumber.HeaderText = PageUtility.GetGridHeaderText(ResourceText.PartNumbers_PartNumberColumnText, ResourceText.PartNumbers_PartNumberColumnToolTip);
            bcPartNumber.Resizable = true;
            bcPartNumber.HeaderStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Left;

            // The same variable is reused for each of the following bound columns.
            bcPartNumber = new GridBoundColumn();
            this.PartNumberGrid.MasterTableView.Columns.Add(bcPartNumber);
            bcPartNumber.DataField = "ScopeName";
            bcPartNumber.HeaderText = PageUtility.GetGridHeaderText(ResourceText.Scopes_ScopeNameColumnText, ResourceText.Scopes_ScopeNameColumnToolTip);
            bcPartNumber.Resizable = true;
            bcPartNumber.HeaderStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Left;

            bcPartNumber = new GridBoundColumn();
            this.PartNumberGrid.MasterTableView.Columns.Add(bcPartNumber);
            bcPartNumber.DataField = "ReticleName";
            bcPartNumber.HeaderText = PageUtility.GetGridHeaderText(ResourceText.Reticles_ReticleNameColumnText, ResourceText.Reticles_ReticleNameColumnToolTip);
            bcPartNumber.Resizable = true;
            bcPartNumber.HeaderStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Left;

            bcPartNumber = new GridBoundColumn();
            this.PartNumberGrid.MasterTableView.Columns.Add(bcPartNumber);
            bcPartNumber.DataField = "Description";
            bcPartNumber.HeaderText = PageUtility.GetGridHeaderText(ResourceText.PartNumbers_DescriptionColumnText, ResourceText.PartNumbers_DescriptionColumnToolTip);
            bcPartNumber.Resizable = true;
            bcPartNumber.HeaderStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Left;

            bcPartNumber = new GridBoundColumn();
            this.PartNumberGrid.MasterTableView.Columns.Add(bcPartNumber);
            // ScopeId and ReticleId are bound but hidden, so each row holds these values without
            // showing them.
            bcPartNumber.DataField = "ScopeId";
            bcPartNumber.HeaderText = string.Empty;
            bcPartNumber.Resizable = false;
            bcPartNumber.Visible = false;

            bcPartNumber = new GridBoundColumn();
            this.PartNumberGrid.MasterTableView.Columns.Add(bcPartNumber);
            bcPartNumber.DataField = "ReticleId";
            bcPartNumber.HeaderText = string.Empty;
            bcPartNumber.Resizable = false;
            bcPartNumber.Visible = false;
        }

        /// <summary>
        /// Order of steps: clear old messages, do the shared setup, handle first load or postback,
        /// then show whatever messages were collected.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.PageValidation.ClearValidationMessages();
            this.DoPageSetupChores();

            if (this.Page.IsPostBack == false)
            {
                //SESSION CHORES
                SessionUtility.ClearAllTableSessionVariables(this.Session);

                //GRID CHORES
                this.LoadPartNumbers(false);
                if (PartNumberGrid.Items.Count > 0)
                {
                    this.PartNumberGrid.Visible = true;
                    
                    // The instructions appear only when the grid has at least one row.
                    this.PageValidation.AddValidationMessage(ResourceText.PartNumbers_Instructions, ClassLibrary.Enumerations.General.ValidationTypeOption.Standard);
                }
                else
                {
                    this.PartNumberGrid.Visible = false;
                }

                //PAGE CHORES
                if (this.Session["PageMessage"] != null)
                {
                    // Messages another page left in session are shown once. The list is then
                    // replaced with an empty one, so they do not appear again.
                    this.PageValidation.AddValidationMessages((List<Models.General.ValidationMessage>)this.Session["PageMessage"]);
                }
                this.Session["PageMessage"] = new List<Models.General.ValidationMessage>();
            }
            else
            {
                //GRID CHORES
                if (PartNumberGrid.Items.Count > 0)
                {
                    this.PartNumberGrid.Visible = true;
                    this.PageValidation.AddValidationMessage(ResourceText.PartNumbers_Instructions, ClassLibrary.Enumerations.General.ValidationTypeOption.Standard);
                }
                else
                {
                    this.PartNumberGrid.Visible = false;
                }

                //Check for edit or delete
                long gridPartNumberId = 0;

                // A missing or empty field leaves the id at 0. A non-numeric value makes
                // Convert.ToInt64 throw FormatException, which is not caught here.
                if (this.Request.Form[PartNumbers.FormSelectedPartNumberIdHidden] == null)
                {
                }
                else
                {
                    if (string.IsNullOrEmpty(this.Request.Form[PartNumbers.FormSelectedPartNumberIdHidden].ToString()) == false)
                    {
                        gridPartNumberId = Convert.ToInt64(this.Request.Form[PartNumbers.FormSelectedPartNumberIdHidden], System.Globalization.CultureInfo.InvariantCulture);
                    }
                }

                // Only a positive id leads to an action. The event word must be exactly "Edit" or
                // "Delete" (case-sensitive), and any other value is ignored.
                if (gridPartNumberId > 0)
                {
                    if (this.Request.Form[PartNumbers.FormPageEventHidden] != null)
                    {
                        if (string.IsNullOrEmpty(this.Request.Form[PartNumbers.FormPageEventHidden].ToString()) == false)
                        {
                            if (this.Request.Form[PartNumbers.FormPageEventHidden].ToString() == "Edit")
                            {
                                this.EditPartNumber(gridPartNumberId);
                            }
                            else if (this.Request.Form[PartNumbers.FormPageEventHidden].ToString() == "Delete")
                            {
                                this.DeletePartNumber(gridPartNumberId);
                            }
                        }
                    }
                }
            }
            // Also shows messages added during the postback branch, such as delete errors from
            // DeletePartNumber.
            if (this.PageValidation.HasValidationMessages() == true)
            {
                this.PageValidation.DisplayValidationMessage();
            }
        }

        /// <summary>
        /// RadGrid raises this when it needs data, for example on paging or after Rebind; it only
        /// assigns the list and does not call Rebind.
        /// </summary>
        protected void PartNumberGrid_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
        {
            this.LoadPartNumbers(true);
            if (this.PageValidation.HasValidationMessages() == true)
            {
                this.PageValidation.DisplayValidationMessage();
            }
        }

        /// <summary>
        /// Returns to the first page when the page size changes, so the current index stays in
        /// range.
        /// </summary>
        protected void PartNumberGrid_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            this.PartNumberGrid.CurrentPageIndex = 0;
        }

        /// <summary>
        /// Attached in DoPageSetupChores; it takes no action on the request arguments.
        /// </summary>
        protected void RadAjaxManager_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            if (e != null)
            {
            }
        }

        /// <summary>
        /// Pager rows get the shared page-size combo box style, using the table's current page
        /// size. Each data row's buttons get onclick script that passes the row's id text to a page
        /// function and returns false, so the image button does not post back by itself.
        /// </summary>
        protected void PartNumberGrid_ItemDataBound(object sender, GridItemEventArgs e)
        {
            if (e == null)
            {
            }
            else if (e.Item is GridPagerItem)
            {
                RadComboBox cbSize = (RadComboBox)e.Item.FindControl("PageSizeComboBox");
                CustomControlStyles.ChangeGridPagerSize(cbSize, this.PartNumberGrid.MasterTableView.ClientID, e.Item.OwnerTableView.PageSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (e.Item is GridDataItem)
            {
                GridDataItem item = (GridDataItem)e.Item;

                // EDIT COLUMN AND BUTTONS
                ImageButton editImage = (ImageButton)item["EditColumnButton"].Controls[0];
                // The id comes from the cell's rendered Text in the ScopeReticleProductId column.
                editImage.Attributes.Add("onclick", "EditButtonClick('" + item["ScopeReticleProductId"].Text + "'); return false;");

                // DELETE COLUMN AND BUTTONS
                ImageButton deleteImage = (ImageButton)item["DeleteColumnButton"].Controls[0];
                deleteImage.Attributes.Add("onclick", "DeleteButtonClick('" + item["ScopeReticleProductId"].Text + "'); return false;");
            }
        }

        /// <summary>
        /// Tooltips are set here because ItemCreated also runs when rows are rebuilt from view
        /// state on postback, while ItemDataBound runs only when data is bound.
        /// </summary>
        protected void PartNumberGrid_ItemCreated(object sender, GridItemEventArgs e)
        {
            if (e == null)
            {
            }
            else if (e.Item is GridDataItem)
            {
                GridDataItem item = (GridDataItem)e.Item;

                ImageButton editImage = (ImageButton)item["EditColumnButton"].Controls[0];
                editImage.ToolTip = ResourceText.PartNumbers_EditButtonToolTip;

                ImageButton deleteImage = (ImageButton)item["DeleteColumnButton"].Controls[0];
                deleteImage.ToolTip = ResourceText.PartNumbers_DeleteButtonToolTip;
            }
        }

        /// <summary>
        /// Uses the same session hand-off as EditPartNumber, with TableId1 set to 0 for a new
        /// record. Here it is stored as an int, whereas EditPartNumber stores a long.
        /// </summary>
        protected void AddPartNumberButton_Click(object sender, EventArgs e)
        {
            this.Session["FromPage1"] = "PartNumbers";
            this.Session["TableId1"] = 0;

            try
            {
                Response.Redirect("PartNumberAddEdit.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }
        #endregion
    }
}
