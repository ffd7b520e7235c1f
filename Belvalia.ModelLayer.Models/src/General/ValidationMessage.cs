namespace Belvalia.ModelLayer.Models.General
{
    using System;
    using Belvalia.SharedLibrary.Enumerations.General;

    /// <summary>
    /// Holds the information for an individual validation message.
    /// </summary>
    [Serializable]
    public class ValidationMessage
    {
        // define our internal variables
        private string _ValidationText = string.Empty;
        /// <summary>
        /// A message built with the parameterless constructor is of type Standard, which is enum
        /// value 0.
        /// </summary>
        private ValidationTypeOption _ValidationType = ValidationTypeOption.Standard;
        /// <summary>
        /// The list id stays empty unless the three-argument constructor or setter supplies it.
        /// </summary>
        private string _ValidationListId = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationMessage" /> class.
        /// </summary>
        public ValidationMessage()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationMessage" /> class.
        /// </summary>
        /// <param name="validationText">The validation text.</param>
        /// <param name="validationType">Type of the validation.</param>
        public ValidationMessage(string validationText, ValidationTypeOption validationType)
        {
            // setup our parameters
            _ValidationText = validationText;
            // This constructor leaves the list id at its empty-string default.
            _ValidationType = validationType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationMessage" /> class.
        /// </summary>
        /// <param name="validationText">The validation text.</param>
        /// <param name="validationType">Type of the validation.</param>
        /// <param name="validationListId">The validation list id.</param>
        public ValidationMessage(string validationText, ValidationTypeOption validationType, string validationListId)
        {
            // setup our parameters
            _ValidationText = validationText;
            // Text and type are stored as given; a null text replaces the empty default.
            _ValidationType = validationType;
            _ValidationListId = validationListId;
        }

        /// <summary>
        /// Gets and sets the validation text associated with this message.
        /// </summary>
        /// <value>The validation text.</value>
        public string ValidationText
        {
            get { return _ValidationText; }
            set { _ValidationText = value; }
        }

        /// <summary>
        /// Gets and sets the validation type associated with this message.
        /// </summary>
        /// <value>The type of the validation.</value>
        public ValidationTypeOption ValidationType
        {
            get { return _ValidationType; }
            set { _ValidationType = value; }
        }

        /// <summary>
        /// Gets and sets the validation list id associated with this message.
        /// </summary>
        /// <value>The validation list id.</value>
        public string ValidationListId
        {
            get { return _ValidationListId; }
            set { _ValidationListId = value; }
        }
    }
}
