/*
 * Lets a user pick a reticle from a combo box and lists that reticle's ranges in a Telerik grid,
 * with an edit and a delete image button on each row. Page_Init builds the grid columns in code.
 * Page_Load reads any reticle id handed back through session, sets up hidden inputs, styles,
 * script and ajax hooks, then fills the combo and the grid. On postback it reads a range id and an
 * event name from hidden form fields and either hands the ids to ReticleRangeAddEdit.aspx through
 * session or deletes the range and reloads the grid. The shared state is _SelectedReticleId, which
 * starts at 0 on each request and is refreshed from the session or the combo before every load.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;
using Belvalia.WebLibrary;
using Belvalia.ModelLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.BusinessLayer;
using Belvalia.ValidationFramework;

#endregion

namespace Belvalia.Administration
{
    public partial class ReticleRanges : WebpageBase
    {
        #region Constants

        /// <summary>
        /// Names of the hidden form inputs. The same string both renders an input through
        /// PageUtility.GetHiddenInput and reads it back from Request.Form on postback, so renaming
        /// a constant changes both sides at once.
        /// </summary>
        public const string FormEditMessageHidden = "EditMessageHidden";
        public const string FormDeleteMessageHidden = "DeleteMessageHidden";
        public const string FormPageEventHidden = "PageEventHidden";
        /// <summary>
        /// This input carries the grid's ClientID rather than a message or an id.
        /// </summary>
        public const string FormExpand100Grid = "Expand100GridHidden";
        public const string FormSelectedReticleRangeIdHidden = "SelectedReticleRangeIdHidden";

        #endregion

        #region Member Variables

        /// <summary>
        /// Reticle whose ranges are listed. As an instance field it is 0 at the start of every
        /// request. LoadReticleRanges treats 0 or less as "no reticle" and skips the query, so
        /// every path must set it before loading.
        /// </summary>
        private long _SelectedReticleId = 0;

        #endregion

        #region Page Utility Methods

        /// <summary>
        /// Applies the shared control styles and resource texts. It runs on every request from
        /// DoPageSetupChores, so these settings are reapplied on each postback as well as on the
        /// first load.
        /// </summary>
        private void ChangePageStyle()
        {
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);

            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(AddReticleRangeButton, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_AddReticleRangeButtonText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_AddReticleRangeButtonToolTip, "~/Images/CommonImages/ButtonImages/AddButton.png");
            AddReticleRangeButton.Enabled = true;
            // An empty client handler, so no client script runs before the add button's server
            // click.
            AddReticleRangeButton.OnClientClicked = "";

            CustomControlStyles.ChangeLabelStyle(ReticleLabel, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_ReticleLabelText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_ReticleLabelToolTip, false);
            CustomControlStyles.ChangeDropDownStyle(ReticleCombo, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_ReticleComboToolTip, false);
            ReticleCombo.Width = new Unit(400, UnitType.Pixel);

            // LoadReticleRanges sets this label again and blanks it when there are no rows to
            // show.
            ReticleRangeGridLabel.Text = PageUtility.GetGeneralPageText(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_ReticleRangeGridLabelText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_ReticleRangeGridLabelToolTip, Belvalia.SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.LabelLarge, String.Empty);
            CustomControlStyles.ChangeGridStyle(ReticleRangeGrid);

            PageValidation.ValidationWidth = 600;
        }

        /// <summary>
        /// Gives the add button, the combo and the grid their tab indexes, in that order, from one
        /// TabIndex instance. short.Parse of the text form throws OverflowException if the value
        /// leaves the short range.
        /// </summary>
        private void ChangePageTabIndex()
        {
            TabIndex pageTabIndex = new TabIndex();

            AddReticleRangeButton.TabIndex = short.Parse(pageTabIndex.CurrentTabIndex.ToString());
            ReticleCombo.TabIndex = short.Parse(pageTabIndex.CurrentTabIndex.ToString());
            ReticleRangeGrid.TabIndex = short.Parse(pageTabIndex.CurrentTabIndex.ToString());
        }

        /// <summary>
        /// Per-request setup, run on first loads and postbacks alike. It renders the hidden inputs
        /// with their starting values: empty for the selected range id and the page event, resource
        /// texts for the two dialog messages, and the grid ClientID for the expand input. It then
        /// applies styles, tab order, the title, the client script and the ajax hooks.
        /// </summary>
        private void DoPageSetupChores()
        {
            SelectedReticleRangeIdHidden.Text = PageUtility.GetHiddenInput(FormSelectedReticleRangeIdHidden, String.Empty);
            PageEventHidden.Text = PageUtility.GetHiddenInput(FormPageEventHidden, String.Empty);
            EditMessageHidden.Text = PageUtility.GetHiddenInput(FormEditMessageHidden, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_PopupDialogMessageEditText);
            DeleteMessageHidden.Text = PageUtility.GetHiddenInput(FormDeleteMessageHidden, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_PopupDialogMessageDeleteText);
            Expand100Control.Text = PageUtility.GetHiddenInput(FormExpand100Grid, ReticleRangeGrid.ClientID);

            ChangePageStyle();
            ChangePageTabIndex();

            // The table session variables are cleared here on every request. For this reason
            // Page_Load reads FromPage1 and TableId2 before calling this method.
            SessionUtility.ClearAllTableSessionVariables(this.Session);

            // Set page title and picture
            ((Belvalia.Main.Main100Height)Master).SetPageTitleAndImage(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_PageTitle, "Administration/ReticleRanges/PageTitle.png");

            // Set page options.
            ((Belvalia.Main.Main100Height)Master).SetPageOptions(true, true);

            string javaScriptPath = String.Empty;
            javaScriptPath = Belvalia.SharedLibrary.Resources.Administration.FileLinks.ReticleRanges_ReticleRangesJavaScript;
            // The script path is the secure base followed by the path from the resource file.
            javaScriptPath = SecureBase.GetSecureBase() + javaScriptPath;
            ScriptFileManager.AddScriptFile(this.Page.Header.Controls, this.Page.AppRelativeVirtualPath, javaScriptPath);

            // Add the event handlers for the ajax events

            RadAjaxManager ajaxManagerDataFeed = RadAjaxManager.GetCurrent(this.Page);

            // Names the client functions the ajax manager calls around each ajax request. These
            // functions are expected in the script file added above.
            ajaxManagerDataFeed.ClientEvents.OnRequestStart = "ReticleRangesOnAjaxRequestStart";
            ajaxManagerDataFeed.ClientEvents.OnResponseEnd = "ReticleRangesOnAjaxResponseEnd";
            // Event subscriptions are not kept between requests, so the handler is attached again
            // on each one.
            ajaxManagerDataFeed.AjaxRequest += new RadAjaxControl.AjaxRequestDelegate(RadAjaxManager_AjaxRequest);
        }

        /// <summary>
        /// With dataSourceOnly true it only sets DataSource, for NeedDataSource, where the grid
        /// binds itself afterwards. With false it also sets visibility and labels. A null list and
        /// an empty list both hide the grid and show the not-found message. For example, a reticle
        /// with 3 ranges shows the grid, returns to page 0, rebinds and takes focus.
        /// </summary>
        private void LoadReticleRanges(bool dataSourceOnly)
        {
            IList<Belvalia.ModelLayer.Models.ReticleRange> reticleRanges = null;

            // With no reticle to show, the list stays null and gets the not-found message.
            if (_SelectedReticleId > 0)
            {
                reticleRanges = Belvalia.BusinessLayer.ReticleRanges.GetReticleRangesForReticle(_SelectedReticleId);
            }

            if (dataSourceOnly)
            {
                ReticleRangeGrid.DataSource = reticleRanges;
            }
            else
            {
                ReticleRangeGridLabel.Text = PageUtility.GetGeneralPageText(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_ReticleRangeGridLabelText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_ReticleRangeGridLabelToolTip, Belvalia.SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.LabelLarge, String.Empty);

                if (reticleRanges == null)
                {
                    ReticleRangeGrid.Visible = false;
                    ReticleRangeGridLabel.Text = String.Empty;
                    ReticleRangesNotFoundLabel.Text = PageUtility.GetGeneralPageText(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ReticleRanges_ReticleRangesNotFoundMessage, Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ReticleRanges_ReticleRangesNotFoundMessage, Belvalia.SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.PageTextImportant, String.Empty);
                }
                else if (reticleRanges.Count == 0)
                {
                    ReticleRangeGrid.Visible = false;
                    ReticleRangeGridLabel.Text = String.Empty;
                    ReticleRangesNotFoundLabel.Text = PageUtility.GetGeneralPageText(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ReticleRanges_ReticleRangesNotFoundMessage, Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ReticleRanges_ReticleRangesNotFoundMessage, Belvalia.SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.PageTextImportant, String.Empty);
                }
                else
                {
                    ReticleRangeGrid.Visible = true;
                    ReticleRangesNotFoundLabel.Text = String.Empty;

                    // Since we are setting the datasource here we need to set the data source before we call ReticleRangeGrid.Rebind()
                    ReticleRangeGrid.DataSource = reticleRanges;
                    // Starts a newly chosen list on its first page. Without this, a user who was
                    // on page 3 of another reticle's ranges would land on a page that may not
                    // exist.
                    ReticleRangeGrid.CurrentPageIndex = 0;
                    // Rebind raises NeedDataSource, which reads the id from ReticleCombo and sets
                    // the data source again. The combo's selection must therefore already match
                    // the reticle being shown.
                    ReticleRangeGrid.Rebind();

                    // Items holds only the rows of the current page after the rebind.
                    if (ReticleRangeGrid.Items.Count > 0)
                    {
                        ReticleRangeGrid.Focus();
                        ReticleRangeGrid.Visible = true;
                    }
                }
            }
        }

        #endregion

        #region Page Event Handlers

        /// <summary>
        /// Runs on every request, before view state is restored, so the grid has its columns when
        /// paging and item events fire. The columns are cleared first so they are not added twice.
        /// Column order is edit, delete, range id, range, drop, and a hidden reticle id.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            PageExpires = false;
            HasMenu = true;
            IsAuthenticatedPage = true;
            // The dialog's texts are set in OkCancelDialogLoaded once the dialog raises this
            // event.
            PageWindow.OkCancelDialogLoaded += new EventHandler(OkCancelDialogLoaded);

            ReticleRangeGrid.Columns.Clear();
            ReticleRangeGrid.MasterTableView.Columns.Clear();

            #region BEGIN COLUMN - EDIT

            GridButtonColumn gridEditColumn = new GridButtonColumn();
            ReticleRangeGrid.MasterTableView.Columns.Add(gridEditColumn);

            gridEditColumn.ButtonType = GridButtonColumnType.ImageButton;
            gridEditColumn.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/EditButton.png";
            gridEditColumn.HeaderText = PageUtility.GetGridHeaderText(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_EditColumnText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_EditColumnToolTip);
            gridEditColumn.Resizable = true;
            gridEditColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            gridEditColumn.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            // ItemCreated and ItemDataBound find the button in each row by this UniqueName, so the
            // names must stay in step.
            gridEditColumn.UniqueName = "EditColumnButton";
            gridEditColumn.HeaderStyle.Width = new System.Web.UI.WebControls.Unit(40, UnitType.Pixel);
            gridEditColumn.ItemStyle.Width = new System.Web.UI.WebControls.Unit(40, UnitType.Pixel);
            gridEditColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            #endregion

            #region BEGIN COLUMN - DELETE

            GridButtonColumn gridDeleteColumn = new GridButtonColumn();
            ReticleRangeGrid.MasterTableView.Columns.Add(gridDeleteColumn);

            gridDeleteColumn.ButtonType = GridButtonColumnType.ImageButton;
            gridDeleteColumn.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/DeleteButton.png";
            gridDeleteColumn.HeaderText = PageUtility.GetGridHeaderText(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_DeleteColumnText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_DeleteColumnToolTip);
            gridDeleteColumn.Resizable = true;
            gridDeleteColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            gridDeleteColumn.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            gridDeleteColumn.UniqueName = "DeleteColumnButton";
            gridDeleteColumn.HeaderStyle.Width = new System.Web.UI.WebControls.Unit(40, UnitType.Pixel);
            gridDeleteColumn.ItemStyle.Width = new System.Web.UI.WebControls.Unit(40, UnitType.Pixel);
            gridDeleteColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            #endregion

            #region BEGIN COLUMN - RETICLE RANGE ID

            GridBoundColumn reticleRangeIdColumn = new GridBoundColumn();
            ReticleRangeGrid.MasterTableView.Columns.Add(reticleRangeIdColumn);

            // With no UniqueName set, the grid keys this column by its DataField. ItemDataBound
            // relies on this when it reads item["ReticleRangeId"].Text for the button handlers.
            reticleRangeIdColumn.DataField = "ReticleRangeId";

            reticleRangeIdColumn.HeaderText = PageUtility.GetGridHeaderText(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_ReticleRangeIdColumnText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_ReticleRangeIdColumnToolTip);
            reticleRangeIdColumn.Resizable = true;

            #endregion

            #region BEGIN COLUMN - RANGE

            GridBoundColumn rangeColumn = new GridBoundColumn();
            ReticleRangeGrid.MasterTableView.Columns.Add(rangeColumn);

            rangeColumn.DataField = "Range";
            // Custom format with at least one integer digit and one to four decimals. For example,
            // 3 shows as "3.0", 12.5 shows as "12.5", and 0.123456 is rounded to "0.1235".
            rangeColumn.DataFormatString = "{0:####0.0###}";

            rangeColumn.HeaderText = PageUtility.GetGridHeaderText(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_RangeColumnText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_RangeColumnToolTip);
            rangeColumn.Resizable = true;

            #endregion

            #region BEGIN COLUMN - BALLISTIC DROP

            GridBoundColumn ballisticDropColumn = new GridBoundColumn();
            ReticleRangeGrid.MasterTableView.Columns.Add(ballisticDropColumn);

            ballisticDropColumn.DataField = "BallisticDrop";
            ballisticDropColumn.DataFormatString = "{0:####0.0###}";

            ballisticDropColumn.HeaderText = PageUtility.GetGridHeaderText(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_BallisticDropColumnText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_BallisticDropColumnToolTip);
            ballisticDropColumn.Resizable = true;

            #endregion

            #region BEGIN COLUMN - RETICLE ID

            GridBoundColumn reticleIdColumn = new GridBoundColumn();
            ReticleRangeGrid.MasterTableView.Columns.Add(reticleIdColumn);

            // Bound but not displayed. It has no header and cannot be resized.
            reticleIdColumn.DataField = "ReticleId";

            reticleIdColumn.HeaderText = String.Empty;
            reticleIdColumn.Resizable = false;
            reticleIdColumn.Visible = false;

            #endregion

        }

        /// <summary>
        /// Order matters here. The returned reticle id is read from session before
        /// DoPageSetupChores clears the table session variables, and the combo is filled before the
        /// grid, so the grid loads for a reticle the combo actually lists.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            PageValidation.ClearValidationMessages();

            long reticleRangeId = 0;

            // Check if we are coming back from the add/edit page with a selected reticle.
            if (this.Page.IsPostBack == false)
            {
                // The returned reticle id is used only when the previous page set FromPage1 to
                // "ReticleRangeAddEdit" and TableId2 is not empty. For example, TableId2 "7" makes
                // 7 the preferred reticle. A value that is not a number makes Convert.ToInt64
                // throw FormatException.
                _SelectedReticleId = 0;

                if (this.Session["FromPage1"] != null)
                {
                    if (this.Session["FromPage1"].ToString() == "ReticleRangeAddEdit")
                    {
                        if (this.Session["TableId2"] != null)
                        {
                            if (String.IsNullOrEmpty(this.Session["TableId2"].ToString()) == false)
                            {
                                _SelectedReticleId = Convert.ToInt64(this.Session["TableId2"], CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }
            }

            DoPageSetupChores();

            if (this.Page.IsPostBack == false)
            {
                // LoadReticles turns _SelectedReticleId into a reticle the combo lists, or the
                // first one, so it must run before LoadReticleRanges.
                LoadReticles();

                SessionUtility.ClearAllTableSessionVariables(this.Session);

                LoadReticleRanges(false);

                // Instruction text MUST be before do DisplayValidationMessage();
                if (ReticleRangeGrid.Items.Count > 0)
                {
                    ReticleRangeGrid.Visible = true;
                    PageValidation.AddValidationMessage(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_Instructions, Belvalia.SharedLibrary.Enumerations.General.ValidationTypeOption.Standard);
                }
                else
                {
                    ReticleRangeGrid.Visible = false;
                }

                // Messages that another page left in session are shown once. The key is then
                // replaced with an empty list so they do not appear again. Any value that is not a
                // List of ValidationMessage makes the cast throw.
                if (this.Session["PageMessage"] != null)
                {
                    PageValidation.AddValidationMessages((List<Belvalia.ModelLayer.Models.General.ValidationMessage>)this.Session["PageMessage"]);
                }

                this.Session["PageMessage"] = new List<Belvalia.ModelLayer.Models.General.ValidationMessage>();
            }
            else
            {
                // Instruction text MUST be before do DisplayValidationMessage();
                if (ReticleRangeGrid.Items.Count > 0)
                {
                    ReticleRangeGrid.Visible = true;
                    PageValidation.AddValidationMessage(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_Instructions, Belvalia.SharedLibrary.Enumerations.General.ValidationTypeOption.Standard);
                }
                else
                {
                    ReticleRangeGrid.Visible = false;
                }

                // Get the selected id from the form.
                reticleRangeId = 0;

                // A missing or empty field leaves the id at 0, and nothing is edited or deleted.
                if (Request.Form[FormSelectedReticleRangeIdHidden] == null)
                {
                    // Nothing to do
                }
                else if (String.IsNullOrEmpty(Request.Form[FormSelectedReticleRangeIdHidden].ToString()) == false)
                {
                    reticleRangeId = Convert.ToInt64(Request.Form[FormSelectedReticleRangeIdHidden], CultureInfo.InvariantCulture);
                }

                // Only a positive id together with the exact, case-sensitive event text "Edit" or
                // "Delete" leads to an action. Any other value is ignored.
                if (reticleRangeId > 0)
                {
                    if (Request.Form[FormPageEventHidden] != null)
                    {
                        if (String.IsNullOrEmpty(Request.Form[FormPageEventHidden].ToString()) == false)
                        {
                            if (Request.Form[FormPageEventHidden].ToString() == "Edit")
                            {
                                EditReticleRange(reticleRangeId);
                            }
                            else if (Request.Form[FormPageEventHidden].ToString() == "Delete")
                            {
                                DeleteReticleRange(reticleRangeId);
                            }
                        }
                    }
                }
            }

            // Shows everything collected during this request, including the instructions and any
            // delete result.
            if (PageValidation.HasValidationMessages())
            {
                PageValidation.DisplayValidationMessage();
            }
        }

        #endregion

        #region Control Event Handlers

        protected void ReticleRangeGrid_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
        {
            // Only the data source is supplied here. The grid does its own binding after this
            // event. The field does not survive a paging postback, so it is read from the combo.
            _SelectedReticleId = Convert.ToInt64(ReticleCombo.SelectedValue, CultureInfo.InvariantCulture);
            // On a postback where this event fires before Page_Load's grid checks, the grid
            // reflects the combo's current reticle.
            LoadReticleRanges(true);

            if (PageValidation.HasValidationMessages())
            {
                PageValidation.DisplayValidationMessage();
            }
        }

        /// <summary>
        /// Returns to the first page so the current page index stays in range. For example, page 4
        /// at size 10 does not exist at size 50 when there are 30 rows.
        /// </summary>
        protected void ReticleRangeGrid_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            ReticleRangeGrid.CurrentPageIndex = 0;
        }

        protected void RadAjaxManager_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            if (e == null)
            {
                return;
            }
        }

        /// <summary>
        /// For the pager row, it styles the page-size combo. For a data row, it sets both image
        /// buttons to call client functions with the row's range id, for example
        /// "EditButtonClick('42'); return false;". The "return false" stops the image button's own
        /// postback. Page_Load acts only on an id and event name that arrive in the hidden form
        /// fields.
        /// </summary>
        protected void ReticleRangeGrid_ItemDataBound(object sender, GridItemEventArgs e)
        {
            RadComboBox pageSize;

            GridDataItem item;
            ImageButton grade;

            if (e == null)
            {
                return;
            }
            else if (e.Item is GridPagerItem)
            {
                pageSize = (RadComboBox)e.Item.FindControl("PageSizeComboBox");
                CustomControlStyles.ChangeGridPagerSize(pageSize, ReticleRangeGrid.MasterTableView.ClientID, e.Item.OwnerTableView.PageSize.ToString(CultureInfo.InvariantCulture));
            }
            else if (e.Item is GridDataItem)
            {
                item = (GridDataItem)e.Item;

                grade = (ImageButton)item["EditColumnButton"].Controls[0];
                grade.Attributes.Add("onclick", "EditButtonClick('" + item["ReticleRangeId"].Text + "'); return false;");

                grade = (ImageButton)item["DeleteColumnButton"].Controls[0];
                grade.Attributes.Add("onclick", "DeleteButtonClick('" + item["ReticleRangeId"].Text + "'); return false;");
            }
        }

        /// <summary>
        /// ItemCreated also fires when rows are rebuilt from view state on postback, and not only
        /// when data is bound, so the tooltips are present on every request.
        /// </summary>
        protected void ReticleRangeGrid_ItemCreated(object sender, GridItemEventArgs e)
        {
            GridDataItem item;
            ImageButton button;

            if (e == null)
            {
                return;
            }
            else if (e.Item is GridDataItem)
            {
                item = (GridDataItem)e.Item;

                button = (ImageButton)item["EditColumnButton"].Controls[0];
                button.ToolTip = Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_EditButtonToolTip;

                button = (ImageButton)item["DeleteColumnButton"].Controls[0];
                button.ToolTip = Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_DeleteButtonToolTip;
            }
        }

        /// <summary>
        /// TableId1 set to 0 asks for a new range. TableId2 passes the combo's reticle, which the
        /// add/edit page can return as TableId2 with FromPage1 "ReticleRangeAddEdit" so this page
        /// reopens on the same reticle.
        /// </summary>
        protected void AddReticleRangeButton_Click(object sender, EventArgs e)
        {
            this.Session["FromPage1"] = "ReticleRanges";
            this.Session["TableId1"] = 0;
            this.Session["TableId2"] = ReticleCombo.SelectedValue;

            try
            {
                // Response.Redirect(url) ends the response by throwing ThreadAbortException. That
                // exception is caught here so it is not handled as an error.
                Response.Redirect("ReticleRangeAddEdit.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        #endregion

        #region ReticleRange

        #region Private Methods

        /// <summary>
        /// A true result adds a success message and reloads the grid for the combo's reticle. A
        /// false result adds an error message. A ValidationException is shown as an error message,
        /// and any other exception is not caught here.
        /// </summary>
        private void DeleteReticleRange(long reticleRangeId)
        {
            bool xReturn = false;

            try
            {
                xReturn = Belvalia.BusinessLayer.ReticleRanges.DeleteReticleRange(reticleRangeId);

                if (xReturn)
                {
                    PageValidation.AddValidationSuccessMessages(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ReticleRanges_DeleteSuccessMessage);

                    // The field was reset at the start of this request, so the reticle is read
                    // again from the combo before reloading.
                    _SelectedReticleId = Convert.ToInt64(ReticleCombo.SelectedValue, CultureInfo.InvariantCulture);

                    LoadReticleRanges(false);

                    if (PageValidation.HasValidationMessages())
                    {
                        PageValidation.DisplayValidationMessage();
                    }
                }
                else
                {
                    PageValidation.AddValidationErrorMessages(Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages.ReticleRanges_DeleteErrorMessage);
                }
            }
            catch (ValidationException ex)
            {
                PageValidation.AddValidationErrorMessages(ex.Message);
            }
        }

        /// <summary>
        /// Uses the same session handoff as the add button, but with the chosen range id in
        /// TableId1 so the add/edit page opens that range.
        /// </summary>
        private void EditReticleRange(long reticleRangeId)
        {
            this.Session["FromPage1"] = "ReticleRanges";
            this.Session["TableId1"] = reticleRangeId;
            this.Session["TableId2"] = ReticleCombo.SelectedValue;

            try
            {
                Response.Redirect("ReticleRangeAddEdit.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        #endregion

        #endregion

        #region Reticle

        #region Utility Methods

        /// <summary>
        /// Lists every reticle, selects the first, then switches to the one matching
        /// _SelectedReticleId if it is listed. For example, with ids 3, 7 and 9, a field value of 7
        /// selects index 1, while 12 leaves 3 selected and the field becomes 3.
        /// </summary>
        private void LoadReticles()
        {
            IList<Belvalia.ModelLayer.Models.Reticle> reticle = null;

            int reticleIndex = 0;

            ReticleCombo.Items.Clear();

            reticle = Belvalia.BusinessLayer.Reticles.GetAllReticles();

            ReticleCombo.DataValueField = "ReticleId";
            ReticleCombo.DataTextField = "ReticleName";

            ReticleCombo.DataSource = reticle;
            ReticleCombo.DataBind();

            if (ReticleCombo.Items.Count > 0)
            {
                ReticleCombo.SelectedValue = ReticleCombo.Items[0].Value;
                ReticleCombo.SelectedIndex = 0;
            }

            // Item values are strings, so the id is formatted with the invariant culture before
            // comparing.
            for (reticleIndex = 0; reticleIndex <= (ReticleCombo.Items.Count - 1); reticleIndex++)
            {
                if (ReticleCombo.Items[reticleIndex].Value == _SelectedReticleId.ToString(CultureInfo.InvariantCulture))
                {
                    ReticleCombo.SelectedValue = ReticleCombo.Items[reticleIndex].Value;
                    ReticleCombo.SelectedIndex = reticleIndex;
                    break;
                }
            }

            // The id is taken from the combo, so it is always one that is listed, whatever value
            // came from the session. With no reticles listed it is 0.
            long.TryParse(ReticleCombo.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out _SelectedReticleId);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// A new reticle reloads the grid through the full path, which also resets it to the first
        /// page.
        /// </summary>
        protected void ReticleCombo_SelectedIndexChanged(object sender, Telerik.Web.UI.RadComboBoxSelectedIndexChangedEventArgs e)
        {
            _SelectedReticleId = Convert.ToInt64(ReticleCombo.SelectedValue, CultureInfo.InvariantCulture);
            LoadReticleRanges(false);
            
            if (PageValidation.HasValidationMessages())
            {
                PageValidation.DisplayValidationMessage();
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Sets the dialog's title and tooltip. Both message arguments are the edit text. The
        /// delete wording reaches the page only through the DeleteMessageHidden input.
        /// </summary>
        private void OkCancelDialogLoaded (object sender, EventArgs e)
        {
            PageWindow.DialogWindowText = Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_PopupDialogText;
            PageWindow.DialogWindowToolTip = Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_PopupDialogToolTip;
            
            // Set the default dialog box message text.
            PageWindow.SetDialogMessage(Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_PopupDialogMessageEditText, Belvalia.SharedLibrary.Resources.Administration.TextAndLabels.ReticleRanges_PopupDialogMessageEditText, Belvalia.SharedLibrary.Enumerations.General.DialogWindowSizeTypeOption.Medium);
        }
    }
}
