/*
 * Code-behind for a user control with no server-side logic; its load handler is empty.
 */
using System;

namespace Belvalia.Controls
{
    public partial class Banner : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
