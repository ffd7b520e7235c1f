/*
 * Validates the fields of a reticle record through independent static methods. Each takes one
 * value and returns string.Empty when it passes, or one ApplicationMessages text when it fails.
 * Two of the checks are for ids, four are for required text fields capped at 100 or 200
 * characters, and two are for numeric values limited to 0 through 100. Nothing is shared between
 * the methods, so they can run in any order and their results can be combined, for example with
 * Utility.GetValidationMessage.
 */
using System;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework.Validation
{
    /// <summary>
    /// This class will contain all the validation rules
    /// </summary>
    public sealed class Reticles
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Reticles()
        {
        }

        /// <summary>
        /// Reticle IdValidate
        /// </summary>
        /// <param name="reticleId">The reticle id.</param>
        public static string ReticleIdValidate(long reticleId)
        {
            string validationMessages = string.Empty;
            // Zero and negative ids are rejected.
            if (reticleId <= 0)
            {
                validationMessages = ApplicationMessages.Reticles_ReticleIdRequired;
            }

            return validationMessages;
        }

        /// <summary>
        /// ReticleName Validate
        /// </summary>
        /// <param name="reticleName">Name of the reticle.</param>
        public static string ReticleNameValidate(string reticleName)
        {
            string validationMessages = string.Empty;
            // Null or empty is reported as missing before the length test, which would otherwise
            // read Length on null.
            if (string.IsNullOrEmpty(reticleName))
            {
                validationMessages = ApplicationMessages.Reticles_ReticleNameRequired;
            }
            else
            {
                // The name may be up to 100 characters.
                if (reticleName.Length > 100)
                {
                    validationMessages = ApplicationMessages.Reticles_ReticleNameLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// ReticleImage Validate
        /// </summary>
        /// <param name="reticleImage">The reticle image.</param>
        public static string ReticleImageValidate(string reticleImage)
        {
            string validationMessages = string.Empty;
            if (string.IsNullOrEmpty(reticleImage))
            {
                validationMessages = ApplicationMessages.Reticles_ReticleImageRequired;
            }
            else
            {
                // The image value is only checked for length, up to 100 characters; its content
                // and format are not examined.
                if (reticleImage.Length > 100)
                {
                    validationMessages = ApplicationMessages.Reticles_ReticleImageLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// ReticleWebLink Validate
        /// </summary>
        /// <param name="reticleWebLink">The reticle web link.</param>
        public static string ReticleWebLinkValidate(string reticleWebLink)
        {
            string validationMessages = string.Empty;
            // Whitespace-only text counts as present and passes this test.
            if (string.IsNullOrEmpty(reticleWebLink))
            {
                validationMessages = ApplicationMessages.Reticles_ReticleWebLinkRequired;
            }
            else
            {
                // Web links allow up to 200 characters, twice the name limit, and no URL format is
                // checked.
                if (reticleWebLink.Length > 200)
                {
                    validationMessages = ApplicationMessages.Reticles_ReticleWebLinkLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// ReticleDetailLink Validate
        /// </summary>
        /// <param name="reticleDetailLink">The reticle detail link.</param>
        public static string ReticleDetailLinkValidate(string reticleDetailLink)
        {
            string validationMessages = string.Empty;
            if (string.IsNullOrEmpty(reticleDetailLink))
            {
                validationMessages = ApplicationMessages.Reticles_ReticleDetailLinkRequired;
            }
            else
            {
                // Same 200-character limit as the web link.
                if (reticleDetailLink.Length > 200)
                {
                    validationMessages = ApplicationMessages.Reticles_ReticleDetailLinkLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// Rho Validate
        /// </summary>
        /// <param name="rho">The rho.</param>
        public static string RhoValidate(decimal rho)
        {
            string validationMessages = string.Empty;
            // Inclusive range 0 to 100: 0 and 100 pass, while -1 and 100.5 fail with one shared
            // message.
            if (rho < 0)
            {
                validationMessages = ApplicationMessages.Reticles_RhoRequired;
            }
            else
            {
                if (rho > Convert.ToDecimal(100))
                {
                    validationMessages = ApplicationMessages.Reticles_RhoRequired;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// Shi Validate
        /// </summary>
        /// <param name="shi">The shi.</param>
        public static string ShiValidate(decimal shi)
        {
            string validationMessages = string.Empty;
            // Same 0 to 100 range and single message as RhoValidate.
            if (shi < 0)
            {
                validationMessages = ApplicationMessages.Reticles_ShiRequired;
            }
            else
            {
                if (shi > Convert.ToDecimal(100))
                {
                    validationMessages = ApplicationMessages.Reticles_ShiRequired;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// ReticleType IdValidate
        /// </summary>
        /// <param name="reticleTypeId">The reticle type id.</param>
        public static string ReticleTypeIdValidate(long reticleTypeId)
        {
            string validationMessages = string.Empty;
            // Checked the same way as the reticle id: values below 1 fail.
            if (reticleTypeId <= 0)
            {
                validationMessages = ApplicationMessages.Reticles_ReticleTypeIdRequired;
            }

            return validationMessages;
        }
    }
}
