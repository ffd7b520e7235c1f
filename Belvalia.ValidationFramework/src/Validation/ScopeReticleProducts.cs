/*
 * Validates the id, part number and description of a scope reticle product. Each static method
 * returns string.Empty on success or one ApplicationMessages text on failure. Text fields must be
 * non-null and non-empty before their length is checked.
 */
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework.Validation
{
    /// <summary>
    /// This class will contain all the validation rules
    /// </summary>
    public sealed class ScopeReticleProducts
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private ScopeReticleProducts()
        {
        }

        /// <summary>
        /// ScopeReticleProduct IdValidate
        /// </summary>
        /// <param name="scopeReticleProductId">The scope reticle product id.</param>
        public static string ScopeReticleProductIdValidate(long scopeReticleProductId)
        {
            string validationMessages = string.Empty;
            // Any id below 1 returns the required message.
            if (scopeReticleProductId <= 0)
            {
                validationMessages = ApplicationMessages.ScopeReticleProducts_ScopeReticleProductIdRequired;
            }

            return validationMessages;
        }

        /// <summary>
        /// PartNumber Validate
        /// </summary>
        /// <param name="partNumber">The part number.</param>
        public static string PartNumberValidate(string partNumber)
        {
            string validationMessages = string.Empty;
            // Presence comes first so that Length is never read on a null part number.
            if (string.IsNullOrEmpty(partNumber))
            {
                validationMessages = ApplicationMessages.ScopeReticleProducts_PartNumberRequired;
            }
            else
            {
                // Part numbers are capped at 50 characters: 50 passes and 51 returns the length
                // message.
                if (partNumber.Length > 50)
                {
                    validationMessages = ApplicationMessages.ScopeReticleProducts_PartNumberLength;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// Description Validate
        /// </summary>
        /// <param name="description">The descriptionName.</param>
        public static string DescriptionValidate(string description)
        {
            string validationMessages = string.Empty;
            // Whitespace-only text is neither null nor empty, so it is judged only by its length.
            if (string.IsNullOrEmpty(description))
            {
                validationMessages = ApplicationMessages.ScopeReticleProducts_DescriptionRequired;
            }
            else
            {
                // Descriptions allow up to 100 characters.
                if (description.Length > 100)
                {
                    validationMessages = ApplicationMessages.ScopeReticleProducts_DescriptionLength;
                }
            }

            return validationMessages;
        }
    }
}
