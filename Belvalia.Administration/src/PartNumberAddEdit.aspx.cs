/*
 * Adds or edits one scope–reticle product (part number) record, choosing the mode from session
 * "TableId1": 0 means add, and any other value is the id of the record to edit. The page serves
 * only requests whose session "FromPage1" is "PartNumbers" or "Home"; any other value, including a
 * missing one, redirects to InvalidAccess.aspx. On the first request Page_Load loads the record
 * when editing, then the scope list, then the reticles for the selected scope, with _ScopeId and
 * _ReticleId carrying ids into the selection loops. Changing the scope reloads the reticles.
 * Saving trims the text, inserts or updates, queues a success message in session "PageMessage" and
 * redirects back toward "FromPage1".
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
using System.Web.Security;
using Telerik.Web.UI;

namespace Belvalia.Administration
{
	public partial class PartNumberAddEdit : WebpageBase
	{
		#region Members
		/// <summary>
		/// These are instance fields, so both are 0 at the start of every request; they carry ids
		/// only within one request, from LoadPartNumberData or the selected scope into LoadScopes
		/// and LoadReticles.
		/// </summary>
		private long _ScopeId = 0;
		private long _ReticleId = 0;
		#endregion



		#region Private Methods

		private void ChangePageStyle()
		{
			//ajax
			CustomControlStyles.ChangeAjaxLoadingPanelStyle(PageLoadingPanel);

			//buttons
			if (Convert.ToInt64(
				this.Session["TableId1"],
				CultureInfo.InvariantCulture) == 0)
			{
				// Convert.ToInt64 returns 0 for a null session value, so a missing "TableId1" also
				// gets the Add caption.
				CustomControlStyles.ChangeSubmitButtonStyle(
					this.UpdateButton,
					TextAndLabels.PartNumberAddEdit_AddButtonText,
					TextAndLabels.PartNumberAddEdit_AddButtonToolTip,
					"~/Images/CommonImages/ButtonImages/OkButton.png");
			}
			else
			{
				CustomControlStyles.ChangeSubmitButtonStyle(
					this.UpdateButton,
					TextAndLabels.PartNumberAddEdit_UpdateButtonText,
					TextAndLabels.PartNumberAddEdit_UpdateButtonToolTip,
					"~/Images/CommonImages/ButtonImages/OkButton.png");
			}

			CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(
				this.CancelButton,
				TextAndLabels.PartNumberAddEdit_CancelButtonText,
				TextAndLabels.PartNumberAddEdit_CancelButtonToolTip,
				"~/Images/CommonImages/ButtonImages/CancelButton.png");

			this.CancelButton.Enabled = true;
			this.UpdateButton.Enabled = true;

			//required field label
			this.RequiredFieldMessage.Text = PageUtility.GetRequiredFieldInstructions();

			//labels
			CustomControlStyles.ChangeLabelStyle(
				this.ScopeLabel,
				TextAndLabels.PartNumberAddEdit_ScopeLabelText,
				TextAndLabels.PartNumberAddEdit_ScopeLabelToolTip,
				true);

			CustomControlStyles.ChangeLabelStyle(
				this.ReticleLabel,
				TextAndLabels.PartNumberAddEdit_ReticleLabelText,
				TextAndLabels.PartNumberAddEdit_ReticleLabelToolTip,
				true);

			CustomControlStyles.ChangeLabelStyle(
				this.PartNumberLabel,
				TextAndLabels.PartNumberAddEdit_PartNumberLabelText,
				TextAndLabels.PartNumberAddEdit_PartNumberLabelToolTip,
				true);

			CustomControlStyles.ChangeLabelStyle(
				this.DescriptionLabel,
				TextAndLabels.PartNumberAddEdit_DescriptionLabelText,
				TextAndLabels.PartNumberAddEdit_DescriptionLabelToolTip,
				true);

			//boxes
			CustomControlStyles.ChangeDropDownStyle(
				this.ScopeCombo,
				TextAndLabels.PartNumberAddEdit_ScopeComboToolTip,
				true);
			this.ScopeCombo.Width = new Unit(400, UnitType.Pixel);

			CustomControlStyles.ChangeDropDownStyle(
				this.ReticleCombo,
				TextAndLabels.PartNumberAddEdit_ReticleComboToolTip,
				true);
			this.ReticleCombo.Width = new Unit(400, UnitType.Pixel);

			CustomControlStyles.ChangeTextBoxStyle(
				this.PartNumberText,
				TextAndLabels.PartNumberAddEdit_PartNumberTextToolTip,
				true);
			this.PartNumberText.Width = new Unit(350, UnitType.Pixel);
			// The limits are 50 characters for the part number and 100 for the description.
			this.PartNumberText.MaxLength = 50;

			CustomControlStyles.ChangeTextBoxStyle(
				this.DescriptionText,
				TextAndLabels.PartNumberAddEdit_DescriptionTextToolTip,
				true);
			this.DescriptionText.Width = new Unit(350, UnitType.Pixel);
			this.DescriptionText.MaxLength = 100;

			//validation
			this.PageValidation.ValidationWidth = 850;

			//default button
			this.Form.DefaultButton = this.UpdateButton.UniqueID;
		}

		private void ChangePageTabIndex()
		{
			TabIndex tabIndex = new TabIndex();

			//we group because the label can not accept a tab index
			this.ScopeCombo.TabIndex = tabIndex.CurrentTabIndex;
			this.ReticleCombo.TabIndex = tabIndex.CurrentTabIndex;
			this.PartNumberText.TabIndex = tabIndex.CurrentTabIndex;
			this.DescriptionText.TabIndex = tabIndex.CurrentTabIndex;

			//buttons
			UpdateButton.TabIndex = tabIndex.IncrementTabIndex();
			CancelButton.TabIndex = tabIndex.IncrementTabIndex();
		}

		private void DoPageSetupChores()
		{
			// A missing "FromPage1" compares unequal to both strings and is redirected; the
			// re-raised thread abort keeps the setup below from running for a rejected request.
			if (!(((String)this.Session["FromPage1"] == "PartNumbers") ||
				((String)this.Session["FromPage1"]) == "Home"))
			{
				try
				{
					Response.Redirect(SecureBase.GetSecureBase() + "/InvalidAccess.aspx");
				}
				catch (ThreadAbortException) { }
			}

			ChangePageStyle();
			ChangePageTabIndex();

			//set information in master page
			((Main.MainStandardForm)(this.Master)).SetPageTitleAndImage(
				TextAndLabels.PartNumberAddEdit_PageTitle,
				"Administration/PartNumberAddEdit/PageTitle.png");

			((Main.MainStandardForm)(this.Master)).SetPageOptions(true, true);

			//ajax
			RadAjaxManager manager = RadAjaxManager.GetCurrent(this.Page);
			manager.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
			manager.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";

			this.ScopeCombo.Focus();
		}

		/// <summary>
		/// Runs only in edit mode. It stores the record's scope and reticle ids for the later
		/// selection loops and locks both combos, so editing changes only the part number and
		/// description. On a ValidationException it disables saving and shows the message.
		/// </summary>
		private void LoadPartNumberData()
		{
			long scopeReticleProductId = 0;
			scopeReticleProductId = Convert.ToInt64(
				this.Session["TableId1"],
				CultureInfo.InvariantCulture);
			ModelLayer.Models.ScopeReticleProduct scopeReticleProduct = null;

			try
			{
				scopeReticleProduct = Belvalia.BusinessLayer.ScopeReticleProducts.GetScopeReticleProductByScopeReticleProductId(scopeReticleProductId);

				if (scopeReticleProduct != null)
				{
					this.ScopeReticleProductIdLabel.Text = PageUtility.GetGeneralPageText(
						TextAndLabels.PartNumberAddEdit_PartNumberIdLabelText + "<br />",
						TextAndLabels.PartNumberAddEdit_PartNumberIdLabelToolTip,
						GeneralPageTextTypeOption.LabelForText,
						String.Empty);
					// The id is written as literal HTML followed by two line breaks.
					this.ScopeReticleProductIdInfo.Text = scopeReticleProduct.ScopeReticleProductId.ToString(CultureInfo.InvariantCulture) + "<br /><br />";

					//save scope id and reticle id
					_ScopeId = scopeReticleProduct.ScopeId;
					_ReticleId = scopeReticleProduct.ReticleId;

					this.ScopeCombo.Enabled = false;
					this.ReticleCombo.Enabled = false;

					this.PartNumberText.Text = scopeReticleProduct.PartNumber;
					this.DescriptionText.Text = scopeReticleProduct.Description;
				}
			}
			catch (ValidationException vex)
			{
				this.UpdateButton.Enabled = false;
				this.PageValidation.AddValidationErrorMessages(vex.Message);
			}
		}

		/// <summary>
		/// Binds every returned scope and selects item 0, then looks for the item whose value
		/// equals _ScopeId. For example, with _ScopeId 7 and "7" as the third item, index 2 is
		/// selected. When adding, _ScopeId is 0 and normally matches nothing, so the first scope
		/// stays selected.
		/// </summary>
		private void LoadScopes()
		{
			IList<ModelLayer.Models.Scope> scopes = null;
			int i = 0;

			this.ScopeCombo.Items.Clear();

			scopes = BusinessLayer.Scopes.GetAllScopes(false);

			this.ScopeCombo.DataValueField = "ScopeId";
			this.ScopeCombo.DataTextField = "ScopeName";
			this.ScopeCombo.DataSource = scopes;
			this.ScopeCombo.DataBind();
			if (this.ScopeCombo.Items.Count > 0)
			{
				this.ScopeCombo.SelectedValue = this.ScopeCombo.Items[0].Value;
				this.ScopeCombo.SelectedIndex = 0;
			}

			for (i = 0; i <= (this.ScopeCombo.Items.Count - 1); i++)
			{
				if (this.ScopeCombo.Items[i].Value ==
					_ScopeId.ToString(CultureInfo.InvariantCulture))
				{
					this.ScopeCombo.SelectedValue = this.ScopeCombo.Items[i].Value;
					this.ScopeCombo.SelectedIndex = i;

					return;
				}
			}
		}

		/// <summary>
		/// Same scheme as LoadScopes, keyed on _ReticleId. When it is 0, or the stored reticle is
		/// not offered for this scope, the first reticle stays selected. An empty result leaves the
		/// combo with no selection.
		/// </summary>
		private void LoadReticles(long scopeId)
		{
			IList<ModelLayer.Models.ScopeReticle> reticles = null;
			int i = 0;

			this.ReticleCombo.Items.Clear();

			reticles = Belvalia.BusinessLayer.Reticles.GetReticlesForScope(scopeId);

			this.ReticleCombo.DataValueField = "ReticleId";
			this.ReticleCombo.DataTextField = "ReticleName";
			this.ReticleCombo.DataSource = reticles;
			this.ReticleCombo.DataBind();
			if (this.ReticleCombo.Items.Count > 0)
			{
				this.ReticleCombo.SelectedValue = this.ReticleCombo.Items[0].Value;
				this.ReticleCombo.SelectedIndex = 0;
			}

			for (i = 0; i <= (this.ReticleCombo.Items.Count - 1); i++)
			{
				if (this.ReticleCombo.Items[i].Value ==
					_ReticleId.ToString(CultureInfo.InvariantCulture))
				{
					this.ReticleCombo.SelectedValue = this.ReticleCombo.Items[i].Value;
					this.ReticleCombo.SelectedIndex = i;

					return;
				}
			}
		}

		/// <summary>
		/// Builds the values from the controls and either inserts (when "TableId1" is 0) or updates
		/// the record with that id. It redirects on success and otherwise shows an add or update
		/// error on this page.
		/// </summary>
		private void UpdatePartNumber()
		{
			long scopeId = 0;
			long reticleId = 0;
			String partNumber = String.Empty;
			String description = String.Empty;
			bool partNumberUpdated = false;

			// An empty SelectedValue leaves the id at 0, which the business layer refuses with a
			// validation message.
			long.TryParse(
				this.ScopeCombo.SelectedValue,
				NumberStyles.Integer,
				CultureInfo.InvariantCulture,
				out scopeId);
			long.TryParse(
				this.ReticleCombo.SelectedValue,
				NumberStyles.Integer,
				CultureInfo.InvariantCulture,
				out reticleId);
			// Both texts are trimmed, so input made only of spaces reaches the business layer as
			// an empty string.
			partNumber = this.PartNumberText.Text.Trim();
			description = this.DescriptionText.Text.Trim();

			long scopeReticleProductId = 0;
			// The id is only passed on update; the insert call ignores it.
			scopeReticleProductId = Convert.ToInt64(
				this.Session["TableId1"],
				CultureInfo.InvariantCulture);

			try
			{
				if (Convert.ToInt64(
					this.Session["TableId1"],
					CultureInfo.InvariantCulture) == 0)
				{
					partNumberUpdated = Belvalia.BusinessLayer.ScopeReticleProducts.InsertScopeReticleProduct(
						scopeId,
						reticleId,
						partNumber,
						description);
				}
				else
				{
					partNumberUpdated = Belvalia.BusinessLayer.ScopeReticleProducts.UpdateScopeReticleProduct(
						scopeReticleProductId,
						scopeId,
						reticleId,
						partNumber,
						description);
				}

				if (partNumberUpdated)
				{
					if (this.Session["PageMessage"] == null)
					{
						this.Session["PageMessage"] = new List<ValidationMessage>();
					}

					//set success message and return
					if (Convert.ToInt64(
					this.Session["TableId1"],
					CultureInfo.InvariantCulture) == 0)
					{
						((List<ValidationMessage>)this.Session["PageMessage"]).Add(new ValidationMessage(
							ApplicationMessages.PartNumberAddEdit_AddSuccessMessage,
							ValidationTypeOption.Success));
					}
					else
					{
						((List<ValidationMessage>)this.Session["PageMessage"]).Add(new ValidationMessage(
							ApplicationMessages.PartNumberAddEdit_UpdateSuccessMessage,
							ValidationTypeOption.Success));
					}

					try
					{
						// Returns to Home.aspx when entered from there; otherwise it marks this
						// page as the source before going to the part-number list, so that list
						// can tell it is being returned to.
						if (((String)this.Session["FromPage1"]) == "Home")
						{
							Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
						}
						else
						{
							this.Session["FromPage1"] = "PartNumberAddEdit";
							Response.Redirect(SecureBase.GetSecureBase() + "/Administration/PartNumbers.aspx");
						}
					}
					catch (ThreadAbortException) { }
				}
				else
				{
					// The error text follows the same add-or-update decision as the success text.
					if (Convert.ToInt64(
					this.Session["TableId1"],
					CultureInfo.InvariantCulture) == 0)
					{
						this.PageValidation.AddValidationMessage(
							ApplicationMessages.PartNumberAddEdit_AddErrorMessage,
							ValidationTypeOption.Error);
					}
					else
					{
						this.PageValidation.AddValidationMessage(
							ApplicationMessages.PartNumberAddEdit_UpdateErrorMessage,
							ValidationTypeOption.Error);
					}
				}
			}
			catch (ValidationException vex)
			{
				// The page stays in place with the entered values and the business layer's
				// message.
				this.PageValidation.AddValidationErrorMessages(vex.Message);
			}
		}
		#endregion



		#region Event Handlers

		protected void Page_Init(object sender, EventArgs e)
		{
			this.PageExpires = true;
			this.HasMenu = true;
			this.IsAuthenticatedPage = true;
		}

		/// <summary>
		/// Every request clears messages, runs the access check and styling, and re-adds the
		/// instructions; only the first request loads data into the controls.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			this.PageValidation.ClearValidationMessages();

			DoPageSetupChores();

			if (!this.Page.IsPostBack)
			{
				this.PageValidation.AddValidationMessage(
						TextAndLabels.PartNumberAddEdit_InstructionsText,
						ValidationTypeOption.Standard);

				// Order matters: edit data sets the stored ids first, so LoadScopes and
				// LoadReticles select the stored scope and reticle.
				if (Convert.ToInt64(
				this.Session["TableId1"],
				CultureInfo.InvariantCulture) != 0)
				{
					LoadPartNumberData();
				}
				LoadScopes();
				// Reticles follow whatever scope is now selected; with an empty scope list there
				// are none to load.
				if (this.ScopeCombo.Items.Count > 0)
				{
					// After LoadScopes this is the stored scope in edit mode, or the first scope
					// otherwise, and the reticle list is loaded for it.
					_ScopeId = Convert.ToInt64(
						this.ScopeCombo.SelectedValue,
						CultureInfo.InvariantCulture);
					LoadReticles(_ScopeId);
				}
			}
			else
			{
				this.PageValidation.AddValidationMessage(
						TextAndLabels.PartNumberAddEdit_InstructionsText,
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
			UpdatePartNumber();

			//must be here to display on non page load
			if (this.PageValidation.HasValidationMessages())
			{
				this.PageValidation.DisplayValidationMessage();
			}
		}

		/// <summary>
		/// Uses the same routing as a successful save but without saving anything.
		/// </summary>
		protected void CancelButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (((String)this.Session["FromPage1"]) == "Home")
				{
					Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
				}
				else
				{
					this.Session["FromPage1"] = "PartNumberAddEdit";
					Response.Redirect(SecureBase.GetSecureBase() + "/Administration/PartNumbers.aspx");
				}
			}
			catch (ThreadAbortException) { }
		}

		/// <summary>
		/// Runs on a postback, where _ReticleId is still 0, so the reloaded list always selects its
		/// first reticle.
		/// </summary>
		protected void ScopeCombo_SelectedIndexChanged(
			object sender,
			RadComboBoxSelectedIndexChangedEventArgs e)
		{
			_ScopeId = Convert.ToInt64(
				this.ScopeCombo.SelectedValue,
				CultureInfo.InvariantCulture);
			LoadReticles(_ScopeId);

			//must be here to display on non page load
			if (this.PageValidation.HasValidationMessages())
			{
				this.PageValidation.DisplayValidationMessage();
			}
		}
		#endregion
	}
}
