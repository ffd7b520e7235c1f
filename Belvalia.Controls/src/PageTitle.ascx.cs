/*
 * Shows a page heading made of an image and a text literal. Each property setter stores its value
 * and immediately pushes it into the matching child control, so the load handler has nothing to
 * do.
 */
using System;
using Belvalia.SharedLibrary.Enumerations;
using Belvalia.WebLibrary;
using General = Belvalia.SharedLibrary.Enumerations.General;

namespace Belvalia.Controls
{
    public partial class PageTitle : System.Web.UI.UserControl
    {
        /// <summary>
        /// Backing fields return exactly what callers set, without the display prefixes added by
        /// the setters.
        /// </summary>
        private string _PageTitleText = string.Empty;
        private string _ImageSourceText = string.Empty;
        private string _ImageAltText = string.Empty;

        public string PageTitleText
        {
            get
            {
                return _PageTitleText;
            }
            set
            {
                _PageTitleText = value;
                // Two non-breaking spaces are prepended to the displayed text only, indenting it;
                // the plain value goes in as the second argument and is kept for the getter. For
                // example, "Reports" is rendered from "&nbsp;&nbsp;Reports".
                PageTitleDisplay.Text = PageUtility.GetGeneralPageText("&nbsp;&nbsp;" + value, value, General.GeneralPageTextTypeOption.PageTitle, string.Empty);
            }
        }

        public string ImageSourceText
        {
            get
            {
                return _ImageSourceText;
            }
            set
            {
                _ImageSourceText = value;
                // The value is taken as relative to ~/Images/, so "Icons/Home.png" becomes
                // "~/Images/Icons/Home.png". An empty value points the image at the folder itself.
                PageTitleImage.ImageUrl = "~/Images/" + _ImageSourceText;
            }
        }

        public string ImageAltText
        {
            get
            {
                return _ImageAltText;
            }
            set
            {
                _ImageAltText = value;
                PageTitleImage.AlternateText = _ImageAltText;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
