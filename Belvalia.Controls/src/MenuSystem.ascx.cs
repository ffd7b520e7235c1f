/*
 * Decides whether the main menu is rendered. When the menu is switched off, or when the session
 * holds no User entry, the menu's items are cleared, the menu is hidden and the wrapping literal
 * gets the empty markup from the resource text. The ShowMenuSystem setter applies a change at
 * once, and Page_Load checks again after restyling the menu. Page_Load only ever hides the menu
 * and never restores it.
 */
using System;
using Belvalia.SharedLibrary.Resources.Controls;
using Belvalia.WebLibrary;


namespace Belvalia.Controls
{
    public partial class MenuSystem : System.Web.UI.UserControl
    {
        /// <summary>
        /// Defaults to true, so the menu shows unless a page sets this to false or the session has
        /// no User entry.
        /// </summary>
        private bool _ShowMenuSystem = true;
        
        public bool ShowMenuSystem
        {
            get
            {
                return _ShowMenuSystem;
            }
            set
            {   
                _ShowMenuSystem = value;
                if (_ShowMenuSystem)
                {
                    BelvaliaMainMenuDiv.Text = TextAndLabels.MenuSystem_MainMenuDiv;
                    BelvaliaMainMenu.Visible = true;
                }
                else
                {
                    // Items are removed as well as hidden, so a later Visible = true would show an
                    // empty menu.
                    BelvaliaMainMenu.Items.Clear();
                    BelvaliaMainMenu.Visible = false;
                    BelvaliaMainMenuDiv.Text = TextAndLabels.MenuSystem_MainMenuDivEmpty;
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Styling runs before the visibility checks, so it is applied even when the menu ends
            // up hidden.
            CustomControlStyles.ChangeMenuStyle(BelvaliaMainMenu);

            if (!_ShowMenuSystem)
            {
                BelvaliaMainMenu.Items.Clear();
                BelvaliaMainMenu.Visible = false;
                BelvaliaMainMenuDiv.Text = TextAndLabels.MenuSystem_MainMenuDivEmpty;
            }
            else if (Session["User"] == null)
            {
                // A missing session User entry hides the menu even when ShowMenuSystem is true.
                // When both checks pass, the menu keeps the items and div text it already has.
                BelvaliaMainMenu.Items.Clear();
                BelvaliaMainMenu.Visible = false;
                BelvaliaMainMenuDiv.Text = TextAndLabels.MenuSystem_MainMenuDivEmpty;
            }
            
        }
    }
}
