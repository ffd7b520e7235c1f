namespace Belvalia.ReticleCalculator
{
    public partial class Main
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

        protected global::System.Web.UI.HtmlControls.HtmlForm BelvaliaForm;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::Telerik.Web.UI.RadAjaxManager RadAjaxManager1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
