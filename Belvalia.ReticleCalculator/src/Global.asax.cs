using System;
using System.Web;
using System.Web.SessionState;
using Belvalia.BusinessLayer;
using Belvalia.SharedLibrary.Enumerations.Reticle;
using Belvalia.WebLibrary;

namespace Belvalia.ReticleCalculator
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            // Code that runs on application startup
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            // Every session starts with these defaults so pages can convert the values without
            // meeting a missing key; "Accepted" false forces the visitor through the start page
            // first.
            Session["Accepted"] = false;
            Session["AmmunitionType"] = AmmunitionTypeOption.None;
            Session["MuzzleVelocity"] = 0;
            Session["BallisticCoefficient"] = 0;
            Session["BulletId"] = 0;
            // G1 is the default drag model; the factory button may force this back to true.
            Session["IsG1"] = true;
            Session["AtmosphericType"] = AtmosphericTypeOption.None;
            Session["Temperature"] = 0;
            Session["Pressure"] = 0;
            Session["Humidity"] = 0;
            Session["Altitude"] = 0;
            Session["Reticle600Id"] = 0;
            Session["Reticle1000Id"] = 0;
            Session["Optimum600"] = string.Empty;
            Session["Optimum1000"] = string.Empty;
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // On Mono a request that ended in an unhandled exception can leave its thread unable to
            // end a later Response.Redirect; an abort that is caught and reset here clears that state.
            try
            {
                System.Threading.Thread.CurrentThread.Abort();
            }
            catch (System.Threading.ThreadAbortException)
            {
                System.Threading.Thread.ResetAbort();
            }
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
            // Code that runs on authentication request
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            // Code that runs on error
            // log error
            // clear error
            // redirect to the error page
            string browserInfo = "NOT DETERMINED";
            // Browser detection can fail, so any exception here leaves the "NOT DETERMINED" text
            // in place rather than breaking the error handler.
            try
            {
                HttpBrowserCapabilities browser = null;
                browser = Request.Browser;
                browserInfo = browser.Browser + " " + browser.MajorVersion + "." + browser.MinorVersion;
            }
            catch {}
            // The last error is logged before ClearError, because after clearing it is no longer
            // available.
            ErrorLogs.InsertErrorLog(Request.ServerVariables["LOCAL_ADDR"], browserInfo, HttpContext.Current.Server.GetLastError().GetType().Name, Server.MachineName + " -- " + HttpContext.Current.Server.GetLastError());
            // Clearing the error stops the default error page so the redirect below takes effect.
            HttpContext.Current.Server.ClearError();
            try
            {
                // The redirect's ThreadAbortException is caught so the handler does not raise a
                // new error while handling one.
                Response.Redirect(SecureBase.GetSecureBase() + "/ErrorPage.aspx");
            }
            catch (System.Threading.ThreadAbortException) { }
        }

        protected void Session_End(object sender, EventArgs e)
        {
            // Code that runs when a session ends. 
            // Note: The Session_End event is raised only when the sessionstate mode
            // is set to InProc in the Web.config file. If session mode is set to StateServer 
            // or SQLServer, the event is not raised.
        }

        protected void Application_End(object sender, EventArgs e)
        {
            // Code that runs on application shutdown
        }
    }
}
