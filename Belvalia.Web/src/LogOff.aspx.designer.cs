namespace Belvalia.Web
{
    public partial class LogOff
    {
        protected global::System.Web.UI.WebControls.Literal LogOffMessage;
    }
}
