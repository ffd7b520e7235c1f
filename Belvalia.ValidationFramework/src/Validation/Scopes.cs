/*
 * Validates scope record fields through static methods that each return string.Empty when the
 * value passes, or one ApplicationMessages text when it fails. Besides the id and text checks, it
 * checks that a scope has at least one reticle in an ArrayList.
 */
using System;
using System.Collections;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework.Validation
{
    /// <summary>
    /// This class will contain all the validation rules
    /// </summary>
    public sealed class Scopes
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Scopes()
        {
        }

        /// <summary>
        /// Scope IdValidate
        /// </summary>
        /// <param name="scopeId">The scope id.</param>
        public static string ScopeIdValidate(long scopeId)
        {
            string validationMessages = string.Empty;
            // Ids below 1 are rejected.
            if (scopeId <= 0)
            {
                validationMessages = ApplicationMessages.Scopes_ScopeIdRequired;
            }

            return validationMessages;
        }

        /// <summary>
        /// ScopeName Validate
        /// </summary>
        /// <param name="scopeName">Name of the scope.</param>
        public static string ScopeNameValidate(string scopeName)
        {
            string validationMessages = string.Empty;
            // Null or empty is reported as missing before the 100-character limit is tested.
            if (string.IsNullOrEmpty(scopeName))
            {
                validationMessages = ApplicationMessages.Scopes_ScopeNameRequired;
            }
            else
            {
                if (scopeName.Length > 100)
                {
                    validationMessages = ApplicationMessages.Scopes_ScopeNameLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// ScopeWebLink Validate
        /// </summary>
        /// <param name="scopeWebLink">The scope web link.</param>
        public static string ScopeWebLinkValidate(string scopeWebLink)
        {
            string validationMessages = string.Empty;
            if (string.IsNullOrEmpty(scopeWebLink))
            {
                validationMessages = ApplicationMessages.Scopes_ScopeWebLinkRequired;
            }
            else
            {
                // Web links may be up to 200 characters.
                if (scopeWebLink.Length > 200)
                {
                    validationMessages = ApplicationMessages.Scopes_ScopeWebLinkLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// ScopeReticles Validate
        /// </summary>
        /// <param name="scopeReticles">The scope reticles.</param>
        public static string ScopeReticlesValidate(ArrayList scopeReticles)
        {
            string validationMessages = string.Empty;
            // A null list and an empty list give the same message. The null test must come first
            // because Count cannot be read on null. A list with one element passes, whatever that
            // element is.
            if (scopeReticles == null)
            {
                validationMessages = ApplicationMessages.Scopes_ScopeReticlesRequired;
            }
            else
            {
                if (scopeReticles.Count <= 0)
                {
                    validationMessages = ApplicationMessages.Scopes_ScopeReticlesRequired;
                }
            }

            return validationMessages;
        }
    }
}
