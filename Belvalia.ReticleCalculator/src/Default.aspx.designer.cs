namespace Belvalia.ReticleCalculator
{
    public partial class Default
    {
        protected global::System.Web.UI.WebControls.LinkButton BeginButton;
    }
}
