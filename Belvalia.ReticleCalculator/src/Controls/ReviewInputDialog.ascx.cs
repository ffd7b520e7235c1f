using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Belvalia.SharedLibrary;

namespace Belvalia.ReticleCalculator.Controls
{
    public partial class ReviewInputDialog : System.Web.UI.UserControl
    {
        #region Event Definitions

        // Notify our parent page when this component has loaded
        public event EventHandler OkCancelDialogLoaded;

        #endregion

        #region Private Methods

        /// <summary>
        ///  Do any steps for this user control to setup properly.
        /// </summary>
        private void DoPageSetupChores()
        {
            ChangePageStyle();
        }

        /// <summary>
        /// This method is for changing the style of this page.
        /// </summary>
        private void ChangePageStyle()
        {
            // Change RadWindow look and feel
            Belvalia.WebLibrary.CustomControlStyles.ChangeWindowStyle(ReviewInputDialogWindow, "Review Reticle Calculator Inputs", "Review Reticle Calculator Inputs", "~/Images/Controls/ReviewInputDialog/ReviewInputDialogWindow.png");

            // The window gets its fixed size after the shared style call, so these values win over
            // anything that call sets.
            ReviewInputDialogWindow.Height = new Unit(575, UnitType.Pixel);
            ReviewInputDialogWindow.Width = new Unit(600, UnitType.Pixel);

            // Change size to component
            long myWidth = 0;

            RadWindowDiv.Text = Belvalia.SharedLibrary.Resources.Controls.TextAndLabels.General_WindowDivSmall;
            myWidth = 410;
            // The value 410 fills the [Height] placeholder even though the variable is named for
            // width. Invariant culture keeps the digits free of culture-specific formatting inside
            // the markup.
            RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", myWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // This id has to match the id the window markup expects for its container div.
            RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "ReviewInputDialogWindowDiv");

            ContentDiv.Text = Belvalia.SharedLibrary.Resources.Controls.TextAndLabels.OkCancelDialog_ContentDiv;
            myWidth = 525;
            // The content div is set to 525 pixels, which stays inside the 600-pixel window.
            ContentDiv.Text = ContentDiv.Text.Replace("[Width]", myWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Setup componenets on this page.
        /// </summary>
        /// <param name="sender">the page</param>
        /// <param name="e">Any event arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {            
            // Styling runs before the event is raised, so a handler in the parent sees the sized
            // and labelled window.
            DoPageSetupChores();

            // Allow parent to do things
            if (!this.Page.IsPostBack)
            {
                // Both branches raise the event, so the parent is notified on first load and on
                // every postback alike.
                if (this.OkCancelDialogLoaded != null)
                    this.OkCancelDialogLoaded(this, e);
            }
            else
            {
                if (this.OkCancelDialogLoaded != null)
                    this.OkCancelDialogLoaded(this, e);            
            }            
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// If a page needs to set the accepted tab indexes for this dialog.
        /// </summary>
        /// <param name="startingTabIndex"></param>
        /// <returns></returns>
        public short SetTabIndex(short startingTabIndex)
        {
            ReviewInputDialogWindow.TabIndex = startingTabIndex;
            // Post-increment gives the close button the same index as the window, and the caller
            // gets back one past it to continue numbering.
            CloseButton.TabIndex = startingTabIndex++;

            return startingTabIndex;
        }

        /// <summary>
        /// This method will set the dialog's message when user need to review the inputted data or when then have an invalid action.
        /// </summary>
        /// <param name="dialogText">Text in bold red warning or assertive black text.</param>
        public void SetDialogMessage(string dialogText)
        {
            // Text is assigned as given, so any emphasis such as the red warning style must come
            // from the markup in the string.
            DialogMessage.Text = dialogText;
        }

        #endregion
    }
}
