/*
 * Handles application events. Session start sets up session state and records browser problems as
 * a pipe-joined string. Each request's forms cookie is decrypted, renewed when sliding expiration
 * calls for it, and turned into a CustomPrincipal whose roles come from the ticket's user data.
 * Unhandled errors are logged and sent to ErrorPage. Session keys "PageMessage" and
 * "BrowserProblems" are read by Default and Home, and the ticket read here is the one
 * Default.LoginUser issues.
 */
namespace Belvalia.Web
{
   using Belvalia.BusinessLayer;
   using Belvalia.SharedLibrary.Resources.Web;
   using Belvalia.WebLibrary;
   using System;
   using System.Security.Principal;
   using System.Web;
   using System.Web.Security;

   public class Global : HttpApplication
   {
      #region Private Methods and Functions

      /// <summary>
      /// Each failed check adds a message joined by '|', and a final entry names the browser. For
      /// example, Firefox 2 without cookies gives the Firefox message, then the cookie message,
      /// then the browser label followed by "Firefox 2.0".
      /// </summary>
      private void CheckForBrowserProblems()
      {
         HttpBrowserCapabilities browser = null;
         Version dotNetVer = null;
         string browserProblems = string.Empty;
         bool problemFound = false;

         browser = this.Request.Browser;

         try
         {
            if (browser.Browser == "IE")
            {
               if (browser.MajorVersion < 6)
               {
                  problemFound = true;

                  if (!string.IsNullOrEmpty(browserProblems))
                  {
                     browserProblems = browserProblems + "|" + ApplicationMessages.Global_IEBrowserVersion;
                  }
                  else
                  {
                     browserProblems = ApplicationMessages.Global_IEBrowserVersion;
                  }
               }
            }

            if (browser.Browser == "Firefox")
            {
               if (browser.MajorVersion < 3)
               {
                  problemFound = true;

                  if (!string.IsNullOrEmpty(browserProblems))
                  {
                     browserProblems = browserProblems + "|" + ApplicationMessages.Global_MozillaBrowserVersion;
                  }
                  else
                  {
                     browserProblems = ApplicationMessages.Global_MozillaBrowserVersion;
                  }
               }
            }
         }
         catch
         {
            problemFound = true;

            if (!string.IsNullOrEmpty(browserProblems))
            {
               browserProblems = browserProblems + "|" + ApplicationMessages.Global_BrowserTypeError;
            }
            else
            {
               browserProblems = ApplicationMessages.Global_BrowserTypeError;
            }         
         }

         if (!browser.Cookies)
         {
            problemFound = true;

            if (!string.IsNullOrEmpty(browserProblems))
            {
               browserProblems = browserProblems + "|" + ApplicationMessages.Global_BrowserCookieError;
            }
            else
            {
               browserProblems = ApplicationMessages.Global_BrowserCookieError;
            }
         }

         // Holds the ECMAScript version; a major version below 1 is reported as missing JavaScript
         // support.
         dotNetVer = browser.EcmaScriptVersion;

         if (dotNetVer.Major < 1)
         {
            problemFound = true;

            if (!string.IsNullOrEmpty(browserProblems))
            {
               browserProblems = browserProblems + "|" + ApplicationMessages.Global_JavaScriptError;
            }
            else
            {
               browserProblems = ApplicationMessages.Global_JavaScriptError;
            }
         }

         if (!browser.Tables)
         {
            problemFound = true;

            if (!string.IsNullOrEmpty(browserProblems))
            {
               browserProblems = browserProblems + "|" + ApplicationMessages.Global_TableError;
            }
            else
            {
               browserProblems = ApplicationMessages.Global_TableError;
            }
         }

         // The last entry is the browser label followed by name and version, such as "IE 5.5".
         if (problemFound)
         {
            if (!string.IsNullOrEmpty(browserProblems))
            {
               browserProblems = browserProblems + "|" + TextAndLabels.Global_WebBrowser + browser.Browser + " " + browser.MajorVersion + "." + browser.MinorVersion;
            }
            else
            {
               browserProblems = TextAndLabels.Global_WebBrowser + browser.Browser + " " + browser.MajorVersion + "." + browser.MinorVersion;
            }
         }

         // The key is written only when something was found, and nothing here removes it later in
         // the session.
         if (!string.IsNullOrEmpty(browserProblems))
         {
            this.Session["BrowserProblems"] = browserProblems;
         }
      }

      /// <summary>
      /// Called only from Session_Start, with true. The 60-minute timeout matches the lifetime of
      /// the ticket Default issues. The message list is created first so pages can read it. Table
      /// and user values are cleared, browser problems are recorded, and then the forms cookie is
      /// expired on the response.
      /// </summary>
      private void CreateNewSession(bool isNewUser)
      {
         this.Session.Timeout = 60;
         this.Session["PageMessage"] = new System.Collections.Generic.List<ModelLayer.Models.General.ValidationMessage>();

         WebLibrary.SessionUtility.ClearAllTableSessionVariables(this.Session);

         if (isNewUser)
         {
            SessionUtility.ClearAllUserSessionVariables(this.Session);
         }

         CheckForBrowserProblems();

         if (isNewUser)
         {
            FormsAuthentication.SignOut();
         }
      }

