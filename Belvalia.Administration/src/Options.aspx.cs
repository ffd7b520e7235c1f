/*
 * Lets an authenticated user view and change one application option, the UseAmmunitionG7 flag of
 * option record 1, through a combo box whose item 0 stands for true and item 1 for false.
 * Page_Load restyles the page and rebuilds its tab order and instruction message on every request.
 * Only on the first request does it preselect item 0 and then overwrite that choice from the
 * stored option. UpdateButton_Click parses the selected item's value as a Boolean and saves it
 * through the business layer. On success it queues a message in the session "PageMessage" list and
 * redirects to Home.aspx; otherwise the error is shown here.
 */
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary.Resources.Administration;
using Belvalia.SharedLibrary.Enumerations.General;
using Belvalia.WebLibrary;
using Belvalia.ValidationFramework;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;

namespace Belvalia.Administration
{
	public partial class Options : WebpageBase
	{
		#region Private Methods

		/// <summary>
		/// Runs on every request through DoPageSetupChores, so captions, widths and enabled states
		/// are reapplied on each postback; because UpdateButton is re-enabled here, a button
		/// disabled by a failed LoadOptionData stays disabled only for that first response.
		/// </summary>
		private void ChangePageStyle()
		{
			//ajax


			CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);

			//buttons
			CustomControlStyles.ChangeSubmitButtonStyle(
				this.UpdateButton,
				TextAndLabels.Options_UpdateButtonText,
				TextAndLabels.Options_UpdateButtonToolTip,
				"~/Images/CommonImages/ButtonImages/OkButton.png");

			CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(
				this.CancelButton,
				TextAndLabels.Options_CancelButtonText,
				TextAndLabels.Options_CancelButtonToolTip,
				"~/Images/CommonImages/ButtonImages/CancelButton.png");

			this.CancelButton.Enabled = true;
			this.UpdateButton.Enabled = true;

			//required field label
			this.RequiredFieldMessage.Text = PageUtility.GetRequiredFieldInstructions();

			//labels
			CustomControlStyles.ChangeLabelStyle(
				this.UseAmmunitionG7Label,
				TextAndLabels.Options_UseAmmunitionG7LabelText,
				TextAndLabels.Options_UseAmmunitionG7LabelToolTip,
				true);

			//boxes
			CustomControlStyles.ChangeDropDownStyle(
				this.UseAmmunitionG7Combo,
				TextAndLabels.Options_UseAmmunitionG7ComboToolTip,
				true);
			this.UseAmmunitionG7Combo.Width = new Unit(200, UnitType.Pixel);

			//validation
			this.PageValidation.ValidationWidth = 850;

			//default button
			this.Form.DefaultButton = this.UpdateButton.UniqueID;
		}

		/// <summary>
		/// The combo takes the current index and each button the next increment, so keyboard focus
		/// moves combo, Update, Cancel.
		/// </summary>
		private void ChangePageTabIndex()
		{
			TabIndex tabIndex = new TabIndex();

			//text boxes
			this.UseAmmunitionG7Combo.TabIndex = tabIndex.CurrentTabIndex;

			//buttons
			UpdateButton.TabIndex = tabIndex.IncrementTabIndex();
			CancelButton.TabIndex = tabIndex.IncrementTabIndex();
		}

		private void DoPageSetupChores()
		{
			// Styling comes before the master-page and Ajax setup; the focus call at the end
			// relies on the combo already being configured.
			ChangePageStyle();
			ChangePageTabIndex();

			//set information in master page
			((Main.MainStandardForm)(this.Master)).SetPageTitleAndImage(
				TextAndLabels.Options_PageTitle,
				"Administration/Options/PageTitle.png");

			((Main.MainStandardForm)(this.Master)).SetPageOptions(true, true);

			//ajax
			RadAjaxManager manager = RadAjaxManager.GetCurrent(this.Page);
			// Names the client-side functions the RadAjaxManager calls when an Ajax request starts
			// and when its response ends.
			manager.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
			manager.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";

			this.UseAmmunitionG7Combo.Focus();
		}



