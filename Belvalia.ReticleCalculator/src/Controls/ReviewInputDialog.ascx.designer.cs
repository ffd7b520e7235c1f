namespace Belvalia.ReticleCalculator.Controls
{
    public partial class ReviewInputDialog
    {
        protected global::Telerik.Web.UI.RadWindow ReviewInputDialogWindow;

        protected global::System.Web.UI.WebControls.Literal RadWindowDiv;

        protected global::System.Web.UI.WebControls.Literal ContentDiv;

        protected global::System.Web.UI.WebControls.Literal DialogMessage;

        protected global::System.Web.UI.WebControls.LinkButton CloseButton;
    }
}
