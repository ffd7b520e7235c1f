using System;
using System.Web.Security;
using Belvalia.ValidationFramework.Validation;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework
{
    /// <summary>
    /// Utility helper class, contains common application methods.
    /// </summary>
    public sealed class Utility
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Utility()
        {
        }

        /// <summary>
        /// Determines whether the specified expression is date.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>
        /// 	<c>true</c> if the specified expression is date; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDate(object expression)
        {
            // A boxed DateTime is accepted without parsing. Any other non-string object, such as a
            // boxed number, fails the string cast below and returns false.
            if (expression is DateTime)
            {
                if (expression == null)
                {
                    return false;
                }

                return true;
            }

            // "as" yields null for null or non-string input, so those cases fall into the empty
            // check and return false.
            string expressionString = expression as string;
            if (string.IsNullOrEmpty(expressionString))
            {
                return false;
            }

            DateTime outDateTime;
            // This TryParse overload uses the current thread culture, so the same text can pass
            // under one culture and fail under another.
            return DateTime.TryParse(expressionString, out outDateTime);
        }

        /// <summary>
        /// Gets the validation message.
        /// </summary>
        /// <param name="newValidationMessage">The new validation message.</param>
        /// <param name="validationMessage">The validation message.</param>
        public static string GetValidationMessage(string newValidationMessage, string validationMessage)
        {
            // A null or empty new message is skipped, so no stray "|" is added. Messages are
            // joined with "|": "A" then "B" gives "A|B", and a null start with "A" gives "A". If
            // both are null or empty, validationMessage comes back unchanged and may be null.
            if (!string.IsNullOrEmpty(newValidationMessage))
            {
                if (string.IsNullOrEmpty(validationMessage))
                {
                    validationMessage = newValidationMessage;
                }
                else
                {
                    validationMessage = validationMessage + "|" + newValidationMessage;
                }
            }

            return validationMessage;
        }
    }
}
