namespace Belvalia.Administration
{
	public partial class Options
	{
		protected global::Telerik.Web.UI.RadAjaxLoadingPanel PageLoadingPanel;

		protected global::Telerik.Web.UI.RadAjaxManagerProxy AjaxManagerProxy1;

		protected global::System.Web.UI.WebControls.Literal RequiredFieldMessage;

		protected global::System.Web.UI.WebControls.Label UseAmmunitionG7Label;

		protected global::Telerik.Web.UI.RadComboBox UseAmmunitionG7Combo;

		protected global::Telerik.Web.UI.RadButton UpdateButton;

		protected global::Telerik.Web.UI.RadButton CancelButton;

		protected global::Belvalia.Controls.ValidationSummary PageValidation;
	}
}
