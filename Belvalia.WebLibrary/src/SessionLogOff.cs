/*
 * A page type whose LogOffUser resets the session's page-message list, clears the user session
 * variables and signs out of forms authentication. The session itself is kept, with its timeout
 * set to 60 minutes.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using Belvalia.ModelLayer.Models.General;

namespace Belvalia.WebLibrary
{
    public class SessionLogOff : System.Web.UI.Page
    {
        #region Constructors

        public SessionLogOff() { }

        #endregion

        #region Public Methods

        public void LogOffUser()
        {
            // Set timeout to an hour.
            this.Session.Timeout = 60;

            //clear everything out
            this.Session["PageMessage"] = new List<ValidationMessage>();
            SessionUtility.ClearAllUserSessionVariables(this.Session);
            FormsAuthentication.SignOut();
        }

        #endregion
    }
}
