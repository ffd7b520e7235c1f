using System.Collections.Generic;
using System.Transactions;

using Belvalia.DataLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ValidationFramework;
using Validation = Belvalia.ValidationFramework.Validation;

using ApplicationMessages = Belvalia.SharedLibrary.Resources.BusinessLayer.ApplicationMessages;

namespace Belvalia.BusinessLayer
{
    /// <summary>
    /// Static business rules for ammunition loads; uniqueness covers all seven descriptive values
    /// together, so two loads that differ in any one of them are both allowed.
    /// </summary>
    public sealed class Ammunition
    {
        #region Constructor

        /// <summary>
        /// The private constructor keeps callers on the static members.
        /// </summary>
        private Ammunition()
        {
        }

        #endregion

        #region Methods

        #region InsertAmmunition

        /// <summary>
        /// Inserts new ammunition into the database.
        /// Ammunition must be unique, but for a combination of cartridge, ammunitionWeight, manufacturerName, 
        /// ammunitionDescription, g1BallisticCoefficient, g7BallisticCoefficient and muzzleVelocity.
        /// </summary>
        /// <param name="cartridge">Cartridge is required and cannot be more than 64 chars.</param>
        /// <param name="ammunitionWeight">Ammunition Weight cannot be less than 0 or more than 9999.99.</param>
        /// <param name="manufacturerName">Manufacturer Name is required and cannot be more than 64 chars.</param>
        /// <param name="ammunitionDescription">Ammunition Description is required and cannot be more than 128 chars.</param>
        /// <param name="g1BallisticCoefficient">G1 Ballistic Coefficient cannot be less than 0 or more than 9999.9999.</param>
        /// <param name="g7BallisticCoefficient">G7 Ballistic Coefficient cannot be less than 0 or more than 9999.9999.</param>
        /// <param name="muzzleVelocity">Muzzle Velocity cannot be less than 0 or more than 9999.99.</param>
        /// <returns>True/False depending on if the Ammunition was inserted or not.</returns>
        public static bool InsertAmmunition(string cartridge, decimal ammunitionWeight, string manufacturerName,
                                            string ammunitionDescription, decimal g1BallisticCoefficient,
                                            decimal g7BallisticCoefficient, decimal muzzleVelocity)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            // All seven validators run before any check, so one exception lists every bad value;
            // for example a blank cartridge and a negative muzzle velocity are reported together.
            validationResult = Validation.Ammunition.CartridgeValidate(cartridge);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.AmmunitionWeightValidate(ammunitionWeight);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.ManufacturerNameValidate(manufacturerName);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.AmmunitionDescriptionValidate(ammunitionDescription);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.G1BallisticCoefficientValidate(g1BallisticCoefficient);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.G7BallisticCoefficientValidate(g7BallisticCoefficient);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.MuzzleVelocityValidate(muzzleVelocity);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            Belvalia.ModelLayer.Models.Ammunition ammunition = null;

            // A load counts as a duplicate only when all seven values match an existing row; this
            // read runs outside the transaction below.
            ammunition = DataLayer.Ammunition.CheckForIdenticalAmmunition(cartridge, ammunitionWeight, manufacturerName, ammunitionDescription,
                                                                          g1BallisticCoefficient, g7BallisticCoefficient, muzzleVelocity);
            if (ammunition != null)
            {
                throw new ValidationException(ApplicationMessages.Ammunition_AmmunitionAlreadyExists);
            }

            // Database Call
            bool result = false;
            // Only TransactionAbortedException becomes false; the bare catch rethrows everything
            // else as is.
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // A row count of zero leaves the scope uncompleted, so nothing is committed
                    // and false is returned.
                    numRecords = DataLayer.Ammunition.InsertAmmunition(cartridge, ammunitionWeight, manufacturerName, ammunitionDescription,
                                                                       g1BallisticCoefficient, g7BallisticCoefficient, muzzleVelocity);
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

        #region GetAllAmmunition

        /// <summary>
        /// Gets all Ammunition.
        /// </summary>
        /// <returns>Ammunition</returns>
        public static IList<Belvalia.ModelLayer.Models.Ammunition> GetAllAmmunition()
        {
            // No validation or filtering here; the data layer list is returned as is.
            IList<Belvalia.ModelLayer.Models.Ammunition> ammunition = DataLayer.Ammunition.GetAllAmmunition();
            return ammunition;
        }

        #endregion

        #region GetG1AmmunitionByManufacturer

        /// <summary>
        /// Gets all G1 Ammunition (G1 Ballistic Coefficient >0) for a manufacturer.
        /// </summary>
        /// <param name="manufacturerName">Manufacturer Name is required and cannot be more than 64 chars.</param>
        /// <returns>Ammunition</returns>
        public static IList<Belvalia.ModelLayer.Models.Ammunition> GetG1AmmunitionByManufacturer(string manufacturerName)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult = Validation.Ammunition.ManufacturerNameValidate(manufacturerName);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Only the manufacturer name is checked here; which rows count as G1 loads is decided
            // by the data layer call.
            IList<Belvalia.ModelLayer.Models.Ammunition> ammunition = DataLayer.Ammunition.GetG1AmmunitionByManufacturer(manufacturerName);
            return ammunition;
        }

        #endregion

        #region GetG7AmmunitionByManufacturer

