namespace Belvalia.Controls
{
    public partial class PageTitle
    {
        protected global::System.Web.UI.WebControls.Image PageTitleImage;

        protected global::System.Web.UI.WebControls.Literal PageTitleDisplay;
    }
}
