using System.Linq;
using System.Web.SessionState;

namespace Belvalia.WebLibrary
{
    /// <summary>
    /// Used to keep all the session manipulation in one controller
    /// </summary>
    /// <remarks>
    /// None
    /// </remarks>
    public sealed class SessionUtility
    {
        #region Constructor

        private SessionUtility()
        { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears the Table session variables from the session
        /// </summary>
        /// <remarks>
        /// None
        /// </remarks>
        public static void ClearAllTableSessionVariables(HttpSessionState sessionStateInput)
        {
            // A null session is ignored rather than raising an exception.
            if (sessionStateInput != null)
            {
                // Assigning null clears the stored value for each key, so later reads of these
                // keys get null.
                sessionStateInput["TableId1"] = null;
                sessionStateInput["TableId2"] = null;
                sessionStateInput["FromPage1"] = null;
            }
        }

        /// <summary>
        /// Clears the User session variables from the session
        /// </summary>
        /// <remarks>
        /// None
        /// </remarks>
        public static void ClearAllUserSessionVariables(HttpSessionState sessionStateInput)
        {
            // The user entry is replaced with a fresh User instead of being cleared, so later
            // reads of "User" still return an object, not null.
            if (sessionStateInput != null)
            { sessionStateInput["User"] = new Session.User(); }
        }

        #endregion
    }
}
