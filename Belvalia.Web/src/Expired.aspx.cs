/*
 * Shows the expired notice inside the standard master page, with the menu on, table session values
 * cleared and the page always flagged as authenticated.
 */
namespace Belvalia.Web
{
   using Belvalia.Main;
   using Belvalia.SharedLibrary.Resources.Web;
   using Belvalia.WebLibrary;
   using System;
   using System.Web.UI.WebControls;

   public class Expired : WebpageBase
   {
      protected Literal ExpiredMessage;

      #region Protected Methods and Functions

      /// <summary>
      /// Flags are set in Init before Load; unlike Default and ErrorPage, this page is always
      /// flagged as authenticated.
      /// </summary>
      protected void Page_Init(object sender, EventArgs e)
      {
         this.PageExpires = false;
         this.HasMenu = true;
         this.IsAuthenticatedPage = true;
      }

      protected void Page_Load(object sender, EventArgs e)
      {
         this.DoPageSetupChores();

         this.ExpiredMessage.Text = ApplicationMessages.Expired_ExpiredMessage;
      }

      #endregion

      #region Private Methods and Functions

      private void DoPageSetupChores()
      {
         //-- Clear any existing table session variables.
         SessionUtility.ClearAllTableSessionVariables(this.Session);

         ((MainStandardForm)this.Master).SetPageTitleAndImage(TextAndLabels.Expired_PageTitle, "Web/Expired/PageTitle.png");
         ((MainStandardForm)this.Master).SetPageOptions(true, true);
      }

      #endregion
   }
}
