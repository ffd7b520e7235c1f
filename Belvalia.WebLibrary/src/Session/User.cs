/*
 * Session-stored record of the signed-in user's numeric id and log-on name. It is marked
 * Serializable so it can be kept in session state, where UserUtility reads it.
 */
using System;

namespace Belvalia.WebLibrary.Session
{
    // Inheritance and serialization.    
    [Serializable]
    public class User
    {
        #region Private Properties

        /// <summary>
        /// The default 0 counts as not logged on; UserUtility.IsUserLoggedOn accepts only values
        /// above 0.
        /// </summary>
        private Int64 _UserId = 0;
        private String _LogOnId = string.Empty;

        #endregion

        #region Constructors

        public User() { }

        #endregion

        #region Public Properties

        public Int64 UserId
        {
            get
            {
                return _UserId;
            }

            set
            {
                _UserId = value;
            }
        }
            
        public string LogOnId
        {
            get
            {
                return _LogOnId;
            }

            set
            {
                _LogOnId = value;
            }
        }

        #endregion
    }
}
