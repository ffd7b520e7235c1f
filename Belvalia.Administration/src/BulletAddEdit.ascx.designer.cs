namespace Belvalia.Administration
{
	public partial class BulletAddEdit
	{
		protected global::Telerik.Web.UI.RadAjaxLoadingPanel PageLoadingPanel;
		protected global::Telerik.Web.UI.RadAjaxManagerProxy AjaxManagerProxy1;
		protected global::System.Web.UI.WebControls.Literal RequiredFieldMessage;
		protected global::System.Web.UI.WebControls.Literal BulletIdLabel;
		protected global::System.Web.UI.WebControls.Literal BulletIdInfo;
		protected global::System.Web.UI.WebControls.Label ManufacturerLabel;
		protected global::Telerik.Web.UI.RadComboBox ManufacturerCombo;
		protected global::System.Web.UI.WebControls.Label BulletTypeLabel;
		protected global::Telerik.Web.UI.RadComboBox BulletTypeCombo;
		protected global::System.Web.UI.WebControls.Label BulletSourceLabel;
		protected global::Telerik.Web.UI.RadComboBox BulletSourceCombo;
		protected global::System.Web.UI.WebControls.Label BulletCaliberLabel;
		protected global::Telerik.Web.UI.RadNumericTextBox BulletCaliberText;
		protected global::System.Web.UI.WebControls.Label BulletWeightLabel;
		protected global::Telerik.Web.UI.RadNumericTextBox BulletWeightText;
		protected global::System.Web.UI.WebControls.Label G1BallisticCoefficientLabel;
		protected global::Telerik.Web.UI.RadNumericTextBox G1BallisticCoefficientText;
		protected global::System.Web.UI.WebControls.Label G7BallisticCoefficientLabel;
		protected global::Telerik.Web.UI.RadNumericTextBox G7BallisticCoefficientText;
		protected global::Telerik.Web.UI.RadButton UpdateButton;
		protected global::Telerik.Web.UI.RadButton CancelButton;
		protected global::Belvalia.Controls.ValidationSummary PageValidation;
	}
}
