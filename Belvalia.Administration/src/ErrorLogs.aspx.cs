/*
 * Shows every stored error log in a Telerik RadGrid on an authenticated admin page, shows one
 * log's text in a detail control, and deletes all logs on request. Page_Init builds the grid
 * columns in code, and Page_Load runs the setup chores on every request. On the first load it
 * binds the grid; on a postback it deletes all logs when the PageEventHidden form field holds
 * ClearAll. Each row's image button calls a client function with the row's id. When an Ajax
 * request with the argument ErrorLogDetailContent arrives, RadAjaxManager_AjaxRequest reads the id
 * from the SelectedErrorLogIdHidden form field and fills the detail control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using Telerik.Web.UI;
using Belvalia.WebLibrary;
using Belvalia.Main;
using Belvalia.ModelLayer.Models;
using Belvalia.BusinessLayer;
using Belvalia.Controls;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Enumerations.General;
using Belvalia.SharedLibrary.Resources.Administration;
using System.Globalization;

namespace Belvalia.Administration
{
	public class ErrorLogs : WebpageBase
	{
		#region Constants

		/// <summary>
		/// These names link the hidden inputs written in DoPageSetupChores to the Request.Form
		/// lookups in Page_Load and RadAjaxManager_AjaxRequest, so each name must stay the same in
		/// both places.
		/// </summary>
		public const string FormPageEventHidden = "PageEventHidden";
		public const string FormExpand100Grid = "Expand100GridHidden";
		public const string FormSelectedErrorLogIdHidden = "SelectedErrorLogIdHidden";

		#endregion

		#region Controls

		protected RadButton ClearAllErrorLogsButton;
		protected RadAjaxLoadingPanel PageLoadingPanel;
		protected RadAjaxManagerProxy AjaxManagerProxy1;
		protected Literal SelectedErrorLogIdHidden;
		protected Literal PageEventHidden;
		protected Literal Expand100Control;
		protected Literal ErrorLogGridLabel;
		protected Literal ErrorLogsNotFoundLabel;
		protected RadGrid ErrorLogGrid;
		protected Belvalia.Controls.ValidationSummary PageValidation;
		protected TextDetail ErrorDetails;
		protected OkCancelDialog DeleteWindow;

		#endregion

		#region Page Setup

		protected void Page_Init(object sender, EventArgs e)
		{
			#region Common page setup

			this.PageExpires = false;
			this.HasMenu = true;
			this.IsAuthenticatedPage = true;

			#endregion

			DeleteWindow.OkCancelDialogLoaded += new EventHandler(this.OkCancelDialogLoaded);

			// Clearing both collections first leaves only the columns built below, whatever the
			// markup declares.
			ErrorLogGrid.Columns.Clear();
			ErrorLogGrid.MasterTableView.Columns.Clear();

			GridBoundColumn errorLogIdColumn = new GridBoundColumn();
			ErrorLogGrid.MasterTableView.Columns.Add(errorLogIdColumn);
			// No UniqueName is set, so ItemDataBound finds this cell by its DataField name
			// ErrorLogId; renaming the field breaks that lookup.
			errorLogIdColumn.DataField = "ErrorLogId";
			errorLogIdColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.ErrorLogs_ErrorLogIdColumnText, TextAndLabels.ErrorLogs_ErrorLogIdColumnToolTip);
			errorLogIdColumn.Resizable = true;
			

			GridBoundColumn errorTypeColumn = new GridBoundColumn();
			ErrorLogGrid.MasterTableView.Columns.Add(errorTypeColumn);
			errorTypeColumn.DataField = "ErrorType";
			errorTypeColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.ErrorLogs_ErrorTypeColumnText, TextAndLabels.ErrorLogs_ErrorTypeColumnToolTip);
			errorTypeColumn.Resizable = true;

			GridDateTimeColumn errorDateColumn = new GridDateTimeColumn();
			ErrorLogGrid.MasterTableView.Columns.Add(errorDateColumn);
			errorDateColumn.DataField = "ErrorDate";
			// Wraps the shared format in a composite format item, so a format of yyyy-MM-dd
			// becomes {0:yyyy-MM-dd}.
			errorDateColumn.DataFormatString = "{0:" + Belvalia.SharedLibrary.DateFormat.GetStandardDateTimeFormat() + "}";
			errorDateColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.ErrorLogs_ErrorDateColumnText, TextAndLabels.ErrorLogs_ErrorDateColumnToolTip);
			errorDateColumn.Resizable = true;

			GridBoundColumn iPAddressColumn = new GridBoundColumn();
			ErrorLogGrid.MasterTableView.Columns.Add(iPAddressColumn);
			iPAddressColumn.DataField = "IPAddress";
			iPAddressColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.ErrorLogs_IPAddressColumnText, TextAndLabels.ErrorLogs_IPAddressColumnToolTip);
			iPAddressColumn.Resizable = true;

			GridBoundColumn browserTypeColumn = new GridBoundColumn();
			ErrorLogGrid.MasterTableView.Columns.Add(browserTypeColumn);
			browserTypeColumn.DataField = "BrowserType";
			browserTypeColumn.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.ErrorLogs_BrowserTypeColumnText, TextAndLabels.ErrorLogs_BrowserTypeColumnToolTip);
			browserTypeColumn.Resizable = true;

			GridButtonColumn detailColumnButton = new GridButtonColumn();
			ErrorLogGrid.MasterTableView.Columns.Add(detailColumnButton);
			detailColumnButton.ButtonType = GridButtonColumnType.ImageButton;
			detailColumnButton.ImageUrl = SecureBase.GetSecureBase() + "/Images/Administration/ErrorLogs/ErrorDetails.png";
			detailColumnButton.HeaderText = PageUtility.GetGridHeaderText(TextAndLabels.ErrorLogs_ErrorDetailsColumnText, TextAndLabels.ErrorLogs_ErrorDetailsColumnToolTip);
			detailColumnButton.Resizable = true;
			// ItemCreated and ItemDataBound find the button cell by this name.
			detailColumnButton.UniqueName = "DetailColumnButton";

		}

		protected void Page_Load(object sender, EventArgs e)
		{

			// Messages are rebuilt on every request, so earlier ones are dropped here.
			PageValidation.ClearValidationMessages();
			
			DoPageSetupChores();

			if (!IsPostBack)
			{
				SessionUtility.ClearAllTableSessionVariables(this.Session);

				// Passing false binds the grid and sets visibility; the item count check below
				// then decides visibility again and adds the instructions.
				LoadErrorLogs(false);

				if (ErrorLogGrid.Items.Count > 0)
				{
					ClearAllErrorLogsButton.Visible = true;
					ErrorLogGrid.Visible = true;
					PageValidation.AddValidationMessage(TextAndLabels.ErrorLogs_Instructions, ValidationTypeOption.Standard);
				}
				else
				{
					ErrorLogGrid.Visible = false;
					ClearAllErrorLogsButton.Visible = false;
				}
			}
			else
			{
				// On a postback the grid is not reloaded here, so Items holds only what the grid
				// already has for this request.
				if (ErrorLogGrid.Items.Count > 0)
				{
					ClearAllErrorLogsButton.Visible = true;
					ErrorLogGrid.Visible = true;
					PageValidation.AddValidationMessage(TextAndLabels.ErrorLogs_Instructions, ValidationTypeOption.Standard);
				}
				else
				{
					ErrorLogGrid.Visible = false;
					ClearAllErrorLogsButton.Visible = false;
				}

				// Only the exact value ClearAll deletes; a null, empty or other value does
				// nothing.
				if (Request.Form[FormPageEventHidden] != null)
				{
					if (!string.IsNullOrEmpty(Request.Form[FormPageEventHidden].ToString()))
					{
						if (Request.Form[FormPageEventHidden].ToString() == "ClearAll")
						{
							ClearAllErrorLogs();
						}
					}
				}

			}

			// Shows everything queued during this request, including messages from
			// ClearAllErrorLogs.
			if (PageValidation.HasValidationMessages())
			{
				PageValidation.DisplayValidationMessage();
			}

		}

		#endregion

		#region Page Setup Chores


		private void ChangePageStyle()
		{
			CustomControlStyles.ChangeAjaxLoadingPanelStyle(this.PageLoadingPanel);
			CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(this.ClearAllErrorLogsButton, TextAndLabels.ErrorLogs_ClearAllErrorsButtonText, TextAndLabels.ErrorLogs_ClearAllErrorsButtonToolTip, "~/Images/CommonImages/ButtonImages/DeleteButton.png");
			this.ClearAllErrorLogsButton.Enabled = true;
			// An empty string leaves the button with no client click handler.
			this.ClearAllErrorLogsButton.OnClientClicked = "";
			
			this.ErrorLogGridLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.ErrorLogs_ErrorLogGridLabelText, TextAndLabels.ErrorLogs_ErrorLogGridLabelToolTip, GeneralPageTextTypeOption.LabelLarge, string.Empty);

			CustomControlStyles.ChangeGridStyle(this.ErrorLogGrid);

			this.ErrorDetails.SetWindowText(TextAndLabels.ErrorLogs_ErrorLogDetailWindowText, TextAndLabels.ErrorLogs_ErrorLogDetailWindowToolTip);

			this.PageValidation.ValidationWidth = 600;

		}

		private void ChangePageTabIndex()
		{
			TabIndex ti = new TabIndex();

			this.ClearAllErrorLogsButton.TabIndex = ti.CurrentTabIndex;
			this.ErrorLogGrid.TabIndex = ti.CurrentTabIndex;

		}

		private void DoPageSetupChores()
		{

			// The hidden inputs are written out empty on every request, except Expand100, which
			// carries the grid's ClientID. Posted values are read from Request.Form, not from
			// these controls.
			this.SelectedErrorLogIdHidden.Text = PageUtility.GetHiddenInput(FormSelectedErrorLogIdHidden, string.Empty);
			this.PageEventHidden.Text = PageUtility.GetHiddenInput(FormPageEventHidden, string.Empty);
			this.Expand100Control.Text = PageUtility.GetHiddenInput(FormExpand100Grid, this.ErrorLogGrid.ClientID);

			this.ChangePageStyle();
			this.ChangePageTabIndex();

			SessionUtility.ClearAllTableSessionVariables(this.Session);

			// Sets the Main100Height page header stuff - master page specific method
			((Main100Height)Master).SetPageTitleAndImage(TextAndLabels.ErrorLogs_PageTitle, "Administration/ErrorLogs/PageTitle.png");
			((Main100Height)this.Master).SetPageOptions(true, true);

			// Adds a page specific javascript file
			string errorLogJs = string.Empty;
			errorLogJs = FileLinks.ErrorLogs_ErrorLogsJavaScript;
			errorLogJs = SecureBase.GetSecureBase() + errorLogJs;
			ScriptFileManager.AddScriptFile(this.Page.Header.Controls, this.Page.AppRelativeVirtualPath, errorLogJs);

			// Handlers are not kept between requests, so the AjaxRequest handler must be attached
			// on every request. If the page has no RadAjaxManager, GetCurrent yields null and this
			// line throws.
			RadAjaxManager manager = RadAjaxManager.GetCurrent(this.Page);
			manager.ClientEvents.OnRequestStart = "ErrorLogsOnAjaxRequestStart";
			manager.ClientEvents.OnResponseEnd = "ErrorLogsOnAjaxResponseEnd";
			manager.AjaxRequest += new RadAjaxControl.AjaxRequestDelegate(this.RadAjaxManager_AjaxRequest);

		}

		#endregion

		#region OkCancelDialog

		/// <summary>
		/// Raised by DeleteWindow through the handler attached in Page_Init, and fills in the
		/// dialog's button and message texts.
		/// </summary>
		private void OkCancelDialogLoaded(object sender, EventArgs e)
		{
			this.DeleteWindow.OkButtonText = TextAndLabels.ErrorLogs_OKButtonText;
			this.DeleteWindow.OkButtonToolTip = TextAndLabels.ErrorLogs_OKButtonToolTip;
			this.DeleteWindow.CancelButtonText = TextAndLabels.ErrorLogs_CancelButtonText;
			this.DeleteWindow.CancelButtonToolTip = TextAndLabels.ErrorLogs_CancelButtonToolTip;
			this.DeleteWindow.DialogWindowText = TextAndLabels.ErrorLogs_PopupDialogText;
			this.DeleteWindow.DialogWindowToolTip = TextAndLabels.ErrorLogs_PopupDialogToolTip;
			this.DeleteWindow.SetDialogMessage(TextAndLabels.ErrorLogs_PopupDialogMessageText, TextAndLabels.ErrorLogs_PopupDialogMessageToolTip, DialogWindowSizeTypeOption.Medium);
		}

		#endregion

		#region ErrorLogs

		/// <summary>
		/// With dataSourceOnly true it only sets DataSource, for use inside NeedDataSource where
		/// the grid binds itself. With false it also sets the label and visibility and rebinds. A
		/// null list and an empty list both hide the grid and button and show the not-found
		/// message.
		/// </summary>
		private void LoadErrorLogs(bool dataSourceOnly)
		{
			IList<ErrorLog> logs = null;
			logs = Belvalia.BusinessLayer.ErrorLogs.GetAllErrorLogs();

			if (dataSourceOnly)
			{
				this.ErrorLogGrid.DataSource = logs;
			}
			else
			{

				ErrorLogGridLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.ErrorLogs_ErrorLogGridLabelText, TextAndLabels.ErrorLogs_ErrorLogGridLabelToolTip, GeneralPageTextTypeOption.LabelLarge, string.Empty);

				if (logs == null)
				{
					ClearAllErrorLogsButton.Visible = false;
					ErrorLogGrid.Visible = false;
					ErrorLogGridLabel.Text = string.Empty;
					ErrorLogsNotFoundLabel.Text = PageUtility.GetGeneralPageText(ApplicationMessages.ErrorLogs_ErrorLogsNotFoundMessage, ApplicationMessages.ErrorLogs_ErrorLogsNotFoundMessage, GeneralPageTextTypeOption.PageTextImportant, string.Empty);
				}
				else
				{
					if (logs.Count == 0)
					{
						ClearAllErrorLogsButton.Visible = false;
						ErrorLogGrid.Visible = false;
						ErrorLogGridLabel.Text = string.Empty;
						ErrorLogsNotFoundLabel.Text = PageUtility.GetGeneralPageText(ApplicationMessages.ErrorLogs_ErrorLogsNotFoundMessage, ApplicationMessages.ErrorLogs_ErrorLogsNotFoundMessage, GeneralPageTextTypeOption.PageTextImportant, string.Empty);
					}
					else
					{
						ClearAllErrorLogsButton.Visible = true;
						ErrorLogGrid.Visible = true;
						ErrorLogsNotFoundLabel.Text = string.Empty;
						this.ErrorLogGrid.DataSource = logs;
						// Resetting to the first page keeps the index in range when the new list
						// is shorter than the page the grid was on.
						this.ErrorLogGrid.CurrentPageIndex = 0;
						// Rebind makes the grid raise NeedDataSource, which fetches the logs again
						// through LoadErrorLogs(true).
						this.ErrorLogGrid.Rebind();

						if (ErrorLogGrid.Items.Count > 0)
						{
							ErrorLogGrid.Focus();
							ErrorLogGrid.Visible = true;
						}
					}

				}
			}

		}

		/// <summary>
		/// Deletes every log. On success it queues a success message and reloads the grid, so the
		/// empty state appears. A false result queues an error message. Only ValidationException is
		/// caught, so any other exception leaves the method.
		/// </summary>
		private void ClearAllErrorLogs()
		{
			bool didDelete = false;

			try
			{
				didDelete = Belvalia.BusinessLayer.ErrorLogs.DeleteAllErrorLogs();
				if (didDelete)
				{
					PageValidation.AddValidationMessage(ApplicationMessages.ErrorLogs_ClearAllLogsSuccessMessage, ValidationTypeOption.Success);
					LoadErrorLogs(false);
					PageValidation.DisplayValidationMessage();
				}
				else
				{
					PageValidation.AddValidationMessage(ApplicationMessages.ErrorLogs_ClearAllLogsErrorMessage, ValidationTypeOption.Error);
					PageValidation.DisplayValidationMessage();
				}
			}
			catch (ValidationException validationException)
			{
				this.PageValidation.AddValidationErrorMessages(validationException.Message);
				this.PageValidation.DisplayValidationMessage();
			}			
		}

		#endregion
		
		#region Grid events

		/// <summary>
		/// The grid raises this whenever it needs data, such as for paging, sorting or Rebind. It
		/// only supplies the list and does not change visibility.
		/// </summary>
		protected void ErrorLogGrid_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
		{
			LoadErrorLogs(true);

			if (PageValidation.HasValidationMessages())
			{
				PageValidation.DisplayValidationMessage();
			}
		}

		protected void ErrorLogGrid_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
		{
			// Going back to the first page keeps the index valid. For example, 40 rows at 10 per
			// page viewed on index 3 leave only index 0 after switching to 50 per page.
			this.ErrorLogGrid.CurrentPageIndex = 0;
		}

		protected void RadAjaxManager_AjaxRequest(object sender, AjaxRequestEventArgs e)
		{
			
			if (e == null)
			{
				return;
			}

			if (e.Argument == "ErrorLogDetailContent")
			{
				// A missing or empty field leaves the id at 0, and 0 is still passed to the
				// lookup. A non-numeric value makes Convert.ToInt64 throw a FormatException.
				long selectedErrorLogId = 0;
				if (Request.Form[FormSelectedErrorLogIdHidden] == null)
				{
				}
				else
				{
					if (!string.IsNullOrEmpty(Request.Form[FormSelectedErrorLogIdHidden].ToString()))
					{
						selectedErrorLogId = Convert.ToInt64(Request.Form[FormSelectedErrorLogIdHidden], System.Globalization.CultureInfo.InvariantCulture);
					}
				}

				ErrorLog log = null;
				string oldLayout = string.Empty;
				

				log = Belvalia.BusinessLayer.ErrorLogs.GetErrorLogByErrorLogId(selectedErrorLogId);

				if (log != null)
				{
					// The stored error text is HTML-encoded before display, so markup inside it
					// shows as text.
					oldLayout = Server.HtmlEncode(log.ErrorText);
					ErrorDetails.SetTextDetail(oldLayout, false);
				}
				else
				{
					oldLayout = ApplicationMessages.ErrorLogs_ErrorLogDetailsFoundMessage;
					ErrorDetails.SetTextDetail(oldLayout, true);
				}
			}
		}

		/// <summary>
		/// Styles the pager's page size combo box and gives each data row's detail button a client
		/// click that carries the row's id.
		/// </summary>
		protected void ErrorLogGrid_ItemDataBound(object sender, GridItemEventArgs e)
		{

			if (e == null)
			{
			}
			else
			{
				//Check if it is the pager bar... 
				if (e.Item is GridPagerItem)
				{
					RadComboBox pagerComboBox = (RadComboBox)e.Item.FindControl("PageSizeComboBox");
					CustomControlStyles.ChangeGridPagerSize(pagerComboBox, this.ErrorLogGrid.MasterTableView.ClientID, e.Item.OwnerTableView.PageSize.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					if (e.Item is GridDataItem)
					{
						GridDataItem errorLogDataItem = (GridDataItem)e.Item;
						// Controls[0] is the ImageButton because the column was built with
						// ButtonType ImageButton.
						ImageButton errorDetailsButton = (ImageButton)errorLogDataItem["DetailColumnButton"].Controls[0];
						// For id 42 this renders ShowDetailsForm('42'); return false; and the
						// return false stops the image button from posting the form.
						errorDetailsButton.Attributes.Add("onclick", "ShowDetailsForm('" + errorLogDataItem["ErrorLogId"].Text + "'); return false;");
					}
				}
			}
		}

		/// <summary>
		/// ItemCreated also runs when items are rebuilt on a postback without binding, so the
		/// tooltip set here stays on every request, unlike the onclick set in ItemDataBound.
		/// </summary>
		protected void ErrorLogGrid_ItemCreated(object sender, GridItemEventArgs e)
		{

			if (e == null)
			{
			}
			else
			{
				if (e.Item is GridDataItem)
				{
					// access the cell
					GridDataItem item = (GridDataItem)e.Item;
					ImageButton button = (ImageButton)item["DetailColumnButton"].Controls[0];
					button.ToolTip = TextAndLabels.ErrorLogs_ErrorDetailsColumnToolTip;
				}
			}

		}

	
		#endregion

	}

}
