/*
 * Checks single fields of an ammunition record one at a time. Each static method takes one value
 * and returns string.Empty when the value passes, or one localized message from
 * ApplicationMessages when it fails. The methods share no state and can be called in any order. A
 * caller gathering several results can join them with Utility.GetValidationMessage, which skips
 * empty results and separates the rest with a pipe. String fields are checked for presence before
 * length, and numeric fields against inclusive lower and upper bounds.
 */
using System;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework.Validation
{
    /// <summary>
    /// This class will contain all the validation rules
    /// </summary>
    public sealed class Ammunition
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Ammunition()
        {
        }

        /// <summary>
        /// Ammunition IdValidate
        /// </summary>
        /// <param name="ammunitionId">The ammunition id.</param>
        public static string AmmunitionIdValidate(long ammunitionId)
        {
            string validationMessages = string.Empty;
            // Ids must be positive: 0 or any negative value yields the required message, while 1
            // and above return the empty string.
            if (ammunitionId <= 0)
            {
                validationMessages = ApplicationMessages.Ammunition_AmmunitionIdRequired;
            }

            return validationMessages;
        }

        /// <summary>
        /// Cartridge Validate
        /// </summary>
        /// <param name="cartridge">The cartridge.</param>
        public static string CartridgeValidate(string cartridge)
        {
            string validationMessages = string.Empty;
            // Null and the empty string both count as missing, and this test comes first so that
            // Length is never read on null. A value of only spaces is not missing and is judged by
            // its length alone.
            if (string.IsNullOrEmpty(cartridge))
            {
                validationMessages = ApplicationMessages.Ammunition_CartridgeRequired;
            }
            else
            {
                // Up to 100 characters passes, so a 100-character cartridge returns empty and a
                // 101-character one returns the length message.
                if (cartridge.Length > 100)
                {
                    validationMessages = ApplicationMessages.Ammunition_CartridgeLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// AmmunitionWeight Validate
        /// </summary>
        /// <param name="ammunitionWeight">The ammunition weight.</param>
        public static string AmmunitionWeightValidate(decimal ammunitionWeight)
        {
            string validationMessages = string.Empty;
            // Both bounds are inclusive: 10 and 1200 pass, while 9.99 or 1200.01 fail.
            if (ammunitionWeight < 10)
            {
                // The same message is returned below and above the range, so the result does not
                // tell a caller which bound was crossed.
                validationMessages = ApplicationMessages.Ammunition_AmmunitionWeightRequired;
            }
            else
            {
                if (ammunitionWeight > 1200)
                {
                    validationMessages = ApplicationMessages.Ammunition_AmmunitionWeightRequired;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// ManufacturerName Validate
        /// </summary>
        /// <param name="manufacturerName">Name of the manufacturer.</param>
        public static string ManufacturerNameValidate(string manufacturerName)
        {
            string validationMessages = string.Empty;
            // Same missing and 100-character rules as CartridgeValidate, but reporting the
            // manufacturer messages.
            if (string.IsNullOrEmpty(manufacturerName))
            {
                validationMessages = ApplicationMessages.Ammunition_ManufacturerNameRequired;
            }
            else
            {
                if (manufacturerName.Length > 100)
                {
                    validationMessages = ApplicationMessages.Ammunition_ManufacturerNameLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// AmmunitionDescription Validate
        /// </summary>
        /// <param name="ammunitionDescription">The ammunition description.</param>
        public static string AmmunitionDescriptionValidate(string ammunitionDescription)
        {
            string validationMessages = string.Empty;
            // Whitespace-only text is neither null nor empty, so it passes this test and is judged
            // only by its length.
            if (string.IsNullOrEmpty(ammunitionDescription))
            {
                validationMessages = ApplicationMessages.Ammunition_AmmunitionDescriptionRequired;
            }
            else
            {
                if (ammunitionDescription.Length > 100)
                {
                    validationMessages = ApplicationMessages.Ammunition_AmmunitionDescriptionLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// G1BallisticCoefficient Validate
        /// </summary>
        /// <param name="g1BallisticCoefficient">The g1 ballistic coefficient.</param>
        public static string G1BallisticCoefficientValidate(decimal g1BallisticCoefficient)
        {
            string validationMessages = string.Empty;
            // Accepts 0 through 1.25 inclusive; unlike the id checks, zero itself passes.
            if (g1BallisticCoefficient < 0)
            {
                validationMessages = ApplicationMessages.Ammunition_G1BallisticCoefficientRequired;
            }
            else
            {
                // Convert.ToDecimal turns the double literal 1.25 into the decimal 1.25, so 1.25
                // passes and 1.26 fails.
                if (g1BallisticCoefficient > Convert.ToDecimal(1.25))
                {
                    validationMessages = ApplicationMessages.Ammunition_G1BallisticCoefficientRequired;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// G7BallisticCoefficient Validate
        /// </summary>
        /// <param name="g7BallisticCoefficient">The g7 ballistic coefficient.</param>
        public static string G7BallisticCoefficientValidate(decimal g7BallisticCoefficient)
        {
            string validationMessages = string.Empty;
            // Same 0 to 1.25 range as the G1 check, with a single message for both ends.
            if (g7BallisticCoefficient < 0)
            {
                validationMessages = ApplicationMessages.Ammunition_G7BallisticCoefficientRequired;
            }
            else
            {
                if (g7BallisticCoefficient > Convert.ToDecimal(1.25))
                {
                    validationMessages = ApplicationMessages.Ammunition_G7BallisticCoefficientRequired;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// MuzzleVelocity Validate
        /// </summary>
        /// <param name="muzzleVelocity">The muzzle velocity.</param>
        public static string MuzzleVelocityValidate(decimal muzzleVelocity)
        {
            string validationMessages = string.Empty;
            // Inclusive range 400 to 5000: 399 and 5001 fail, both with the same message.
            if (muzzleVelocity < 400)
            {
                validationMessages = ApplicationMessages.Ammunition_MuzzleVelocityRequired;
            }
            else
            {
                if (muzzleVelocity > 5000)
                {
                    validationMessages = ApplicationMessages.Ammunition_MuzzleVelocityRequired;
                }
            }

            return validationMessages;
        }
    }
}