      #endregion

      #region Protected Methods and Functions

      protected void Application_Start(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Runs once for each new session.
      /// </summary>
      protected void Session_Start(object sender, EventArgs e)
      {
         CreateNewSession(true);
      }

      protected void Application_BeginRequest(object sender, EventArgs e)
      {
         // On Mono a request that ended in an unhandled exception can leave its thread unable to
         // end a later Response.Redirect; an abort that is caught and reset here clears that state.
         try
         {
            // Aborting the current thread raises ThreadAbortException at once; without ResetAbort
            // it would be raised again after the catch and end this request.
            System.Threading.Thread.CurrentThread.Abort();
         }
         catch (System.Threading.ThreadAbortException)
         {
            System.Threading.Thread.ResetAbort();
         }
      }

      /// <summary>
      /// Every early return leaves Context.User unchanged: no cookie, a cookie that fails to
      /// decrypt, or a null or expired ticket.
      /// </summary>
      protected void Application_AuthenticateRequest(object sender, EventArgs e)
      {
         string cookieName = null;
         HttpCookie authCookie = null;

         cookieName = FormsAuthentication.FormsCookieName;

         authCookie = Context.Request.Cookies[cookieName];

         if (authCookie == null)
         {
            return;
         }

         FormsAuthenticationTicket originalTicket = null;

         originalTicket = null;

         try
         {
            originalTicket = FormsAuthentication.Decrypt(authCookie.Value);
         }
         catch
         {
            return;
         }

         if (originalTicket == null || originalTicket.Expired)
         {
            return;
         }

         FormsAuthenticationTicket renewedTicket = originalTicket;

         if (FormsAuthentication.SlidingExpiration)
         {
            // RenewTicketIfOld returns a new ticket only after more than half the lifetime has
            // passed; a 60-minute ticket checked after 40 minutes is renewed for a fresh 60, but
            // after 20 minutes the same ticket comes back.
            renewedTicket = FormsAuthentication.RenewTicketIfOld(originalTicket);
         }

         string userData = renewedTicket.UserData;

         char[] splitter = new char[] { '|' };

         // The user data "1" written by Default gives the roles ["1"]; empty user data gives [""].
         string[] roles = userData.Split(splitter);

         FormsIdentity id = null;

         id = new FormsIdentity(renewedTicket);

         CustomPrincipal principal = null;

         principal = new CustomPrincipal(id, roles);

         // The principal holds for the rest of this request only; it is rebuilt from the cookie on
         // every request.
         Context.User = principal;

         // The cookie is rewritten only when renewal changed the expiration; Expires is copied
         // only for persistent tickets, so Default's non-persistent ticket stays a browser-session
         // cookie.
         if (renewedTicket.Expiration != originalTicket.Expiration)
         {
            string hash = FormsAuthentication.Encrypt(renewedTicket);
            HttpCookie ck = new HttpCookie(FormsAuthentication.FormsCookieName, hash);

            if (renewedTicket.IsPersistent)
            {
               ck.Expires = renewedTicket.Expiration;
            }

            ck.Secure = FormsAuthentication.RequireSSL;
            ck.HttpOnly = true;

            if (FormsAuthentication.CookieDomain != null)
            {
               ck.Domain = FormsAuthentication.CookieDomain;
            }

            Context.Response.Cookies.Add(ck);
         }
      }

      /// <summary>
      /// Logs the last error with browser details, clears it so ASP.NET's default error handling
      /// does not run, then redirects to ErrorPage.
      /// </summary>
      protected void Application_Error(object sender, EventArgs e)
      {
         string errorType = HttpContext.Current.Server.GetLastError().GetType().Name;
         // Stays "NOT DETERMINED" if reading the browser capabilities throws.
         string browserVersion = "NOT DETERMINED";

         try
         {
            HttpBrowserCapabilities browser = null;

            browser = this.Request.Browser;
            browserVersion = browser.Browser + " " + browser.MajorVersion + "." + browser.MinorVersion;
         }
         catch
         {
         }

         // Logs the server's local address, the browser text, the exception type name, and the
         // machine name joined to the full exception text.
         ErrorLogs.InsertErrorLog(Request.ServerVariables["LOCAL_ADDR"], browserVersion, HttpContext.Current.Server.GetLastError().GetType().Name, Server.MachineName + " -- " + HttpContext.Current.Server.GetLastError().ToString());

         HttpContext.Current.Server.ClearError();

         try
         {
            // The abort raised by Response.Redirect is caught and ignored.
            this.Response.Redirect(SecureBase.GetSecureBase() + "/ErrorPage.aspx");
         }
         catch (System.Threading.ThreadAbortException)
         {
         }
      }

      protected void Session_End(object sender, EventArgs e)
      {
         //-- Code that runs when a session ends. 
         //-- Note: The Session_End event is raised only when the sessionstate mode
         //-- is set to InProc in the Web.config file. If session mode is set to StateServer 
         //-- or SQLServer, the event is not raised.
      }

      protected void Application_End(object sender, EventArgs e)
      {
      }

      #endregion
   }
}
