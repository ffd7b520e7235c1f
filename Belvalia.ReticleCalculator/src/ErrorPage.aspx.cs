using System;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Belvalia.SharedLibrary.Resources.Web;
using Belvalia.SharedLibrary;
using Belvalia.SharedLibrary.Enumerations.Reticle;
using System.Security.Cryptography;

namespace Belvalia.ReticleCalculator
{
    public partial class ErrorPage : WebpageBase
    {
        /// <summary>
        /// Do any steps for this page to setup properly.
        /// </summary>
        private void DoPageSetupChores()
        {
            ((Main)Master).SetPageTitle(Belvalia.SharedLibrary.Resources.Web.TextAndLabels.ErrorPage_PageTitle);
        }

        /// <summary>
        /// The Page_Load event of this page. This 
        /// resets the stored inputs and shows the error message.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Wait a random short delay
            byte[] randomDelay = new byte[1];
            // One byte from the cryptographic generator gives a pause of 0 to 255 milliseconds
            // before the page does any other work.
            using (RandomNumberGenerator randomGenerator = new RNGCryptoServiceProvider())
            {
                randomGenerator.GetBytes(randomDelay);
                // The byte is used directly as milliseconds, so the page never waits longer than
                // 255 ms here.
                Thread.Sleep(randomDelay[0]);
            }

            // Prepare the page
            DoPageSetupChores();

            // Reset the inputs
            Session["Accepted"] = false;
            // Every stored input goes back to its not-set or zero value, so nothing entered before
            // the error carries into the next calculation.
            Session["AmmunitionType"] = AmmunitionTypeOption.None;
            Session["MuzzleVelocity"] = 0;
            Session["BallisticCoefficient"] = 0;
            Session["BulletId"] = 0;
            // This one resets to true rather than false; any page reading it after an error sees
            // G1 as the default.
            Session["IsG1"] = true;
            Session["AtmosphericType"] = AtmosphericTypeOption.None;
            Session["Temperature"] = 0;
            Session["Pressure"] = 0;
            Session["Humidity"] = 0;
            Session["Altitude"] = 0;
            Session["Reticle600Id"] = 0;
            Session["Reticle1000Id"] = 0;
            // The optimum results reset to empty strings rather than null, so readers of these
            // keys never get null after this page.
            Session["Optimum600"] = string.Empty;
            Session["Optimum1000"] = string.Empty;

            // Top message
            this.SystemErrorMessage.Text = Belvalia.SharedLibrary.Resources.Web.ApplicationMessages.ErrorPage_SystemErrorTopMessage;
        }
    }
}
