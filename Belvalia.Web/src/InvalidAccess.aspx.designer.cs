namespace Belvalia.Web
{
    public partial class InvalidAccess
    {
        protected global::System.Web.UI.WebControls.Literal InvalidAccessMessage;
    }
}
