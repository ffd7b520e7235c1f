using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Belvalia.WebLibrary;
using Belvalia.Main;
using Belvalia.BusinessLayer;
using Belvalia.SharedLibrary.Resources.Web;
using Belvalia.SharedLibrary.Enumerations.General;

namespace Belvalia.Web
{
    public partial class LogOff : WebpageBase
    {
        #region Private Methods

        /// <summary>
        /// Clears the table session variables on every load, so the stored session data is gone
        /// before the redirect.
        /// </summary>
        private void DoPageSetupChores()
        {
            // clear all session variables on this table
            SessionUtility.ClearAllTableSessionVariables(this.Session);

            // set corporate page properties
            // note: we use the master page but the main page must be marked so that it asp.net recognizes it
            (Master as MainStandardForm).SetPageTitleAndImage(TextAndLabels.LogOff_PageTitle, "Web/LogOff/PageTitle.png");
            (Master as MainStandardForm).SetPageOptions(false, true);
        }

        #endregion

        #region Public Events

        #region Page Events

        /// <summary>
        /// These flags are set during Init so they are in place before Page_Load runs; unlike
        /// InvalidAccess, this page keeps the menu and is marked as authenticated.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            this.PageExpires = false;
            this.HasMenu = true;
            this.IsAuthenticatedPage = true;
        }

        /// <summary>
        /// The sign-off message is set before the redirect, but on a first request the redirect
        /// sends the user to the home page. Only a postback stays on this page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response by throwing ThreadAbortException; the empty
            // catch absorbs that expected exception so the normal redirect is not treated as an
            // error.
            try
            {
                // do common page setup chores
                DoPageSetupChores();

                // set control properties and bind values
                LogOffMessage.Text = PageUtility.GetGeneralPageText(TextAndLabels.LogOff_LogOffMessageText, TextAndLabels.LogOff_LogOffMessageToolTip, GeneralPageTextTypeOption.PageText, string.Empty);

                // redirect if not postback
                if (!this.Page.IsPostBack)
                    Response.Redirect(SecureBase.GetSecureBase() + "/Default.aspx");
            }
            catch (System.Threading.ThreadAbortException) { }
        }

        #endregion

        #endregion
    }
}
