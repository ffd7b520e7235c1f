using System;
using System.Collections.Generic;
using System.Globalization;
using Belvalia.ModelLayer.Models.General;
using Belvalia.SharedLibrary.Enumerations.General;
using Belvalia.SharedLibrary.Resources.Controls;
using Belvalia.WebLibrary;

namespace Belvalia.Controls {
    /// <summary>
    /// This control is used to display user validation errors and success messages on a page.
    /// </summary>
    public partial class ValidationSummary : System.Web.UI.UserControl {
        #region fields

        /// <summary>
        /// holds the width of the validation control.
        /// </summary>
        private Int64 _ValidationWidth = 400;

        /// <summary>
        /// holds the list of validation messages.
        /// </summary>
        private List<ValidationMessage> _ValidationMessageList = new List<ValidationMessage>();

        /// <summary>
        /// holds the validation id.
        /// </summary>
        private String _ValidationId = "PageValidationWrapper";

        /// <summary>
        /// hold true if the control should be visible right away.
        /// </summary>
        private Boolean _IsVisible = true;

        /// <summary>
        /// holds true if the control should be display a close link.
        /// </summary>
        private Boolean _HasCloseButton = true;
        #endregion

        #region properties

        /// <summary>
        /// get or set the validation width.
        /// </summary>
        public Int64 ValidationWidth {
            get {
                return _ValidationWidth;
            }
            set {
                _ValidationWidth = value;
            }
        }

        /// <summary>
        /// get or set the validation id.
        /// </summary>
        public String ValidationId {
            get {
                return _ValidationId;
            }
            set {
                _ValidationId = value;
            }
        }

        /// <summary>
        /// get or set is visible.
        /// </summary>
        public Boolean IsVisible {
            get {
                return _IsVisible;
            }
            set {
                _IsVisible = value;
            }
        }

        /// <summary>
        /// get or set whether the validation should have a close button.
        /// </summary>
        public Boolean HasCloseButton {
            get {
                return _HasCloseButton;
            }
            set {
                _HasCloseButton = value;
            }
        }
        #endregion

        #region events

        /// <summary>
        /// event fired when the validation summary has been loaded and display
        /// the validation message.
        /// </summary>
        public event EventHandler ValidationMessagesLoaded;
#endregion

        #region page events

        /// <summary>
        /// event fired when the page has finished loading.
        /// so the validation message can be displayed.
        /// </summary>
        /// <param name="sender">object sending the event.</param>
        /// <param name="e">args sent with the event.</param>
        protected void Page_Load(Object sender, EventArgs e) {
            // Messages added before this point are rendered here; messages added later in the page
            // life cycle need another call to DisplayValidationMessage.
            DisplayValidationMessage();
        }
        #endregion

        #region methods

        /// <summary>
        /// add a validation message to the Validation message list.
        /// </summary>
        /// <param name="validationMessage">validation message to add.</param>
        /// <param name="validationType">type of validation message to add.</param>
        /// <param name="validationListId">id of the validator that rendered this message.</param>
        public void AddValidationMessage(String validationMessage, ValidationTypeOption validationType, String validationListId) {
            // just add it if it isn't empty.
            if (!String.IsNullOrEmpty(validationMessage)) {
                ValidationMessage vMessage;
                vMessage = new ValidationMessage(validationMessage, validationType, validationListId);
                _ValidationMessageList.Add(vMessage);
            }
        }

        /// <summary>
        /// add a validation message to the Validation message list.
        /// </summary>
        /// <param name="validationMessage">validation message to add.</param>
        /// <param name="validationType">type of validation message to add.</param>
        public void AddValidationMessage(String validationMessage, ValidationTypeOption validationType) {
            // just add it if it isn't empty.
            if (!String.IsNullOrEmpty(validationMessage)) {
                ValidationMessage vMessage;
                vMessage = new ValidationMessage(validationMessage, validationType);
                _ValidationMessageList.Add(vMessage);
            }
        }

        /// <summary>
        /// add a validation message to the Validation message list.
        /// </summary>
        /// <param name="validationMessages">validation messages to add.</param>
        public void AddValidationMessages(IList<ValidationMessage> validationMessages) {
            // just add it if it isn't null.
            if (validationMessages != null) {
                // Entries are added as given, without the empty-text check the single-message
                // overloads apply.
                foreach (ValidationMessage vMessage in validationMessages) {
                    _ValidationMessageList.Add(vMessage);
                }
            }
        }

