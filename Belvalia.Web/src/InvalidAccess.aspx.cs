using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Belvalia.WebLibrary;
using Belvalia.Main;
using Belvalia.SharedLibrary.Resources.Web;

namespace Belvalia.Web
{
    public partial class InvalidAccess : WebpageBase
    {
        #region Private Methods

        /// <summary>
        /// Clears the table session variables on every load, before the master page title and
        /// options are set.
        /// </summary>
        private void DoPageSetupChores()
        {
            // clear all session variables on this table
            SessionUtility.ClearAllTableSessionVariables(this.Session);

            // set corporate page properties
            // note: we use the master page but the main page must be marked so that it asp.net recognizes it
            (Master as MainStandardForm).SetPageTitleAndImage(TextAndLabels.InvalidAccess_PageTitle, "Web/InvalidAccess/PageTitle.png");
            (Master as MainStandardForm).SetPageOptions(false, true);
        }

        #endregion

        #region Public Events

        #region Page Events

        /// <summary>
        /// These flags are set during Init, before Page_Load runs. The page is marked as not
        /// authenticated and has no menu, so a visitor without access can still see it.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            this.PageExpires = false;
            this.HasMenu = false;
            this.IsAuthenticatedPage = false;
        }

        /// <summary>
        /// The message comes from the ApplicationMessages resources, not TextAndLabels.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // do common page setup chores
            DoPageSetupChores();

            // set control properties and bind values
            InvalidAccessMessage.Text = ApplicationMessages.InvalidAccess_InvalidAccessMessage;
        }

        #endregion

        #endregion
    }
}
