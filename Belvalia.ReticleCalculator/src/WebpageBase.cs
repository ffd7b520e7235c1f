/*
 * Shared base for the calculator pages: it sends requests that start a new session back to
 * Default.aspx, records request details, logs unhandled page errors and shows an error page, and
 * lets a caller write output before the page renders. OnInit runs first and may end the request
 * with a redirect. OnLoad fills the location, client address, page name and browser fields on
 * requests that are not callbacks, then calls base.OnLoad so derived Page_Load handlers can read
 * them. Render calls any delegate attached through AttachOnRender before the normal markup.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Belvalia.ReticleCalculator
{
    public class WebpageBase : Telerik.Web.UI.RadAjaxPage
    {
        #region Fields 
        private string _PageName = string.Empty;
        private string _PageLocation = string.Empty;
        private string _IPAddress = string.Empty;
        private string _BrowserType = string.Empty;
        private string _PageNameUpper = string.Empty;
        #endregion Fields

        #region Properties
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }

        public string BrowserType
        {
            get { return _BrowserType; }
            set { _BrowserType = value; }
        }

        public string PageName
        {
            get { return _PageName; }
            set { _PageName = value; }
        }

        public string PageLocation
        {
            get { return _PageLocation; }
            set { _PageLocation = value; }
        }

        public string PageNameUpper
        {
            get { return _PageNameUpper; }
            set { _PageNameUpper = value; }
        }
        #endregion Properties 

        #region Private Functions
        /// <summary>
        /// Keeps a location already assigned through PageLocation and otherwise falls back to the
        /// server's local address.
        /// </summary>
        private void SetPageLocation()
        {
            if (string.IsNullOrEmpty(_PageLocation))
            {
                _PageLocation = Request.ServerVariables["LOCAL_ADDR"];
            }
        }

        private void SetIPAddress()
        {
            _IPAddress = Request.ServerVariables["REMOTE_ADDR"];
        }

        /// <summary>
        /// Turns the compiled page type name into a file name, e.g. "ASP.default_aspx" becomes
        /// "default.aspx" and "DEFAULT.ASPX"; a name that is already set is kept.
        /// </summary>
        private void SetPageName()
        {
            if (string.IsNullOrEmpty(_PageName))
            {
                _PageName = Page.ToString();
                _PageName = _PageName.Replace("ASP.", string.Empty);
                _PageName = _PageName.Replace("_aspx", ".aspx");
                _PageNameUpper = _PageName.ToUpper(CultureInfo.InvariantCulture);
            }
        }

        private void SetBrowserType()
        {
            HttpBrowserCapabilities bc = null;

            bc = Request.Browser;

            string bVersion = string.Empty;

            // Produces text such as "IE 11.0" from the browser name and its major and minor
            // versions.
            bVersion = bc.Browser + " " + bc.MajorVersion + "." + bc.MinorVersion;

            _BrowserType = bVersion;
        }
        #endregion Private Functions

        #region Protected Functions
        protected override void OnError(EventArgs e)
        {
            // Set here because an error can occur before OnLoad has filled _BrowserType.
            SetBrowserType();
            Belvalia.BusinessLayer.ErrorLogs.InsertErrorLog(Request.ServerVariables["LOCAL_ADDR"], _BrowserType, HttpContext.Current.Server.GetLastError().GetType().Name, (Server.MachineName + " -- " + HttpContext.Current.Server.GetLastError().ToString()));
            // Clearing the error stops ASP.NET's own error handling, so the redirect below is the
            // only response.
            HttpContext.Current.Server.ClearError();
            try
            {
                Response.Redirect(Belvalia.WebLibrary.SecureBase.GetSecureBase() + "/ErrorPage.aspx");
            }
            catch (ThreadAbortException) { }
        }
        #endregion Protected Functions

        #region Virtual Functions
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            try 
            {
                // Session is null when session state is off for the request; a new session goes to
                // Default.aspx, and Redirect with true throws ThreadAbortException, which the
                // catch below absorbs.
                if(Context.Session != null)
                    if(Session.IsNewSession)
                    {
                        Response.Redirect(Belvalia.WebLibrary.SecureBase.GetSecureBase() 
                            + "/Default.aspx", true); 
                        return;
                    }
            }
            catch (ThreadAbortException) { }
        }
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // On callbacks the fields keep their empty-string defaults, because each request
                // gets a new page instance.
                if (!Page.IsCallback)
                {
                    SetPageLocation();
                    SetIPAddress();
                    SetPageName();
                    SetBrowserType();
                }
                base.OnLoad(e);
            }
            catch (ThreadAbortException) { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (_OnRenderDelegate != null)
            {
                _OnRenderDelegate(writer, this);
            }
            base.Render(writer);
        }

        /// <summary>
        /// Replaces any earlier delegate, so only the last one attached runs.
        /// </summary>
        public void AttachOnRender(RenderMethod renderMethod)
        {
            _OnRenderDelegate = renderMethod;
        }
        private RenderMethod _OnRenderDelegate;
        #endregion Virtual Functions
    }
}
