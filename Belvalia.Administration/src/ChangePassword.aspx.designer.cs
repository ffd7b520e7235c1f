namespace Belvalia.Administration
{
    public partial class ChangePassword
    {
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel PageLoadingPanel;

        protected global::Telerik.Web.UI.RadAjaxManagerProxy AjaxManagerProxy1;

        protected global::System.Web.UI.WebControls.Literal RequiredFieldMessage;

        protected global::System.Web.UI.WebControls.Label PasswordLabel;

        protected global::Telerik.Web.UI.RadTextBox PasswordText;

        protected global::System.Web.UI.WebControls.Label NewPasswordLabel;

        protected global::Telerik.Web.UI.RadTextBox NewPasswordText;

        protected global::System.Web.UI.WebControls.Label ConfirmPasswordLabel;

        protected global::Telerik.Web.UI.RadTextBox ConfirmPasswordText;

        protected global::Telerik.Web.UI.RadButton UpdateButton;

        protected global::Belvalia.Controls.ValidationSummary PageValidation;
    }
}
