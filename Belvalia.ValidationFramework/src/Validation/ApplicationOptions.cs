using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.ValidationFramework;

namespace Belvalia.ValidationFramework.Validation
{
    /// <summary>
    /// This class will contain all the validation rules
    /// </summary>
    public sealed class ApplicationOptions
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private ApplicationOptions()
        {
        }

        /// <summary>
        /// Option IdValidate
        /// </summary>
        /// <param name="optionId">The option id.</param>
        public static string OptionIdValidate(long optionId)
        {
            // Any positive id returns string.Empty. Zero or a negative id returns the Required
            // message, and there is no upper limit.
            string validationMessages = string.Empty;
            if (optionId <= 0)
            {
                validationMessages = ApplicationMessages.ApplicationOptions_OptionIdRequired;
            }

            return validationMessages;
        }
    }
}
