/*
 * Adds a new bullet record or edits an existing one, with the mode taken from Session "TableId1":
 * zero means add and any other value is the id to edit. Page_Load runs the access check, styling,
 * tab order and Ajax hookup on every request. On the first request it also sets default values,
 * loads the stored bullet in edit mode, and only then fills the three combo boxes so they can
 * preselect the text that LoadBulletData kept in the fields. UpdateBullet turns the control values
 * into decimals and calls insert or update in the business layer. On success it queues a message
 * in Session "PageMessage" and redirects to the page named by Session "FromPage1"; on failure it
 * reports through PageValidation.
 */
using Belvalia.Main;
using Belvalia.ModelLayer.Models;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary.Resources.Administration;
using Belvalia.ValidationFramework;
using Belvalia.WebLibrary;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Belvalia.SharedLibrary.Enumerations.General;

namespace Belvalia.Administration
{
	public partial class BulletAddEdit : WebpageBase
	{
		/// <summary>
		/// Holds the decoded manufacturer name of the bullet being edited, which LoadManufacturers
		/// matches against item text; it lives only for one request and stays empty in add mode.
		/// </summary>
		private string _Manufacturer = string.Empty;
		/// <summary>
		/// Holds the decoded bullet type that LoadBulletTypes matches against item text; it is
		/// empty unless LoadBulletData found a record.
		/// </summary>
		private string _BulletType = string.Empty;
		/// <summary>
		/// Holds the decoded bullet source that LoadBulletSources matches against item text; it is
		/// empty unless LoadBulletData found a record.
		/// </summary>
		private string _BulletSource = string.Empty;

