namespace Belvalia.Controls {

    public partial class ValidationSummary {

        /// <summary>
        /// literal holding the rendered validation summary.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal PageValidationSummary;
    }
}
