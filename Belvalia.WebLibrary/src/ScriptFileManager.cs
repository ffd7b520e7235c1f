using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Belvalia.WebLibrary
{
    /// <summary>
    /// Used to add script and style links to the control collection of the page
    /// </summary>
    /// <remarks>
    /// None
    /// </remarks>
    public sealed class ScriptFileManager
    {
        #region Constructor

        private ScriptFileManager()
        { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a javascript file to the page controls collection
        /// </summary>
        /// <param name="pageControls">controls collection from page</param>
        /// <param name="virtualPath">virtual path</param>
        /// <param name="scriptFile">javascript file to link in</param>
        /// <remarks>
        /// None
        /// </remarks>
        public static void AddScriptFile(ControlCollection pageControls, string virtualPath, string scriptFile)
        {
            // A null control collection makes the call do nothing, with no exception, the same as
            // an empty path or file name below.
            if (pageControls == null)
            { }
            else
            {
                // An empty virtual path or file name returns before any control is created, so
                // nothing is added to the page.
                if (string.IsNullOrEmpty(virtualPath))
                { return; }

                if (string.IsNullOrEmpty(scriptFile))
                { return; }

                string path = virtualPath;
                char[] pathCharacters = path.ToCharArray();
                int counter = 0;
                // Counts every '/' in the virtual path, including leading and trailing ones. For
                // example "/app/pages/x.aspx" gives 3.
                foreach (char tempChar in pathCharacters)
                {
                    if (tempChar == '/')
                    {
                        counter++;
                    }
                }

                string newPath = string.Empty;
                // Builds one "../" for each slash after the first, so a count of 3 yields
                // "../../". A count of 0 or 1 leaves it empty.
                for (int i = 1; i < counter; i++)
                { newPath += "../"; }

                HtmlGenericControl link = null;

                // The control is created and added inside try so the finally block runs even if
                // adding it to the collection throws.
                try
                {
                    link = new HtmlGenericControl("script");
                    link.Attributes.Add("type", "text/javascript");
                    // The script file is written to "src" exactly as passed in, so the caller
                    // supplies a path the browser can resolve.
                    link.Attributes.Add("src", scriptFile);
                    pageControls.Add(link);
                }
                finally
                {
                    if (link != null)
                    {
                        link.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a stylesheet file to the page controls collection
        /// </summary>
        /// <param name="pageControls">controls collection from page</param>
        /// <param name="virtualPath">virtual path</param>
        /// <param name="styleFile">stylesheet file to link in</param>
        /// <remarks>
        /// None
        /// </remarks>
        public static void AddStyleFile(ControlCollection pageControls, string virtualPath, string styleFile)
        {
            if (pageControls == null)
            { }
            else
            {
                // An empty virtual path or file name returns before any control is created, so
                // nothing is added to the page.
                if (string.IsNullOrEmpty(virtualPath))
                { return; }

                if (string.IsNullOrEmpty(styleFile))
                { return; }

                string path = virtualPath;
                char[] pathCharacters = path.ToCharArray();
                int counter = 0;
                foreach (char tempChar in pathCharacters)
                {
                    if (tempChar == '/')
                    {
                        counter++;
                    }
                }

                string newPath = string.Empty;
                for (int i = 1; i < counter; i++)
                { newPath += "../"; }

                HtmlGenericControl link = null;

                try
                {
                    // Renders as a link element with rel="stylesheet". The href is the style file
                    // exactly as passed in.
                    link = new HtmlGenericControl("link");
                    link.Attributes.Add("rel", "stylesheet");
                    link.Attributes.Add("type", "text/css");
                    link.Attributes.Add("href", styleFile);

                    pageControls.Add(link);
                }
                finally
                {
                    if (link != null)
                    {
                        link.Dispose();
                    }
                }
            }
        }

        #endregion
    }
}
