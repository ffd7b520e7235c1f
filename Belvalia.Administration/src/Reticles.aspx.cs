/*
 * Runs an administration page that lists reticles in a Telerik RadGrid, shows each reticle's
 * ranges in an expandable detail table, and lets the user add, edit or delete reticles. Page_Init
 * builds the grid's columns and the detail table in code. Page_Load then runs the per-request
 * setup: hidden inputs, styles, script and Ajax hooks. On a first visit it loads the list; on a
 * postback it reads a reticle ID and an "Edit" or "Delete" event name from hidden form fields.
 * NeedDataSource and DetailTableDataBind supply the master and detail rows whenever the grid
 * binds. ItemDataBound and ItemCreated give each row's buttons their client handlers and tooltips.
 * Add and edit pass values through Session and redirect to ReticleAddEdit.aspx, while delete runs
 * in place and reports through the validation summary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Belvalia.BusinessLayer;
using Belvalia.Controls;
using Belvalia.Main;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary;
using Belvalia.SharedLibrary.Enumerations.General;
using Belvalia.SharedLibrary.Resources.Administration;
using Belvalia.ValidationFramework;
using Belvalia.WebLibrary;

using Telerik.Web.UI;

namespace Belvalia.Administration
{
    /// <summary>Implements the code behind the Administration/Reticles.aspx page.</summary>
    public class Reticles : WebpageBase
    {
        #region Form Field Constants
        /// <summary>
        /// Names of the hidden form inputs that DoPageSetupChores renders. Page_Load reads the
        /// selected ID and page event back from Request.Form under these same names, so renaming a
        /// constant changes which posted field the server reads.
        /// </summary>
        public const string FormEditMessageHidden = "EditMessageHidden";
        public const string FormDeleteMessageHidden = "DeleteMessageHidden";
        /// <summary>
        /// Page_Load acts only on the exact, case-sensitive values "Edit" and "Delete" in this
        /// field. Any other value is ignored.
        /// </summary>
        public const string FormPageEventHidden = "PageEventHidden";
        public const string FormExpand100Grid = "Expand100GridHidden";
        /// <summary>
        /// On postback this field is parsed as an Int64 reticle ID. If it is absent or empty, the
        /// ID stays 0 and no edit or delete runs.
        /// </summary>
        public const string FormSelectedReticleIdHidden = "SelectedReticleIdHidden";
        #endregion

        #region Page Controls
        /// <summary>
        /// Protected fields that ASP.NET binds to the controls declared in the page markup with the
        /// same IDs.
        /// </summary>
        protected RadButton AddReticleButton;
        protected RadAjaxLoadingPanel PageLoadingPanel;
        protected RadAjaxManagerProxy AjaxManagerProxy1;
        /// <summary>
        /// These Literals hold the raw markup of the hidden inputs built in DoPageSetupChores, not
        /// visible text.
        /// </summary>
        protected Literal SelectedReticleIdHidden;
        protected Literal PageEventHidden;
        protected Literal EditMessageHidden;
        protected Literal DeleteMessageHidden;
        protected Literal Expand100Control;
        protected Literal ReticleGridLabel;
        protected Literal ReticlesNotFoundLabel;
        protected RadGrid ReticleGrid;
        protected Belvalia.Controls.ValidationSummary PageValidation;
        /// <summary>
        /// Its text and message are filled in by OkCancelDialogLoaded, which Page_Init subscribes
        /// to the dialog's loaded event.
        /// </summary>
        protected OkCancelDialog PageWindow;
        #endregion

        #region Change Page Style And Tab Index
        /// <summary>Sets the style for the page.</summary>
        private void ChangePageStyle()
        {
            // Called on every request through DoPageSetupChores, so styles are reapplied on
            // postbacks as well.
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);
            CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(AddReticleButton, TextAndLabels.Reticles_AddReticleButtonText, TextAndLabels.Reticles_AddReticleButtonToolTip, "~/Images/CommonImages/ButtonImages/AddButton.png");
            AddReticleButton.Enabled = true;
            // Leaves the add button with no client-side click handler; AddReticleButton_Click
            // handles the click on the server.
            AddReticleButton.OnClientClicked = "";

            // This is the default grid heading. LoadReticles(false) sets it again, and blanks it
            // when there are no reticles to show.
            ReticleGridLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.Reticles_ReticleGridLabelText, TextAndLabels.Reticles_ReticleGridLabelToolTip, GeneralPageTextTypeOption.LabelLarge, string.Empty);
            CustomControlStyles.ChangeGridStyle(ReticleGrid);

            PageValidation.ValidationWidth = 600;
        }

        /// <summary>Sets the tab index values for the page.</summary>
        private void ChangePageTabIndex()
        {
            TabIndex tabIndex = new TabIndex();
            AddReticleButton.TabIndex = tabIndex.CurrentTabIndex;
            ReticleGrid.TabIndex = tabIndex.CurrentTabIndex;
        }
        #endregion

        #region Do Page Setup Chores
        /// <summary>Performs standard and page specific set up chores for the page.</summary>
        private void DoPageSetupChores()
        {
            // Every request renders the selected-ID and page-event inputs again with string.Empty.
            // A value posted by one postback is therefore not carried into the page that is sent
            // back.
            SelectedReticleIdHidden.Text = PageUtility.GetHiddenInput(FormSelectedReticleIdHidden, string.Empty);
            PageEventHidden.Text = PageUtility.GetHiddenInput(FormPageEventHidden, string.Empty);
            EditMessageHidden.Text = PageUtility.GetHiddenInput(FormEditMessageHidden, TextAndLabels.Reticles_PopupDialogMessageEditText);
            DeleteMessageHidden.Text = PageUtility.GetHiddenInput(FormDeleteMessageHidden, TextAndLabels.Reticles_PopupDialogMessageDeleteText);
            // This input carries the grid's ClientID, the ID under which the grid is rendered in
            // the browser.
            Expand100Control.Text = PageUtility.GetHiddenInput(FormExpand100Grid, ReticleGrid.ClientID);

            ChangePageStyle();
            ChangePageTabIndex();

            // Runs on every request, first visits and postbacks alike. Page_Load repeats this call
            // on first visits.
            SessionUtility.ClearAllTableSessionVariables(Session);

            ((Main100Height)Master).SetPageTitleAndImage(TextAndLabels.Reticles_PageTitle, "Administration/Reticles/PageTitle.png");
            ((Main100Height)Master).SetPageOptions(true, true);

            // add javascript
            string javaScriptPath = FileLinks.Reticles_ReticlesJavaScript;
            // The script path is prefixed with the base returned by SecureBase.GetSecureBase, as
            // are the image URLs built in this file.
            javaScriptPath = SecureBase.GetSecureBase() + javaScriptPath;
            ScriptFileManager.AddScriptFile(Page.Header.Controls, Page.AppRelativeVirtualPath, javaScriptPath);

            // Fetches the page's RadAjaxManager so its client events and server AjaxRequest event
            // can be wired for this page.
            RadAjaxManager manager = RadAjaxManager.GetCurrent(Page);
            // These are the names of JavaScript functions that must exist in the script file added
            // just above.
            manager.ClientEvents.OnRequestStart = "ReticlesOnAjaxRequestStart";
            manager.ClientEvents.OnResponseEnd = "ReticlesOnAjaxResponseEnd";
            // A new page instance handles each request, so this handler is subscribed again on
            // every request instead of once.
            manager.AjaxRequest += RadAjaxManager_AjaxRequest;
        }
        #endregion

        #region Load Reticles
        /// <summary>Loads the reticles for the page.</summary>
        /// <param name="dataSourceOnly"><i>true</i> if only the data source is to be loaded,
        /// <i>false</i> if the grid panel and controls are to be loaded as well as the data source.</param>
        private void LoadReticles(bool dataSourceOnly)
        {
            // With dataSourceOnly true, only the grid's DataSource is assigned, with no Rebind.
            // That is the only form NeedDataSource may use, because Rebind itself raises
            // NeedDataSource. With false, the method also sets the labels and visibility and
            // rebinds.
            IList<Reticle> allReticles = null;
            allReticles = Belvalia.BusinessLayer.Reticles.GetAllReticles();

            if (dataSourceOnly == true)
            {
                ReticleGrid.DataSource = allReticles;
            }

            // load the reticles
            else
            {
                ReticleGridLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.Reticles_ReticleGridLabelText, TextAndLabels.Reticles_ReticleGridLabelToolTip, GeneralPageTextTypeOption.LabelLarge, string.Empty);

                // A null list and an empty list get the same treatment: the grid is hidden, its
                // heading is cleared and the not-found message is shown.
                if (allReticles == null)
                {
                    ReticleGrid.Visible = false;
                    ReticleGridLabel.Text = string.Empty;
                    ReticlesNotFoundLabel.Text = PageUtility.GetGeneralPageText(ApplicationMessages.Reticles_ReticlesNotFoundMessage, ApplicationMessages.Reticles_ReticlesNotFoundMessage, GeneralPageTextTypeOption.PageTextImportant, string.Empty);
                }

                else
                {
                    if (allReticles.Count == 0)
                    {
                        ReticleGrid.Visible = false;
                        ReticleGridLabel.Text = string.Empty;
                        ReticlesNotFoundLabel.Text = PageUtility.GetGeneralPageText(ApplicationMessages.Reticles_ReticlesNotFoundMessage, ApplicationMessages.Reticles_ReticlesNotFoundMessage, GeneralPageTextTypeOption.PageTextImportant, string.Empty);
                    }

                    else
                    {
                        // select the records
                        ReticleGrid.Visible = true;
                        ReticlesNotFoundLabel.Text = string.Empty;
                        ReticleGrid.DataSource = allReticles;
                        // Returns to the first page so that a reload cannot leave the grid on a
                        // page index past the end of the new list.
                        ReticleGrid.CurrentPageIndex = 0;
                        // Rebind raises NeedDataSource, which calls LoadReticles(true) and fetches
                        // the list again to assign the DataSource the grid binds from.
                        ReticleGrid.Rebind();

                        if (ReticleGrid.Items.Count > 0)
                        {
                            ReticleGrid.Focus();
                            ReticleGrid.Visible = true;

                            if (ReticleGrid.MasterTableView.Items.Count > 0)
                            {
                                // Makes sure the first master row starts collapsed, with its range
                                // detail table closed.
                                ReticleGrid.MasterTableView.Items[0].Expanded = false;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Ok Cancel Dialog Loaded
        /// <summary>Runs when the dialog window is loaded.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event arguments.</param>
        private void OkCancelDialogLoaded(object sender, EventArgs e)
        {
            // Runs when the dialog loads and sets its title, tooltip and medium-sized message.
            PageWindow.DialogWindowText = TextAndLabels.Reticles_PopupDialogText;
            PageWindow.DialogWindowToolTip = TextAndLabels.Reticles_PopupDialogToolTip;
            // Both arguments here are the edit message text. The delete wording reaches the
            // browser only through DeleteMessageHidden.
            PageWindow.SetDialogMessage(TextAndLabels.Reticles_PopupDialogMessageEditText, TextAndLabels.Reticles_PopupDialogMessageEditText, DialogWindowSizeTypeOption.Medium);
        }
        #endregion

        #region Edit Delete Reticles
        /// <summary>Shows the edit reticle page.</summary>
        /// <param name="reticleId">The ID of the Reticle record to edit.</param>
        private void EditReticle(long reticleId)
        {
            // Passes the caller page name and the reticle ID to ReticleAddEdit.aspx through
            // Session. AddReticleButton_Click uses the same keys with an ID of 0.
            Session["FromPage1"] = "Reticles";
            Session["TableId1"] = reticleId;
            
            // Response.Redirect ends the request by raising ThreadAbortException, which this catch
            // expects, so nothing after the redirect in this request's page processing runs.
            try { Response.Redirect("ReticleAddEdit.aspx"); }
            catch (System.Threading.ThreadAbortException) { }
        }

        /// <summary>Deletes a reticle from the database.</summary>
        /// <param name="reticleId">The ID of the reticle to delete.</param>
        private void DeleteReticle(long reticleId)
        {
            // Called from Page_Load for a "Delete" postback. Messages it adds are displayed either
            // here or by the display step at the end of Page_Load.
            bool success = false;

            try
            {
                // The business layer receives the site's physical root path, lower-cased, along
                // with the ID, and reports the outcome as a bool.
                success = Belvalia.BusinessLayer.Reticles.DeleteReticle(reticleId, Request.PhysicalApplicationPath.ToLowerInvariant());

                if (success == true)
                {
                    PageValidation.AddValidationSuccessMessages(ApplicationMessages.Reticles_DeleteSuccessMessage);
                    // Reloads and rebinds the grid after a successful delete, so the deleted row
                    // disappears in the same response.
                    LoadReticles(false);

                    if (PageValidation.HasValidationMessages() == true)
                    {
                        PageValidation.DisplayValidationMessage();
                    }
                }

                else
                {
                    // No reload on failure. This error is displayed by the check at the end of
                    // Page_Load once this method returns.
                    PageValidation.AddValidationErrorMessages(ApplicationMessages.Reticles_DeleteErrorMessage);
                }
            }

            catch (ValidationException ex)
            {
                // Only ValidationException is turned into a page message. Any other exception from
                // the delete passes out of this method.
                PageValidation.AddValidationErrorMessages(ex.Message);
                return;
            }
        }
        #endregion

        #region Event Handlers

        #region Page Init
        // Runs at the start during the page creation process.
        protected void Page_Init(object sender, EventArgs e)
        {
            PageExpires = false;
            HasMenu = true;
            IsAuthenticatedPage = true;

            // events
            PageWindow.OkCancelDialogLoaded += OkCancelDialogLoaded;

            // build the Grid
            ReticleGrid.MasterTableView.DataKeyNames = new string[] { "ReticleId" };
            // Removes any columns declared in markup, so that the grid holds exactly the columns
            // built below.
            ReticleGrid.Columns.Clear();
            ReticleGrid.MasterTableView.Columns.Clear();

            // edit link column
            GridButtonColumn grdButtonEdit = new GridButtonColumn();
            // Each column is added to the collection before its properties are set. RadGrid
            // expects that order for columns created in Page_Init, so that their state holds
            // across postbacks.
            ReticleGrid.MasterTableView.Columns.Add(grdButtonEdit);
            grdButtonEdit.ButtonType = GridButtonColumnType.ImageButton;
            grdButtonEdit.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/EditButton.png";
            grdButtonEdit.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_EditColumnText, TextAndLabels.Reticles_EditColumnToolTip);
            grdButtonEdit.Resizable = true;
            grdButtonEdit.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            grdButtonEdit.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            // ItemCreated and ItemDataBound look up the button cells by this UniqueName, as do the
            // other button columns' names below. Renaming one means changing those lookups too.
            grdButtonEdit.UniqueName = "EditColumnButton";
            grdButtonEdit.HeaderStyle.Width = Unit.Pixel(40);
            grdButtonEdit.ItemStyle.Width = Unit.Pixel(40);
            grdButtonEdit.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // delete link column
            GridButtonColumn grdButtonDelete = new GridButtonColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdButtonDelete);
            grdButtonDelete.ButtonType = GridButtonColumnType.ImageButton;
            grdButtonDelete.ImageUrl = SecureBase.GetSecureBase() + "/Images/CommonImages/ButtonImages/DeleteButton.png";
            grdButtonDelete.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_DeleteColumnText, TextAndLabels.Reticles_DeleteColumnToolTip);
            grdButtonDelete.Resizable = true;
            grdButtonDelete.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            grdButtonDelete.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            grdButtonDelete.UniqueName = "DeleteColumnButton";
            grdButtonDelete.HeaderStyle.Width = Unit.Pixel(40);
            grdButtonDelete.ItemStyle.Width = Unit.Pixel(40);
            grdButtonDelete.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // reticle ID
            GridBoundColumn grdReticleId = new GridBoundColumn();
            // A bound column without a UniqueName is keyed by its DataField. ItemDataBound relies
            // on this when it reads item["ReticleId"].
            ReticleGrid.MasterTableView.Columns.Add(grdReticleId);
            grdReticleId.DataField = "ReticleId";
            grdReticleId.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleIdColumnText, TextAndLabels.Reticles_ReticleIdColumnToolTip);
            grdReticleId.Resizable = true;
            grdReticleId.HeaderStyle.Width = Unit.Pixel(100);
            grdReticleId.ItemStyle.Width = Unit.Pixel(100);
            grdReticleId.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;

            // reticle name
            GridBoundColumn grdReticleName = new GridBoundColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdReticleName);
            grdReticleName.DataField = "ReticleName";
            grdReticleName.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleNameColumnText, TextAndLabels.Reticles_ReticleNameColumnToolTip);
            grdReticleName.Resizable = true;
            grdReticleName.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;

            // reticle type (visible column)
            GridBoundColumn grdReticleType = new GridBoundColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdReticleType);
            grdReticleType.DataField = "ReticleTypeTitle";
            grdReticleType.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleTypeColumnText, TextAndLabels.Reticles_ReticleTypeColumnToolTip);
            grdReticleType.Resizable = true;
            grdReticleType.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;

            // reticle rho 
            GridBoundColumn grdReticleRho = new GridBoundColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdReticleRho);
            grdReticleRho.DataField = "Rho";
            // The format shows at least one integer digit and one to four decimals: for example 3
            // becomes "3.0", 0.05 becomes "0.05" and 12.345678 becomes "12.3457".
            grdReticleRho.DataFormatString = "{0:###0.0###}";
            grdReticleRho.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_RhoColumnText, TextAndLabels.Reticles_RhoColumnToolTip);
            grdReticleRho.Resizable = true;

            // reticle shi
            GridBoundColumn grdReticleShi = new GridBoundColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdReticleShi);
            grdReticleShi.DataField = "Shi";
            grdReticleShi.DataFormatString = "{0:###0.0###}";
            grdReticleShi.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ShiColumnText, TextAndLabels.Reticles_ShiColumnToolTip);
            grdReticleShi.Resizable = true;

            // reticle image button
            GridButtonColumn grdButtonImage = new GridButtonColumn();
            // This column and the next two only show image buttons. The URLs they open come from
            // the hidden bound columns further down, read in ItemDataBound.
            ReticleGrid.MasterTableView.Columns.Add(grdButtonImage);
            grdButtonImage.ButtonType = GridButtonColumnType.ImageButton;
            grdButtonImage.ImageUrl = SecureBase.GetSecureBase() + "/Images/Administration/Reticles/ReticleImage.png";
            grdButtonImage.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleImageColumnText, TextAndLabels.Reticles_ReticleImageColumnToolTip);
            grdButtonImage.Resizable = true;
            grdButtonImage.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            grdButtonImage.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            grdButtonImage.UniqueName = "ReticleImageColumnButton";
            grdButtonImage.HeaderStyle.Width = Unit.Pixel(100);
            grdButtonImage.ItemStyle.Width = Unit.Pixel(100);
            grdButtonImage.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // reticle detail link button
            GridButtonColumn grdButtonDetailLink = new GridButtonColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdButtonDetailLink);
            grdButtonDetailLink.ButtonType = GridButtonColumnType.ImageButton;
            grdButtonDetailLink.ImageUrl = SecureBase.GetSecureBase() + "/Images/Administration/Reticles/ReticleDetailLink.png";
            grdButtonDetailLink.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleDetailLinkColumnText, TextAndLabels.Reticles_ReticleDetailLinkColumnToolTip);
            grdButtonDetailLink.Resizable = true;
            grdButtonDetailLink.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            grdButtonDetailLink.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            grdButtonDetailLink.UniqueName = "ReticleDetailLinkColumnButton";
            grdButtonDetailLink.HeaderStyle.Width = Unit.Pixel(100);
            grdButtonDetailLink.ItemStyle.Width = Unit.Pixel(100);
            grdButtonDetailLink.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // reticle web page link button
            GridButtonColumn grdButtonWebLink = new GridButtonColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdButtonWebLink);
            grdButtonWebLink.ButtonType = GridButtonColumnType.ImageButton;
            grdButtonWebLink.ImageUrl = SecureBase.GetSecureBase() + "/Images/Administration/Reticles/ReticleWebLink.png";
            grdButtonWebLink.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.Reticles_ReticleWebLinkColumnText, TextAndLabels.Reticles_ReticleWebLinkColumnToolTip);
            grdButtonWebLink.Resizable = true;
            grdButtonWebLink.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            grdButtonWebLink.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            grdButtonWebLink.UniqueName = "ReticleWebLinkColumnButton";
            grdButtonWebLink.HeaderStyle.Width = Unit.Pixel(100);
            grdButtonWebLink.ItemStyle.Width = Unit.Pixel(100);
            grdButtonWebLink.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;

            // hidden columns holding the values used by the buttons
            GridBoundColumn grdReticleImage = new GridBoundColumn();
            // These hidden bound columns exist so that ItemDataBound can read ReticleImage,
            // ReticleDetailLink and ReticleWebLink from each row's cells by DataField name.
            ReticleGrid.MasterTableView.Columns.Add(grdReticleImage);
            grdReticleImage.DataField = "ReticleImage";
            grdReticleImage.HeaderText = string.Empty;
            grdReticleImage.Resizable = false;
            grdReticleImage.Visible = false;

            GridBoundColumn grdReticleDetailLink = new GridBoundColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdReticleDetailLink);
            grdReticleDetailLink.DataField = "ReticleDetailLink";
            grdReticleDetailLink.HeaderText = string.Empty;
            grdReticleDetailLink.Resizable = false;
            grdReticleDetailLink.Visible = false;

            GridBoundColumn grdReticleWebLink = new GridBoundColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdReticleWebLink);
            grdReticleWebLink.DataField = "ReticleWebLink";
            grdReticleWebLink.HeaderText = string.Empty;
            grdReticleWebLink.Resizable = false;
            grdReticleWebLink.Visible = false;

            GridBoundColumn grdReticleTypeId = new GridBoundColumn();
            ReticleGrid.MasterTableView.Columns.Add(grdReticleTypeId);
            grdReticleTypeId.DataField = "ReticleTypeId";
            grdReticleTypeId.HeaderText = string.Empty;
            grdReticleTypeId.Resizable = false;
            grdReticleTypeId.Visible = false;

            // add a detail table for the reticle ranges
            GridTableView grdReticleRangesDetail = new GridTableView(ReticleGrid);
            // ItemCreated and ItemDataBound compare the "ReticleRanges" DataMember below to tell
            // detail rows apart from master rows and skip them.
            grdReticleRangesDetail.Name = "ReticleRanges";
            grdReticleRangesDetail.DataKeyNames = new string[] { "ReticleRangeId" };
            grdReticleRangesDetail.DataMember = "ReticleRanges";

            // reticle range id
            GridBoundColumn grdReticleRangeReticleRangeId = new GridBoundColumn();
            grdReticleRangesDetail.Columns.Add(grdReticleRangeReticleRangeId);
            grdReticleRangeReticleRangeId.DataField = "ReticleRangeId";
            grdReticleRangeReticleRangeId.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.ReticleRanges_ReticleRangeIdColumnText, TextAndLabels.ReticleRanges_ReticleRangeIdColumnToolTip);
            grdReticleRangeReticleRangeId.Resizable = true;

            // range
            GridBoundColumn grdReticleRangeRange = new GridBoundColumn();
            grdReticleRangesDetail.Columns.Add(grdReticleRangeRange);
            grdReticleRangeRange.DataField = "Range";
            // Same pattern as Rho and Shi, with one more optional integer digit: 1000 becomes
            // "1000.0" and 250.56789 becomes "250.5679".
            grdReticleRangeRange.DataFormatString = "{0:####0.0###}";
            grdReticleRangeRange.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.ReticleRanges_RangeColumnText, TextAndLabels.ReticleRanges_RangeColumnToolTip);
            grdReticleRangeRange.Resizable = true;

            // ballistic drop
            GridBoundColumn grdReticleRangeBallisticDrop = new GridBoundColumn();
            grdReticleRangesDetail.Columns.Add(grdReticleRangeBallisticDrop);
            grdReticleRangeBallisticDrop.DataField = "BallisticDrop";
            grdReticleRangeBallisticDrop.DataFormatString = "{0:####0.0###}";
            grdReticleRangeBallisticDrop.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.ReticleRanges_BallisticDropColumnText, TextAndLabels.ReticleRanges_BallisticDropColumnToolTip);
            grdReticleRangeBallisticDrop.Resizable = true;

            // reticle id
            GridBoundColumn grdReticleRangeReticleId = new GridBoundColumn();
            // Hidden copy of the owning reticle's ID, named after the DetailKeyField of the
            // relation below.
            grdReticleRangesDetail.Columns.Add(grdReticleRangeReticleId);
            grdReticleRangeReticleId.DataField = "ReticleId";
            grdReticleRangeReticleId.HeaderText = string.Empty;
            grdReticleRangeReticleId.Resizable = false;
            grdReticleRangeReticleId.Visible = false;

            // bind the foreign keys
            GridRelationFields relationFieldsReticleForReticleRanges = new GridRelationFields();
            // Links each detail row to its master row through ReticleId on both sides.
            // DetailTableDataBind still loads the ranges itself for the expanded parent.
            relationFieldsReticleForReticleRanges.MasterKeyField = "ReticleId";
            relationFieldsReticleForReticleRanges.DetailKeyField = "ReticleId";
            grdReticleRangesDetail.ParentTableRelation.Add(relationFieldsReticleForReticleRanges);

            // A reticle's ranges are shown in one unpaged list under the row.
            grdReticleRangesDetail.AllowPaging = false;
            // Adding a detail table gives the grid an expand/collapse column, whose width
            // ReticleGrid_ColumnCreated sets.
            ReticleGrid.MasterTableView.DetailTables.Add(grdReticleRangesDetail);
        }
        #endregion

        #region Page Load
        // Runs when the page is loaded.
        protected void Page_Load(object sender, EventArgs e)
        {
            // clear out the validation messages
            PageValidation.ClearValidationMessages();

            // do the standard and page specific Page_Load items
            DoPageSetupChores();

            // Stays unassigned on first visits and is set only in the postback branch.
            long reticleId;

            if (Page.IsPostBack == false)
            {
                // clear out the session variables for a new page sessions
                SessionUtility.ClearAllTableSessionVariables(Session);

                // load the reticles
                LoadReticles(false);

                // After LoadReticles(false) the row count decides whether the grid is shown with
                // the instructions message. For an empty list, LoadReticles has already hidden the
                // grid.
                if (ReticleGrid.Items.Count > 0)
                {
                    ReticleGrid.Visible = true;
                    PageValidation.AddValidationMessage(TextAndLabels.Reticles_Instructions, ValidationTypeOption.Standard);
                }

                else
                {
                    ReticleGrid.Visible = false;
                }

                // page messages
                if (Session["PageMessage"] != null)
                {
                    // Messages left in Session["PageMessage"] are shown once. The cast requires
                    // the value to be a List<ValidationMessage>.
                    PageValidation.AddValidationMessages((List<ValidationMessage>)Session["PageMessage"]);
                }
                // Replaces the messages with an empty list so that they are not shown again on the
                // next first visit.
                Session["PageMessage"] = new List<ValidationMessage>();
            }

            // event handlers have been assigned to the buttons
            else
            {
                // On a postback the grid's rows are restored before Page_Load runs, so Items.Count
                // reflects the rows that were last rendered.
                if (ReticleGrid.Items.Count > 0)
                {
                    ReticleGrid.Visible = true;
                    PageValidation.AddValidationMessage(TextAndLabels.Reticles_Instructions, ValidationTypeOption.Standard);
                }

                else
                {
                    ReticleGrid.Visible = false;
                }

                // look for a javascript event
                reticleId = 0;

                // An absent field leaves reticleId at 0, which skips the event handling below.
                if (Request.Form[FormSelectedReticleIdHidden] == null)
                {
                }

                else if (!string.IsNullOrEmpty(Request.Form[FormSelectedReticleIdHidden].ToString()))
                {
                    // Convert.ToInt64 throws FormatException or OverflowException for text that is
                    // not a whole number in Int64 range. Neither exception is caught in this
                    // method.
                    reticleId = Convert.ToInt64(Request.Form[FormSelectedReticleIdHidden], CultureInfo.InvariantCulture);
                }
                
                // Only a positive ID goes on to the event check. For example, a posted "0" or "-3"
                // does nothing.
                if (reticleId > 0)
                {
                    if (Request.Form[FormPageEventHidden] != null)
                    {
                        if (!string.IsNullOrEmpty(Request.Form[FormPageEventHidden].ToString()))
                        {
                            if (Request.Form[FormPageEventHidden].ToString() == "Edit")
                            {
                                EditReticle(reticleId);
                            }

                            else if (Request.Form[FormPageEventHidden].ToString() == "Delete")
                            {
                                // The instructions message added above is already queued, so a
                                // delete response shows it together with the delete result.
                                DeleteReticle(reticleId);
                            }
                        }
                    }
                }
            }

            // now that the whole page load is done display the validation messages
            if (PageValidation.HasValidationMessages() == true)
            {
                // Single display point for the messages gathered during load, including a delete
                // error added by DeleteReticle.
                PageValidation.DisplayValidationMessage();
            }
        }
        #endregion

        #region Need Data Source
        // Runs to check to see if a Telerik RAD Grid needs a new data source bound.
        protected void ReticleGrid_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
        {
            // Supplies the master table's data whenever RadGrid asks, for example for paging,
            // sorting or a Rebind.
            if (e == null)
            {
            }

            else
            {
                // Detail tables are filled by ReticleGrid_DetailTableDataBind, so only requests
                // for the master table reload the reticle list.
                if (e.IsFromDetailTable == false)
                {
                    LoadReticles(true);
                }

                // Displays any messages queued by the time the grid asks for data.
                if (PageValidation.HasValidationMessages() == true)
                {
                    PageValidation.DisplayValidationMessage();
                }
            }
        }
        #endregion

        #region Page Size Changed
        /// <summary>Runs when the page size changes on a Telerik RAD Grid.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event arguments.</param>
        protected void ReticleGrid_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            // Going back to the first page keeps the index within the new page count. For example,
            // page 5 at 10 rows per page is rows 41–50, but 60 rows at 50 per page give only two
            // pages.
            ReticleGrid.CurrentPageIndex = 0;
        }
        #endregion

        #region Telerik Ajax Request
        /// <summary>Runs when a Telerik ajax request is raised.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event arguments.</param>
        protected void RadAjaxManager_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Wired in DoPageSetupChores; the handler performs no action for any request.
            if (e == null)
            {
            }
        }
        #endregion

        #region Item Data Bound
        /// <summary>Runs when an item in a Telerik RAD Grid is databound.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event arguments.</param>
        protected void ReticleGrid_ItemDataBound(object sender, GridItemEventArgs e)
        {
            // Runs when each row is bound to data. It styles the pager and gives each master row's
            // buttons client-side click handlers.
            if (e == null)
            {
            }

            else
            {
                // style the pager
                if (e.Item is GridPagerItem)
                {
                    // Finds the page-size combo box in the pager and styles it with the master
                    // table's client ID and the current page size as an invariant-culture string.
                    RadComboBox PageSizeComboBox = (RadComboBox)e.Item.FindControl("PageSizeComboBox");
                    CustomControlStyles.ChangeGridPagerSize(PageSizeComboBox, ReticleGrid.MasterTableView.ClientID, e.Item.OwnerTableView.PageSize.ToString(CultureInfo.InvariantCulture));
                }

                else if (e.Item is GridDataItem)
                {
                    // ignore detail tables
                    if (e.Item.OwnerTableView.DataMember == "ReticleRanges")
                    {
                    }

                    else
                    {
                        // Reached only for master rows. Detail rows have none of these button
                        // columns and are skipped through their DataMember.
                        GridDataItem item = (GridDataItem)e.Item;                        
                        ImageButton imgEdit = (ImageButton)item["EditColumnButton"].Controls[0];
                        // The trailing "return false;" stops the image button from posting back,
                        // so the click is handled only by the named client function.
                        imgEdit.Attributes.Add("onclick", "EditButtonClick('" + item["ReticleId"].Text + "'); return false;");

                        ImageButton imgDelete = (ImageButton)item["DeleteColumnButton"].Controls[0];
                        imgDelete.Attributes.Add("onclick", "DeleteButtonClick('" + item["ReticleId"].Text + "'); return false;");

                        ImageButton imgReticleImage = (ImageButton)item["ReticleImageColumnButton"].Controls[0];
                        // The URL is built from the base, the reticle ID and the encoded image
                        // file name. For example, ID 42 with image "cross.png" gives base +
                        // "/Uploads/Reticles/42/Image/cross.png".
                        imgReticleImage.Attributes.Add("onclick", "ReticleImageButtonClick('" + SecureBase.GetSecureBase() + "/" + "Uploads/Reticles/" + item["ReticleId"].Text + "/Image/" + HttpUtility.JavaScriptStringEncode(item["ReticleImage"].Text) + "'); return false;");

                        ImageButton imgReticleLink = (ImageButton)item["ReticleDetailLinkColumnButton"].Controls[0];
                        // The detail link uses the same client function as the web link, each with
                        // its own URL. JavaScriptStringEncode keeps quotes in the value from
                        // ending the quoted script argument.
                        imgReticleLink.Attributes.Add("onclick", "ReticleWebLinkButtonClick('" + HttpUtility.JavaScriptStringEncode(item["ReticleDetailLink"].Text) + "'); return false;");

                        ImageButton imgReticleWebLink = (ImageButton)item["ReticleWebLinkColumnButton"].Controls[0];
                        imgReticleWebLink.Attributes.Add("onclick", "ReticleWebLinkButtonClick('" + HttpUtility.JavaScriptStringEncode(item["ReticleWebLink"].Text) + "'); return false;");
                    }
                }
            }
        }
        #endregion

        #region Telerik Grid Detail Tables Bind
        /// <summary>Runs when the Telerik RAD Grid loads the detail tables.</summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">The event arguments</param>
        protected void ReticleGrid_DetailTableDataBind(object sender, GridDetailTableDataBindEventArgs e)
        {
            // Runs when a master row's detail table needs data, typically when the row is
            // expanded. It loads only that reticle's ranges.
            if (e == null)
            {
            }

            else
            {
                GridDataItem item = e.DetailTableView.ParentItem;
                // GetDataKeyValue finds "ReticleId" only because Page_Init lists it in the master
                // table's DataKeyNames.
                string id = item.GetDataKeyValue("ReticleId").ToString();

                // go get the detail records
                IList<ReticleRange> allDetails = null;
                // The key is turned back into an Int64 for the business-layer lookup.
                allDetails = Belvalia.BusinessLayer.ReticleRanges.GetReticleRangesForReticle(Convert.ToInt64(id, CultureInfo.InvariantCulture));

                // A null result leaves the detail table with a null data source.
                if (allDetails != null)
                {
                    e.DetailTableView.DataSource = allDetails;
                }

                else
                {
                    e.DetailTableView.DataSource = null;
                }
            }
        }
        #endregion

        #region Item Created
        /// <summary>Runs when an item is created in the Telerik RAD Grid.  Tool tips can be set in here.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event arguments.</param>
        protected void ReticleGrid_ItemCreated(object sender, GridItemEventArgs e)
        {
            // Sets tooltips whenever a row is created, which happens both when rows are bound and
            // when they are rebuilt on a postback without binding.
            if (e == null)
            {
            }

            else
            {
                // only process data rows 
                if (e.Item is GridDataItem)
                {
                    // ignore detail tables
                    if (e.Item.OwnerTableView.DataMember == "ReticleRanges")
                    {
                    }

                    else
                    {
                        // Only master rows reach this point. The button cells are found by the
                        // UniqueName values set in Page_Init, and the first control in each cell
                        // is the image button.
                        GridDataItem item = (GridDataItem)e.Item;

                        ImageButton imgEdit = (ImageButton)item["EditColumnButton"].Controls[0];
                        imgEdit.ToolTip = TextAndLabels.Reticles_EditButtonToolTip;

                        ImageButton imgDelete = (ImageButton)item["DeleteColumnButton"].Controls[0];
                        imgDelete.ToolTip = TextAndLabels.Reticles_DeleteButtonToolTip;

                        ImageButton imgReticleImage = (ImageButton)item["ReticleImageColumnButton"].Controls[0];
                        imgReticleImage.ToolTip = TextAndLabels.Reticles_ReticleImageButtonToolTip;

                        ImageButton imgReticleLink = (ImageButton)item["ReticleDetailLinkColumnButton"].Controls[0];
                        imgReticleLink.ToolTip = TextAndLabels.Reticles_ReticleDetailLinkButtonToolTip;

                        ImageButton imgReticleWebLink = (ImageButton)item["ReticleWebLinkColumnButton"].Controls[0];
                        imgReticleWebLink.ToolTip = TextAndLabels.Reticles_ReticleWebLinkButtonToolTip;
                    }
                }
            }
        }
        #endregion

        #region Column Created
        /// <summary>Runs when a grid column in created.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event parameters.</param>
        protected void ReticleGrid_ColumnCreated(object sender, GridColumnCreatedEventArgs e)
        {
            // Adjusts columns that RadGrid creates itself, such as the expand/collapse column
            // added because of the detail table.
            if (e == null)
            {
            }

            else
            {
                // look for the expand/collapse column
                if (e.Column is GridExpandColumn)
                {
                    // Fixes the expand/collapse column at 30 pixels in both header and rows.
                    e.Column.HeaderStyle.Width = Unit.Pixel(30);
                    e.Column.ItemStyle.Width = Unit.Pixel(30);
                }
            }
        }
        #endregion

        #region Click Events
        /// <summary>Runs when the add is clicked.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event arguments.</param>
        protected void AddReticleButton_Click(object sender, EventArgs e)
        {
            // Uses the same Session keys as EditReticle, with 0 in place of a reticle ID.
            Session["FromPage1"] = "Reticles";
            Session["TableId1"] = 0;

            // Response.Redirect raises ThreadAbortException to end the request, and the empty
            // catch expects it.
            try { Response.Redirect("ReticleAddEdit.aspx"); }
            catch (System.Threading.ThreadAbortException) { }
        }
        #endregion
        #endregion
    }
}
