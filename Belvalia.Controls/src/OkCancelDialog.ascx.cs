/*
 * Configures an OK/Cancel dialog built from a Telerik RadWindow, two RadButtons and literals. The
 * literals' markup templates come from resource text, with the [Height], [Width] and [WindowDivId]
 * placeholders filled in. On every load the control applies the Large layout and button styling,
 * and it adds the dialog's script file to the page header except during callbacks. It then raises
 * OkCancelDialogLoaded so the host can set the message, size and texts. Because each load resets
 * the window size and div markup, a size chosen before Page_Load is replaced by the Large layout.
 * Size changes belong in the event handler or later.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Belvalia.SharedLibrary;
using Belvalia.SharedLibrary.Enumerations;
using Belvalia.SharedLibrary.Resources.Controls;
using Belvalia.WebLibrary;
using General = Belvalia.SharedLibrary.Enumerations.General;

namespace Belvalia.Controls
{
    public partial class OkCancelDialog : System.Web.UI.UserControl
    {

        /// <summary>
        /// Raised at the end of every Page_Load, on first requests and postbacks alike, after the
        /// default layout has been applied. Changes made in a handler are therefore not reset by
        /// that load.
        /// </summary>
        public event EventHandler OkCancelDialogLoaded;
       
        #region DoPageSetupChores

        /// <summary>
        /// Restyling runs on every load, callbacks included; only the script registration is
        /// skipped during a callback.
        /// </summary>
        private void DoPageSetupChores()
        {
            //Manage CSS Styles
            ChangePageStyle();

            if (!Page.IsCallback)
            {
                //Build File String
                string scriptFileName = string.Empty;

                scriptFileName = FileLinks.OkCancelDialog_OkCancelDialogJavaScript;
                // The resource path is prefixed with the value from SecureBase to form the script
                // URL. AddScriptFile also receives the page's app-relative path.
                scriptFileName = SecureBase.GetSecureBase() + scriptFileName;
                ScriptFileManager.AddScriptFile(Page.Header.Controls, Page.AppRelativeVirtualPath, scriptFileName);
            }
        }

        #endregion

        #region ChangePageStyle

        /// <summary>
        /// Applies the Large layout as the default, matching the initial _DialogWindowSize: a
        /// 425x600 window, a 310 px window div height and a 525 px content width.
        /// </summary>
        private void ChangePageStyle()
        {
             //WindowDiv
            CustomControlStyles.ChangeWindowStyle(OkCancelDialogWindow, TextAndLabels.OkCancelDialog_OkCancelDialogWindowText, TextAndLabels.OkCancelDialog_OkCancelDialogWindowToolTip, "~/Images/Controls/OkCancelDialog/OkCancelDialogWindow.png");
            OkCancelDialogWindow.Height = new Unit(425, UnitType.Pixel);
            OkCancelDialogWindow.Width = new Unit(600, UnitType.Pixel);

            long newDivSize = 0;
            // The template is reloaded from resources before each Replace so that its placeholders
            // are present; replacing on text already filled in would find nothing to replace.
            RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
            newDivSize = 310;
            // The invariant culture writes the number as plain digits, so [Height] becomes 310
            // whatever the request culture.
            RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", newDivSize.ToString(CultureInfo.InvariantCulture));
            RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "OkCancelDialogWindowDiv");

            ContentDiv.Text = TextAndLabels.OkCancelDialog_ContentDiv;
            newDivSize = 525;
            ContentDiv.Text = ContentDiv.Text.Replace("[Width]", newDivSize.ToString(CultureInfo.InvariantCulture));

            //OkButton
            CustomControlStyles.ChangeNonSubmitButtonStyle(OkButton, TextAndLabels.OkCancelDialog_OkButtonText, TextAndLabels.OkCancelDialog_OkButtonToolTip, "~/Images/CommonImages/ButtonImages/OkButton.png");
            OkButton.Enabled = true;
            // Names the client-side function run when the OK button is clicked.
            OkButton.OnClientClicked = "OkButton_Click";
            
            //CancelButton
            CustomControlStyles.ChangeNonSubmitButtonStyle(CancelButton, TextAndLabels.OkCancelDialog_CancelButtonText, TextAndLabels.OkCancelDialog_CancelButtonToolTip, "~/Images/CommonImages/ButtonImages/CancelButton.png");
            CancelButton.Enabled = true;
            // Names the client-side function run when the Cancel button is clicked.
            CancelButton.OnClientClicked = "CancelButton_Click";

            OkButton.Enabled = true;
            CancelButton.Enabled = true;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Read-only. The value changes only through SetDialogMessage, which also renders it into
        /// DialogMessage.
        /// </summary>
        public string DialogMessageText
        {
            get { return _DialogMessageText; }
        }

        public string DialogMessageToolTip
        {
            get { return _DialogMessageToolTip; }
        }

        private string _DialogMessageText = string.Empty;
        private string _DialogMessageToolTip = string.Empty;

        /// <summary>
        /// Each button text and tooltip setter stores the value and writes it straight to the
        /// button. The getter returns the stored field rather than reading the button, so it stays
        /// empty until the setter is used.
        /// </summary>
        public string OkButtonText
        {
            get { return _OkButtonText; }
            set
            {
                _OkButtonText = value;
                OkButton.Text = value;
            }
        }

        private string _OkButtonText = string.Empty;

        public string OkButtonToolTip
        {
            get { return _OkButtonToolTip; }
            set
            {
                _OkButtonToolTip = value;
                OkButton.ToolTip = value;
            }
        }

        private string _OkButtonToolTip = string.Empty;

        public string CancelButtonText
        {
            get { return _CancelButtonText; }
            set
            {
                _CancelButtonText = value;
                CancelButton.Text = value;
            }
        }

        private string _CancelButtonText = string.Empty;

        public string CancelButtonToolTip
        {
            get { return _CancelButtonToolTip; }
            set
            {
                _CancelButtonToolTip = value;
                CancelButton.ToolTip = value;
            }
        }
        
        private string _CancelButtonToolTip = string.Empty;

        /// <summary>
        /// Writes the value to the RadWindow title; the getter returns the stored copy.
        /// </summary>
        public string DialogWindowText
        {
            get { return _DialogWindowText; }
            set
            {
                _DialogWindowText = value;
                OkCancelDialogWindow.Title = value;
            }
        }

        private string _DialogWindowText = string.Empty;

        public string DialogWindowToolTip
        {
            get { return _DialogWindowToolTip; }
            set
            {
                _DialogWindowToolTip = value;
                OkCancelDialogWindow.ToolTip = value;
            }
        }

        private string _DialogWindowToolTip = string.Empty;

        /// <summary>
        /// The setter applies one of four fixed layouts. The window div height is always the window
        /// height minus 115, and the content width is the window width minus 75. For example,
        /// Medium's 325x500 window gives a div height of 210 and a content width of 425. A value
        /// outside the four options is stored but leaves the current layout unchanged.
        /// </summary>
        public General.DialogWindowSizeTypeOption DialogWindowSize
        {
            get { return _DialogWindowSize; }
            set
            {
                _DialogWindowSize = value;
                long newDivSize = 0;
                if (_DialogWindowSize == General.DialogWindowSizeTypeOption.Small)
                {
                    CustomControlStyles.ChangeWindowStyle(OkCancelDialogWindow, TextAndLabels.OkCancelDialog_OkCancelDialogWindowText, TextAndLabels.OkCancelDialog_OkCancelDialogWindowToolTip, "~/Images/Controls/OkCancelDialog/OkCancelDialogWindow.png");
                    // Small in this setter is a 225x400 window, with a div height of 110 and a
                    // content width of 325.
                    OkCancelDialogWindow.Height = new Unit(225, UnitType.Pixel);
                    OkCancelDialogWindow.Width = new Unit(400, UnitType.Pixel);

                    newDivSize = 0;
                    RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
                    // newDivSize is reused: it first holds the div height and then the content
                    // width.
                    newDivSize = 110;
                    RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", newDivSize.ToString(CultureInfo.InvariantCulture));
                    RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "OkCancelDialogWindowDiv");

                    ContentDiv.Text = TextAndLabels.OkCancelDialog_ContentDiv;
                    newDivSize = 325;
                    ContentDiv.Text = ContentDiv.Text.Replace("[Width]", newDivSize.ToString(CultureInfo.InvariantCulture));
                }
                else if (_DialogWindowSize == General.DialogWindowSizeTypeOption.Medium)
                {
                    CustomControlStyles.ChangeWindowStyle(OkCancelDialogWindow, TextAndLabels.OkCancelDialog_OkCancelDialogWindowText, TextAndLabels.OkCancelDialog_OkCancelDialogWindowToolTip, "~/Images/Controls/OkCancelDialog/OkCancelDialogWindow.png");
                    OkCancelDialogWindow.Height = new Unit(325, UnitType.Pixel);
                    OkCancelDialogWindow.Width = new Unit(500, UnitType.Pixel);

                    newDivSize = 0;
                    RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
                    newDivSize = 210;
                    RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", newDivSize.ToString(CultureInfo.InvariantCulture));
                    RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "OkCancelDialogWindowDiv");

                    ContentDiv.Text = TextAndLabels.OkCancelDialog_ContentDiv;
                    newDivSize = 425;
                    ContentDiv.Text = ContentDiv.Text.Replace("[Width]", newDivSize.ToString(CultureInfo.InvariantCulture));
                }
                else if (_DialogWindowSize == General.DialogWindowSizeTypeOption.Large)
                {
                    CustomControlStyles.ChangeWindowStyle(OkCancelDialogWindow, TextAndLabels.OkCancelDialog_OkCancelDialogWindowText, TextAndLabels.OkCancelDialog_OkCancelDialogWindowToolTip, "~/Images/Controls/OkCancelDialog/OkCancelDialogWindow.png");
                    OkCancelDialogWindow.Height = new Unit(425, UnitType.Pixel);
                    OkCancelDialogWindow.Width = new Unit(600, UnitType.Pixel);

                    newDivSize = 0;
                    RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
                    newDivSize = 310;
                    RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", newDivSize.ToString(CultureInfo.InvariantCulture));
                    RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "OkCancelDialogWindowDiv");

                    ContentDiv.Text = TextAndLabels.OkCancelDialog_ContentDiv;
                    newDivSize = 525;
                    ContentDiv.Text = ContentDiv.Text.Replace("[Width]", newDivSize.ToString(CultureInfo.InvariantCulture));
                }
                else if (_DialogWindowSize == General.DialogWindowSizeTypeOption.ExtraLarge)
                {
                    CustomControlStyles.ChangeWindowStyle(OkCancelDialogWindow, TextAndLabels.OkCancelDialog_OkCancelDialogWindowText, TextAndLabels.OkCancelDialog_OkCancelDialogWindowToolTip, "~/Images/Controls/OkCancelDialog/OkCancelDialogWindow.png");
                    // ExtraLarge is a 500x800 window, with a div height of 385 and a content width
                    // of 725.
                    OkCancelDialogWindow.Height = new Unit(500, UnitType.Pixel);
                    OkCancelDialogWindow.Width = new Unit(800, UnitType.Pixel);

                    newDivSize = 0;
                    RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
                    newDivSize = 385;
                    RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", newDivSize.ToString(CultureInfo.InvariantCulture));
                    RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "OkCancelDialogWindowDiv");

                    ContentDiv.Text = TextAndLabels.OkCancelDialog_ContentDiv;
                    newDivSize = 725;
                    ContentDiv.Text = ContentDiv.Text.Replace("[Width]", newDivSize.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Large matches the layout that ChangePageStyle applies on every load.
        /// </summary>
        private General.DialogWindowSizeTypeOption _DialogWindowSize = General.DialogWindowSizeTypeOption.Large;

        #endregion

        #region Page_Load

        /// <summary>
        /// Default styling runs before the event so that handlers start from the Large layout and
        /// can change it. Both branches raise the same event, so it fires on every load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            DoPageSetupChores();

            if (!Page.IsPostBack)
            {
                if (OkCancelDialogLoaded != null)
                    OkCancelDialogLoaded(this, e);
            }
            else
            {
                if (OkCancelDialogLoaded != null)
                    OkCancelDialogLoaded(this, e);
            }
        }

        #endregion

        #region SetTabIndex

        /// <summary>
        /// Because of the post-increments, the window and the OK button both get startingTabIndex,
        /// Cancel gets one more, and the method returns two more. For example, 5 gives window 5, OK
        /// 5 and Cancel 6, and returns 7. At short.MaxValue the increments wrap to negative values
        /// in the default unchecked context.
        /// </summary>
        public short SetTabIndex(short startingTabIndex)
        {
            OkCancelDialogWindow.TabIndex = startingTabIndex;
            OkButton.TabIndex = startingTabIndex++;
            CancelButton.TabIndex = startingTabIndex++;

            return startingTabIndex++;
        }

        #endregion


        #region SetOkButtonFocus

        /// <summary>
        /// Focus on a server control makes ASP.NET emit client script that focuses the button when
        /// the page renders.
        /// </summary>
        public void SetOkButtonFocus()
       {
           OkButton.Focus();
       }
        #endregion

        #region SetDialogMessage

        /// <summary>
        /// Stores the message and renders it through PageUtility as page text, passing
        /// PageDialogMessage as the last argument. It then applies the chosen size. The layouts
        /// match the DialogWindowSize setter except Small, which here uses a 500 px wide window and
        /// a 425 px content width.
        /// </summary>
        public void SetDialogMessage(string dialogText, string dialogToolTip, General.DialogWindowSizeTypeOption dialogSize)
        {
            _DialogMessageText = dialogText;
            _DialogMessageToolTip = dialogToolTip;
            DialogMessage.Text = PageUtility.GetGeneralPageText(_DialogMessageText, _DialogMessageToolTip, General.GeneralPageTextTypeOption.PageText, "PageDialogMessage");

            // The field is assigned directly instead of going through the DialogWindowSize setter,
            // and the layout is applied below. An unrecognised size keeps the previous layout.
            _DialogWindowSize = dialogSize;
            long newDivSize = 0;
            if (_DialogWindowSize == General.DialogWindowSizeTypeOption.Small)
            {
                CustomControlStyles.ChangeWindowStyle(OkCancelDialogWindow, TextAndLabels.OkCancelDialog_OkCancelDialogWindowText, TextAndLabels.OkCancelDialog_OkCancelDialogWindowToolTip, "~/Images/Controls/OkCancelDialog/OkCancelDialogWindow.png");
                // Small here is a 225x500 window, with a div height of 110 (225 - 115) and a
                // content width of 425 (500 - 75).
                OkCancelDialogWindow.Height = new Unit(225, UnitType.Pixel);
                OkCancelDialogWindow.Width = new Unit(500, UnitType.Pixel);

                newDivSize = 0;
                RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
                newDivSize = 110;
                RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", newDivSize.ToString(CultureInfo.InvariantCulture));
                RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "OkCancelDialogWindowDiv");

                ContentDiv.Text = TextAndLabels.OkCancelDialog_ContentDiv;
                newDivSize = 425;
                ContentDiv.Text = ContentDiv.Text.Replace("[Width]", newDivSize.ToString(CultureInfo.InvariantCulture));
            }
            else if (_DialogWindowSize == General.DialogWindowSizeTypeOption.Medium)
            {
                CustomControlStyles.ChangeWindowStyle(OkCancelDialogWindow, TextAndLabels.OkCancelDialog_OkCancelDialogWindowText, TextAndLabels.OkCancelDialog_OkCancelDialogWindowToolTip, "~/Images/Controls/OkCancelDialog/OkCancelDialogWindow.png");
                OkCancelDialogWindow.Height = new Unit(325, UnitType.Pixel);
                OkCancelDialogWindow.Width = new Unit(500, UnitType.Pixel);

                newDivSize = 0;
                RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
                newDivSize = 210;
                RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", newDivSize.ToString(CultureInfo.InvariantCulture));
                RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "OkCancelDialogWindowDiv");

                ContentDiv.Text = TextAndLabels.OkCancelDialog_ContentDiv;
                newDivSize = 425;
                ContentDiv.Text = ContentDiv.Text.Replace("[Width]", newDivSize.ToString(CultureInfo.InvariantCulture));
            }
            else if (_DialogWindowSize == General.DialogWindowSizeTypeOption.Large)
            {
                CustomControlStyles.ChangeWindowStyle(OkCancelDialogWindow, TextAndLabels.OkCancelDialog_OkCancelDialogWindowText, TextAndLabels.OkCancelDialog_OkCancelDialogWindowToolTip, "~/Images/Controls/OkCancelDialog/OkCancelDialogWindow.png");
                // Large here is the same layout as ChangePageStyle's default: a div height of 310
                // and a content width of 525.
                OkCancelDialogWindow.Height = new Unit(425, UnitType.Pixel);
                OkCancelDialogWindow.Width = new Unit(600, UnitType.Pixel);

                newDivSize = 0;
                RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
                newDivSize = 310;
                RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", newDivSize.ToString(CultureInfo.InvariantCulture));
                RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "OkCancelDialogWindowDiv");

                ContentDiv.Text = TextAndLabels.OkCancelDialog_ContentDiv;
                newDivSize = 525;
                ContentDiv.Text = ContentDiv.Text.Replace("[Width]", newDivSize.ToString(CultureInfo.InvariantCulture));
            }
            else if (_DialogWindowSize == General.DialogWindowSizeTypeOption.ExtraLarge)
            {
                CustomControlStyles.ChangeWindowStyle(OkCancelDialogWindow, TextAndLabels.OkCancelDialog_OkCancelDialogWindowText, TextAndLabels.OkCancelDialog_OkCancelDialogWindowToolTip, "~/Images/Controls/OkCancelDialog/OkCancelDialogWindow.png");
                // ExtraLarge is a 500x800 window, with a div height of 385 and a content width of
                // 725.
                OkCancelDialogWindow.Height = new Unit(500, UnitType.Pixel);
                OkCancelDialogWindow.Width = new Unit(800, UnitType.Pixel);

                newDivSize = 0;
                RadWindowDiv.Text = TextAndLabels.General_WindowDivSmall;
                newDivSize = 385;
                RadWindowDiv.Text = RadWindowDiv.Text.Replace("[Height]", newDivSize.ToString(CultureInfo.InvariantCulture));
                RadWindowDiv.Text = RadWindowDiv.Text.Replace("[WindowDivId]", "OkCancelDialogWindowDiv");

                ContentDiv.Text = TextAndLabels.OkCancelDialog_ContentDiv;
                newDivSize = 725;
                ContentDiv.Text = ContentDiv.Text.Replace("[Width]", newDivSize.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion
    }
}