        /// <summary>
        /// add a list of validation error messages separated by the |.
        /// </summary>
        /// <param name="validationMessages">validation messages to add.</param>
        public void AddValidationErrorMessages(String validationMessages) {
            String[] individualMessages;
            ValidationMessage vMessage;

            if (!String.IsNullOrEmpty(validationMessages)) {
                individualMessages = null;
                vMessage = null;
                // Every piece becomes a message, including empty ones: "a||b" gives three errors,
                // the middle one empty. Unlike AddValidationMessage, no empty check is made per
                // piece.
                individualMessages = validationMessages.Split('|');
                for (int i = 0; i <= individualMessages.GetUpperBound(0); i++) {
                    vMessage = new ValidationMessage(individualMessages[i], ValidationTypeOption.Error);
                    _ValidationMessageList.Add(vMessage);
                }
            }
        }

        /// <summary>
        /// add a list of validation success messages separated by the |.
        /// </summary>
        /// <param name="validationMessages">validation messages to add.</param>
        public void AddValidationSuccessMessages(String validationMessages) {
            String[] individualMessages;
            ValidationMessage vMessage;

            if (!String.IsNullOrEmpty(validationMessages)) {
                individualMessages = null;
                vMessage = null;
                // Same splitting rule as the error list, so empty pieces between pipes are kept as
                // success messages.
                individualMessages = validationMessages.Split('|');
                for (int i = 0; i <= individualMessages.GetUpperBound(0); i++) {
                    vMessage = new ValidationMessage(individualMessages[i], ValidationTypeOption.Success);
                    _ValidationMessageList.Add(vMessage);
                }
            }
        }

        /// <summary>
        /// add a list of validation standard messages separated by the |.
        /// </summary>
        /// <param name="validationMessages">validation messages to add.</param>
        public void AddValidationStandardMessages(String validationMessages) {
            String[] individualMessages;
            ValidationMessage vMessage;

            if (!String.IsNullOrEmpty(validationMessages)) {
                individualMessages = null;
                vMessage = null;
                // Same splitting rule as the error list, so empty pieces between pipes are kept as
                // standard messages.
                individualMessages = validationMessages.Split('|');
                for (int i = 0; i <= individualMessages.GetUpperBound(0); i++) {
                    vMessage = new ValidationMessage(individualMessages[i], ValidationTypeOption.Standard);
                    _ValidationMessageList.Add(vMessage);
                }
            }
        }

        /// <summary>
        /// clear any validation messages.
        /// </summary>
        public void ClearValidationMessages() {
            // A new list is assigned rather than clearing the old one, so a list passed in earlier
            // by a caller is never modified. The rendered text is emptied too, so nothing stale
            // shows if no display follows.
            _ValidationMessageList = new List<ValidationMessage>();
            PageValidationSummary.Text = String.Empty;
        }

