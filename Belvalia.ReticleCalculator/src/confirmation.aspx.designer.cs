namespace Belvalia.ReticleCalculator {

	public partial class Confirmation {

		protected global::System.Web.UI.HtmlControls.HtmlInputHidden ToFocusID;
		protected global::Telerik.Web.UI.RadAjaxManagerProxy AjaxManagerProxy1;
		protected global::System.Web.UI.WebControls.LinkButton SelectAmmunitionCrumb;
		protected global::System.Web.UI.WebControls.LinkButton BulletSelectionCrumb;
		protected global::System.Web.UI.WebControls.LinkButton AtmosphericConditionsCrumb;
		protected global::System.Web.UI.WebControls.Label BulletWeightLabel;
		protected global::System.Web.UI.WebControls.Label TextBox5Text;
		protected global::System.Web.UI.WebControls.Label TextBox1Label;
		protected global::Telerik.Web.UI.RadNumericTextBox TextBox1;
		protected global::System.Web.UI.WebControls.Label TextBox1Text;
		protected global::System.Web.UI.WebControls.Label BallisticCoefficientLabel;
		protected global::Telerik.Web.UI.RadNumericTextBox BallisticCoefficientText;
		protected global::System.Web.UI.WebControls.Label TextBox6Text;
		protected global::System.Web.UI.WebControls.Label TextBox2Label;
		protected global::Telerik.Web.UI.RadNumericTextBox TextBox2;
		protected global::System.Web.UI.WebControls.Label TextBox2Text;
		protected global::System.Web.UI.WebControls.Label MuzzleVelocityLabel;
		protected global::Telerik.Web.UI.RadNumericTextBox MuzzleVelocityText;
		protected global::System.Web.UI.WebControls.Label TextBox7Text;
		protected global::System.Web.UI.WebControls.Label TextBox3Label;
		protected global::Telerik.Web.UI.RadNumericTextBox TextBox3;
		protected global::System.Web.UI.WebControls.Label TextBox3Text;
		protected global::System.Web.UI.WebControls.Label BallisticCoefficientTypeLabel;
		protected global::System.Web.UI.WebControls.Label BallisticCoefficientTypeText;
		protected global::System.Web.UI.WebControls.Label TextBox4Label;
		protected global::Telerik.Web.UI.RadNumericTextBox TextBox4;
		protected global::System.Web.UI.WebControls.Label TextBox4Text;
		protected global::System.Web.UI.WebControls.LinkButton ModifyButton;
		protected global::System.Web.UI.WebControls.Literal PageEntryError;
		protected global::System.Web.UI.WebControls.LinkButton BestReticleButton;
		protected global::System.Web.UI.WebControls.LinkButton BackButton;
		protected global::System.Web.UI.WebControls.LinkButton RestartButton;
	}
}
