namespace Belvalia.Web
{
   using Belvalia.Controls;
   using Belvalia.Main;
   using Belvalia.SharedLibrary.Resources.Web;
   using Belvalia.WebLibrary;
   using System;
   using System.Threading;
   using System.Web.UI;
   using System.Web.UI.WebControls;

   /// <summary>
   /// Landing page after sign-in. Each pair of image and link buttons does the same thing: it
   /// records Home as the origin and TableId 0 for the add page, then redirects.
   /// </summary>
   public class Home : WebpageBase
   {
      protected Belvalia.Controls.ValidationSummary PageValidation;

      protected ImageButton AddBulletImageButton;
      protected LinkButton AddBulletLinkButton;

      protected ImageButton AddAmmunitionImageButton;
      protected LinkButton AddAmmunitionLinkButton;

      protected ImageButton AddScopeImageButton;
      protected LinkButton AddScopeLinkButton;

      protected ImageButton AddReticleImageButton;
      protected LinkButton AddReticleLinkButton;

      protected ImageButton AddReticleRangeImageButton;
      protected LinkButton AddReticleRangeLinkButton;

      protected ImageButton AddPartNumberImageButton;
      protected LinkButton AddPartNumberLinkButton;

      protected ImageButton OptionImageButton;
      protected LinkButton OptionLinkButton;

      #region Protected Methods and Functions

      protected void Page_Init(object sender, EventArgs e)
      {
         this.PageExpires = false;
         this.HasMenu = true;
         this.IsAuthenticatedPage = true;
      }

      protected void Page_Load(object sender, EventArgs e)
      {
         this.DoPageSetupChores();

         // Shows messages other pages left in Session["PageMessage"] once, then clears them.
         if (Session["PageMessage"] != null)
         {
            this.PageValidation.AddValidationMessages((System.Collections.Generic.List<ModelLayer.Models.General.ValidationMessage>)Session["PageMessage"]);
         }

         Session["PageMessage"] = new System.Collections.Generic.List<ModelLayer.Models.General.ValidationMessage>();

         if (this.PageValidation.HasValidationMessages())
         {
            this.PageValidation.DisplayValidationMessage();
         }
      }

      protected void AddBulletImageButton_Click(object sender, ImageClickEventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         // 0 is the id handed to the next page; the add/edit page reads it from the session.
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/BulletAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddBulletLinkButton_Click(object sender, EventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/BulletAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddAmmunitionImageButton_Click(object sender, ImageClickEventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/AmmunitionAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddAmmunitionLinkButton_Click(object sender, EventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/AmmunitionAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddScopeImageButton_Click(object sender, ImageClickEventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/ScopeAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddScopeLinkButton_Click(object sender, EventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/ScopeAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddReticleImageButton_Click(object sender, ImageClickEventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/ReticleAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddReticleLinkButton_Click(object sender, EventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/ReticleAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddReticleRangeImageButton_Click(object sender, ImageClickEventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.
         // Reticle ranges, options and part numbers also read TableId2, so it is reset too;
         // leaving it unset would carry over an older value.
         this.Session["TableId2"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/ReticleRangeAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddReticleRangeLinkButton_Click(object sender, EventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.
         this.Session["TableId2"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/ReticleRangeAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void OptionImageButton_Click(object sender, ImageClickEventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.
         this.Session["TableId2"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Options.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void OptionLinkButton_Click(object sender, EventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.
         this.Session["TableId2"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/Options.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddPartNumberImageButton_Click(object sender, ImageClickEventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.
         this.Session["TableId2"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/PartNumberAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      protected void AddPartNumberLinkButton_Click(object sender, EventArgs e)
      {
         this.Session["FromPage1"] = "Home";     // Where did we come from
         this.Session["TableId1"] = 0;           // Value that will be passed to next page.
         this.Session["TableId2"] = 0;           // Value that will be passed to next page.

         try
         {
            this.Response.Redirect(SecureBase.GetSecureBase() + "/Administration/PartNumberAddEdit.aspx");
         }
         catch (ThreadAbortException)
         {
         }
      }

      #endregion

      #region Private Methods and Functions

      private void DoPageSetupChores()
      {
         this.ChangePageStyle();

         // Clears table ids left by earlier pages; the button handlers set new ones after this
         // runs.
         WebLibrary.SessionUtility.ClearAllTableSessionVariables(this.Session);

         ((MainStandardForm)this.Master).SetPageTitleAndImage(TextAndLabels.Home_PageTitle, "Web/Home/PageTitle.png");
         ((MainStandardForm)this.Master).SetPageOptions(true, true);
      }

      private void ChangePageStyle()
      {
         this.PageValidation.ValidationWidth = 600;
      }

      #endregion
   }
}
