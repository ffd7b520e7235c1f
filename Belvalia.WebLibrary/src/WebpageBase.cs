/*
 * Base page that adds common behaviour to every page before the page's own Load handlers run. On
 * load it can reject a stale postback by comparing a view-state timestamp with a session
 * timestamp, marks the response as not cacheable, and sends unauthenticated users to a timeout
 * page. It also records the server address, user id, client IP, page name and browser. Callbacks
 * skip the timestamp, caching and recording steps. Unhandled page errors are written to ErrorLogs
 * and the user is redirected to an error page. View state is stored in a hidden field or in the
 * session, depending on ViewStateInSession.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using Telerik.Web.UI;
using Belvalia.BusinessLayer;
using Belvalia.ModelLayer.Models.General;

namespace Belvalia.WebLibrary
{
    // All websites should inherit from this base class to net common functionality.
    public class WebpageBase : RadAjaxPage
    {
        #region Private Properties

        /// <summary>
        /// Holds a single callback; AttachOnRender replaces any earlier one instead of adding to
        /// it.
        /// </summary>
        private System.Web.UI.RenderMethod _OnRenderDelegate;

        private bool _TrackUser = true;
        private long _UserId = 0;
        private string _PageName = string.Empty;
        private string _PageLocation = string.Empty;
        private string _IPAddress = string.Empty;
        private string _BrowserType = string.Empty;
        private string _PageNameUpper = string.Empty;
        /// <summary>
        /// When true, OnLoad runs the timestamp check and sends stale postbacks to Expired.aspx.
        /// </summary>
        private bool _PageExpires = false;
        private bool _HasMenu = false;
        /// <summary>
        /// When true, OnLoad sends requests that are not authenticated to SessionTimeout.aspx
        /// before any tracking runs.
        /// </summary>
        private bool _IsAuthenticatedPage = false;
        /// <summary>
        /// By default view state travels in the page: Mono's SessionPageStatePersister is not
        /// implemented (its constructor throws NotImplementedException).
        /// </summary>
        private bool _ViewStateInSession = false;

        #endregion

        #region Public Properties

        public bool ViewStateInSession
        {
            get
            {
                return _ViewStateInSession;
            }

            set
            {
                _ViewStateInSession = value;
            }
        }

        public bool PageExpires
        {
            get
            {
                return _PageExpires;
            }

            set
            {
                _PageExpires = value;
            }
        }

        public bool HasMenu
        {
            get
            {
                return _HasMenu;
            }

            set
            {
                _HasMenu = value;
            }
        }

        public bool IsAuthenticatedPage
        {
            get
            {
                return _IsAuthenticatedPage;
            }

            set
            {
                _IsAuthenticatedPage = value;
            }
        }

        public bool TrackUser
        {
            get
            {
                return _TrackUser;
            }

            set
            {
                _TrackUser = value;
            }
        }

        public long UserId
        {
            get
            {
                return _UserId;
            }

            set
            {
                _UserId = value;
            }
        }

        public string IPAddress
        {
            get
            {
                return _IPAddress;
            }

            set
            {
                _IPAddress = value;
            }
        }

        public string BrowserType
        {
            get
            {
                return _BrowserType;
            }

            set
            {
                _BrowserType = value;
            }
        }

        public string PageName
        {
            get
            {
                return _PageName;
            }

            set
            {
                _PageName = value;
            }
        }

        public string PageLocation
        {
            get
            {
                return _PageLocation;
            }

            set
            {
                _PageLocation = value;
            }
        }

        public string PageNameUpper
        {
            get
            {
                return _PageNameUpper;
            }

            set
            {
                _PageNameUpper = value;
            }
        }

        /// <summary>
        /// A new persister is created each time the page asks for one. The flag should therefore be
        /// set before view state is loaded or saved, so that loading and saving use the same store.
        /// </summary>
        protected override PageStatePersister PageStatePersister
        {
            get
            {
                if (_ViewStateInSession)
                {
                    // When the page is about to render output, save the view state to the Session object.
                    return new System.Web.UI.SessionPageStatePersister(this);
                }

                else
                {
                    return new System.Web.UI.HiddenFieldPageStatePersister(this);
                }
            }
        }
        #endregion

        #region Private Methods
         
        /// <summary>
        /// Fills the location only when it is empty, so a value set earlier by a derived page is
        /// kept. LOCAL_ADDR is the server's own address.
        /// </summary>
        private void SetPageLocation()
        {
            if (string.IsNullOrEmpty(_PageLocation))
            {
                _PageLocation = Request.ServerVariables["LOCAL_ADDR"];
            }
        }

        private void SetUserId()
        {
            // Becomes 0 when nobody is logged on; see UserUtility.CurrentUserId.
            _UserId = UserUtility.CurrentUserId(Session["User"], User.Identity.IsAuthenticated);
        }

        private void SetIPAddress()
        {
            _IPAddress= Request.ServerVariables["REMOTE_ADDR"];
        }

        /// <summary>
        /// Works only when PageName is empty. The page type name "ASP.default_aspx" becomes
        /// "default.aspx", and PageNameUpper becomes "DEFAULT.ASPX". PageNameUpper is set only
        /// here, so it stays empty if a derived page set PageName beforehand.
        /// </summary>
        private void SetPageName()
        {
            if (String.IsNullOrEmpty(_PageName))
            {
                _PageName = Page.ToString();
                _PageName = _PageName.Replace("ASP.", String.Empty);
                _PageName = _PageName.Replace("_aspx", ".aspx");
                _PageNameUpper = _PageName.ToUpper(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Always recomputes the uppercase name from the page type and ignores PageName, so the
        /// session timestamp key is the same for every request to that page type.
        /// </summary>
        private string GetPageName()
        {
            string pageName = String.Empty;
            
            pageName = Page.ToString();
            pageName = pageName.Replace("ASP.", String.Empty);
            pageName = pageName.Replace("_aspx", ".aspx");
            pageName = pageName.ToUpper(CultureInfo.InvariantCulture);

            return pageName;
        }

        private void SetBrowserType()
        {
            HttpBrowserCapabilities bc = null;

            bc = Request.Browser;
            string siteCapabilities = String.Empty;
            // The result is the browser name, a space, then the major and minor version joined by
            // a dot.
            siteCapabilities = bc.Browser + " " + bc.MajorVersion + "." + bc.MinorVersion;
            _BrowserType = siteCapabilities;
        }

        /// <summary>
        /// Stores the same time in the page's view state and in the session under the page name. On
        /// the next postback IsExpired compares the two copies.
        /// </summary>
        private void SaveTimeStamps()
        {
            DateTime timeStamp = DateTime.Now;
            ViewState.Add("PageTimestamp", timeStamp);
            Session.Add(GetPageName(), timeStamp);
        }

        #endregion

        #region Public Methods

        public void TrackUserManual()
        {
        }

        /// <summary>
        /// Not expired when either timestamp is missing, as on a first visit. Otherwise the posted
        /// view-state time must equal the session time. Example: save T1, then save T2 from another
        /// window; a later post carrying T1 from the first window no longer matches T2 and counts
        /// as expired. The text comparison has one-second precision, so two saves within the same
        /// second look equal.
        /// </summary>
        public Boolean IsExpired()
        {
            if (Session[GetPageName()] == null)
            {
                return false;
            }

            if (this.ViewState["PageTimestamp"] == null)
            {
                return false;
            }

            if (this.ViewState["PageTimestamp"].ToString() == Session[GetPageName()].ToString())
            {
                return false;
            }

            else
            {
                return true;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Records the local address, browser, exception type and the machine name with the full
        /// exception text, then clears the error so ASP.NET's default error handling does not run.
        /// SetBrowserType is called again because the error can happen before OnLoad has filled it
        /// in.
        /// </summary>
        protected override void OnError(EventArgs e)
        {

            string error = HttpContext.Current.Server.GetLastError().GetType().Name;
            SetBrowserType();
            ErrorLogs.InsertErrorLog(Request.ServerVariables["LOCAL_ADDR"], _BrowserType, HttpContext.Current.Server.GetLastError().GetType().Name, Server.MachineName + " -- " + HttpContext.Current.Server.GetLastError().ToString());
            HttpContext.Current.Server.ClearError();

            try
            {
                Response.Redirect(SecureBase.GetSecureBase() + "/ErrorPage.aspx");
            }

            catch (ThreadAbortException) { }
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // Check for expiration.
                if (_PageExpires)
                {
                    // The check must come before SaveTimeStamps; otherwise the session time would
                    // be overwritten with the new value and the comparison could never fail.
                    if (IsExpired())
                    {
                        // Redirect to the "Expired" page.
                        Response.Redirect(SecureBase.GetSecureBase() + "/Expired.aspx", true);
                        return;
                    }

                    // Callbacks do not send view state back to the browser, so saving a new time
                    // during a callback would leave the browser's copy behind and make the next
                    // postback look expired.
                    if (!this.Page.IsCallback)
                    {
                        SaveTimeStamps();
                    }
                }

                // Refresh cache.
                if (!this.Page.IsCallback)
                {
                    Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    Response.Cache.SetExpires(DateTime.Now.AddSeconds(-1));
                    Response.Cache.SetNoStore();
                    Response.AppendHeader("Pragma", "no-cache");
                }

                // See if authenticated.
                if (_IsAuthenticatedPage)
                {
                    if (!User.Identity.IsAuthenticated)
                    {
                        // Redirect to the "Session Timeout" page.
                        Response.Redirect(SecureBase.GetSecureBase() + "/SessionTimeout.aspx", true);
                        return;
                    }
                }

                // Get information from session level.
                if (!this.Page.IsCallback)
                {
                    SetPageLocation();
                    SetUserId();
                    SetIPAddress();
                    SetPageName();
                    SetBrowserType();
                }

                // The base handler runs last, so Load handlers in derived pages see the recorded
                // fields. It is skipped when either redirect has already ended the request.
                base.OnLoad(e);
            }

            catch (ThreadAbortException) { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The callback gets the same writer before the page's markup is written, so anything
            // it writes comes first in the output.
            if (_OnRenderDelegate != null)
            {
                _OnRenderDelegate(writer, this);
            }

            base.Render(writer);
        }

        /// <summary>
        /// Passing null removes the callback.
        /// </summary>
        public void AttachOnRender(RenderMethod renderMethod)
        {
            _OnRenderDelegate = renderMethod;
        }

        #endregion
    }
}
