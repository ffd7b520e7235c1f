/*
 * Static helpers that decide from a session object and the request's authentication flag whether a
 * user is logged on, and that format a display name. The session object must be a Session.User
 * whenever it is not null, because it is cast directly.
 */
using System;

namespace Belvalia.WebLibrary
{
    public sealed class UserUtility
    {
        #region Constructors

        private UserUtility() { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the session user's id only when IsUserLoggedOn agrees, and 0 otherwise. So 0
        /// means "nobody", whether the request is unauthenticated, the session is empty or the
        /// stored id is 0.
        /// </summary>
        public static long CurrentUserId(object sessionUser, bool isAuthenticated)
        {
            // Variables.
            long userId = 0;

            userId = 0;

            if (UserUtility.IsUserLoggedOn(sessionUser, isAuthenticated) == true)
            {
                userId = ((Session.User)sessionUser).UserId;
            }

            // Return statement.
            return userId;
        }

        /// <summary>
        /// True only when all three hold: the request is authenticated, the session object is
        /// present and its UserId is greater than 0. The empty branches leave the result false.
        /// </summary>
        public static Boolean IsUserLoggedOn(object sessionUser, bool isAuthenticated)
        {
            // Variables.
            Boolean isLoggedOn = false;

            if (isAuthenticated == false)
            {
                isLoggedOn = false;
            }

            else
            {
                if (sessionUser == null)
                {
                }

                else
                {
                    if (((Session.User)sessionUser).UserId <= 0)
                    {
                    }

                    else
                    {
                        isLoggedOn = true;
                    }
                }
            }

            // Return statement.
            return isLoggedOn;
        }

        /// <summary>
        /// Builds a name in the form "Last, First Middle" and skips any part that is null or empty.
        /// For example, ("F", "M", "L") gives "L, F M", ("F", "M", "") gives "F M", and only "M"
        /// gives "M".
        /// </summary>
        public static string GetUserName(string firstName, string middleName, string lastName)
        {
            // Variables.
            string userName = string.Empty;

            // See if name isn't null.
            if (!string.IsNullOrEmpty(lastName))
            {
                userName = lastName;
            }

            if (!string.IsNullOrEmpty(firstName))
            {
                if (string.IsNullOrEmpty(userName))
                {
                    userName = firstName;
                }

                else
                {
                    userName = userName + ", " + firstName;
                }
            }

            if (!string.IsNullOrEmpty(middleName))
            {
                if (string.IsNullOrEmpty(userName))
                {
                    userName = middleName;
                }

                else
                {
                    userName = userName + " " + middleName;
                }
            }

            // Return statement.
            return userName;
        }

        #endregion
    }
}
