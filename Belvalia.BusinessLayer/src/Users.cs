/*
 * Account operations for reading users, logging on and changing a password, built on a
 * salt-and-hash helper pair. CreateSalt makes random Base64 text and CreatePasswordHash appends it
 * to the password before hashing. UpdateUser calls both to store a fresh salt and hash, while
 * LogOn and UpdateUser check an entered password against the stored hash and salt through the
 * ValidationFramework. Every public operation validates its inputs first and reports failures as
 * ValidationException.
 */
using System;
using System.Transactions;
using System.Security.Cryptography;
using System.Web.Security;
using Belvalia.ModelLayer.Models;
using Belvalia.DataLayer;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.BusinessLayer;

namespace Belvalia.BusinessLayer
{
    public sealed class Users
    {
        /// <summary>
        /// Fills buffSize random bytes and returns them Base64-encoded, so the text is longer than
        /// the byte count. For example, 5 bytes become 8 characters: one 3-byte group gives 4
        /// characters, and the remaining 2 bytes give 3 characters plus one '=' pad. The finally
        /// block disposes the generator even when GetBytes throws.
        /// </summary>
        public static string CreateSalt(int buffSize)
        {
            RNGCryptoServiceProvider rng = null;

            try
            {
                rng = new RNGCryptoServiceProvider();
                byte[] buff = new byte[buffSize];
                rng.GetBytes(buff);
                return Convert.ToBase64String(buff);
            }
            finally
			{
				if ( rng != null )
				{
					rng.Dispose();
				}
			}        
        }

        /// <summary>
        /// Concatenates the password and then the salt, and returns FormsAuthentication's SHA1 hash
        /// of that text as a hexadecimal string. The order matters, because salt followed by
        /// password gives a different hash for the same inputs.
        /// </summary>
        public static string CreatePasswordHash(string password, string salt)
        {
            string temp = string.Empty;
            string hash = string.Empty;
            temp = (password + salt);
            hash = string.Empty;
            hash = FormsAuthentication.HashPasswordForStoringInConfigFile(temp, "SHA1");
            return hash;
        }

        private Users() { }

        /// <summary>
        /// Validates the id, then returns the data layer's result, which may be null for an unknown
        /// id; no not-found exception is raised here.
        /// </summary>
        public static User GetUser(long userId)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Users.UserIdValidate(userId);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            User user = DataLayer.Users.GetUser(userId);
            return user;
        }

        /// <summary>
        /// Overload that looks a user up by log-on id. LogOn relies on it and turns a null result
        /// into its generic failure.
        /// </summary>
        public static User GetUser(string logOnId)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Users.LogOnIdValidate(logOnId);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            User user = DataLayer.Users.GetUser(logOnId);
            return user;
        }

        public static User LogOn(
            string logOnId,
            string password)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Users.LogOnIdValidate(logOnId);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Users.PasswordValidate(password);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if ( !string.IsNullOrEmpty(validationMessage) )
            {
                throw new ValidationException(validationMessage);
            }

            // Check for existing user.
            User user = null;
            // Goes through the public GetUser overload, so the log-on id is validated a second
            // time before the lookup.
            user = GetUser(logOnId);

            // An unknown log-on id and a wrong password throw the same
            // Users_LogOnIdOrPasswordIncorrect message, so the caller cannot tell which part was
            // wrong.
            if ( user == null )
            {
                throw new ValidationException(ApplicationMessages.Users_LogOnIdOrPasswordIncorrect);
            }

            // Validate user and password.
            bool isPasswordValid = ValidationFramework.Validation.Users.IsPasswordValid(password, user.PasswordHash, user.PasswordSalt);

            if ( !isPasswordValid )
            {
                throw new ValidationException(ApplicationMessages.Users_LogOnIdOrPasswordIncorrect);
            }

			return user;
		}

        /// <summary>
        /// Changes a user's password. The steps run in this order: field validation, a match of the
        /// new and confirmation passwords, refusal of a new password equal to the old one, an
        /// existence check and verification of the current password. Only then are a new salt and
        /// hash generated and written in a transaction. Returns true when at least one row was
        /// updated.
        /// </summary>
        public static bool UpdateUser(
            long userId,
            string logOnId,
            string password,
            string newPassword,
            string confirmPassword)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Users.UserIdValidate(userId);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Users.LogOnIdValidate(logOnId);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Users.PasswordValidate(password);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Users.NewPasswordValidate(newPassword);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Users.ConfirmPasswordValidate(confirmPassword);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);
            
            if ( !string.IsNullOrEmpty(validationMessage) )
            {
                throw new ValidationException(validationMessage);
            }

            // The mismatch test comes first. With old 'b', new 'b' and confirmation 'c', the
            // confirmation message is thrown rather than the same-as-old message.
            if ( String.IsNullOrEmpty(validationMessage) )
            {
                if ( newPassword != confirmPassword )
                {
                    throw new ValidationException(ApplicationMessages.Users_PasswordConfirmationDoesNotMatch);
                }
                else if ( password == newPassword )
                {
                    throw new ValidationException(ApplicationMessages.Users_NewPasswordSameAsOld);
                }
            }

            // Check for user.
            User user = null;
            user = DataLayer.Users.GetUser(userId);

            if ( user == null )
            {
                throw new ValidationException(ApplicationMessages.Users_AccountNotFound);
            }

            // Validate user and password.
            bool isPasswordValid = ValidationFramework.Validation.Users.IsPasswordValid(password, user.PasswordHash, user.PasswordSalt);

            // Unlike LogOn, a wrong current password here gets its own message,
            // Users_PasswordIncorrect.
            if ( !isPasswordValid )
            {
                throw new ValidationException(ApplicationMessages.Users_PasswordIncorrect);
            }

            string passwordSalt = string.Empty;
            string passwordHash = string.Empty;

            // A new 5-byte salt (8 Base64 characters) is generated on every change, so the stored
            // salt and hash are replaced together.
            passwordSalt = CreateSalt(5);
            passwordHash = CreatePasswordHash(newPassword, passwordSalt);

            // Update user.
            bool userUpdated = false;

            try
            {
                using ( TransactionScope transactionScope = new TransactionScope() )
                {
                    int rowsAffected = 0;
                    // The logOnId is written along with the new hash and salt, together with the
                    // TimeModified read during the existence check. Zero affected rows skips
                    // Complete and returns false.
                    rowsAffected = DataLayer.Users.UpdateUser(userId, logOnId, passwordHash, passwordSalt, user.TimeModified);

                    if ( rowsAffected > 0 )
                    {
                        userUpdated = true;
                    }
                                        
                    if ( userUpdated )
                    {
                        transactionScope.Complete();
                    }
                }
            }
            catch ( TransactionAbortedException ) { return false; }
            catch { throw; }            

            return userUpdated;
        }
    }
}
