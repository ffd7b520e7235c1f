/*
 * Lets a visitor who has accepted the terms choose between the custom and factory ammunition
 * pages, keeping that choice in session state. The first load redirects anyone whose Accepted flag
 * is not true and clears earlier reticle results. Each button handler resets BulletId when the
 * ammunition type changes, records the new type and then redirects.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Belvalia.BusinessLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.SharedLibrary.Enumerations.Reticle;
using Belvalia.WebLibrary;

namespace Belvalia.ReticleCalculator
{
    public class AmmunitionSelection : WebpageBase
    {
        protected LinkButton CustomAmmunitionButton;
        protected LinkButton FactoryAmmunitionButton;
        protected LinkButton BackButton;

        protected void Page_Load(object sender, EventArgs e)
        {
            CustomAmmunitionButton.TabIndex = 1;
            FactoryAmmunitionButton.TabIndex = 2;
            BackButton.TabIndex = 3;
            ((Main)Master).SetPageTitle("Belvalia Velocity™ Reticle Calculator");
            if (!Page.IsPostBack)
            {
                try
                {
                    // A missing or false Accepted value redirects to Default.aspx.
                    // Response.Redirect ends the request by throwing ThreadAbortException, which
                    // the empty catch swallows.
                    if (!Convert.ToBoolean(Session["Accepted"], CultureInfo.InvariantCulture))
                    {
                        Response.Redirect(SecureBase.GetSecureBase() + "/Default.aspx");
                    }
                }
                catch (ThreadAbortException) { }
                // Clearing the reticle ids and optimum strings on each first load keeps results
                // from an earlier calculation out of a new ammunition choice.
                Session["Reticle600Id"] = 0;
                Session["Reticle1000Id"] = 0;
                Session["Optimum600"] = string.Empty;
                Session["Optimum1000"] = string.Empty;
            }
        }

        protected void CustomAmmunitionButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A stored BulletId belongs to the other ammunition type, so switching from
                // factory to custom resets it to 0, while staying on custom keeps it.
                if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture))
                {
                    Session["BulletId"] = 0;
                }

                Session["AmmunitionType"] = AmmunitionTypeOption.CustomAmmunition;
                Response.Redirect(SecureBase.GetSecureBase() + "/CustomAmmunition.aspx");
            }
            catch (ThreadAbortException) { }
        }

        protected void FactoryAmmunitionButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.CustomAmmunition, CultureInfo.InvariantCulture))
                {
                    Session["BulletId"] = 0;
                }

                ApplicationOption applicationOption = null;
                applicationOption = ApplicationOptions.GetOptionByOptionId(1);
                // When option 1 has UseAmmunitionG7 off and IsG1 is false, IsG1 is forced back to
                // true. A missing option row leaves IsG1 unchanged.
                if (applicationOption != null && (applicationOption.UseAmmunitionG7 == false) && (Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture) == false))
                {
                    Session["IsG1"] = true;
                }

                Session["AmmunitionType"] = AmmunitionTypeOption.FactoryAmmunition;
                Response.Redirect(SecureBase.GetSecureBase() + "/FactoryAmmunition.aspx");
            }
            catch (ThreadAbortException) { }
        }

        protected void BackButton_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect(SecureBase.GetSecureBase() + "/Product.aspx");
            }
            catch (ThreadAbortException)
            {
            }
        }
    }
}