        /// <summary>
        /// Gets all G7 Ammunition (G7 Ballistic Coefficient >0) for a manufacturer.
        /// </summary>
        /// <param name="manufacturerName">Manufacturer Name is required and cannot be more than 64 chars.</param>
        /// <returns>Ammunition</returns>
        public static IList<Belvalia.ModelLayer.Models.Ammunition> GetG7AmmunitionByManufacturer(string manufacturerName)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult = Validation.Ammunition.ManufacturerNameValidate(manufacturerName);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Matches the G1 lookup, with the data layer call choosing G7 loads.
            IList<Belvalia.ModelLayer.Models.Ammunition> ammunition = DataLayer.Ammunition.GetG7AmmunitionByManufacturer(manufacturerName);
            return ammunition;
        }

        #endregion

        #region GetAmmunitionByAmmunitionId

        /// <summary>
        /// Returns a ammunition that matches the criteria.
        /// </summary>
        /// <param name="ammunitionId">Ammunition Id must be a positive number.</param>
        /// <returns>Ammunition</returns>
        public static Belvalia.ModelLayer.Models.Ammunition GetAmmunitionByAmmunitionId(long ammunitionId)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult = Validation.Ammunition.AmmunitionIdValidate(ammunitionId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // A valid id with no stored row returns null instead of throwing.
            Belvalia.ModelLayer.Models.Ammunition ammunition = DataLayer.Ammunition.GetAmmunitionByAmmunitionId(ammunitionId);
            return ammunition;
        }

        #endregion

        #region DeleteAmmunition

        /// <summary>
        /// Deletes a particular Ammunition.
        /// </summary>
        /// <param name="ammunitionId">Ammunition Id must be a positive number.</param>
        /// <returns>True/False depending on if the Ammunition was deleted or not.</returns>
        public static bool DeleteAmmunition(long ammunitionId)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult = Validation.Ammunition.AmmunitionIdValidate(ammunitionId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            Belvalia.ModelLayer.Models.Ammunition ammunition = null;

            // The stored row supplies the TimeModified for the delete, and a missing row throws
            // rather than returning false.
            ammunition = DataLayer.Ammunition.GetAmmunitionByAmmunitionId(ammunitionId);
            if (ammunition == null)
            {
                throw new ValidationException(ApplicationMessages.Ammunition_AmmunitionNotFound);
            }

            // Database Call
            bool result = false;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // The TimeModified read before the transaction goes with the delete, so a row
                    // changed in between gives zero rows and a false return.
                    numRecords = DataLayer.Ammunition.DeleteAmmunition(ammunitionId, ammunition.TimeModified);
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

        #region UpdateAmmunition

        /// <summary>
        /// Updates an existing Ammunition.
        /// </summary>
        /// <param name="ammunitionId">Ammunition Id must be a positive number.</param>
        /// <param name="cartridge">Cartridge is required and cannot be more than 64 chars.</param>
        /// <param name="ammunitionWeight">Ammunition Weight cannot be less than 0 or more than 9999.99.</param>
        /// <param name="manufacturerName">Manufacturer Name is required and cannot be more than 64 chars.</param>
        /// <param name="ammunitionDescription">Ammunition Description is required and cannot be more than 128 chars.</param>
        /// <param name="g1BallisticCoefficient">G1 Ballistic Coefficient cannot be less than 0 or more than 9999.9999.</param>
        /// <param name="g7BallisticCoefficient">G7 Ballistic Coefficient cannot be less than 0 or more than 9999.9999.</param>
        /// <param name="muzzleVelocity">Muzzle Velocity cannot be less than 0 or more than 9999.99.</param>
        /// <returns>True/False depending on if the Ammunition was updated or not.</returns>
        public static bool UpdateAmmunition(long ammunitionId, string cartridge,
                                                 decimal ammunitionWeight, string manufacturerName, string ammunitionDescription,
                                                 decimal g1BallisticCoefficient, decimal g7BallisticCoefficient, 
                                                 decimal muzzleVelocity)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            
            // The id is validated with the other fields, so a bad id and bad field values come
            // back in one message.
            validationResult = Validation.Ammunition.AmmunitionIdValidate(ammunitionId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.CartridgeValidate(cartridge);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.AmmunitionWeightValidate(ammunitionWeight);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.ManufacturerNameValidate(manufacturerName);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.AmmunitionDescriptionValidate(ammunitionDescription);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.G1BallisticCoefficientValidate(g1BallisticCoefficient);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.G7BallisticCoefficientValidate(g7BallisticCoefficient);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Ammunition.MuzzleVelocityValidate(muzzleVelocity);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            Belvalia.ModelLayer.Models.Ammunition ammunition = null;

            // An identical load with a different id blocks the update; a match on this same id
            // means the values are unchanged and the save goes ahead.
            ammunition = DataLayer.Ammunition.CheckForIdenticalAmmunition(cartridge, ammunitionWeight, manufacturerName, ammunitionDescription,
                                                                          g1BallisticCoefficient, g7BallisticCoefficient, muzzleVelocity);
            if (ammunition != null)
            {
                // if this record is really different, throw error

                // if not, just move on since we are saving "same to same" but not throwing errors
                if (ammunition.AmmunitionId != ammunitionId)
                {
                    throw new ValidationException(ApplicationMessages.Ammunition_AmmunitionAlreadyExists);
                }
            }

            // The same variable now holds the row being updated, whose TimeModified the update
            // uses.
            ammunition = DataLayer.Ammunition.GetAmmunitionByAmmunitionId(ammunitionId);
            if (ammunition == null)
            {
                throw new ValidationException(ApplicationMessages.Ammunition_AmmunitionNotFound);
            }

            // Database Call
            bool result = false;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // Passing the earlier TimeModified means a concurrent change yields zero rows,
                    // so the scope is not completed and false is returned.
                    numRecords = DataLayer.Ammunition.UpdateAmmunition(ammunitionId, cartridge, ammunitionWeight, manufacturerName, 
                                                                       ammunitionDescription, g1BallisticCoefficient, 
                                                                       g7BallisticCoefficient, muzzleVelocity, 
                                                                       ammunition.TimeModified);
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
