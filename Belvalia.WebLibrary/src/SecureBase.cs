using System.Linq;
using System.Web;
using System.Globalization;

namespace Belvalia.WebLibrary
{
    /// <summary>
    /// Used to get the secure base url for the site
    /// </summary>
    /// <remarks>
    /// None
    /// </remarks>
    public sealed class SecureBase
    {
        #region Constructor

        private SecureBase()
        { }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method will build out the secure base for the site
        /// </summary>
        /// <returns>
        /// Base url of the site built from the scheme, host, port and application path
        /// </returns>
        /// <remarks>
        /// None
        /// </remarks>
        public static string GetSecureBase()
        {
            string appPath = string.Empty;
            appPath = HttpContext.Current.Request.ApplicationPath;

            // Drops one trailing slash, so a root application path "/" becomes "" and "/app/"
            // becomes "/app". This keeps the joined URL free of a doubled or trailing slash.
            if (appPath.Substring(appPath.Length - 1, 1) == "/")
            { appPath = appPath.Substring(0, appPath.Length - 1); }

            string tempUrl = string.Empty;
            string port = HttpContext.Current.Request.Url.Port.ToString(CultureInfo.InvariantCulture);
            // Ports 80 and 443 are left out whatever the scheme. Any other port is kept, for
            // example host "h", port 8080 and path "/app" give "h:8080/app".
            if (port == null || port == "80" || port == "443")
            { tempUrl = HttpContext.Current.Request.Url.Host + appPath; }
            else
            { tempUrl = HttpContext.Current.Request.Url.Host + ":" + HttpContext.Current.Request.Url.Port + appPath; }

            string returnVal = string.Empty;

            // The scheme of the current request is used as is, so an http request yields an http
            // base.
            returnVal = HttpContext.Current.Request.Url.Scheme + "://" + tempUrl;

            return returnVal;
        }

        #endregion
    }
}
