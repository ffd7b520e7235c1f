/*
 * Validates bullet record fields, one value per static call, returning string.Empty on success or
 * one ApplicationMessages text on failure. No state is kept between calls, so each check stands
 * alone and the order of calls does not matter. Text fields fail first on null or empty and then
 * on length. Numeric fields fail outside an inclusive range, and each range uses the same message
 * for both ends.
 */
using System;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework.Validation
{
    /// <summary>
    /// This class will contain all the validation rules
    /// </summary>
    public sealed class Bullets
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Bullets()
        {
        }

        /// <summary>
        /// Bullet IdValidate
        /// </summary>
        /// <param name="bulletId">The bullet id.</param>
        public static string BulletIdValidate(long bulletId)
        {
            string validationMessages = string.Empty;
            // Zero and negatives are rejected; any id of 1 or more returns the empty string.
            if (bulletId <= 0)
            {
                validationMessages = ApplicationMessages.Bullets_BulletIdRequired;
            }

            return validationMessages;
        }

        /// <summary>
        /// BulletCaliber Validate
        /// </summary>
        /// <param name="bulletCaliber">The bullet caliber.</param>
        public static string BulletCaliberValidate(decimal bulletCaliber)
        {
            string validationMessages = string.Empty;
            // Convert.ToDecimal on the double 0.14 gives the decimal 0.14, so the inclusive range
            // is 0.14 to 0.52: 0.14 and 0.52 pass, while 0.13 and 0.53 fail.
            if (bulletCaliber < Convert.ToDecimal(0.14))
            {
                validationMessages = ApplicationMessages.Bullets_BulletCaliberRequired;
            }
            else
            {
                if (bulletCaliber > Convert.ToDecimal(0.52))
                {
                    // A value above the range reuses the required message rather than a separate
                    // one.
                    validationMessages = ApplicationMessages.Bullets_BulletCaliberRequired;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// BulletWeight Validate
        /// </summary>
        /// <param name="bulletWeight">The bullet weight.</param>
        public static string BulletWeightValidate(decimal bulletWeight)
        {
            string validationMessages = string.Empty;
            // Weight is accepted from 10 to 1200 inclusive, the same bounds as the ammunition
            // weight check.
            if (bulletWeight < 10)
            {
                validationMessages = ApplicationMessages.Bullets_BulletWeightRequired;
            }
            else
            {
                if (bulletWeight > 1200)
                {
                    validationMessages = ApplicationMessages.Bullets_BulletWeightRequired;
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
            // The null-or-empty test runs before Length, so a null name yields the required
            // message instead of an exception.
            if (string.IsNullOrEmpty(manufacturerName))
            {
                validationMessages = ApplicationMessages.Bullets_ManufacturerNameRequired;
            }
            else
            {
                if (manufacturerName.Length > 100)
                {
                    validationMessages = ApplicationMessages.Bullets_ManufacturerNameLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// BulletType Validate
        /// </summary>
        /// <param name="bulletType">Type of the bullet.</param>
        public static string BulletTypeValidate(string bulletType)
        {
            string validationMessages = string.Empty;
            // A type of only whitespace is neither null nor empty, so it passes the presence test
            // and is judged only by length.
            if (string.IsNullOrEmpty(bulletType))
            {
                validationMessages = ApplicationMessages.Bullets_BulletTypeRequired;
            }
            else
            {
                // The limit is 100 characters; 101 returns the length message.
                if (bulletType.Length > 100)
                {
                    validationMessages = ApplicationMessages.Bullets_BulletTypeLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// BulletSource Validate
        /// </summary>
        /// <param name="bulletSource">The bullet source.</param>
        public static string BulletSourceValidate(string bulletSource)
        {
            string validationMessages = string.Empty;
            if (string.IsNullOrEmpty(bulletSource))
            {
                validationMessages = ApplicationMessages.Bullets_BulletSourceRequired;
            }
            else
            {
                // This field has a tighter limit of 20 characters: a 20-character source passes
                // and a 21-character one fails.
                if (bulletSource.Length > 20)
                {
                    validationMessages = ApplicationMessages.Bullets_BulletSourceLength;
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
            // Negative values fail and zero passes; the upper bound 1.25 is itself allowed.
            if (g1BallisticCoefficient < 0)
            {
                validationMessages = ApplicationMessages.Bullets_G1BallisticCoefficientRequired;
            }
            else
            {
                if (g1BallisticCoefficient > Convert.ToDecimal(1.25))
                {
                    validationMessages = ApplicationMessages.Bullets_G1BallisticCoefficientRequired;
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
            // Checked against the same 0 to 1.25 range as the G1 coefficient, with its own
            // message.
            if (g7BallisticCoefficient < 0)
            {
                validationMessages = ApplicationMessages.Bullets_G7BallisticCoefficientRequired;
            }
            else
            {
                if (g7BallisticCoefficient > Convert.ToDecimal(1.25))
                {
                    validationMessages = ApplicationMessages.Bullets_G7BallisticCoefficientRequired;
                }
            }

            return validationMessages;
        }
    }
}
