namespace Belvalia.ReticleCalculator
{
    public partial class ErrorPage
    {
        protected global::System.Web.UI.WebControls.Literal SystemErrorMessage;
    }
}
