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
    /// Layout with separate top and bottom content areas; its public methods have the same names
    /// and signatures as the standard layout's, so content pages can call either one the same way.
    /// </summary>
    public class Main100Height : System.Web.UI.MasterPage
    {
        #region Declaration Requirements

            /// <summary>
            /// The field names must match the control IDs in this layout's markup, or the fields
            /// stay null and Page_Load fails.
            /// </summary>
            protected System.Web.UI.HtmlControls.HtmlHead Head1;
            protected Telerik.Web.UI.RadStyleSheetManager RadStyleSheetManager1;
            protected System.Web.UI.WebControls.Literal BelvaliaStyle;
            protected System.Web.UI.WebControls.Literal MainJavaScript;
            protected System.Web.UI.WebControls.Literal Main100HeightJavaScript;
            protected System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
            protected System.Web.UI.HtmlControls.HtmlForm BelvaliaForm;
            protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
            protected Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
            protected System.Web.UI.WebControls.Literal JQueryUIJavaScript;
            
            protected Telerik.Web.UI.RadFormDecorator RadFormDecorator1;
            protected System.Web.UI.WebControls.ContentPlaceHolder ToolBarContent;
            protected System.Web.UI.WebControls.ContentPlaceHolder MainTopContent;
            protected System.Web.UI.WebControls.ContentPlaceHolder MainBottomContent;
            protected Belvalia.Controls.Banner Banner1;
            protected MenuSystem MenuSystem1;
            protected PageTitle PageTitle1;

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

            javaScriptSource = General.FileLinks.JavaScriptLink;
            // Each script link is built by putting the secure base plus the file path in place of
            // the [JavaScriptSource] marker in the shared link template.
            javaScriptSource = javaScriptSource.Replace("[JavaScriptSource]", SecureBase.GetSecureBase() + Belvalia.SharedLibrary.Resources.Main.FileLinks.Main_MainJavaScript);

            this.MainJavaScript.Text = javaScriptSource;

            // The template is read again because the previous value already had its marker
            // replaced.
            javaScriptSource = General.FileLinks.JavaScriptLink;
            // This script belongs only to this layout; it is written into its own literal after
            // the shared main script.
            javaScriptSource = javaScriptSource.Replace("[JavaScriptSource]", SecureBase.GetSecureBase() + Belvalia.SharedLibrary.Resources.Main.FileLinks.Main100Height_MainJavaScript);

            this.Main100HeightJavaScript.Text = javaScriptSource;

            //JQueryUI javascript
            string JQueryUIJavaScriptSource = string.Empty;

            JQueryUIJavaScriptSource = General.FileLinks.JavaScriptLink;
            JQueryUIJavaScriptSource = JQueryUIJavaScriptSource.Replace("[JavaScriptSource]", SecureBase.GetSecureBase() + Belvalia.SharedLibrary.Resources.Main.FileLinks.General_JQueryUIJavaScript);
            JQueryUIJavaScript.Text = JQueryUIJavaScriptSource;

            //Belvalia Style
            ScriptFileManager.AddStyleFile(Page.Header.Controls, Page.AppRelativeVirtualPath, SecureBase.GetSecureBase() + Belvalia.SharedLibrary.Resources.Main.FileLinks.BelvaliaStyle);
        }

        public void SetPageTitleAndImage(string pageAndIconTitle, string pageIcon)
        {
            PageTitle1.PageTitleText = pageAndIconTitle;
            this.Page.Title = pageAndIconTitle;
            PageTitle1.ImageAltText = pageAndIconTitle;
            // A "/" is put in front of pageIcon, so an icon path that already starts with a slash
            // would end up with a double slash.
            PageTitle1.ImageSourceText = "/" + pageIcon;
        }

        /// <summary>
        /// shows to hides the menu system and page title, these use named controls, use this to be sure that this will function across masterpages
        /// </summary>
        /// <param name="showMenuSystem"></param>
        /// <param name="showPageTitle"></param>
        public void SetPageOptions(bool showMenuSystem, bool showPageTitle)
        {
            // The menu control keeps its own flag for this, so Visible is left untouched here,
            // while the title is shown or hidden through Visible.
            MenuSystem1.ShowMenuSystem = showMenuSystem;
            PageTitle1.Visible = showPageTitle;
        }

        /// <summary>
        /// This will hide all control, this is used when there is an error and we do not want the user to click links
        /// </summary>
        public void HideAllControls()
        {
            // Nothing here sets these back to visible, so once hidden they stay hidden for the
            // rest of this request.
            MenuSystem1.Visible = false;
            Banner1.Visible = false;
            PageTitle1.Visible = false;
        }
    }
}
