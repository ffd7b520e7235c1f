using System;
using System.Globalization;
using Belvalia.SharedLibrary.Resources.Controls;
using Belvalia.WebLibrary;

namespace Belvalia.Controls {
    /// <summary>
    /// This control is used to display a text detail window.
    /// </summary>
    public partial class TextDetail : System.Web.UI.UserControl {
        #region fields

        /// <summary>
        /// holds the window text
        /// </summary>
        private String _WindowText = TextAndLabels.TextDetail_TextDetailWindowText;

        /// <summary>
        /// holds the window tool tip.
        /// </summary>
        private String _WindowToolTip = TextAndLabels.TextDetail_TextDetailWindowToolTip;
        #endregion

        #region page events

        /// <summary>
        /// called at the start of the page load.
        /// this sets up the control styles and the script file.
        /// </summary>
        private void DoPageSetupChores() {
            // change the page style to the RadThemeProject style.
            ChangePageStyle();

            // only add the script file when this is not a callback.
            if (this.Page.IsCallback == false) {
                String scriptFileName = String.Empty;

                scriptFileName = FileLinks.TextDetail_TextDetailJavaScript;
                scriptFileName = SecureBase.GetSecureBase() + scriptFileName;
                ScriptFileManager.AddScriptFile(this.Page.Header.Controls, this.Page.AppRelativeVirtualPath, scriptFileName);
            }
        }

        /// <summary>
        /// method to change the control style for the page.
        /// </summary>
        private void ChangePageStyle() {
            // setup the ajax loading panel.
            CustomControlStyles.ChangeAjaxLoadingPanelStyle(TextDetailLoadingPanel);

            // Set after the shared style call so these values override whatever that call applies.
            TextDetailLoadingPanel.ZIndex = 100003;
            TextDetailLoadingPanel.Width = new System.Web.UI.WebControls.Unit(575, System.Web.UI.WebControls.UnitType.Pixel);
            TextDetailLoadingPanel.OnClientShowing = "ShowTextDetailAjaxLoadingPanel";
            TextDetailLoadingPanel.OnClientHiding = "HideTextDetailAjaxLoadingPanel";

            // setup the window control.
            CustomControlStyles.ChangeWindowStyle(TextDetailWindow, _WindowText, _WindowToolTip, "~/Images/CommonImages/DetailWindow.png");
            TextDetailWindow.Height = new System.Web.UI.WebControls.Unit(500, System.Web.UI.WebControls.UnitType.Pixel);
            TextDetailWindow.Width = new System.Web.UI.WebControls.Unit(800, System.Web.UI.WebControls.UnitType.Pixel);

            // change the window style.
            Int64 winDivHeight = 0;
            // The window div markup is taken from the shared small-window template. Its "[Height]"
            // placeholder is set to 385 pixels, and its id is derived from the window's client id
            // so it stays unique per instance.
            RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
            winDivHeight = 385;
            RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", winDivHeight.ToString(CultureInfo.InvariantCulture));
            RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", TextDetailWindow.ClientID + "_C_TextDetailWindowDiv");

            // change the close button.
            CustomControlStyles.ChangeNonSubmitButtonStyle(CloseTextDetailWindowButton, TextAndLabels.TextDetail_CloseTextDetailWindowButtonText, TextAndLabels.TextDetail_CloseTextDetailWindowButtonToolTip, "~/Images/CommonImages/ButtonImages/CloseButton.png");
            CloseTextDetailWindowButton.OnClientClicked = "CloseTextDetailWindowButton_Click";
            CloseTextDetailWindowButton.Enabled = true;

            // set the validation name so we can override validation in the calling control.
            TextDetailValidation.ValidationId = TextDetailWindow.ClientID + "_C_TextDetailValidation";
            // A width of zero makes the summary use its no-width template.
            TextDetailValidation.ValidationWidth = 0;
        }

        /// <summary>
        /// event to fire after the page is loaded up.
        /// this should catch any necessary items.
        /// </summary>
        /// <param name="sender">object sending the event.</param>
        /// <param name="e">args sent with the event.</param>
        protected void Page_Load(Object sender, EventArgs e) {
            // Messages are cleared on every load, so error text set on a previous request never
            // shows again unless SetTextDetail adds it anew.
            TextDetailValidation.ClearValidationMessages();

            // do the common chores for setting up the page.
            DoPageSetupChores();

            // if this is the first time displaying this page then clear the text.
            if (!this.Page.IsPostBack) {
                // On a postback the literal keeps the text it had before.
                TextDetailText.Text = String.Empty;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// method to set the tab index for the controls on this containter.
        /// </summary>
        /// <param name="startingTabIndex">next avaliable tab index from the container page.</param>
        /// <returns>the next avaliable tab index from this container.</returns>
        public Int16 SetTabIndex(Int16 startingTabIndex) {
            // Each control takes the next index in turn. For a start of 5, the window gets 5, the
            // button gets 6, and 7 is returned. The final post-increment does not change the
            // returned value.
            TextDetailWindow.TabIndex = startingTabIndex++;
            CloseTextDetailWindowButton.TabIndex = startingTabIndex++;

            return startingTabIndex++;
        }

        /// <summary>
        /// method to set text detail.
        /// </summary>
        /// <param name="detailText">text detail to set.</param>
        /// <param name="isErrorMessage">hold true if this is an error message test.</param>
        public void SetTextDetail(String detailText, Boolean isErrorMessage) {
            TextDetailText.Text = String.Empty;
            if (isErrorMessage == false) {
                TextDetailText.Text = detailText;
            } else {
                // Error text is split on "|" into separate error messages and shown in the
                // summary, while the plain text literal stays empty.
                TextDetailValidation.AddValidationErrorMessages(detailText);
            }
            // Messages left over from earlier calls in the same request are shown again here,
            // because nothing clears them between calls.
            if (TextDetailValidation.HasValidationMessages()) {
                TextDetailValidation.DisplayValidationMessage();
            }
        }

        /// <summary>
        /// method to set the window text.
        /// </summary>
        /// <param name="windowText">text of the window.</param>
        /// <param name="windowToolTip">tool tip for the window.</param>
        public void SetWindowText(String windowText, String windowToolTip) {
            _WindowText = windowText;
            _WindowToolTip = windowToolTip;
            // The style is applied again right away because the fields were already used during
            // page load.
            CustomControlStyles.ChangeWindowStyle(TextDetailWindow, _WindowText, _WindowToolTip, "~/Images/CommonImages/DetailWindow.png");
        }
        #endregion
    }
}
