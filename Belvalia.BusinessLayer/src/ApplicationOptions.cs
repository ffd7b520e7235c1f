using System.Transactions;

using Belvalia.DataLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ValidationFramework;
using Validation = Belvalia.ValidationFramework.Validation;

using ApplicationMessages = Belvalia.SharedLibrary.Resources.BusinessLayer.ApplicationMessages;

namespace Belvalia.BusinessLayer
{
    /// <summary>
    /// Static rules for the application option row, which holds the useAmmunitionG7 setting.
    /// </summary>
    public sealed class ApplicationOptions
    {
        #region Constructor

        private ApplicationOptions()
        {
        }

        #endregion

        #region Methods

        #region GetOptionByOptionId

        /// <summary>
        /// Returns a application option that matches the criteria.
        /// It will be either 1.
        /// </summary>
        /// <param name="optionId">Option Id must be either 1.</param>
        /// <returns>ApplicationOption</returns>
        public static ApplicationOption GetOptionByOptionId(long optionId)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            // The id is checked by the option validator before any read, so an id it rejects never
            // reaches the database.
            validationResult = Validation.ApplicationOptions.OptionIdValidate(optionId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // A valid id with no stored row returns null.
            ApplicationOption option = DataLayer.ApplicationOptions.GetOptionByOptionId(optionId);
            return option;
        }

        #endregion

        #region UpdateOption

        /// <summary>
        /// Updates an existing application options.
        /// It will be either 1.
        /// </summary>
        /// <param name="optionId">Option Id must be either 1.</param>
        /// <param name="useAmmunitionG7">Will either be true or false.</param>
        /// <returns>True/False depending on if the Application Option was updated or not.</returns>
        public static bool UpdateOption(long optionId, bool useAmmunitionG7)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
           
            validationResult = Validation.ApplicationOptions.OptionIdValidate(optionId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            ApplicationOption option = null;

            // The option must already exist; this method only updates it and throws if the row is
            // missing.
            option = DataLayer.ApplicationOptions.GetOptionByOptionId(optionId);
            if (option == null)
            {
                throw new ValidationException(ApplicationMessages.ApplicationOptions_OptionNotFound);
            }

            // Database Call
            bool result = false;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // Only useAmmunitionG7 changes; the TimeModified read above goes with it, so a
                    // concurrent change yields zero rows and a false return.
                    numRecords = DataLayer.ApplicationOptions.UpdateOption(optionId, useAmmunitionG7, option.TimeModified);
                    if (numRecords > 0)
                    {
                        result = true;
                    }

                    if (result)
                    {
                        scope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException)
            {
                return false;
            }
            catch
            {
                throw;
            }

            return result;
        }

        #endregion

        #endregion
    }
}
