namespace Belvalia.Administration
{
    public partial class ReticleRanges
    {
        protected Belvalia.Controls.ValidationSummary PageValidation;
        protected Belvalia.Controls.OkCancelDialog PageWindow;
        protected Telerik.Web.UI.RadButton AddReticleRangeButton;
        protected Telerik.Web.UI.RadAjaxLoadingPanel PageLoadingPanel;
        protected Telerik.Web.UI.RadAjaxManagerProxy AjaxManagerProxy1;
        protected System.Web.UI.WebControls.Literal SelectedReticleRangeIdHidden;
        protected System.Web.UI.WebControls.Literal PageEventHidden;
        protected System.Web.UI.WebControls.Literal EditMessageHidden;
        protected System.Web.UI.WebControls.Literal DeleteMessageHidden;
        protected System.Web.UI.WebControls.Literal Expand100Control;
        protected System.Web.UI.WebControls.Label ReticleLabel;
        protected Telerik.Web.UI.RadComboBox ReticleCombo;
        protected System.Web.UI.WebControls.Literal ReticleRangeGridLabel;
        protected System.Web.UI.WebControls.Literal ReticleRangesNotFoundLabel;
        protected Telerik.Web.UI.RadGrid ReticleRangeGrid;
    }
}
