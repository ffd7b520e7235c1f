namespace Belvalia.Administration {
    
    
    public partial class Ammunition {
        
        protected global::Telerik.Web.UI.RadButton AddAmmunitionButton;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel PageLoadingPanel;

        protected global::Telerik.Web.UI.RadAjaxManagerProxy AjaxManagerProxy1;
        
        protected global::System.Web.UI.WebControls.Literal SelectedAmmunitionIdHidden;
        
        protected global::System.Web.UI.WebControls.Literal PageEventHidden;
        
        protected global::System.Web.UI.WebControls.Literal EditMessageHidden;
        
        protected global::System.Web.UI.WebControls.Literal DeleteMessageHidden;
        
        protected global::System.Web.UI.WebControls.Literal Expand100Control;

        protected global::System.Web.UI.WebControls.Literal AmmunitionGridLabel;
        
        protected global::System.Web.UI.WebControls.Literal AmmunitionNotFoundLabel;
        
        protected global::Telerik.Web.UI.RadGrid AmmunitionGrid;
        
        protected global::Belvalia.Controls.ValidationSummary PageValidation;
        
        protected global::Belvalia.Controls.OkCancelDialog PageWindow;
    }
}
