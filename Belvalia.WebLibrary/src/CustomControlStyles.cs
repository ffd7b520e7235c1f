/*
 * Static helpers that give Telerik and ASP.NET controls one shared set of settings. Pages call one
 * helper per control. Each helper returns without doing anything when the control is null, so a
 * page can pass a control it may not contain. Where there is an isRequired flag, the resource text
 * General_RequiredToolTip is appended to the tooltip; labels also get the visible marker from
 * PageUtility.GetRequiredString. Client-side behaviour is wired by JavaScript function name only,
 * so functions with those exact names must exist in the page's script. ChangeGridStyle and
 * ChangeGridPagerSize are meant to be used together on the same grid.
 */
using System;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Belvalia.SharedLibrary.Resources.General;

namespace Belvalia.WebLibrary
{
    public sealed class CustomControlStyles
    {
        #region Constructors

        /// <summary>
        /// The private constructor stops callers from creating instances; every member is static.
        /// </summary>
        private CustomControlStyles() { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Hooks the panel's request start and response end to client functions given by name. The
        /// server never checks that AjaxPanelRequestStart or AjaxPanelResponseEnd exist in script.
        /// </summary>
        public static void ChangeAjaxPanelStyle(RadAjaxPanel panelInput)
        {
            // Exit if control is not found.
            if (panelInput == null)
            {
                return;
            }

            panelInput.ClientEvents.OnRequestStart = "AjaxPanelRequestStart";
            panelInput.ClientEvents.OnResponseEnd = "AjaxPanelResponseEnd";
        }

        /// <summary>
        /// Shows and hides the loading panel through client functions given by name, and styles it
        /// with the LoadingPanel CSS class.
        /// </summary>
        public static void ChangeAjaxLoadingPanelStyle(RadAjaxLoadingPanel panelInput)
        {
            // Exit if control is not found.
            if (panelInput == null)
            {
                return;
            }

            panelInput.OnClientShowing = "ShowAjaxLoadingPanel";
            panelInput.OnClientHiding = "HideAjaxLoadingPanel";
            panelInput.CssClass = "LoadingPanel";
        }

        public static void ChangeMenuStyle(RadMenu menuInput)
        {
            // Exit if control is not found.
            if (menuInput == null)
            {
                return;
            }

            // With view state off, menu items added in code are not restored on postback, so they
            // must be added again on every request.
            menuInput.EnableViewState = false;
            menuInput.CssClass = "MenuSystem";
        }

        /// <summary>
        /// The required flag changes only the tooltip text. A null tooltip joined to the suffix
        /// gives just the suffix, because C# string concatenation treats null as empty.
        /// </summary>
        public static void ChangeTextBoxStyle(RadTextBox textBoxInput, string textBoxToolTip, Boolean isRequired)
        {
            // Exit if control is not found.
            if (textBoxInput == null)
            {
                return;
            }

            if (!isRequired)
            {
                textBoxInput.ToolTip = textBoxToolTip;
            }

            else
            {
                textBoxInput.ToolTip = textBoxToolTip + TextAndLabels.General_RequiredToolTip;
            }

            // Focusing the box selects all of its current text, so typing replaces it.
            textBoxInput.SelectionOnFocus = Telerik.Web.UI.SelectionOnFocus.SelectAll;
        }

        /// <summary>
        /// Follows the same rules as ChangeTextBoxStyle, applied to a masked text box.
        /// </summary>
        public static void ChangeMaskedTextBoxStyle(RadMaskedTextBox textBoxInput, string textBoxToolTip, Boolean isRequired)
        {
            // Exit if control is not found.
            if (textBoxInput == null)
            {
                return;
            }

            if (!isRequired)
            {
                textBoxInput.ToolTip = textBoxToolTip;
            }

            else
            {
                textBoxInput.ToolTip = textBoxToolTip + TextAndLabels.General_RequiredToolTip;
            }

            textBoxInput.SelectionOnFocus = Telerik.Web.UI.SelectionOnFocus.SelectAll;
        }

        /// <summary>
        /// Follows the same rules as ChangeTextBoxStyle, applied to a numeric text box.
        /// </summary>
        public static void ChangeNumericTextBoxStyle(RadNumericTextBox textBoxInput, string textBoxToolTip, Boolean isRequired)
        {
            // Exit if control is not found.
            if (textBoxInput == null)
            {
                return;
            }

            if (!isRequired)
            {
                textBoxInput.ToolTip = textBoxToolTip;
            }

            else
            {
                textBoxInput.ToolTip = textBoxToolTip + TextAndLabels.General_RequiredToolTip;
            }

            textBoxInput.SelectionOnFocus = Telerik.Web.UI.SelectionOnFocus.SelectAll;
        }

        public static void ChangeDropDownStyle(RadComboBox dropDownInput, string dropDownToolTip, Boolean isRequired)
        {
            // Exit if control is not found.
            if (dropDownInput == null)
            {
                return;
            }

            if (!isRequired)
            {
                dropDownInput.ToolTip = dropDownToolTip;
            }

            else
            {
                dropDownInput.ToolTip = dropDownToolTip + TextAndLabels.General_RequiredToolTip;
            }

            // View state stays on so the combo's items and selection survive postbacks without
            // being bound again.
            dropDownInput.EnableViewState = true;
        }

        /// <summary>
        /// Configures a button that never causes a postback; its click can be handled only by
        /// client script.
        /// </summary>
        public static void ChangeNonSubmitButtonStyle(RadButton buttonInput, string buttonText, string buttonToolTip, string buttonIcon)
        {
            // Exit if control is not found.
            if (buttonInput == null)
            {
                return;
            }

            buttonInput.Text = buttonText;
            buttonInput.ToolTip = buttonToolTip;
            buttonInput.Icon.PrimaryIconUrl = buttonIcon;
            buttonInput.EnableViewState = false;
            // AutoPostBack false and UseSubmitBehavior false together mean a click neither posts
            // back nor submits the form.
            buttonInput.AutoPostBack = false;
            buttonInput.UseSubmitBehavior = false;
        }

        /// <summary>
        /// Configures a button that posts back through ASP.NET's postback script instead of a
        /// native form submit, and runs GenericSingleClickButton_Click on the client after each
        /// click.
        /// </summary>
        public static void ChangeSubmitButtonStyle(RadButton buttonInput, string buttonText, string buttonToolTip, string buttonIcon)
        {
            // Exit if control is not found.
            if (buttonInput == null)
            {
                return;
            }

            buttonInput.Text = buttonText;
            buttonInput.ToolTip = buttonToolTip;
            buttonInput.Icon.PrimaryIconUrl = buttonIcon;
            buttonInput.EnableViewState = false;
            buttonInput.AutoPostBack = true;
            buttonInput.UseSubmitBehavior = false;
            buttonInput.OnClientClicked = "GenericSingleClickButton_Click";
        }

        /// <summary>
        /// Identical to ChangeSubmitButtonStyle except for the client handler name,
        /// GenericSingleClickButtonNonAjax_Click.
        /// </summary>
        public static void ChangeSubmitNonAjaxButtonStyle(RadButton buttonInput, string buttonText, string buttonToolTip, string buttonIcon)
        {
            // Exit if control is not found.
            if (buttonInput == null)
            {
                return;
            }

            buttonInput.Text = buttonText;
            buttonInput.ToolTip = buttonToolTip;
            buttonInput.Icon.PrimaryIconUrl = buttonIcon;
            buttonInput.EnableViewState = false;
            buttonInput.AutoPostBack = true;
            buttonInput.UseSubmitBehavior = false;
            buttonInput.OnClientClicked = "GenericSingleClickButtonNonAjax_Click";
        }

        /// <summary>
        /// Unlike the other helpers, a required label changes in two places: the tooltip gets the
        /// resource suffix and the visible text gets PageUtility's required marker span.
        /// </summary>
        public static void ChangeLabelStyle(Label labelInput, string labelText, string labelToolTip, Boolean isRequired)
        {
            // Exit if control is not found.
            if (labelInput == null)
            {
                return;
            }

            if (!isRequired)
            {
                labelInput.ToolTip = labelToolTip;
                labelInput.Text = labelText;
            }

            else
            {
                labelInput.ToolTip = labelToolTip + TextAndLabels.General_RequiredToolTip;
                // The label's Text therefore contains markup, so the caller's labelText is
                // followed by the RequiredSpan element.
                labelInput.Text = labelText + PageUtility.GetRequiredString();
            }

            labelInput.CssClass = "LabelForText";
        }

        /// <summary>
        /// Applies the Link CSS class and sets text, tooltip and target URL exactly as passed in.
        /// </summary>
        public static void ChangeLinkStyle(HyperLink linkInput, string linkText, string linkToolTip, string destination)
        {
            // Exit if control is not found.
            if (linkInput == null)
            {
                return;
            }

            linkInput.CssClass = "Link";
            linkInput.Text = linkText;
            linkInput.ToolTip = linkToolTip;
            linkInput.NavigateUrl = destination;
        }

        /// <summary>
        /// Applies the standard grid setup. Columns must be defined by hand; paging is on and the
        /// pager shows even when there is only one page; sorting, grouping and every kind of
        /// selection are off. Columns can be resized but rows cannot, the grid scrolls with fixed
        /// headers, child tables load from the server on demand, and the grid fills 99% of its
        /// container in both directions.
        /// </summary>
        public static void ChangeGridStyle(RadGrid gridInput)
        {
            // Exit if control is not found.
            if (gridInput == null)
            {
                return;
            }
            
            gridInput.AutoGenerateColumns = false;
            gridInput.AllowSorting = false;
            gridInput.GroupingEnabled = false;
            gridInput.AllowPaging = true;
            gridInput.ViewStateMode = System.Web.UI.ViewStateMode.Enabled;
            // Column view state is off for the master table while the grid's own view state is
            // enabled, so columns created in code must be created again on each request.
            gridInput.MasterTableView.EnableColumnsViewState = false;
            gridInput.PagerStyle.AlwaysVisible = true;
            gridInput.ClientSettings.AllowColumnsReorder = false;
            gridInput.ClientSettings.Resizing.ClipCellContentOnResize = true;
            gridInput.ClientSettings.Resizing.AllowColumnResize = true;
            gridInput.ClientSettings.Resizing.AllowRowResize = false;
            gridInput.ClientSettings.Resizing.EnableRealTimeResize = false;
            gridInput.ClientSettings.Selecting.AllowCellSelect = false;
            gridInput.ClientSettings.Selecting.AllowColumnSelect = false;
            gridInput.ClientSettings.Selecting.AllowRowSelect = false;
            gridInput.ClientSettings.Scrolling.AllowScroll = true;
            gridInput.ClientSettings.Scrolling.UseStaticHeaders = true;
            gridInput.MasterTableView.HierarchyLoadMode = Telerik.Web.UI.GridChildLoadMode.ServerOnDemand;
            gridInput.Width = new System.Web.UI.WebControls.Unit(99, System.Web.UI.WebControls.UnitType.Percentage);
            gridInput.Height = new System.Web.UI.WebControls.Unit(99, System.Web.UI.WebControls.UnitType.Percentage);
        }

        /// <summary>
        /// Rebuilds the page-size combo with four choices: 10, 20, 50 and 100. Each item carries an
        /// ownerTableViewId attribute holding the master table's client id, so client script can
        /// tell which table to resize. currentPageSize must exactly match one of the four texts,
        /// for example "50".
        /// </summary>
        public static void ChangeGridPagerSize(RadComboBox pagerSize, string masterTableClientId, string currentPageSize)
        {
            // Exit if control is not found.
            if (pagerSize == null)
            {
                return;
            }

            // Clearing first means repeated calls replace the four items instead of adding
            // duplicates.
            pagerSize.Items.Clear();
            pagerSize.Items.Add(new RadComboBoxItem("10"));
            // The attribute is set by looking each item up by text right after it is added, so
            // each text must appear only once in the list.
            pagerSize.FindItemByText("10").Attributes.Add("ownerTableViewId", masterTableClientId);
            pagerSize.Items.Add(new RadComboBoxItem("20"));
            pagerSize.FindItemByText("20").Attributes.Add("ownerTableViewId", masterTableClientId);
            pagerSize.Items.Add(new RadComboBoxItem("50"));
            pagerSize.FindItemByText("50").Attributes.Add("ownerTableViewId", masterTableClientId);
            pagerSize.Items.Add(new RadComboBoxItem("100"));
            pagerSize.FindItemByText("100").Attributes.Add("ownerTableViewId", masterTableClientId);

            // Set selected to current.
            pagerSize.FindItemByText(currentPageSize).Selected = true;
        }

        /// <summary>
        /// Makes the dialog modal with Move as its only enabled behaviour. ReloadOnShow reloads its
        /// content every time it opens, and content stays hidden until loading finishes.
        /// </summary>
        public static void ChangeWindowStyle(RadWindow dialogInput, string dialogText, string dialogToolTip, string dialogIcon)
        {
            // Exit if control is not found.
            if (dialogInput == null)
            {
                return;
            }

            dialogInput.Title = dialogText;
            dialogInput.ToolTip = dialogToolTip;
            dialogInput.Modal = true;
            dialogInput.Behaviors = Telerik.Web.UI.WindowBehaviors.Move;
            dialogInput.ReloadOnShow = true;
            dialogInput.ShowContentDuringLoad = false;
            dialogInput.IconUrl = dialogIcon;
        }

        /// <summary>
        /// Follows the text box tooltip rule for a plain ASP.NET file upload, then applies the
        /// UploadControl CSS class.
        /// </summary>
        public static void ChangeUploadStyle(FileUpload uploadInput, string uploadToolTip, Boolean isRequired)
        {
            // Exit if control is not found.
            if (uploadInput == null)
            {
                return;
            }

            if (!isRequired)
            {
                uploadInput.ToolTip = uploadToolTip;
            }

            else
            {
                uploadInput.ToolTip = uploadToolTip + TextAndLabels.General_RequiredToolTip;
            }
            
            uploadInput.CssClass = "UploadControl";
        }

        /// <summary>
        /// Follows the combo box rule: the tooltip depends on isRequired, and view state is kept so
        /// list items survive postbacks.
        /// </summary>
        public static void ChangeListBoxStyle(RadListBox listBoxInput, string listBoxToolTip, Boolean isRequired)
        {
            // Exit if control is not found.
            if (listBoxInput == null)
            {
                return;
            }

            if (!isRequired)
            {
                listBoxInput.ToolTip = listBoxToolTip;
            }

            else
            {
                listBoxInput.ToolTip = listBoxToolTip + TextAndLabels.General_RequiredToolTip;
            }

            listBoxInput.EnableViewState = true;
        }

        #endregion
    }
}
