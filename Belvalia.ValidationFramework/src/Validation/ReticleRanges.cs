/*
 * Validates the id and two numeric fields of a reticle range entry. Each static method returns
 * string.Empty on success or one ApplicationMessages text on failure. The numeric checks use
 * inclusive bounds and give the same message whether the value is too low or too high.
 */
using System;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework.Validation
{
    /// <summary>
    /// This class will contain all the validation rules
    /// </summary>
    public sealed class ReticleRanges
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private ReticleRanges()
        {
        }

        /// <summary>
        /// ReticleRange IdValidate
        /// </summary>
        /// <param name="reticleRangeId">The reticle range id.</param>
        public static string ReticleRangeIdValidate(long reticleRangeId)
        {
            string validationMessages = string.Empty;
            // Ids of 1 or more pass; 0 and negatives fail.
            if (reticleRangeId <= 0)
            {
                validationMessages = ApplicationMessages.ReticleRanges_ReticleRangeIdRequired;
            }

            return validationMessages;
        }

        /// <summary>
        /// Range Validate
        /// </summary>
        /// <param name="range">The range.</param>
        public static string RangeValidate(decimal range)
        {
            string validationMessages = string.Empty;
            // Range may be 0 through 1000 inclusive; -0.01 and 1000.01 both return the same
            // message.
            if (range < 0)
            {
                validationMessages = ApplicationMessages.ReticleRanges_RangeRequired;
            }
            else
            {
                if (range > Convert.ToDecimal(1000))
                {
                    validationMessages = ApplicationMessages.ReticleRanges_RangeRequired;
                }
            }

            return validationMessages;
        }

        /// <summary>
        /// BallisticDrop Validate
        /// </summary>
        /// <param name="ballisticDrop">The ballistic drop.</param>
        public static string BallisticDropValidate(decimal ballisticDrop)
        {
            string validationMessages = string.Empty;
            // Unlike the other numeric checks, negative values are allowed here: anything from
            // -100 to 100 inclusive passes, so -100 passes and -100.01 fails.
            if (ballisticDrop < -100)
            {
                validationMessages = ApplicationMessages.ReticleRanges_BallisticDropRequired;
            }
            else
            {
                if (ballisticDrop > Convert.ToDecimal(100))
                {
                    validationMessages = ApplicationMessages.ReticleRanges_BallisticDropRequired;
                }
            }

            return validationMessages;
        }
    }
}