		/// <summary>
		/// Reads option record 1; if it comes back null the combo keeps the item 0 that Page_Load
		/// selected. A ValidationException disables saving for this response and shows its message,
		/// while any other exception is not caught here.
		/// </summary>
		private void LoadOptionData()
		{
			long apllicationOptionId = 1;
			ModelLayer.Models.ApplicationOption applicationOption = null;

			try
			{
				applicationOption = Belvalia.BusinessLayer.ApplicationOptions.GetOptionByOptionId(apllicationOptionId);

				if (applicationOption != null)
				{
					// True maps to item 0 and false to item 1, so the combo must hold at least two
					// items in that order.
					if (applicationOption.UseAmmunitionG7)
					{
						this.UseAmmunitionG7Combo.SelectedValue = this.UseAmmunitionG7Combo.Items[0].Value;
						this.UseAmmunitionG7Combo.SelectedIndex = 0;
					}
					else
					{
						this.UseAmmunitionG7Combo.SelectedValue = this.UseAmmunitionG7Combo.Items[1].Value;
						this.UseAmmunitionG7Combo.SelectedIndex = 1;
					}
				}
			}
			catch (ValidationException vex)
			{
				this.UpdateButton.Enabled = false;
				this.PageValidation.AddValidationErrorMessages(vex.Message);
			}
		}



		private void UpdateOptions()
		{
			long applicationOptionId = 1;
			bool useAmmunitionG7 = false;
			bool optionUpdated = false;

			// Convert.ToBoolean accepts only "True" or "False", ignoring case and surrounding
			// spaces; any other item value throws FormatException here, outside the try block.
			useAmmunitionG7 = Convert.ToBoolean(
				this.UseAmmunitionG7Combo.SelectedItem.Value,
				CultureInfo.InvariantCulture);

			try
			{
				optionUpdated = Belvalia.BusinessLayer.ApplicationOptions.UpdateOption(
					applicationOptionId,
					useAmmunitionG7);

				if (optionUpdated)
				{
					// The list is created only when absent, so messages queued by earlier requests
					// are kept and this one is appended for the next page to show.
					if (this.Session["PageMessage"] == null)
					{
						this.Session["PageMessage"] = new List<ValidationMessage>();
					}
					((List<ValidationMessage>)this.Session["PageMessage"]).Add(new ValidationMessage(
						ApplicationMessages.Options_UpdateSuccessMessage,
						ValidationTypeOption.Success));

					// Response.Redirect aborts the thread; the empty catch stops only this
					// method's handling, and the runtime re-raises the abort afterward, so nothing
					// later on this page runs.
					try
					{
						Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
					}
					catch (ThreadAbortException) { }
				}
				else
				{
					this.PageValidation.AddValidationMessage(
						ApplicationMessages.Options_UpdateErrorMessage,
						ValidationTypeOption.Error);
				}
			}
			catch (ValidationException vex)
			{
				this.PageValidation.AddValidationErrorMessages(vex.Message);
			}
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Sets base-class flags for page expiry, menu and authentication before Page_Load runs.
		/// </summary>
		protected void Page_Init(object sender, EventArgs e)
		{
			this.PageExpires = true;
			this.HasMenu = true;
			this.IsAuthenticatedPage = true;
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Clears last request's messages so the instructions added below are not duplicated
			// across postbacks.
			this.PageValidation.ClearValidationMessages();

			DoPageSetupChores();

			if (!this.Page.IsPostBack)
			{
				// Default shown when LoadOptionData finds no record.
				this.UseAmmunitionG7Combo.SelectedValue = this.UseAmmunitionG7Combo.Items[0].Value;
				this.UseAmmunitionG7Combo.SelectedIndex = 0;
				this.PageValidation.AddValidationMessage(
					TextAndLabels.Options_Instructions,
					ValidationTypeOption.Standard);

				LoadOptionData();
			}
			else
			{
				this.PageValidation.AddValidationMessage(
					TextAndLabels.Options_Instructions,
					ValidationTypeOption.Standard);
			}

			//must be here to display on page load
			if (this.PageValidation.HasValidationMessages())
			{
				this.PageValidation.DisplayValidationMessage();
			}
		}

		protected void UpdateButton_Click(object sender, EventArgs e)
		{
			UpdateOptions();

			//must be here to display on non page load
			if (this.PageValidation.HasValidationMessages())
			{
				this.PageValidation.DisplayValidationMessage();
			}
		}

		/// <summary>
		/// Leaves without saving; the selected value is discarded.
		/// </summary>
		protected void CancelButton_Click(object sender, EventArgs e)
		{
			try
			{
				Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
			}
			catch (ThreadAbortException) { }
		}
		#endregion
	}
}
