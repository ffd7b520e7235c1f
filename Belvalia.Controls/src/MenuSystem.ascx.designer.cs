namespace Belvalia.Controls
{
    public partial class MenuSystem
    {
        protected global::System.Web.UI.WebControls.Literal BelvaliaMainMenuDiv;

        protected global::Telerik.Web.UI.RadMenu BelvaliaMainMenu;
    }
}
