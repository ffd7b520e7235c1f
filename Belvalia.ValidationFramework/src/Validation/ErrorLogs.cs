/*
 * Checks the fields of an error log entry. Each static method takes one value and returns
 * string.Empty when it is acceptable, or a single ApplicationMessages text when it is not. Text
 * fields are required first and then length-limited, with limits that differ by field. The methods
 * share no state and may be called in any order.
 */
using System;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework.Validation
{
    /// <summary>
    /// This class will contain all the validation rules
    /// </summary>
    public sealed class ErrorLogs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private ErrorLogs()
        {
        }

        /// <summary>
        /// ErrorLog IdValidate
        /// </summary>
        /// <param name="errorLogId">The error log id.</param>
        public static string ErrorLogIdValidate(long errorLogId)
        {
            string validationMessages = string.Empty;
            // Only positive ids pass; 0 and negatives return the required message.
            if (errorLogId <= 0)
            {
                validationMessages = ApplicationMessages.ErrorLogs_ErrorLogIdRequired;
            }

            return validationMessages;
        }

        /// <summary>
        /// BrowserType Validate
        /// </summary>
        /// <param name="browserType">Type of the browser.</param>
        public static string BrowserTypeValidate(string browserType)
        {
            string validationMessages = string.Empty;
            // Null or empty is tested first, so Length is only read on a non-null string.
            if (string.IsNullOrEmpty(browserType))
            {
                validationMessages = ApplicationMessages.ErrorLogs_BrowserTypeRequired;
            }
            else
            {
                // Browser type allows up to 200 characters.
                if (browserType.Length > 200)
                {
                    validationMessages = ApplicationMessages.ErrorLogs_BrowserTypeLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// IPAddress Validate
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        public static string IPAddressValidate(string ipAddress)
        {
            string validationMessages = string.Empty;
            // Missing means null or the empty string; whitespace-only text counts as present.
            if (string.IsNullOrEmpty(ipAddress))
            {
                validationMessages = ApplicationMessages.ErrorLogs_IPAddressRequired;
            }
            else
            {
                // The limit is 20 characters, measured as the string's Length. No format check is
                // made, so any text of 1 to 20 characters passes.
                if (ipAddress.Length > 20)
                {
                    validationMessages = ApplicationMessages.ErrorLogs_IPAddressLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// ErrorText Validate
        /// </summary>
        /// <param name="errorText">The error text .</param>
        public static string ErrorTextValidate(string errorText)
        {
            string validationMessages = string.Empty;
            if (string.IsNullOrEmpty(errorText))
            {
                validationMessages = ApplicationMessages.ErrorLogs_ErrorTextRequired;
            }
            else
            {
                // This is the largest limit in the class: up to 8000 characters passes and 8001
                // fails.
                if (errorText.Length > 8000)
                {
                    validationMessages = ApplicationMessages.ErrorLogs_ErrorTextLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// ErrorType Validate
        /// </summary>
        /// <param name="errorType">Type of the error.</param>
        public static string ErrorTypeValidate(string errorType)
        {
            string validationMessages = string.Empty;
            if (string.IsNullOrEmpty(errorType))
            {
                validationMessages = ApplicationMessages.ErrorLogs_ErrorTypeRequired;
            }
            else
            {
                // Error type allows up to 100 characters.
                if (errorType.Length > 100)
                {
                    validationMessages = ApplicationMessages.ErrorLogs_ErrorTypeLength;
                }
            }

            return validationMessages;
        }
    }
}
