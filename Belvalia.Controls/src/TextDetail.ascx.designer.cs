namespace Belvalia.Controls {

    public partial class TextDetail {

        /// <summary>
        /// the detail window.
        /// </summary>
        protected global::Telerik.Web.UI.RadWindow TextDetailWindow;

        /// <summary>
        /// the loading panel of the detail window.
        /// </summary>
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel TextDetailLoadingPanel;

        /// <summary>
        /// the window div markup.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal RadWindowDiv;

        /// <summary>
        /// the detail text.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal TextDetailText;

        /// <summary>
        /// the close button.
        /// </summary>
        protected global::Telerik.Web.UI.RadButton CloseTextDetailWindowButton;

        /// <summary>
        /// the validation summary of the detail window.
        /// </summary>
        protected global::Belvalia.Controls.ValidationSummary TextDetailValidation;
    }
}
