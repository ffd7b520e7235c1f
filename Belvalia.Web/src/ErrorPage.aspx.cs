/*
 * Shows the generic system error page that Global.Application_Error redirects to. Menu,
 * authentication flags and master-page options depend on whether the session user is logged on,
 * and a random delay comes before the page is built.
 */
namespace Belvalia.Web
{
   using Belvalia.Main;
   using Belvalia.SharedLibrary.Resources.Web;
   using Belvalia.WebLibrary;
   using System;
   using System.Security.Cryptography;
   using System.Threading;
   using System.Web.UI.WebControls;

   public class ErrorPage : WebpageBase
   {
      protected Literal SystemErrorMessage;

      #region Protected Methods and Functions

      protected void Page_Init(object sender, EventArgs e)
      {
         this.PageExpires = false;

         bool isUserLoggedOn = true;

         // The session User object and the identity's authenticated state decide both flags, so
         // the menu and authentication follow the same check.
         isUserLoggedOn = UserUtility.IsUserLoggedOn(Session["User"], User.Identity.IsAuthenticated);

         if (!isUserLoggedOn)
         {
            this.HasMenu = false;
            this.IsAuthenticatedPage = false;
         }
         else
         {
            this.HasMenu = true;
            this.IsAuthenticatedPage = true;
         }
      }

      protected void Page_Load(object sender, EventArgs e)
      {
         //-- Present a random delay so someone cannot time when a possible error will occur.
         byte[] randomByte = new byte[1];

         // One random byte sets the pause, from 0 to 255 ms; a byte of 200 sleeps 200 ms before
         // the page is built.
         using (RandomNumberGenerator rand = new RNGCryptoServiceProvider())
         {
            rand.GetBytes(randomByte);
            Thread.Sleep(randomByte[0]);
         }

         this.DoPageSetupChores();

         this.SystemErrorMessage.Text = ApplicationMessages.ErrorPage_SystemErrorTopMessage;
      }

      #endregion

      #region Private Methods and Functions

      private void DoPageSetupChores()
      {
         WebLibrary.SessionUtility.ClearAllTableSessionVariables(this.Session);

         ((MainStandardForm)this.Master).SetPageTitleAndImage(TextAndLabels.ErrorPage_PageTitle, "Web/ErrorPage/PageTitle.png");

         bool isUserLoggedOn = true;

         // The same logged-on check is made again; only the first SetPageOptions argument follows
         // it, and the second is true in both branches.
         isUserLoggedOn = UserUtility.IsUserLoggedOn(Session["User"], User.Identity.IsAuthenticated);

         if (isUserLoggedOn)
         {
            ((MainStandardForm)this.Master).SetPageOptions(true, true);
         }
         else
         {
            ((MainStandardForm)this.Master).SetPageOptions(false, true);
         }
      }

      #endregion
   }
}
