namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains all the objects for Application Options
    /// </summary>
    [Serializable]
    public class ApplicationOption
    {
        /// <summary>
        /// Each option row is one setting set, keyed by OptionId.
        /// </summary>
        private long _OptionId = 0;
        /// <summary>
        /// The flag defaults to false, so an instance that was never loaded reads as not using
        /// ammunition G7 values.
        /// </summary>
        private bool _UseAmmunitionG7 = false;
        private string _TimeModified = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationOption" /> class.
        /// </summary>
        public ApplicationOption()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationOption" /> class.
        /// </summary>
        /// <param name="optionId">The option id.</param>
        /// <param name="useAmmunitionG7">If true use Ammunition G7 values</param>
        /// <param name="timeModified">The time modified.</param>
        public ApplicationOption(long optionId, bool useAmmunitionG7, string timeModified)
        {
            // Values are stored as given, with no checks.
            _OptionId = optionId;
            _UseAmmunitionG7 = useAmmunitionG7;
            _TimeModified = timeModified;
        }

        /// <summary>
        /// Gets or sets the OptionId for this option
        /// </summary>
        /// <value>The option id.</value>
        public long OptionId
        {
            get { return _OptionId; }
            set { _OptionId = value; }
        }

        /// <summary>
        /// Gets or sets the UseAmmunitionG7 for this option
        /// </summary>
        /// <value>True use the ammunition G7 value.</value>
        public bool UseAmmunitionG7
        {
            get { return _UseAmmunitionG7; }
            set { _UseAmmunitionG7 = value; }
        }

        /// <summary>
        /// Gets or sets the TimeModified of this option
        /// </summary>
        /// <value>The time modified.</value>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }
    }
}
