using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belvalia.SharedLibrary.Resources.Controls;
using Belvalia.SharedLibrary.Resources.Web;

namespace Belvalia.ReticleCalculator
{
    public partial class Main : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Runs on every request, so every content page using this master gets inline rendering for
        /// the AJAX update panels.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Use Inline rendering for the update panels
            RadAjaxManager1.UpdatePanelsRenderMode = UpdatePanelRenderMode.Inline;
        }

        /// <summary>
        /// Update the html title attribute.
        /// </summary>
        /// <param name="pageTitle">Url Site name.</param>
        public void SetPageTitle(string pageTitle)
        {
            // Sets the HTML title of the whole rendered page, since the master shares its Page
            // object with the content page.
            Page.Title = pageTitle;
        }
    }
}
