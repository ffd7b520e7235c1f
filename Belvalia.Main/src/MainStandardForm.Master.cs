using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belvalia.WebLibrary;
using Belvalia.SharedLibrary.Resources;
using General = Belvalia.SharedLibrary.Resources.General;
using Belvalia.Controls;

namespace Belvalia.Main
{
    /// <summary>
    /// Shared layout with a single content area below the toolbar; content pages call its public
    /// methods to set the title, icon and which navigation shows.
    /// </summary>
    public class MainStandardForm : System.Web.UI.MasterPage
    {
        #region Declaration Requirements

            /// <summary>
            /// These fields must keep the exact IDs used in the markup, since the page parser binds
            /// controls to them by name.
            /// </summary>
            protected Belvalia.Controls.Banner Banner1;
            protected Belvalia.Controls.MenuSystem MenuSystem1;
            protected Belvalia.Controls.PageTitle PageTitle1;

            protected System.Web.UI.HtmlControls.HtmlHead Head1;
            protected Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;
            protected System.Web.UI.WebControls.Literal BelvaliaStyle;
            protected System.Web.UI.WebControls.Literal MainJavaScript;
            protected System.Web.UI.WebControls.Literal MainStandardFormJavaScript;
            protected System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
            protected System.Web.UI.HtmlControls.HtmlForm BelvaliaForm;
            protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
            protected Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
            protected System.Web.UI.WebControls.Literal JQueryUIJavaScript;
            
            protected Telerik.Web.UI.RadFormDecorator RadFormDecorator1;
            protected System.Web.UI.WebControls.ContentPlaceHolder ToolBarContent;
            protected System.Web.UI.WebControls.ContentPlaceHolder MainStandardFormContent;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            //*****************************************************************
            //  NOTES
            //      This loads the javascript files to the Header sections
            //*****************************************************************
            //While using ajax controls with master pages it is important that we do not have panel divs inside the master page
            //we can talk about exceptions to this rule more later
            //we need to force AjaxManager to render panels in place where panels are defined within content pages i.e. they are not in master page
            RadAjaxManager1.UpdatePanelsRenderMode = UpdatePanelRenderMode.Inline;

            //Main JavaScript
            string javaScriptSource = string.Empty;

            // The link template holds a [JavaScriptSource] marker; it is fetched again for each
            // script because Replace returns a new string and leaves the template unchanged.
            javaScriptSource = General.FileLinks.JavaScriptLink;
            // The secure base is put in front of the relative file path, so the resource path must
            // not start with its own host.
            javaScriptSource = javaScriptSource.Replace("[JavaScriptSource]", SecureBase.GetSecureBase() + Belvalia.SharedLibrary.Resources.Main.FileLinks.Main_MainJavaScript);

            this.MainJavaScript.Text = javaScriptSource;

            // This second script is specific to this layout and is written after the shared one,
            // so it can rely on anything the shared script defines.
            javaScriptSource = General.FileLinks.JavaScriptLink;
            javaScriptSource = javaScriptSource.Replace("[JavaScriptSource]", SecureBase.GetSecureBase() + Belvalia.SharedLibrary.Resources.Main.FileLinks.MainStandardForm_MainJavaScript);

            this.MainStandardFormJavaScript.Text = javaScriptSource;

            //JQueryUI javascript
            string JQueryUIJavaScriptSource = string.Empty;

            JQueryUIJavaScriptSource = General.FileLinks.JavaScriptLink;
            // The jQuery UI link is built the same way and goes into its own literal, so its place
            // in the head is set by the markup rather than by this method.
            JQueryUIJavaScriptSource = JQueryUIJavaScriptSource.Replace("[JavaScriptSource]", SecureBase.GetSecureBase() + Belvalia.SharedLibrary.Resources.Main.FileLinks.General_JQueryUIJavaScript);
            JQueryUIJavaScript.Text = JQueryUIJavaScriptSource;

            //Belvalia Style
            ScriptFileManager.AddStyleFile(Page.Header.Controls, Page.AppRelativeVirtualPath, SecureBase.GetSecureBase() + Belvalia.SharedLibrary.Resources.Main.FileLinks.BelvaliaStyle);
        }

        public void SetPageTitleAndImage(string pageAndIconTitle, string pageIcon)
        {
            PageTitle1.PageTitleText = pageAndIconTitle;
            // The same text is used for the heading, the browser title and the icon alt text, so
            // all three always match.
            this.Page.Title = pageAndIconTitle;
            PageTitle1.ImageAltText = pageAndIconTitle;
            // A leading slash is always added, so pageIcon should be a site-relative path without
            // one; passing "img/x.png" gives "/img/x.png".
            PageTitle1.ImageSourceText = "/" + pageIcon;
        }

        /// <summary>
        /// shows to hides the menu system and page title, these use named controls, use this to be sure that this will function across masterpages
        /// </summary>
        /// <param name="showMenuSystem"></param>
        /// <param name="showPageTitle"></param>
        public void SetPageOptions(bool showMenuSystem, bool showPageTitle)
        {
            MenuSystem1.ShowMenuSystem = showMenuSystem;
            PageTitle1.Visible = showPageTitle;
        }

        /// <summary>
        /// This will hide all control, this is used when there is an error and we do not want the user to click links
        /// </summary>
        public void HideAllControls()
        {
            // Hiding the banner too removes every link the layout itself renders; content inside
            // the content areas stays visible.
            MenuSystem1.Visible = false;
            Banner1.Visible = false;
            PageTitle1.Visible = false;
        }
    }
}