        /// <summary>
        /// return true if the control holds any validation messages.
        /// </summary>
        /// <returns>true if there are any validation messages in the list.</returns>
        public Boolean HasValidationMessages() {
            if (_ValidationMessageList == null) {
                return false;
            }
            if (_ValidationMessageList.Count > 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Display validation message(s).
        /// </summary>
        public void DisplayValidationMessage() {
            // The literal is reset first, so calling this again rebuilds the markup from the
            // current list rather than appending to earlier output.
            PageValidationSummary.Text = String.Empty;

            if (_ValidationMessageList.Count > 0) {
                if (_ValidationWidth > 0) {
                    PageValidationSummary.Text = TextAndLabels.ValidationSummary_ValidationTop;
                } else {
                    PageValidationSummary.Text = TextAndLabels.ValidationSummary_ValidationTopNoWidth;
                }
                // The template carries the literal "PageValidationWrapper" as its wrapper id;
                // every occurrence is swapped for ValidationId, so two summaries on one page get
                // distinct element ids.
                PageValidationSummary.Text = PageValidationSummary.Text.Replace("PageValidationWrapper", _ValidationId);
                if (_ValidationWidth > 0) {
                    // A width of zero or less skips this step and uses the no-width top template
                    // instead, so no "[PageValidationWidth]" placeholder is expected in that case.
                    // For example, a width of 400 becomes "400", written in invariant culture so
                    // no group separator appears.
                    PageValidationSummary.Text = PageValidationSummary.Text.Replace("[PageValidationWidth]", _ValidationWidth.ToString(CultureInfo.InvariantCulture));
                }
                // if the validation isn't visible then add style to the page for no display.
                if (_IsVisible) {
                    // The "[Display]" placeholder is always filled in, so the summary can be
                    // rendered hidden and shown later on the client.
                    PageValidationSummary.Text = PageValidationSummary.Text.Replace("[Display]", String.Empty);
                } else {
                    PageValidationSummary.Text = PageValidationSummary.Text.Replace("[Display]", "display:none;");                    
                }

                // Each message appends its own template and then fills the placeholders. The
                // replaces work on the whole accumulated text, so a message whose text itself
                // contains "[ValidationTitle]", "[ValidationText]" or "[ValidationListId]" would
                // have those tokens replaced by later messages. The title and the text both
                // receive the same message text.
                foreach (ValidationMessage currentMessage in _ValidationMessageList) {
                    // Messages with a validator list id use the "WithId" templates, which also
                    // carry a "[ValidationListId]" placeholder. A message whose type is none of
                    // the three known types adds nothing.
                    if (String.IsNullOrEmpty(currentMessage.ValidationListId)) {
                        if (currentMessage.ValidationType == ValidationTypeOption.Error) {
                            PageValidationSummary.Text = PageValidationSummary.Text + TextAndLabels.ValidationSummary_ValidationError;
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", currentMessage.ValidationText);
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", currentMessage.ValidationText);
                        } else if (currentMessage.ValidationType == ValidationTypeOption.Success) {
                            PageValidationSummary.Text = PageValidationSummary.Text + TextAndLabels.ValidationSummary_ValidationSuccess;
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", currentMessage.ValidationText);
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", currentMessage.ValidationText);
                        } else if (currentMessage.ValidationType == ValidationTypeOption.Standard) {
                            PageValidationSummary.Text = PageValidationSummary.Text + TextAndLabels.ValidationSummary_ValidationStandard;
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", currentMessage.ValidationText);
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", currentMessage.ValidationText);
                        }
                    } else {
                        if (currentMessage.ValidationType == ValidationTypeOption.Error) {
                            PageValidationSummary.Text = PageValidationSummary.Text + TextAndLabels.ValidationSummary_ValidationErrorWithId;
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", currentMessage.ValidationText);
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", currentMessage.ValidationText);
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationListId]", currentMessage.ValidationListId);
                        } else if (currentMessage.ValidationType == ValidationTypeOption.Success) {
                            PageValidationSummary.Text = PageValidationSummary.Text + TextAndLabels.ValidationSummary_ValidationSuccessWithId;
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", currentMessage.ValidationText);
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", currentMessage.ValidationText);
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationListId]", currentMessage.ValidationListId);
                        } else if (currentMessage.ValidationType == ValidationTypeOption.Standard) {
                            PageValidationSummary.Text = PageValidationSummary.Text + TextAndLabels.ValidationSummary_ValidationStandardWithId;
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationTitle]", currentMessage.ValidationText);
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationText]", currentMessage.ValidationText);
                            PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationListId]", currentMessage.ValidationListId);
                        }
                    }
                }

                // The bottom template is chosen after all messages are added, so the close link
                // always sits after the last message.
                if (HasCloseButton) {
                    PageValidationSummary.Text = PageValidationSummary.Text + TextAndLabels.ValidationSummary_ValidationBottom;
                } else {
                    PageValidationSummary.Text = PageValidationSummary.Text + TextAndLabels.ValidationSummary_ValidationBottomNoClose;
                }

                // Runs after the bottom template is appended, so ids placed in the closing markup
                // are rewritten too. Because the earlier replace already turned
                // "PageValidationWrapper" into ValidationId, this pattern only matches if
                // ValidationId is itself "PageValidationWrapper"; with another id, the "Break"
                // suffix was already carried over by that replace.
                PageValidationSummary.Text = PageValidationSummary.Text.Replace("PageValidationWrapperBreak", _ValidationId + "Break");
                PageValidationSummary.Text = PageValidationSummary.Text.Replace("[CloseValidationSummaryId]", _ValidationId);
                PageValidationSummary.Text = PageValidationSummary.Text.Replace("[OpenValidationSummaryId]", _ValidationId);
                PageValidationSummary.Text = PageValidationSummary.Text.Replace("[ValidationLinkDivId]", _ValidationId + "Link");

                // notify the container page that the validation messages were loaded.
                if (ValidationMessagesLoaded != null) {
                    EventArgs eea = new EventArgs();
                    ValidationMessagesLoaded(this, eea);
                }
            }
        }
        #endregion
    }
}
