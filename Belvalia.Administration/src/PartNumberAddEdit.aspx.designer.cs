namespace Belvalia.Administration
{
	public partial class PartNumberAddEdit
	{
		protected global::Belvalia.Controls.ValidationSummary PageValidation;

		protected global::Telerik.Web.UI.RadAjaxLoadingPanel PageLoadingPanel;

		protected global::Telerik.Web.UI.RadAjaxManagerProxy AjaxManagerProxy1;

		protected global::System.Web.UI.WebControls.Literal RequiredFieldMessage;

		protected global::System.Web.UI.WebControls.Literal ScopeReticleProductIdLabel;

		protected global::System.Web.UI.WebControls.Literal ScopeReticleProductIdInfo;

		protected global::System.Web.UI.WebControls.Label ScopeLabel;

		protected global::Telerik.Web.UI.RadComboBox ScopeCombo;

		protected global::System.Web.UI.WebControls.Label ReticleLabel;

		protected global::Telerik.Web.UI.RadComboBox ReticleCombo;

		protected global::System.Web.UI.WebControls.Label PartNumberLabel;

		protected global::Telerik.Web.UI.RadTextBox PartNumberText;

		protected global::System.Web.UI.WebControls.Label DescriptionLabel;

		protected global::Telerik.Web.UI.RadTextBox DescriptionText;

		protected global::Telerik.Web.UI.RadButton UpdateButton;

		protected global::Telerik.Web.UI.RadButton CancelButton;
	}
}
