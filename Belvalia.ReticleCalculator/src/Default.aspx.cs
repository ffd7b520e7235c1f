/*
 * Resets every reticle calculator session value to a starting default each time the start page
 * loads, then sends the user on to the product page under the secure base address when Begin is
 * clicked.
 */
using System;
using System.Threading;
using Belvalia.WebLibrary;
using Belvalia.SharedLibrary.Enumerations;
using Telerik.Web.UI;

namespace Belvalia.ReticleCalculator
{
    public partial class Default : WebpageBase
    {
        #region Page
        /// <summary>
        /// Has no IsPostBack check, so it also runs on the Begin postback, and the session is reset
        /// again before BeginButton_Click redirects.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            BeginButton.TabIndex = 1;

            Form.Action = "Default.aspx";

            ((Main)this.Master).SetPageTitle("Belvalia Velocity™ Reticle Calculator");  // set the main page wrapper html title

            Session["Accepted"] = false;

            // Numeric inputs start at zero and choice options at None, so later pages begin with
            // no saved selection; IsG1 starts true.
            Session["AmmunitionType"] = Belvalia.SharedLibrary.Enumerations.Reticle.AmmunitionTypeOption.None;
            Session["MuzzleVelocity"] = 0;
            Session["BallisticCoefficient"] = 0;
            Session["BulletId"] = 0;
            Session["IsG1"] = true;

            Session["AtmosphericType"] = Belvalia.SharedLibrary.Enumerations.Reticle.AtmosphericTypeOption.None;
            Session["Temperature"] = 0;
            Session["Pressure"] = 0;
            Session["Humidity"] = 0;
            Session["Altitude"] = 0;

            Session["Reticle600Id"] = 0;
            Session["Reticle1000Id"] = 0;
            Session["Optimum600"] = string.Empty;
            Session["Optimum1000"] = string.Empty;

            BeginButton.TabIndex = 1;
        }
        protected void BeginButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Response.Redirect ends the request by throwing ThreadAbortException, which is
                // caught here so OnError does not log it.
                Response.Redirect(SecureBase.GetSecureBase() + "/Product.aspx");
            }
            catch (ThreadAbortException) { }
        }
        #endregion Page
    }
}
