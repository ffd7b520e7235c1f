/*
 * Builds HTML fragments as strings for pages to write out: a hidden input, the required-field
 * marker, grid header cells, styled page text, required-field instructions and page messages. Each
 * attribute value is wrapped in double quotes by concatenating the '"' character.
 * GetRequiredString is shared by GetRequiredFieldInstructions and by
 * CustomControlStyles.ChangeLabelStyle, so every required marker looks the same.
 */
using System;
using System.Web;

namespace Belvalia.WebLibrary
{
    public sealed class PageUtility
    {
        #region Constructors

        private PageUtility() { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Produces a hidden input element whose id and name are both set to name. For example,
        /// name "a" and value "1" give an input with id "a", name "a" and value "1".
        /// </summary>
        public static string GetHiddenInput(string name, string value)
        {
            return "<input id=" + '"' + name + '"' + " type=" + '"' + "hidden" + '"' + " name=" + '"' + name + '"' + " value=" + '"' + value + '"' + "/>";
        }

        public static string GetRequiredString()
        {
            return "<span class="+ '"' + "RequiredSpan" + '"' + "> *</span>";
        }

        /// <summary>
        /// Wraps the header text in a div with class GridHeader, using inputToolTip as its title
        /// attribute.
        /// </summary>
        public static string GetGridHeaderText(string inputText, string inputToolTip)
        {
            return "<div class=" + '"' + "GridHeader" + '"' + " title=" + '"' + inputToolTip + '"' + ">" + inputText + "</div>";
        }

        /// <summary>
        /// Converts the enum option into a CSS class of the same name. An option not listed here
        /// leaves the class attribute empty. A null or empty controlId leaves out the id attribute.
        /// </summary>
        public static string GetGeneralPageText(string inputText, string inputToolTip, Belvalia.SharedLibrary.Enumerations.General.GeneralPageTextTypeOption pageTextType, string controlId)
        {
            // Variables.
            string cssClass = string.Empty;
            string returnValue = string.Empty;

            if (pageTextType == SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.PageText)
            {
                cssClass = "PageText";
            }

            else if (pageTextType == SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.LabelLarge)
            {
                cssClass = "LabelLarge";
            }

            else if (pageTextType == SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.PageTitle)
            {
                cssClass = "PageTitle";
            }

            else if (pageTextType == SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.LabelForText)
            {
                cssClass = "LabelForText";
            }

            else if (pageTextType == SharedLibrary.Enumerations.General.GeneralPageTextTypeOption.PageTextImportant)
            {
                cssClass = "PageTextImportant";
            }

            returnValue = string.Empty;

            if (!string.IsNullOrEmpty(controlId))
            {
                returnValue = "<span id=" + '"' + controlId + '"' + " class=" + '"' + cssClass + '"' + " title=" + '"' + inputToolTip + '"' + ">" + inputText + "</span>";
            }

            else
            {
                returnValue = "<span class=" + '"' + cssClass + '"' + " title=" + '"' + inputToolTip + '"' + ">" + inputText + "</span>";
            }
            
            return returnValue;
        }

        public static string GetRequiredFieldInstructions()
        {
            // The required marker is placed before the instruction text, with a space between
            // them.
            return "<span title=" + '"' + Belvalia.SharedLibrary.Resources.WebLibrary.TextAndLabels.PageUtility_RequiredFieldInstructionToolTip + '"' + " class=" + '"' + "Label" + '"' + ">" + GetRequiredString() + " " + Belvalia.SharedLibrary.Resources.WebLibrary.TextAndLabels.PageUtility_RequiredFieldInstructionText + "</span>";
        }

        /// <summary>
        /// The message serves as both the span's title and its content. When hasBreak is true, a
        /// line break is placed inside the span, after the message.
        /// </summary>
        public static string GetPageMessage(string pageMessage, Boolean hasBreak)
        {
            // Variables.
            string returnValue = string.Empty;

            if (hasBreak)
            {
                returnValue = "<span class=" + '"' + "TextMessage" + '"' + " title=" + '"' + pageMessage + '"' + ">" + pageMessage + "<br /></span>";
            }

            else
            {
                returnValue = "<span class=" + '"' + "TextMessage" + '"' + " title=" + '"' + pageMessage + '"' + ">" + pageMessage + "</span>";
            }

            return returnValue;
        }

        #endregion
    }
}
