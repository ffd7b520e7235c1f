namespace Belvalia.ReticleCalculator
{
    public partial class ResultsData
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;

        protected global::System.Web.UI.WebControls.LinkButton PrintButton;

        protected global::System.Web.UI.WebControls.Literal VelocityHeader;

        protected global::System.Web.UI.WebControls.Image VelocityImage;

        protected global::System.Web.UI.WebControls.Literal VelocityName;

        protected global::System.Web.UI.WebControls.Literal AvailableScopes;

        protected global::System.Web.UI.WebControls.Literal OptimumText;

        protected global::System.Web.UI.WebControls.Literal InformationTextHeader;

        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;

        protected global::System.Web.UI.WebControls.Label DeviationTypeLabel;

        protected global::System.Web.UI.WebControls.RadioButton MOARadio;

        protected global::System.Web.UI.WebControls.RadioButton InchesRadio;

        protected global::System.Web.UI.WebControls.Literal VelocityHeaders;

        protected global::System.Web.UI.WebControls.Literal VelocityRows;

        protected global::System.Web.UI.WebControls.Literal InputValues;

        protected global::System.Web.UI.WebControls.Literal VelocityStatement;

        protected global::System.Web.UI.WebControls.Literal VelocityNote;
    }
}
