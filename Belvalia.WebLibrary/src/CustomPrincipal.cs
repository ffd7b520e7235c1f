using System;
using System.Linq;
using System.Security.Principal;
using System.Collections.Generic;

namespace Belvalia.WebLibrary
{
    /// <summary>
    /// Principal whose roles are copied and sorted once at construction and then checked by
    /// membership. It is serializable because the request thread's principal crosses into the
    /// host's application domain.
    /// </summary>
    [Serializable]
    public class CustomPrincipal : IPrincipal
    {
        #region Private Properties

        private IIdentity _Identity;
        private string[] _Roles;

        #endregion

        #region Constructors

        public CustomPrincipal(IIdentity identity, string[] roles)
        {
            // Variables.
            _Identity = identity;

            if (roles != null)
            {
                // The copy is one slot longer than the input, leaving a trailing null that
                // Array.Sort moves to the front; IsInRole(null) therefore returns true.
                _Roles = new string[roles.Length + 1];
                roles.CopyTo(_Roles, 0);
                Array.Sort(_Roles);
            }
        }

        #endregion

        #region Public Properties

        public IIdentity Identity
        {
            get
            {
                return _Identity;
            }
        }
     
        #endregion

        #region Public Methods

        /// <summary>
        /// When the constructor got null roles, _Roles stays null and this throws an
        /// ArgumentNullException.
        /// </summary>
        public Boolean IsInRole(string role)
        {
            if (_Roles.Contains(role))
            {
                return true;
            }

            else
            {
                return false;
            }
        }

        /// <summary>
        /// Requires every listed role; an empty list returns true, and a null list returns false.
        /// </summary>
        public Boolean IsInAllRoles(params string[] roles)
        {
            // Variables.
            string assignedRole;

            if (roles != null)
            {
                foreach (String assignedRoleIndex in roles)
                {
                    assignedRole = assignedRoleIndex;

                    if (!_Roles.Contains(assignedRole))
                    {
                        // User is not in ALL roles.
                        return false;
                    }
                }

                // User is in all roles.
                return true;
            }

            else
            {
                return false;
            }
        }

        /// <summary>
        /// True on the first matching role; an empty or null list returns false.
        /// </summary>
        public Boolean IsInAnyRoles(params string[] roles)
        {
            // Variables.
            string assignedRole;

            if (roles != null)
            {
                foreach (String assignedRoleIndex in roles)
                {
                    assignedRole = assignedRoleIndex;

                    if (_Roles.Contains(assignedRole))
                    {
                        // User is in ANY roles.
                        return true;
                    }
                }

                // User is not in ANY roles.
                return false;
            }

            else
            {
                return false;
            }
        }

        #endregion
    }
}