		/// <summary>
		/// Sets labels, button text and the input limits of every control; it runs on each request,
		/// postbacks included, before any values are loaded.
		/// </summary>
		private void ChangePageStyle()
		{
			CustomControlStyles.ChangeAjaxLoadingPanelStyle(this.PageLoadingPanel);

			// Convert.ToInt64 turns a null session value into 0, so a missing TableId1 puts the
			// page in add mode and shows the add caption.
			if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
			{
				CustomControlStyles.ChangeSubmitButtonStyle(this.UpdateButton, TextAndLabels.BulletAddEdit_AddButtonText, TextAndLabels.BulletAddEdit_AddButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");
			}
			else
			{
				CustomControlStyles.ChangeSubmitButtonStyle(this.UpdateButton, TextAndLabels.BulletAddEdit_UpdateButtonText, TextAndLabels.BulletAddEdit_UpdateButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");
			}

			CustomControlStyles.ChangeSubmitNonAjaxButtonStyle(this.CancelButton, TextAndLabels.BulletAddEdit_CancelButtonText, TextAndLabels.BulletAddEdit_CancelButtonToolTip, "~/Images/CommonImages/ButtonImages/CancelButton.png");

			this.CancelButton.Enabled = true;
			this.UpdateButton.Enabled = true;

			this.RequiredFieldMessage.Text = PageUtility.GetRequiredFieldInstructions();

			CustomControlStyles.ChangeLabelStyle(this.ManufacturerLabel, TextAndLabels.BulletAddEdit_ManufacturerLabelText, TextAndLabels.BulletAddEdit_ManufacturerLabelToolTip, true);
			CustomControlStyles.ChangeDropDownStyle(this.ManufacturerCombo, TextAndLabels.BulletAddEdit_ManufacturerComboToolTip, true);
			this.ManufacturerCombo.Width = new Unit(300, UnitType.Pixel);
			this.ManufacturerCombo.Height = new Unit(200, UnitType.Pixel);
			this.ManufacturerCombo.MarkFirstMatch = true;
			// Custom text lets the user type a name that is not in the list; UpdateBullet reads
			// Text rather than SelectedValue, so typed names are what gets saved.
			this.ManufacturerCombo.AllowCustomText = true;
			this.ManufacturerCombo.MaxLength = 100;

			CustomControlStyles.ChangeLabelStyle(this.BulletTypeLabel, TextAndLabels.BulletAddEdit_BulletTypeLabelText, TextAndLabels.BulletAddEdit_BulletTypeLabelToolTip, true);
			CustomControlStyles.ChangeDropDownStyle(this.BulletTypeCombo, TextAndLabels.BulletAddEdit_BulletTypeComboToolTip, true);
			this.BulletTypeCombo.Width = new Unit(300, UnitType.Pixel);
			this.BulletTypeCombo.Height = new Unit(200, UnitType.Pixel);
			this.BulletTypeCombo.MarkFirstMatch = true;
			this.BulletTypeCombo.AllowCustomText = true;
			this.BulletTypeCombo.MaxLength = 100;

			CustomControlStyles.ChangeLabelStyle(this.BulletSourceLabel, TextAndLabels.BulletAddEdit_BulletSourceLabelText, TextAndLabels.BulletAddEdit_BulletSourceLabelToolTip, true);
			CustomControlStyles.ChangeDropDownStyle(this.BulletSourceCombo, TextAndLabels.BulletAddEdit_BulletSourceComboToolTip, true);
			this.BulletSourceCombo.Width = new Unit(300, UnitType.Pixel);
			this.BulletSourceCombo.Height = new Unit(200, UnitType.Pixel);
			this.BulletSourceCombo.MarkFirstMatch = true;
			this.BulletSourceCombo.AllowCustomText = true;
			// The source combo accepts at most 20 characters, while the manufacturer and type
			// combos accept 100.
			this.BulletSourceCombo.MaxLength = 20;

			CustomControlStyles.ChangeLabelStyle(this.BulletCaliberLabel, TextAndLabels.BulletAddEdit_BulletCaliberLabelText, TextAndLabels.BulletAddEdit_BulletCaliberLabelToolTip, true);
			CustomControlStyles.ChangeNumericTextBoxStyle(this.BulletCaliberText, TextAndLabels.BulletAddEdit_BulletCaliberTextToolTip, true);
			this.BulletCaliberText.Width = new Unit(295, UnitType.Pixel);
			// The caliber box allows 0.14 to 0.52 with four decimals, e.g. 0.3080; Page_Load's
			// first-request default of 0.14 sits on the lower bound.
			this.BulletCaliberText.MaxLength = 9;
			this.BulletCaliberText.Type = NumericType.Number;
			this.BulletCaliberText.NumberFormat.DecimalDigits = 4;
			this.BulletCaliberText.MaxValue = 0.52;
			this.BulletCaliberText.MinValue = 0.14;

			CustomControlStyles.ChangeLabelStyle(this.BulletWeightLabel, TextAndLabels.BulletAddEdit_BulletWeightLabelText, TextAndLabels.BulletAddEdit_BulletWeightLabelToolTip, true);
			CustomControlStyles.ChangeNumericTextBoxStyle(this.BulletWeightText, TextAndLabels.BulletAddEdit_BulletWeightTextToolTip, true);
			this.BulletWeightText.Width = new Unit(295, UnitType.Pixel);
			this.BulletWeightText.MaxLength = 6;
			this.BulletWeightText.Type = NumericType.Number;
			this.BulletWeightText.NumberFormat.DecimalDigits = 1;
			// The weight box allows 10 to 1200 with one decimal, e.g. 168.0; the first-request
			// default of 10 is the minimum.
			this.BulletWeightText.MaxValue = 1200;
			this.BulletWeightText.MinValue = 10;

			CustomControlStyles.ChangeLabelStyle(this.G1BallisticCoefficientLabel, TextAndLabels.BulletAddEdit_G1BallisticCoefficientLabelText, TextAndLabels.BulletAddEdit_G1BallisticCoefficientLabelToolTip, true);
			CustomControlStyles.ChangeNumericTextBoxStyle(this.G1BallisticCoefficientText, TextAndLabels.BulletAddEdit_G1BallisticCoefficientTextToolTip, true);
			this.G1BallisticCoefficientText.Width = new Unit(295, UnitType.Pixel);
			this.G1BallisticCoefficientText.MaxLength = 7;
			this.G1BallisticCoefficientText.Type = NumericType.Number;
			this.G1BallisticCoefficientText.NumberFormat.DecimalDigits = 4;
			// Both ballistic coefficient boxes allow 0 to 1.25 with four decimals, so the default
			// of 0 is accepted.
			this.G1BallisticCoefficientText.MaxValue = 1.25;
			this.G1BallisticCoefficientText.MinValue = 0.0;

			CustomControlStyles.ChangeLabelStyle(this.G7BallisticCoefficientLabel, TextAndLabels.BulletAddEdit_G7BallisticCoefficientLabelText, TextAndLabels.BulletAddEdit_G7BallisticCoefficientLabelToolTip, true);
			CustomControlStyles.ChangeNumericTextBoxStyle(this.G7BallisticCoefficientText, TextAndLabels.BulletAddEdit_G7BallisticCoefficientTextToolTip, true);
			this.G7BallisticCoefficientText.Width = new Unit(295, UnitType.Pixel);
			this.G7BallisticCoefficientText.MaxLength = 7;
			this.G7BallisticCoefficientText.Type = NumericType.Number;
			this.G7BallisticCoefficientText.NumberFormat.DecimalDigits = 4;
			this.G7BallisticCoefficientText.MaxValue = 1.25;
			this.G7BallisticCoefficientText.MinValue = 0.0;

			this.PageValidation.ValidationWidth = 850;
			// Pressing Enter in any field submits through UpdateButton.
			this.Form.DefaultButton = this.UpdateButton.UniqueID;
		}

		/// <summary>
		/// Gives the seven inputs the value read from CurrentTabIndex and gives the two buttons
		/// values from IncrementTabIndex, with Update before Cancel.
		/// </summary>
		private void ChangePageTabIndex()
		{
			TabIndex objTabIndex = new TabIndex();

			this.ManufacturerCombo.TabIndex = objTabIndex.CurrentTabIndex;
			this.BulletTypeCombo.TabIndex = objTabIndex.CurrentTabIndex;
			this.BulletSourceCombo.TabIndex = objTabIndex.CurrentTabIndex;
			this.BulletCaliberText.TabIndex = objTabIndex.CurrentTabIndex;
			this.BulletWeightText.TabIndex = objTabIndex.CurrentTabIndex;
			this.G1BallisticCoefficientText.TabIndex = objTabIndex.CurrentTabIndex;
			this.G7BallisticCoefficientText.TabIndex = objTabIndex.CurrentTabIndex;

			this.UpdateButton.TabIndex = objTabIndex.IncrementTabIndex();
			this.CancelButton.TabIndex = objTabIndex.IncrementTabIndex();
		}

		private void DoPageSetupChores()
		{
			// Requires Session "FromPage1" to be set. Only "Bullets" and "Home" are accepted, and
			// any other value redirects to InvalidAccess.aspx.
			if ((this.Session["FromPage1"].ToString() != "Bullets") & (this.Session["FromPage1"].ToString() != "Home"))
			{
				try
				{
					// Response.Redirect with one argument ends the request by raising
					// ThreadAbortException. The empty catch keeps that from being handled as an
					// error, and the rest of the request does not run.
					Response.Redirect(SecureBase.GetSecureBase() + "/InvalidAccess.aspx");
				}
				catch (ThreadAbortException)
				{ }
			}

			ChangePageStyle();
			ChangePageTabIndex();

			((MainStandardForm)this.Master).SetPageTitleAndImage(TextAndLabels.BulletAddEdit_PageTitle, "Administration/BulletAddEdit/PageTitle.png");
			((MainStandardForm)this.Master).SetPageOptions(true, true);

			var objAjaxManager = RadAjaxManager.GetCurrent(this.Page);
			// Registers client-side function names that the Ajax manager calls when each Ajax
			// request starts and when its response ends.
			objAjaxManager.ClientEvents.OnRequestStart = "OnAjaxRequestStart";
			objAjaxManager.ClientEvents.OnResponseEnd = "OnAjaxResponseEnd";

			this.ManufacturerCombo.Focus();
		}

		/// <summary>
		/// Reads the bullet whose id is in TableId1 and copies it into the controls, overwriting
		/// the first-request defaults. A null result leaves the defaults in place. A
		/// ValidationException disables Update, so an unreadable record cannot be saved over.
		/// </summary>
		private void LoadBulletData()
		{
			long intBulletId = 0;
			intBulletId = Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture);

			Bullet objBullet = null;

			try
			{
				objBullet = Belvalia.BusinessLayer.Bullets.GetBulletByBulletId(intBulletId);

				if (objBullet != null)
				{
					this.BulletIdLabel.Text = PageUtility.GetGeneralPageText(TextAndLabels.BulletAddEdit_BulletIdLabelText + "<br />", TextAndLabels.BulletAddEdit_BulletIdLabelToolTip, GeneralPageTextTypeOption.LabelForText, string.Empty);
					// The id is shown read-only; UpdateBullet takes the id from the session, not
					// from this text.
					this.BulletIdInfo.Text = objBullet.BulletId.ToString(CultureInfo.InvariantCulture) + "<br /><br />";

					// The decoded texts are kept in fields so the Load methods that run next can
					// select the matching combo items.
					_Manufacturer = Server.HtmlDecode(objBullet.ManufacturerName);
					_BulletType = Server.HtmlDecode(objBullet.BulletType);
					_BulletSource = Server.HtmlDecode(objBullet.BulletSource);

					this.ManufacturerCombo.Text = Server.HtmlDecode(objBullet.ManufacturerName);
					this.BulletTypeCombo.Text = _BulletType;
					this.BulletSourceCombo.Text = _BulletSource;
					// The model holds decimals while RadNumericTextBox.Value is a double, so each
					// value is cast here and cast back in UpdateBullet; a value such as 0.308
					// comes back unchanged.
					this.BulletCaliberText.Value = (double)objBullet.BulletCaliber;
					this.BulletWeightText.Value = (double)objBullet.BulletWeight;
					this.G1BallisticCoefficientText.Value = (double)objBullet.G1BallisticCoefficient;
					this.G7BallisticCoefficientText.Value = (double)objBullet.G7BallisticCoefficient;
				}
			}
			catch (ValidationException exception)
			{
				this.UpdateButton.Enabled = false;

				this.PageValidation.AddValidationErrorMessages(exception.Message);
			}
		}

		/// <summary>
		/// Binds all bullet manufacturers and selects the first item, then moves the selection to
		/// the item whose text equals _Manufacturer. The comparison is exact and case-sensitive, so
		/// "alpha" does not match "Alpha", and the first item stays selected. In add mode
		/// _Manufacturer is empty and no item matches.
		/// </summary>
		private void LoadManufacturers()
		{
			IList<Manufacturer> objList = null;
			int i = 0;

			this.ManufacturerCombo.Items.Clear();

			objList = Belvalia.BusinessLayer.Manufacturers.GetAllBulletManufacturers();

			this.ManufacturerCombo.DataValueField = "ManufacturerId";
			this.ManufacturerCombo.DataTextField = "ManufacturerTitle";
			this.ManufacturerCombo.DataSource = objList;
			this.ManufacturerCombo.DataBind();

			if (this.ManufacturerCombo.Items.Count > 0)
			{
				this.ManufacturerCombo.SelectedValue = this.ManufacturerCombo.Items[0].Value;
				// Sets both SelectedValue and SelectedIndex so that the value and the index point
				// to the same item.
				this.ManufacturerCombo.SelectedIndex = 0;
			}

			for (i = 0; i <= this.ManufacturerCombo.Items.Count - 1; i++)
			{
				if (this.ManufacturerCombo.Items[i].Text == _Manufacturer)
				{
					this.ManufacturerCombo.SelectedValue = this.ManufacturerCombo.Items[i].Value;
					this.ManufacturerCombo.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Binds the result of GetAllBulletTypes, typed as a list of Manufacturer, through the
		/// ManufacturerId and ManufacturerTitle properties. The item texts are then compared with
		/// _BulletType in the same way as in LoadManufacturers.
		/// </summary>
		private void LoadBulletTypes()
		{
			IList<Manufacturer> objList = null;
			int i = 0;

			this.BulletTypeCombo.Items.Clear();

			objList = Belvalia.BusinessLayer.Manufacturers.GetAllBulletTypes();

			this.BulletTypeCombo.DataValueField = "ManufacturerId";
			this.BulletTypeCombo.DataTextField = "ManufacturerTitle";
			this.BulletTypeCombo.DataSource = objList;
			this.BulletTypeCombo.DataBind();

			if (this.BulletTypeCombo.Items.Count > 0)
			{
				this.BulletTypeCombo.SelectedValue = this.BulletTypeCombo.Items[0].Value;
				this.BulletTypeCombo.SelectedIndex = 0;
			}

			for (i = 0; i <= this.BulletTypeCombo.Items.Count - 1; i++)
			{
				if (this.BulletTypeCombo.Items[i].Text == _BulletType)
				{
					this.BulletTypeCombo.SelectedValue = this.BulletTypeCombo.Items[i].Value;
					this.BulletTypeCombo.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Follows the same bind, default-to-first, then exact-text-match steps for the bullet
		/// source, using _BulletSource.
		/// </summary>
		private void LoadBulletSources()
		{
			IList<Manufacturer> objList = null;
			int i = 0;

			this.BulletSourceCombo.Items.Clear();

			objList = Belvalia.BusinessLayer.Manufacturers.GetAllBulletSources();

			this.BulletSourceCombo.DataValueField = "ManufacturerId";
			this.BulletSourceCombo.DataTextField = "ManufacturerTitle";
			this.BulletSourceCombo.DataSource = objList;
			this.BulletSourceCombo.DataBind();

			if (this.BulletSourceCombo.Items.Count > 0)
			{
				this.BulletSourceCombo.SelectedValue = this.BulletSourceCombo.Items[0].Value;
				this.BulletSourceCombo.SelectedIndex = 0;
			}

			for (i = 0; i <= this.BulletSourceCombo.Items.Count - 1; i++)
			{
				if (this.BulletSourceCombo.Items[i].Text == _BulletSource)
				{
					this.BulletSourceCombo.SelectedValue = this.BulletSourceCombo.Items[i].Value;
					this.BulletSourceCombo.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Reads the trimmed combo text and the four numeric values, then inserts when TableId1 is
		/// 0 and updates otherwise. A true result queues a success message and redirects. A false
		/// result adds an error message. A ValidationException from the business layer adds its
		/// message instead.
		/// </summary>
		private void UpdateBullet()
		{
			string strManufacturer = string.Empty;
			string strBulletType = string.Empty;
			string strBulletSource = string.Empty;
			decimal decBulletCaliber = 0;
			decimal decBulletWeight = 0;
			decimal decG1BallisticCoefficient = 0;
			decimal decG7BallisticCoefficient = 0;
			bool blnResult = false;

			strManufacturer = this.ManufacturerCombo.Text.Trim();
			strBulletType = this.BulletTypeCombo.Text.Trim();
			strBulletSource = this.BulletSourceCombo.Text.Trim();

			// Value is null when the box is empty, and the decimal then stays 0; with a weight of
			// 150.0, for example, the double 150 becomes decimal 150.
			if (this.BulletCaliberText.Value != null)
			{
				decBulletCaliber = (decimal)(double)this.BulletCaliberText.Value;
			}

			if (this.BulletWeightText.Value != null)
			{
				decBulletWeight = (decimal)(double)this.BulletWeightText.Value;
			}

			if (this.G1BallisticCoefficientText.Value != null)
			{
				decG1BallisticCoefficient = (decimal)(double)this.G1BallisticCoefficientText.Value;
			}

			if (this.G7BallisticCoefficientText.Value != null)
			{
				decG7BallisticCoefficient = (decimal)(double)this.G7BallisticCoefficientText.Value;
			}

			long intBulletId = 0;
			intBulletId = Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture);

			try
			{
				if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
				{
					blnResult = Belvalia.BusinessLayer.Bullets.InsertBullet(decBulletCaliber, decBulletWeight, strManufacturer, strBulletType, strBulletSource, decG1BallisticCoefficient, decG7BallisticCoefficient);
				}
				else
				{
					blnResult = Belvalia.BusinessLayer.Bullets.UpdateBullet(intBulletId, decBulletCaliber, decBulletWeight, strManufacturer, strBulletType, strBulletSource, decG1BallisticCoefficient, decG7BallisticCoefficient);
				}

				if (blnResult == true)
				{
					// The session list is created only when absent and is then appended to, so any
					// messages already queued are kept.
					if (this.Session["PageMessage"] == null)
					{
						this.Session["PageMessage"] = new List<ValidationMessage>();
					}

					if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
					{
						((List<ValidationMessage>)this.Session["PageMessage"]).Add(new ValidationMessage(ApplicationMessages.BulletAddEdit_AddSuccessMessage, ValidationTypeOption.Standard));
					}
					else
					{
						((List<ValidationMessage>)this.Session["PageMessage"]).Add(new ValidationMessage(ApplicationMessages.BulletAddEdit_UpdateSuccessMessage, ValidationTypeOption.Standard));
					}

					try
					{
						// The destination follows FromPage1: "Home" returns to Home.aspx, and any
						// other value, which DoPageSetupChores limits to "Bullets", returns to the
						// bullet list.
						if (this.Session["FromPage1"].ToString() == "Home")
						{
							Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
						}
						else
						{
							Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Bullets.aspx");
						}
					}
					catch (ThreadAbortException)
					{ }
				}
				else
				{
					// The error text tells add apart from update by the same TableId1 test used
					// for the save call.
					if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) == 0)
					{
						this.PageValidation.AddValidationMessage(ApplicationMessages.BulletAddEdit_AddErrorMessage, ValidationTypeOption.Error);
					}
					else
					{
						this.PageValidation.AddValidationMessage(ApplicationMessages.BulletAddEdit_UpdateErrorMessage, ValidationTypeOption.Error);
					}
				}
			}
			catch (ValidationException exception)
			{
				this.PageValidation.AddValidationErrorMessages(exception.Message);
			}
		}

		#region "Event Procedures"

		/// <summary>
		/// Sets the WebpageBase flags during Init, before Page_Load runs.
		/// </summary>
		protected void Page_Init(object sender, EventArgs e)
		{
			this.PageExpires = true;
			this.HasMenu = true;
			this.IsAuthenticatedPage = true;
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Messages are cleared first, so each request shows only the messages it produces
			// itself.
			this.PageValidation.ClearValidationMessages();

			DoPageSetupChores();

			if (this.Page.IsPostBack == false)
			{
				// First-request defaults sit at each box's minimum; in edit mode LoadBulletData
				// replaces them.
				this.BulletCaliberText.Value = 0.14D;
				this.BulletWeightText.Value = 10;
				this.G1BallisticCoefficientText.Value = 0;
				this.G7BallisticCoefficientText.Value = 0;

				this.PageValidation.AddValidationMessage(TextAndLabels.BulletAddEdit_InstructionsText, ValidationTypeOption.Standard);

				// Clears the match texts so that in add mode none of the combos matches a previous
				// name.
				_Manufacturer = string.Empty;
				_BulletType = string.Empty;
				_BulletSource = string.Empty;

				// LoadBulletData must run before the three Load calls, because they select items
				// using the fields it fills.
				if (Convert.ToInt64(this.Session["TableId1"], CultureInfo.InvariantCulture) != 0)
				{
					LoadBulletData();
				}

				LoadManufacturers();
				LoadBulletTypes();
				LoadBulletSources();
			}
			else
			{
				// The instructions are added again on postback because ClearValidationMessages
				// removed them above.
				this.PageValidation.AddValidationMessage(TextAndLabels.BulletAddEdit_InstructionsText, ValidationTypeOption.Standard);
			}

			if (this.PageValidation.HasValidationMessages() == true)
			{
				this.PageValidation.DisplayValidationMessage();
			}
		}

		/// <summary>
		/// Runs after Page_Load on the same postback, so any update errors are displayed together
		/// with the instructions already queued; after a successful redirect, the display code is
		/// not reached.
		/// </summary>
		protected void UpdateButton_Click(object sender, EventArgs e)
		{
			UpdateBullet();

			if (this.PageValidation.HasValidationMessages() == true)
			{
				this.PageValidation.DisplayValidationMessage();
			}
		}

		/// <summary>
		/// Returns to the calling page by the same FromPage1 rule as a successful save, without
		/// saving anything.
		/// </summary>
		protected void CancelButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.Session["FromPage1"].ToString() == "Home")
				{
					Response.Redirect(SecureBase.GetSecureBase() + "/Home.aspx");
				}
				else
				{
					Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Bullets.aspx");
				}
			}
			catch (ThreadAbortException)
			{ }
		}

		#endregion
	}
}
