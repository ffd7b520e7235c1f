/*
 * Shows the session-timeout message in the standard master page, with the menu off.
 */
namespace Belvalia.Web
{
   using Belvalia.Main;
   using Belvalia.SharedLibrary.Resources.Web;
   using System;
   using System.Web.UI;
   using System.Web.UI.WebControls;

   /// <summary>
   /// Derives from Page, not WebpageBase, so no PageExpires, HasMenu or IsAuthenticatedPage flags
   /// are set, and no session values are touched.
   /// </summary>
   public class SessionTimeout : Page
   {
      protected Literal SessionTimeoutMessage;

      #region Protected Methods and Functions

      protected void Page_Load(object sender, EventArgs e)
      {
         this.DoPageSetupChores();

         this.SessionTimeoutMessage.Text = ApplicationMessages.SessionTimeout_TimeoutMessage;
      }

      #endregion

      #region Private Methods and Functions

      /// <summary>
      /// Same master-page options as ErrorPage for a logged-off user, (false, true).
      /// </summary>
      private void DoPageSetupChores()
      {
         ((MainStandardForm)this.Master).SetPageTitleAndImage(TextAndLabels.SessionTimeout_PageTitle, "Web/SessionTimeout/PageTitle.png");
         ((MainStandardForm)this.Master).SetPageOptions(false, true);
      }

      #endregion
   }
}
