namespace Belvalia.Controls
{
    public partial class OkCancelDialog
    {
        protected global::Telerik.Web.UI.RadWindow OkCancelDialogWindow;

        protected global::System.Web.UI.WebControls.Literal RadWindowDiv;

        protected global::System.Web.UI.WebControls.Literal ContentDiv;

        protected global::System.Web.UI.WebControls.Literal DialogMessage;

        protected global::Telerik.Web.UI.RadButton OkButton;

        protected global::Telerik.Web.UI.RadButton CancelButton;
    }
}
