/*
 * Validates user account fields and checks a password against a stored hash and salt. The field
 * methods each take one value and return string.Empty or one ApplicationMessages text.
 * IsPasswordValid instead returns a bool and produces no message. All the text fields here share a
 * 50-character limit, and none of the methods keep state between calls.
 */
using System;
using System.Web.Security;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework.Validation
{
    /// <summary>
    /// This class will contain all the validation rules
    /// </summary>
    public sealed class Users
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Users()
        {
        }

        /// <summary>
        /// User IdValidate
        /// </summary>
        /// <param name="userId">The user id.</param>
        public static string UserIdValidate(long userId)
        {
            string validationMessages = string.Empty;
            // Zero and negative ids fail.
            if (userId <= 0)
            {
                validationMessages = ApplicationMessages.Users_UserIdRequired;
            }

            return validationMessages;
        }

        /// <summary>
        /// LogOnId Validate
        /// </summary>
        /// <param name="logOnId">The log on id.</param>
        public static string LogOnIdValidate(string logOnId)
        {
            string validationMessages = string.Empty;
            // Null or empty is reported as missing before the 50-character limit is read.
            if (string.IsNullOrEmpty(logOnId))
            {
                validationMessages = ApplicationMessages.Users_LogOnIdRequired;
            }
            else
            {
                if (logOnId.Length > 50)
                {
                    validationMessages = ApplicationMessages.Users_LogOnIdLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// PasswordHash Validate
        /// </summary>
        /// <param name="passwordHash">The password hash.</param>
        public static string PasswordHashValidate(string passwordHash)
        {
            string validationMessages = string.Empty;
            if (string.IsNullOrEmpty(passwordHash))
            {
                validationMessages = ApplicationMessages.Users_PasswordHashRequired;
            }
            else
            {
                // The stored hash may be up to 50 characters; a SHA1 hash as produced in
                // IsPasswordValid is 40 hexadecimal characters, so it fits.
                if (passwordHash.Length > 50)
                {
                    validationMessages = ApplicationMessages.Users_PasswordHashLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// PasswordSalt Validate
        /// </summary>
        /// <param name="passwordSalt">The password salt.</param>
        public static string PasswordSaltValidate(string passwordSalt)
        {
            string validationMessages = string.Empty;
            // A whitespace-only salt counts as present and is judged only by length.
            if (string.IsNullOrEmpty(passwordSalt))
            {
                validationMessages = ApplicationMessages.Users_PasswordSaltRequired;
            }
            else
            {
                if (passwordSalt.Length > 50)
                {
                    validationMessages = ApplicationMessages.Users_PasswordSaltLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// Password Validate
        /// </summary>
        /// <param name="password">The password.</param>
        public static string PasswordValidate(string password)
        {
            string validationMessages = string.Empty;
            if (string.IsNullOrEmpty(password))
            {
                validationMessages = ApplicationMessages.Users_PasswordRequired;
            }
            else
            {
                // The password allows up to 50 characters: 50 passes and 51 returns the length
                // message.
                if (password.Length > 50)
                {
                    validationMessages = ApplicationMessages.Users_PasswordLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// Determines whether the password is valid given the salt and hash.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="passwordHash">The password hash.</param>
        /// <param name="passwordSalt">The password salt.</param>
        /// <returns>
        ///     <c>true</c> if [is password valid] [the specified password]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPasswordValid(string password, string passwordHash, string passwordSalt)
        {
            string generatedHash = null;
            string inputPassword = null;
            bool isValid = false;

            isValid = false;

            // Each of the three inputs is required; any null or empty one returns false before
            // hashing is attempted.
            if (string.IsNullOrEmpty(password))
            {
                return false;
            }

            if (string.IsNullOrEmpty(passwordHash))
            {
                return false;
            }

            if (string.IsNullOrEmpty(passwordSalt))
            {
                return false;
            }
            // The salt is appended after the password, so the stored hash matches only if it was
            // built from the same order, password then salt.
            inputPassword = password + passwordSalt;
            // FormsAuthentication.HashPasswordForStoringInConfigFile with "SHA1" returns the
            // digest as uppercase hexadecimal text, 40 characters long.
            generatedHash = FormsAuthentication.HashPasswordForStoringInConfigFile(inputPassword, "SHA1");
            // string.Equals here is an ordinal, case-sensitive comparison, so a stored hash
            // written in lowercase hex would not match even when the digest is the same.
            isValid = generatedHash.Equals(passwordHash);
            if (isValid)
            {
                isValid = true;
            }

            // Only an exact match between the generated and stored hash returns true.
            return isValid;
        }

        /// <summary>
        /// New Password Validate
        /// </summary>
        /// <param name="newPassword">The new password.</param>
        public static string NewPasswordValidate(string newPassword)
        {
            string validationMessages = string.Empty;
            // The new password follows the same missing and 50-character rules as
            // PasswordValidate, with its own messages.
            if (string.IsNullOrEmpty(newPassword))
            {
                validationMessages = ApplicationMessages.Users_NewPasswordRequired;
            }
            else
            {
                if (newPassword.Length > 50)
                {
                    validationMessages = ApplicationMessages.Users_NewPasswordLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// Confirm Password Validate
        /// </summary>
        /// <param name="confirmPassword">The confirm password.</param>
        public static string ConfirmPasswordValidate(string confirmPassword)
        {
            string validationMessages = string.Empty;
            // Only presence and a 50-character limit are checked here; the value is not compared
            // with any other field.
            if (string.IsNullOrEmpty(confirmPassword))
            {
                validationMessages = ApplicationMessages.Users_ConfirmPasswordRequired;
            }
            else
            {
                if (confirmPassword.Length > 50)
                {
                    validationMessages = ApplicationMessages.Users_ConfirmPasswordLength;
                }
            }

            return validationMessages;
        }
    }
}
