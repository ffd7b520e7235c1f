/*
 * Builds the results page for a reticle recommendation from values that earlier pages left in
 * session: the chosen reticle ids, the ballistic inputs, the atmosphere settings and the
 * ReticleType key that picks the 600 or 1000 family. LoadBestReticles runs a fresh ReticleMatch
 * for that family and then renders the input summary through LoadInputData. Load600Data or
 * Load1000Data read the match result, write the header rows, and call a per-range column method
 * once per table row. All output is raw HTML assembled in StringBuilders and assigned to Literal
 * controls. On postback only the MOA and inches radio handlers do work, rerunning the same
 * match-then-grid sequence so the table is redrawn in the chosen unit. _HasError gathers
 * out-of-tolerance cells across those row calls so the warning note can be added after the last
 * row.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using Belvalia.ReticleCalculator.Classes;
using Belvalia.ModelLayer.Models;
using Belvalia.BusinessLayer;
using Belvalia.ValidationFramework;
using AmmunitionTypeOption = Belvalia.SharedLibrary.Enumerations.Reticle.AmmunitionTypeOption;
using AtmosphericTypeOption = Belvalia.SharedLibrary.Enumerations.Reticle.AtmosphericTypeOption;
using Telerik.Web.UI;

namespace Belvalia.ReticleCalculator
{
    public partial class ResultsData : WebpageBase
    {
        #region Private Members

        /// <summary>
        /// Result of the latest ReticleMatch run, read by every Load method for its mean lists,
        /// per-range error lists, optimum error lists and optimum zero ranges. It is null until
        /// LoadBestReticles runs in the current request, so Load600Data and Load1000Data must
        /// always come after it. A page object serves a single request, which is why each radio
        /// handler reruns the match before rebuilding the grid.
        /// </summary>
        private ReticleMatch _RecticleMatch;
        /// <summary>
        /// Set while a radio handler flips the opposite radio button. Any nested call to either
        /// handler during that window returns at once, so the two handlers cannot trigger each
        /// other in a loop.
        /// </summary>
        private bool _InCheck = false;
        /// <summary>
        /// Page-wide flag for the warning note. Load600Data and Load1000Data reset it to false
        /// before building rows, each column call sets it when a shown value lies outside plus or
        /// minus 0.5, and the data method reads it only after the last row has been built.
        /// </summary>
        private bool _HasError = false;

        /// <summary>
        /// Selected reticle id for each family, refreshed from session at the start of every
        /// request. Convert.ToInt64 turns a missing session entry into 0, which the page treats as
        /// no selection.
        /// </summary>
        private long _Reticle600Id;
        private long _Reticle1000Id;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Method to handle the page load event.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event args</param>
        protected void Page_Load(Object sender, EventArgs e)
        {
            // Set on every request, postbacks included, before the first-load check, so each AJAX
            // update renders its panels inline.
            RadAjaxManager1.UpdatePanelsRenderMode = UpdatePanelRenderMode.Inline;

            //Get values from session
            _Reticle600Id = Convert.ToInt64(Session["Reticle600Id"], CultureInfo.InvariantCulture);
            // Both ids are read before the postback check because on a postback the radio handlers
            // run after Page_Load and compare list entries against these fields.
            _Reticle1000Id = Convert.ToInt64(Session["Reticle1000Id"], CultureInfo.InvariantCulture);


            // Only the first request builds content here. Postbacks skip this whole block and
            // leave the radio handlers to rerun the match and rebuild the grid.
            if (!Page.IsPostBack)
            {
                RadAjaxPanel1.EnableAJAX = true;

                // The reticle type defaults to "1" and is replaced only by a non-empty ReticleType
                // query value. LoadBestReticles and the radio handlers read this session copy
                // later, so it has to be set before either of them runs.
                Session["ReticleType"] = "1";
                if (Request.QueryString["ReticleType"] != null && !String.IsNullOrEmpty(Request.QueryString["ReticleType"]))
                {
                    Session["ReticleType"] = Request.QueryString["ReticleType"];
                }

                //Get Reticle Types
                IList<ReticleType> reticleTypeList = null;
                // Every reticle type is fetched, but only the one whose id matches the session
                // value does any work. If none match, nothing below renders and LoadBestReticles
                // is never called.
                reticleTypeList = Reticles.GetAllReticleTypes();

                String recommendedScopes = String.Empty;
                IList<ScopeReticleProduct> productList = null;
                StringBuilder strScopes = null;
                StringBuilder strRows = null;

                Belvalia.ModelLayer.Models.Reticle reticle = null;
                String absoluteFilePath = String.Empty;

                foreach (var reticleType in reticleTypeList)
                {
                    //get reticle type
                    if (reticleType.ReticleTypeId.ToString(CultureInfo.InvariantCulture) == Session["ReticleType"].ToString())
                    {
                        // Must run before Load600Data or Load1000Data: it creates _RecticleMatch,
                        // which those methods dereference, and it also fills the input summary
                        // table.
                        LoadBestReticles();

                        //load data grid
                        if (reticleType.ReticleTypeId == 1)
                        {
                            Load600Data();
                            // The information heading comes from resources and differs only by
                            // family.
                            InformationTextHeader.Text = Properties.Resources.InformationText600Header;
                        }
                        else
                        {
                            Load1000Data();
                            InformationTextHeader.Text = Properties.Resources.InformationText1000Header;
                        }

                        //Get reticle for this selection
                        if (reticleType.ReticleTypeId == 1)
                        {
                            // The recommendation block needs a stored reticle id above zero. A
                            // missing session value converts to 0 and takes the else branch, which
                            // blanks the block.
                            if (_Reticle600Id > 0)
                            {
                                reticle = null;
                                // A null lookup result leaves the header, name, image, scopes and
                                // optimum text as they were.
                                reticle = Reticles.GetReticleByReticleId(_Reticle600Id);
                                if (reticle != null)
                                {
                                    absoluteFilePath = reticle.ReticleImage;
                                    // Replaces the stored file name with a URL under the
                                    // configured UploadLocation while keeping the bare name in
                                    // absoluteFilePath. For reticle 12 with file r.png the result
                                    // is UploadLocation followed by
                                    // "/Uploads/Reticles/12/Image/r.png".
                                    reticle.ReticleImage = ConfigurationManager.AppSettings["UploadLocation"] + "/Uploads/Reticles/" + reticle.ReticleId + "/Image/" + absoluteFilePath;

                                    // Header and name texts are fixed for the 600 family; only the
                                    // reticle name comes from the record.
                                    VelocityHeader.Text = "Recommended Velocity™ 600 Reticle";
                                    VelocityName.Text = "Velocity™ 600 " + reticle.ReticleName + " Reticle";
                                    VelocityImage.ImageUrl = reticle.ReticleImage;

                                    productList = null;
                                    // Scopes linked to the selected reticle, which feed the table
                                    // of part numbers and descriptions below.
                                    productList = ScopeReticleProducts.GetScopeReticleProductsForReticle(_Reticle600Id);

                                    //Set available scopes
                                    recommendedScopes = String.Empty;
                                    strScopes = new StringBuilder();
                                    // Markup is assembled from resource fragments: a row and a
                                    // left column hold the heading, and ScopeTableHeadTop opens
                                    // the scope table. The opening and closing fragments must stay
                                    // paired and in this order, because the result goes into a
                                    // Literal as raw HTML.
                                    strScopes.Append(Properties.Resources.InputTableRowTop);
                                    strScopes.Append(Properties.Resources.InputTableLeftColumnTop);
                                    strScopes.Append("Available Scopes:<br /><br />");
                                    strScopes.Append(Properties.Resources.ScopeTableHeadTop);

                                    if (productList != null)
                                    {
                                        // Each product becomes one row of two cells, part number
                                        // first and description second. A null list yields a table
                                        // with only its head fragments.
                                        foreach (var scope in productList)
                                        {
                                            strScopes.Append(Properties.Resources.InputTableRowTop);
                                            strScopes.Append(Properties.Resources.InputTableColumnTop);
                                            strScopes.Append(scope.PartNumber);
                                            strScopes.Append(Properties.Resources.InputTableColumnBottom);
                                            strScopes.Append(Properties.Resources.InputTableLeftColumnTop);
                                            strScopes.Append(scope.Description);
                                            strScopes.Append(Properties.Resources.InputTableColumnBottom);
                                            strScopes.Append(Properties.Resources.InputTableRowBottom);
                                        }
                                    }

                                    // Closes the scope table, the left column and the outer row,
                                    // then opens one more row before the text is assigned.
                                    strScopes.Append(Properties.Resources.ScopeTableHeadBottom);
                                    strScopes.Append(Properties.Resources.InputTableColumnBottom);
                                    strScopes.Append(Properties.Resources.InputTableRowBottom);
                                    strScopes.Append(Properties.Resources.InputTableRowTop);

                                    recommendedScopes = strScopes.ToString();
                                    AvailableScopes.Text = recommendedScopes;

                                    //Set optimum data
                                    if (!String.IsNullOrEmpty(Session["Optimum600"].ToString()))
                                    {
                                        // A non-empty Optimum600 session value is wrapped in a
                                        // single-row, single-cell block; an empty value clears
                                        // OptimumText instead.
                                        StringBuilder sbOptimum = new StringBuilder();
                                        sbOptimum.Append(Properties.Resources.InputTableRowTop);
                                        sbOptimum.Append(Properties.Resources.InputTableLeftColumnTop);
                                        sbOptimum.Append(Session["Optimum600"].ToString());
                                        sbOptimum.Append(Properties.Resources.InputTableColumnBottom);
                                        sbOptimum.Append(Properties.Resources.InputTableRowBottom);

                                        OptimumText.Text = sbOptimum.ToString();
                                    }
                                    else
                                    {
                                        OptimumText.Text = String.Empty;
                                    }
                                }
                            }
                            else
                            {
                                // No 600 reticle is selected: the texts are cleared and the image
                                // is hidden, while AvailableScopes receives only a row opener
                                // rather than an empty string.
                                VelocityHeader.Text = String.Empty;
                                VelocityName.Text = String.Empty;
                                VelocityImage.Visible = false;
                                OptimumText.Text = String.Empty;
                                AvailableScopes.Text = Properties.Resources.InputTableRowTop;
                            }
                        }
                        else if (reticleType.ReticleTypeId == 2)
                        {
                            // Same flow as the 600 branch, driven by the 1000 id, the 1000 strings
                            // and the Optimum1000 session value.
                            if (_Reticle1000Id > 0)
                            {
                                reticle = null;
                                reticle = Reticles.GetReticleByReticleId(_Reticle1000Id);
                                if (reticle != null)
                                {
                                    absoluteFilePath = reticle.ReticleImage;
                                    // Same URL layout as in the 600 branch: UploadLocation, then
                                    // /Uploads/Reticles/{id}/Image/ and the stored file name.
                                    reticle.ReticleImage = ConfigurationManager.AppSettings["UploadLocation"] + "/Uploads/Reticles/" + reticle.ReticleId + "/Image/" + absoluteFilePath;

                                    VelocityHeader.Text = "Recommended Velocity™ 1000 Reticle";
                                    VelocityName.Text = "Velocity™ 1000 " + reticle.ReticleName + " Reticle";
                                    VelocityImage.ImageUrl = reticle.ReticleImage;

                                    productList = null;
                                    productList = ScopeReticleProducts.GetScopeReticleProductsForReticle(_Reticle1000Id);

                                    //Set available scopes
                                    strRows = new StringBuilder();
                                    strRows.Append(Properties.Resources.InputTableRowTop);
                                    strRows.Append(Properties.Resources.InputTableLeftColumnTop);
                                    strRows.Append("Available Scopes:<br /><br />");
                                    strRows.Append(Properties.Resources.ScopeTableHeadTop);
                                    if (productList != null)
                                    {
                                        foreach (var scope in productList)
                                        {
                                            strRows.Append(Properties.Resources.InputTableRowTop);
                                            strRows.Append(Properties.Resources.InputTableColumnTop);
                                            strRows.Append(scope.PartNumber);
                                            strRows.Append(Properties.Resources.InputTableColumnBottom);
                                            strRows.Append(Properties.Resources.InputTableLeftColumnTop);
                                            strRows.Append(scope.Description);
                                            strRows.Append(Properties.Resources.InputTableColumnBottom);
                                            strRows.Append(Properties.Resources.InputTableRowBottom);
                                        }
                                    }
                                    // Unlike the 600 branch, this markup ends once the outer row
                                    // is closed and does not open another row.
                                    strRows.Append(Properties.Resources.ScopeTableHeadBottom);
                                    strRows.Append(Properties.Resources.InputTableColumnBottom);
                                    strRows.Append(Properties.Resources.InputTableRowBottom);

                                    recommendedScopes = strRows.ToString();

                                    AvailableScopes.Text = recommendedScopes;

                                    //Set optimum data
                                    if (!String.IsNullOrEmpty(Session["Optimum1000"].ToString()))
                                    {
                                        // Optimum1000 is handled like Optimum600: non-empty text
                                        // is wrapped in a one-cell row, and empty text clears the
                                        // control.
                                        StringBuilder sbOptimum = new StringBuilder();
                                        sbOptimum.Append(Properties.Resources.InputTableRowTop);
                                        sbOptimum.Append(Properties.Resources.InputTableLeftColumnTop);
                                        sbOptimum.Append(Session["Optimum1000"].ToString());
                                        sbOptimum.Append(Properties.Resources.InputTableColumnBottom);
                                        sbOptimum.Append(Properties.Resources.InputTableRowBottom);

                                        OptimumText.Text = sbOptimum.ToString();
                                    }
                                    else
                                    {
                                        OptimumText.Text = String.Empty;
                                    }
                                }
                            }
                            else
                            {
                                // No 1000 reticle is selected: all four texts are cleared,
                                // AvailableScopes included, and the image is hidden.
                                VelocityHeader.Text = String.Empty;
                                VelocityName.Text = String.Empty;
                                VelocityImage.Visible = false;
                                AvailableScopes.Text = String.Empty;
                                OptimumText.Text = String.Empty;
                            }
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Method to handle the checked changed event for the MOA Radio button.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event args</param>
        protected void MOARadio_CheckedChanged(Object sender, EventArgs e)
        {
            // Guards against re-entry while this handler sets InchesRadio.Checked. The flag is
            // cleared before the reload, so later events are handled normally.
            if (!_InCheck)
            {
                _InCheck = true;

                // Keeps exactly one unit selected: checking MOA clears Inches, and unchecking MOA
                // checks Inches.
                if (MOARadio.Checked)
                {
                    InchesRadio.Checked = false;
                }
                else
                {
                    InchesRadio.Checked = true;
                }

                _InCheck = false;

                // The match is recomputed first because _RecticleMatch does not survive between
                // requests; the grid methods then read MOARadio.Checked to choose the unit. Any
                // session ReticleType other than "1" rebuilds the 1000 grid.
                LoadBestReticles();

                if (Session["ReticleType"].ToString() == "1")
                {
                    Load600Data();
                }
                else
                {
                    Load1000Data();
                }
            }
        }

        /// <summary>
        /// Method to handle the checked changed event for the Inches Radio button.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event args</param>
        protected void InchesRadio_CheckedChanged(Object sender, EventArgs e)
        {
            // Mirror of MOARadio_CheckedChanged, with the roles of the two radios swapped.
            if (!_InCheck)
            {
                _InCheck = true;

                // Checking Inches clears MOA and unchecking Inches checks MOA, so one of the two
                // stays selected.
                if (InchesRadio.Checked)
                {
                    MOARadio.Checked = false;
                }
                else
                {
                    MOARadio.Checked = true;
                }

                _InCheck = false;

                // Same rebuild order as the MOA handler: first the match and the input summary,
                // then the grid for the session reticle type.
                LoadBestReticles();

                if (Session["ReticleType"].ToString() == "1")
                {
                    Load600Data();
                }
                else
                {
                    Load1000Data();
                }
            }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Method to load the best match reticles.
        /// </summary>
        private void LoadBestReticles()
        { 
            //include parameters from session
            Double ballisticCoefficient = Convert.ToDouble(Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
            Double muzzleVelocity = Convert.ToDouble(Session["MuzzleVelocity"], CultureInfo.InvariantCulture);
            Double altitude = Convert.ToDouble(Session["Altitude"], CultureInfo.InvariantCulture);
            Double temperature = Convert.ToDouble(Session["Temperature"], CultureInfo.InvariantCulture);
            Double pressure = Convert.ToDouble(Session["Pressure"], CultureInfo.InvariantCulture);
            Double humidity = Convert.ToDouble(Session["Humidity"], CultureInfo.InvariantCulture);


            // A new ReticleMatch is created on each call, so lists from an earlier run never mix
            // with the new ones.
            _RecticleMatch = new ReticleMatch();
            Int64 reticleIdToMatch = 0;
            // Only the string "1" selects the 600 family. Any other ReticleType value runs the
            // 1000 calls, which matches the choice the radio handlers make.
            if (Session["ReticleType"].ToString() == "1")
            {
                reticleIdToMatch = _Reticle600Id;
                // Both 600 calls receive the same ballistic and atmosphere inputs and the
                // AtmosphericType code; the second call also takes the selected reticle id.
                // Load600Data and Load600DataColumn later read the mean, error and optimum lists
                // and the optimum zero from this object.
                _RecticleMatch.Match600Reticle(
                    Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture),
                    ballisticCoefficient,
                    muzzleVelocity,
                    altitude,
                    temperature,
                    pressure,
                    humidity,
                    Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture));

                // The optimum call is made for the selected id even when that id is 0.
                _RecticleMatch.GetOptimumSiteIn600(
                    reticleIdToMatch,
                    Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture),
                    ballisticCoefficient,
                    muzzleVelocity,
                    altitude,
                    temperature,
                    pressure,
                    humidity,
                    Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture));
            }
            else
            {
                // The 1000 branch mirrors the 600 one, using _Reticle1000Id and the 1000 match
                // calls.
                reticleIdToMatch = _Reticle1000Id;
                _RecticleMatch.Match1000Reticle(
                    Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture),
                    ballisticCoefficient,
                    muzzleVelocity,
                    altitude,
                    temperature,
                    pressure,
                    humidity,
                    Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture));

                // After the match, LoadInputData reads the same session entries again to render
                // the input summary, so the summary and the match draw on one source within the
                // request.
                _RecticleMatch.GetOptimumSiteIn1000(
                    reticleIdToMatch,
                    Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture),
                    ballisticCoefficient,
                    muzzleVelocity,
                    altitude,
                    temperature,
                    pressure,
                    humidity,
                    Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture));
            }


            //Load input data
            LoadInputData();
        }

        /// <summary>
        /// Method to load the 600 yard data.
        /// </summary>
        private void Load600Data()
        {
            // reticle and reticleName keep their null and empty starting values when the selected
            // reticle is not found in the mean list; the header cell is then blank.
            StringBuilder sb = new StringBuilder();
            Belvalia.ModelLayer.Models.Reticle reticle = null;
            String reticleName = String.Empty;

            // Without a mean list no header rows are written and VelocityHeaders becomes empty,
            // but the range rows below are still built.
            if (_RecticleMatch.Reticle600MeanList != null)
            {
                // Fetches the reticle record for each mean-list entry until it reaches the
                // selected 600 id, then stops, so entries after the match are never looked up.
                foreach (ReticleError reticleError in _RecticleMatch.Reticle600MeanList)
                {
                    reticle = null;
                    reticle = Reticles.GetReticleByReticleId(reticleError.ReticleId);
                    if (reticle != null)
                    {
                        if (reticle.ReticleId == _Reticle600Id)
                        {
                            reticleName = "Velocity™ 600 " + reticle.ReticleName + " Reticle";
                            // Both messages name the reticle and the optimum zero; only a zero
                            // other than 200 adds the comparison. With an optimum of 250 the text
                            // ends "zeroing at 250 yards instead of 200."
                            if (_RecticleMatch.OptimumReticle600Zero != 200)
                            {
                                VelocityStatement.Text = "<br /><br />The Velocity™ 600 " + reticle.ReticleName + " reticle is the best match. The error for this reticle can be minimized by zeroing at " +
                                    _RecticleMatch.OptimumReticle600Zero.ToString() + " yards instead of 200.";
                            }
                            else
                            {
                                VelocityStatement.Text = "<br /><br />The Velocity™ 600 " + reticle.ReticleName + " reticle is the best match. The error for this reticle can be minimized by zeroing at " +
                                    _RecticleMatch.OptimumReticle600Zero.ToString() + " yards.";
                            }
                            break;
                        }
                    }
                }

                //append header rows
                sb.Append("<tr valign=" + '"' + "middle" + '"' + " class=" + '"' + "HeaderBackgroundLarge" + '"' + ">");
                // The first header row carries three titles: the reticle name, the deviation
                // heading and the optimum sight-in heading.
                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                sb.Append(reticleName);
                sb.Append("</th>");

                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                sb.Append("<h3>Standard Deviation<br/>(Difference Between The SubTension In The Reticle And Bullet Drop)</h3>");
                sb.Append("</th>");

                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                sb.Append("Optimum<br />Sight-In");
                sb.Append("</th>");
                sb.Append("</tr>");

                // The second header row labels the range column and both value columns with their
                // zero distance and the unit picked by MOARadio. The optimum column shows
                // OptimumReticle600Zero, for example "250 Yard Zero (MOA)".
                sb.Append("<tr valign=" + '"' + "top" + '"' + " class=" + '"' + "HeaderBackground" + '"' + ">");
                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                sb.Append("Range");
                sb.Append("</th>");

                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                if (MOARadio.Checked)
                {
                    sb.Append("200 Yard Zero<br />(MOA)");
                }
                else
                {
                    sb.Append("200 Yard Zero<br />(Inches)");
                }
                sb.Append("</th>");

                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                if (MOARadio.Checked)
                {
                    sb.Append(_RecticleMatch.OptimumReticle600Zero.ToString() + " Yard Zero<br />(MOA)");
                }
                else
                {
                    sb.Append(_RecticleMatch.OptimumReticle600Zero.ToString() + " Yard Zero<br />(Inches)");
                }
                sb.Append("</th>");

                sb.Append("</tr>");
            }

            // VelocityRows is cleared before the column calls because each call appends to its
            // current text; without the reset, rebuilt rows would stack under earlier ones.
            // _HasError is reset here for the same reason.
            VelocityHeaders.Text = sb.ToString();
            VelocityRows.Text = String.Empty;
            VelocityNote.Text = String.Empty;
            _HasError = false;

            // Nine rows: 100, 200, then every 50 yards from 300 to 600. The second argument is the
            // row position, which Load600DataColumn uses both for striping and to take the nth
            // error entry as this range's value.
            Load600DataColumn(100, 1);
            Load600DataColumn(200, 2);
            Load600DataColumn(300, 3);
            Load600DataColumn(350, 4);
            Load600DataColumn(400, 5);
            Load600DataColumn(450, 6);
            Load600DataColumn(500, 7);
            Load600DataColumn(550, 8);
            Load600DataColumn(600, 9);


            // The note is added when at least one cell fell outside tolerance. It reuses the
            // reticle variable left by the header search. The inches wording quotes 0.5235, which
            // is 0.5 MOA times 1.047.
            if (_HasError)
            {
                if (MOARadio.Checked)
                {
                    VelocityNote.Text = "<br /><br /><span style=" + '"' + "color:#ff0000;" + '"' + ">*</span> The Velocity™ 600 " + reticle.ReticleName + " reticle is returning as the closest match, but is not recommended due to deviation that falls outside the recommended .50 MOA that is considered by Belvalia to be optimal for best performance. Although not recommended by Belvalia as a best match, the computed deviation may still be acceptable for your purposes.";
                }
                else
                {
                    VelocityNote.Text = "<br /><br /><span style=" + '"' + "color:#ff0000;" + '"' + ">*</span> The Velocity™ 600 " + reticle.ReticleName + " reticle is returning as the closest match, but is not recommended due to deviation that falls outside the recommended 0.5235 inches that is considered by Belvalia to be optimal for best performance. Although not recommended by Belvalia as a best match, the computed deviation may still be acceptable for your purposes.";
                }
            }
        }

        /// <summary>
        /// Method to load the 600 yard data column.
        /// </summary>
        /// <param name="range">The range</param>
        private void Load600DataColumn(Int32 range, Int32 rowNumber)
        {
            // Builds one table row for one range and appends it to VelocityRows. rowNumber picks
            // both the stripe style and the error entry that belongs to this row.
            StringBuilder sb = new StringBuilder();
            Boolean hasError = false;
            String rowStyle = String.Empty;
            Double inchesError = 0.0;

            //append data rows
            if (rowNumber % 2 != 0)
            {
                // Odd row numbers use RowStyle and even ones AlternateRowStyle, so row 1 at 100
                // yards is plain and row 2 at 200 yards is alternate.
                rowStyle = "RowStyle";
            }
            else
            {
                rowStyle = "AlternateRowStyle";
            }

            sb.Append("<tr valign=" + '"' + "top" + '"' + " class=" + '"' + rowStyle + '"' + ">");
            sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
            sb.Append(range);
            sb.Append("</td>");

            //reticle match data
            if (_RecticleMatch.Reticle600MeanList != null && _RecticleMatch.Reticle600ErrorList != null)
            {
                // Both lists must exist for any value cell to be written. The mean list is scanned
                // only to confirm that the selected 600 reticle is present; if it is absent, the
                // row holds just the range cell.
                foreach (ReticleError reticleError in _RecticleMatch.Reticle600MeanList)
                {
                    if (reticleError.ReticleId == _Reticle600Id)
                    {
                        Int32 count = 1;
                        // The error list holds entries for several reticles. count advances only
                        // on entries for the selected reticle, so row n takes the nth such entry;
                        // row 3, for example, takes the third entry carrying this id, whatever
                        // other reticles sit between them.
                        foreach (ReticleError reticleErrorMatch in _RecticleMatch.Reticle600ErrorList)
                        {
                            if (reticleErrorMatch.ReticleId == reticleError.ReticleId)
                            {
                                if (count == rowNumber)
                                {
                                    hasError = false;
                                    // A deviation above 0.5 or below -0.5 marks the cell and the
                                    // page; exactly 0.5 or -0.5 still counts as in tolerance. The
                                    // test uses the MOA value even when inches are shown.
                                    if (reticleErrorMatch.ReticleErrorNumber > 0.5)
                                    {
                                        hasError = true;
                                        _HasError = true;
                                    }
                                    else if (reticleErrorMatch.ReticleErrorNumber < -.5)
                                    {
                                        hasError = true;
                                        _HasError = true;
                                    }

                                    if (!hasError)
                                    {
                                        // MOA values print with one or two decimals: 0.456 becomes
                                        // "0.46" and -0.3 becomes "-0.3".
                                        if (MOARadio.Checked)
                                        {
                                            sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
                                            sb.Append(reticleErrorMatch.ReticleErrorNumber.ToString("###0.0#", CultureInfo.InvariantCulture));
                                            sb.Append("</td>");
                                        }
                                        else
                                        {
                                            // Converts MOA to inches at this range using 1.047
                                            // inches per MOA per 100 yards. Example: 0.4 MOA at
                                            // 300 yards gives 0.4 × 314.1 / 100 = 1.2564, printed
                                            // as "1.2564".
                                            inchesError = reticleErrorMatch.ReticleErrorNumber * (1.047 * range);
                                            inchesError = inchesError / 100;

                                            sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
                                            sb.Append(inchesError.ToString("###0.0###", CultureInfo.InvariantCulture));
                                            sb.Append("</td>");
                                        }
                                    }
                                    else
                                    {
                                        // Out-of-tolerance cells use the ColumnStyleRed class and
                                        // a trailing " *" that matches the asterisk in the warning
                                        // note.
                                        if (MOARadio.Checked)
                                        {
                                            sb.Append("<td class=" + '"' + "ColumnStyleRed" + '"' + ">");
                                            sb.Append(reticleErrorMatch.ReticleErrorNumber.ToString("###0.0#", CultureInfo.InvariantCulture) + " *");
                                            sb.Append("</td>");
                                        }
                                        else
                                        {
                                            inchesError = reticleErrorMatch.ReticleErrorNumber * (1.047 * range);
                                            inchesError = inchesError / 100;

                                            sb.Append("<td class=" + '"' + "ColumnStyleRed" + '"' + ">");
                                            // This red inches format allows up to five decimals,
                                            // one more than the other inch cells.
                                            sb.Append(inchesError.ToString("###0.0####", CultureInfo.InvariantCulture) + " *");
                                            sb.Append("</td>");
                                        }
                                    }

                                    // Leaves the scan as soon as this row's cell has been written.
                                    break;
                                }
                                count++;
                            }
                        }
                    }
                }

                //reticle optimum data column
                if (!String.IsNullOrEmpty(Session["Optimum600"].ToString()))
                {
                    // The optimum cell is added only when the Optimum600 session text is
                    // non-empty, the same condition under which Page_Load shows the optimum block.
                    if (_RecticleMatch.Reticle600OptimumErrorList != null)
                    {
                        Int32 count = 1;
                        // Unlike the first column, this list is not filtered by reticle id: row n
                        // takes the nth entry of Reticle600OptimumErrorList, counting every entry.
                        foreach (ReticleError reticleErrorMatch in _RecticleMatch.Reticle600OptimumErrorList)
                        {
                            if (count == rowNumber)
                            {
                                hasError = false;
                                // Same ±0.5 tolerance, red styling and inch conversion as the
                                // first column; a flagged optimum value also sets the page-wide
                                // _HasError.
                                if (reticleErrorMatch.ReticleErrorNumber > 0.5)
                                {
                                    hasError = true;
                                    _HasError = true;
                                }
                                else if (reticleErrorMatch.ReticleErrorNumber < -.5)
                                {
                                    hasError = true;
                                    _HasError = true;
                                }

                                if (!hasError)
                                {
                                    if (MOARadio.Checked)
                                    {
                                        sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
                                        sb.Append(reticleErrorMatch.ReticleErrorNumber.ToString("###0.0#", CultureInfo.InvariantCulture));
                                        sb.Append("</td>");
                                    }
                                    else
                                    {
                                        inchesError = reticleErrorMatch.ReticleErrorNumber * (1.047 * range);
                                        inchesError = inchesError / 100;

                                        sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
                                        sb.Append(inchesError.ToString("###0.0###", CultureInfo.InvariantCulture));
                                        sb.Append("</td>");
                                    }
                                }
                                else
                                {
                                    if (MOARadio.Checked)
                                    {
                                        sb.Append("<td class=" + '"' + "ColumnStyleRed" + '"' + ">");
                                        sb.Append(reticleErrorMatch.ReticleErrorNumber.ToString("###0.0#", CultureInfo.InvariantCulture) + " *");
                                        sb.Append("</td>");
                                    }
                                    else
                                    {
                                        inchesError = reticleErrorMatch.ReticleErrorNumber * (1.047 * range);
                                        inchesError = inchesError / 100;

                                        sb.Append("<td class=" + '"' + "ColumnStyleRed" + '"' + ">");
                                        sb.Append(inchesError.ToString("###0.0###", CultureInfo.InvariantCulture) + " *");
                                        sb.Append("</td>");
                                    }
                                }

                                break;
                            }
                            count++;
                        }
                    }
                }
            }


            sb.Append("</tr>");
            // Appends rather than assigns, which is why the data method clears VelocityRows before
            // the first row.
            VelocityRows.Text = VelocityRows.Text + sb.ToString();
        }

        /// <summary>
        /// Method to load the 1000 yard data.
        /// </summary>
        private void Load1000Data()
        {
            // Same structure as Load600Data for the 1000 family, built from the 1000 lists,
            // OptimumReticle1000Zero and _Reticle1000Id.
            StringBuilder sb = new StringBuilder();
            Belvalia.ModelLayer.Models.Reticle reticle = null;
            String reticleName = String.Empty;

            if (_RecticleMatch.Reticle1000MeanList != null)
            {
                // Fetches reticle records one by one until the selected 1000 id is found; later
                // entries are never looked up.
                foreach (ReticleError reticleError in _RecticleMatch.Reticle1000MeanList)
                {
                    reticle = null;
                    reticle = Reticles.GetReticleByReticleId(reticleError.ReticleId);
                    if (reticle != null)
                    {
                        if (reticle.ReticleId == _Reticle1000Id)
                        {
                            reticleName = "Velocity™ 1000 " + reticle.ReticleName + " Reticle";

                            // The comparison wording appears only when the optimum zero is not
                            // 200; an optimum of 200 ends with "zeroing at 200 yards.".
                            if (_RecticleMatch.OptimumReticle1000Zero != 200)
                            {
                                VelocityStatement.Text = "<br /><br />The Velocity™ 1000 " + reticle.ReticleName + " reticle is the best match. The error for this reticle can be minimized by zeroing at " +
                                    _RecticleMatch.OptimumReticle1000Zero.ToString() + " yards instead of 200.";
                            }
                            else
                            {
                                VelocityStatement.Text = "<br /><br />The Velocity™ 1000 " + reticle.ReticleName + " reticle is the best match. The error for this reticle can be minimized by zeroing at " +
                                    _RecticleMatch.OptimumReticle1000Zero.ToString() + " yards.";
                            }

                            break;
                        }
                    }
                }

                //append header rows
                sb.Append("<tr valign=" + '"' + "middle" + '"' + " class=" + '"' + "HeaderBackgroundLarge" + '"' + ">");
                // Header rows match the 600 grid, except that the name cell and the optimum zero
                // come from the 1000 data.
                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                sb.Append(reticleName);
                sb.Append("</th>");

                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                sb.Append("<h3>Standard Deviation<br/>(Difference Between The SubTension In The Reticle And Bullet Drop)</h3>");
                sb.Append("</th>");

                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                sb.Append("Optimum<br />Sight-In");
                sb.Append("</th>");
                sb.Append("</tr>");

                sb.Append("<tr valign=" + '"' + "top" + '"' + " class=" + '"' + "HeaderBackground" + '"' + ">");
                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                sb.Append("Range");
                sb.Append("</th>");

                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                if (MOARadio.Checked)
                {
                    sb.Append("200 Yard Zero<br />(MOA)");
                }
                else
                {
                    sb.Append("200 Yard Zero<br />(Inches)");
                }
                sb.Append("</th>");

                sb.Append("<th class=" + '"' + "DataHeaderStyle" + '"' + ">");
                if (MOARadio.Checked)
                {
                    sb.Append(_RecticleMatch.OptimumReticle1000Zero.ToString() + " Yard Zero<br />(MOA)");
                }
                else
                {
                    sb.Append(_RecticleMatch.OptimumReticle1000Zero.ToString() + " Yard Zero<br />(Inches)");
                }
                sb.Append("</th>");

                sb.Append("</tr>");
            }

            // Cleared and reset before the ten column calls, for the same append reason as in
            // Load600Data.
            VelocityHeaders.Text = sb.ToString();
            VelocityRows.Text = String.Empty;
            VelocityNote.Text = String.Empty;
            _HasError = false;

            // Ten rows, every 100 yards from 100 to 1000, numbered 1 to 10; row n shows the nth
            // error entry for the selected reticle.
            Load1000DataColumn(100, 1);
            Load1000DataColumn(200, 2);
            Load1000DataColumn(300, 3);
            Load1000DataColumn(400, 4);
            Load1000DataColumn(500, 5);
            Load1000DataColumn(600, 6);
            Load1000DataColumn(700, 7);
            Load1000DataColumn(800, 8);
            Load1000DataColumn(900, 9);
            Load1000DataColumn(1000, 10);


            // Same note rule as the 600 grid: it appears after any flagged cell and uses the
            // reticle left by the header search.
            if (_HasError)
            {
                if (MOARadio.Checked)
                {
                    VelocityNote.Text = "<br /><br /><span style=" + '"' + "color:#ff0000;" + '"' + ">*</span> The Velocity™ 1000 " + reticle.ReticleName + " reticle is returning as the closest match, but is not recommended due to deviation that falls outside the recommended .50 MOA that is considered by Belvalia to be optimal for best performance. Although not recommended by Belvalia as a best match, the computed deviation may still be acceptable for your purposes.";
                }
                else
                {
                    VelocityNote.Text = "<br /><br /><span style=" + '"' + "color:#ff0000;" + '"' + ">*</span> The Velocity™ 1000 " + reticle.ReticleName + " reticle is returning as the closest match, but is not recommended due to deviation that falls outside the recommended 0.5235 inches that is considered by Belvalia to be optimal for best performance. Although not recommended by Belvalia as a best match, the computed deviation may still be acceptable for your purposes.";
                }
            }
        }

        /// <summary>
        /// Method to load the 1000 yard data column.
        /// </summary>
        /// <param name="range">The range</param>
        private void Load1000DataColumn(Int32 range, Int32 rowNumber)
        {
            // Row builder for the 1000 grid, following the same rules as Load600DataColumn; every
            // inch value, flagged or not, prints with up to four decimals.
            StringBuilder sb = new StringBuilder();
            Boolean hasError = false;
            String rowStyle = String.Empty;
            Double inchesError = 0.0;

            //append data rows
            if (rowNumber % 2 != 0)
            {
                // Row 10 at 1000 yards is even, so it gets AlternateRowStyle.
                rowStyle = "RowStyle";
            }
            else
            {
                rowStyle = "AlternateRowStyle";
            }

            sb.Append("<tr valign=" + '"' + "top" + '"' + " class=" + '"' + rowStyle + '"' + ">");
            sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
            sb.Append(range);
            sb.Append("</td>");

            //reticle match data
            if (_RecticleMatch.Reticle1000MeanList != null && _RecticleMatch.Reticle1000ErrorList != null)
            {
                // The selected 1000 reticle has to appear in the mean list; otherwise the row
                // holds only its range cell.
                foreach (ReticleError reticleError in _RecticleMatch.Reticle1000MeanList)
                {
                    if (reticleError.ReticleId == _Reticle1000Id)
                    {
                        Int32 count = 1;
                        // Only entries for the selected reticle advance count, so row n takes the
                        // nth entry carrying that id.
                        foreach (ReticleError reticleErrorMatch in _RecticleMatch.Reticle1000ErrorList)
                        {
                            if (reticleErrorMatch.ReticleId == reticleError.ReticleId)
                            {
                                if (count == rowNumber)
                                {
                                    hasError = false;
                                    // Same tolerance as the 600 grid: only values beyond 0.5
                                    // either side are flagged, and the MOA value is tested even in
                                    // inches mode.
                                    if (reticleErrorMatch.ReticleErrorNumber > 0.5)
                                    {
                                        hasError = true;
                                        _HasError = true;
                                    }
                                    else if (reticleErrorMatch.ReticleErrorNumber < -.5)
                                    {
                                        hasError = true;
                                        _HasError = true;
                                    }

                                    if (!hasError)
                                    {
                                        if (MOARadio.Checked)
                                        {
                                            sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
                                            sb.Append(reticleErrorMatch.ReticleErrorNumber.ToString("###0.0#", CultureInfo.InvariantCulture));
                                            sb.Append("</td>");
                                        }
                                        else
                                        {
                                            // Inch conversion example: 0.6 MOA at 1000 yards gives
                                            // 0.6 × 1047 / 100 = 6.282 inches; since 0.6 exceeds
                                            // 0.5, the red branch prints it as "6.282 *".
                                            inchesError = reticleErrorMatch.ReticleErrorNumber * (1.047 * range);
                                            inchesError = inchesError / 100;

                                            sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
                                            sb.Append(inchesError.ToString("###0.0###", CultureInfo.InvariantCulture));
                                            sb.Append("</td>");
                                        }
                                    }
                                    else
                                    {
                                        if (MOARadio.Checked)
                                        {
                                            sb.Append("<td class=" + '"' + "ColumnStyleRed" + '"' + ">");
                                            sb.Append(reticleErrorMatch.ReticleErrorNumber.ToString("###0.0#", CultureInfo.InvariantCulture) + " *");
                                            sb.Append("</td>");
                                        }
                                        else
                                        {
                                            inchesError = reticleErrorMatch.ReticleErrorNumber * (1.047 * range);
                                            inchesError = inchesError / 100;

                                            sb.Append("<td class=" + '"' + "ColumnStyleRed" + '"' + ">");
                                            sb.Append(inchesError.ToString("###0.0###", CultureInfo.InvariantCulture) + " *");
                                            sb.Append("</td>");
                                        }
                                    }

                                    break;
                                }
                                count++;
                            }
                        }
                    }
                }

                //reticle optimum data column
                if (!String.IsNullOrEmpty(Session["Optimum1000"].ToString()))
                {
                    // Optimum cells need both a non-empty Optimum1000 session value and the
                    // optimum list; the list is indexed by row position across all its entries.
                    if (_RecticleMatch.Reticle1000OptimumErrorList != null)
                    {
                        Int32 count = 1;
                        foreach (ReticleError reticleErrorMatch in _RecticleMatch.Reticle1000OptimumErrorList)
                        {
                            if (count == rowNumber)
                            {
                                // A flagged optimum value sets _HasError just as a flagged
                                // first-column value does.
                                hasError = false;
                                if (reticleErrorMatch.ReticleErrorNumber > 0.5)
                                {
                                    hasError = true;
                                    _HasError = true;
                                }
                                else if (reticleErrorMatch.ReticleErrorNumber < -.5)
                                {
                                    hasError = true;
                                    _HasError = true;
                                }

                                if (!hasError)
                                {
                                    if (MOARadio.Checked)
                                    {
                                        sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
                                        sb.Append(reticleErrorMatch.ReticleErrorNumber.ToString("###0.0#", CultureInfo.InvariantCulture));
                                        sb.Append("</td>");
                                    }
                                    else
                                    {
                                        inchesError = reticleErrorMatch.ReticleErrorNumber * (1.047 * range);
                                        inchesError = inchesError / 100;

                                        sb.Append("<td class=" + '"' + "ColumnStyle" + '"' + ">");
                                        sb.Append(inchesError.ToString("###0.0###", CultureInfo.InvariantCulture));
                                        sb.Append("</td>");
                                    }
                                }
                                else
                                {
                                    if (MOARadio.Checked)
                                    {
                                        sb.Append("<td class=" + '"' + "ColumnStyleRed" + '"' + ">");
                                        sb.Append(reticleErrorMatch.ReticleErrorNumber.ToString("###0.0#", CultureInfo.InvariantCulture) + " *");
                                        sb.Append("</td>");
                                    }
                                    else
                                    {
                                        inchesError = reticleErrorMatch.ReticleErrorNumber * (1.047 * range);
                                        inchesError = inchesError / 100;

                                        sb.Append("<td class=" + '"' + "ColumnStyleRed" + '"' + ">");
                                        sb.Append(inchesError.ToString("###0.0###", CultureInfo.InvariantCulture) + " *");
                                        sb.Append("</td>");
                                    }
                                }

                                break;
                            }
                            count++;
                        }
                    }
                }
            }

            sb.Append("</tr>");
            // Appends the finished row; Load1000Data cleared VelocityRows before the first call.
            VelocityRows.Text = VelocityRows.Text + sb.ToString();
        }

        /// <summary>
        /// get the density altitude for sea level.
        /// </summary>
        /// <param name="temperature">The temperature</param>
        /// <param name="pressure">The pressure</param>
        /// <param name="humidity">The humidity</param>
        /// <returns>Returns the density altitude</returns>
        private Double GetDensityAltitude(Double temperature, Double pressure, Double humidity)
        {
            // Computes density altitude at altitude 0 from the measured pressure, temperature and
            // humidity, passing the last argument unchanged. Results that are missing or below 1
            // come back as 0, so -350 and 0.4 both show as 0, while 1240.7 is returned and later
            // printed as "1241".
            HighAltitudeBallisticsSolution solution = new HighAltitudeBallisticsSolution();
            solution.Initialize(0.0, pressure, temperature, humidity, 4);

            Double? returnedVal = solution.GetDensityAltitudeResult();
            if (!returnedVal.HasValue)
            {
                return 0;
            }
            Double? densityAltitudeResult = returnedVal;
            // A negative or sub-one value is replaced with 0 rather than shown.
            if (densityAltitudeResult < 1 && densityAltitudeResult.HasValue)
            {
                return 0;
            }

            return (Double)returnedVal;
        }

        /// <summary>
        /// get the density altitude for an altitude.
        /// </summary>
        /// <param name="altitude">The altitude</param>
        /// <param name="temperature">The temperature</param>
        /// <param name="humidity">The humidity</param>
        /// <returns>Returns the density altitude</returns>
        private Double GetDensityAltitudeForAltitude(Double altitude, Double temperature, Double humidity)
        {
            // Uses the entered altitude with a fixed pressure of 29.92 instead of the session
            // pressure, which fits the altitude branch of LoadInputData having no pressure row.
            // Missing and sub-one results become 0, as in GetDensityAltitude.
            HighAltitudeBallisticsSolution solution = new HighAltitudeBallisticsSolution();
            solution.Initialize(altitude, 29.92, temperature, humidity, 3);

            Double? returnedVal = solution.GetDensityAltitudeForAltitudeResult();
            if (!returnedVal.HasValue)
            {
                return 0;
            }
            Double? densityAltitudeResult = returnedVal;
            if (densityAltitudeResult < 1 && densityAltitudeResult.HasValue)
            {
                return 0;
            }

            return (Double)returnedVal;
        }

        /// <summary>
        /// method to load input data.
        /// </summary>
        private void LoadInputData()
        {
            //include parameters from session
            Double ballisticCoefficient = Convert.ToDouble(Session["BallisticCoefficient"], CultureInfo.InvariantCulture);
            // Reads the inputs from session separately from LoadBestReticles. Missing entries
            // convert to 0 or false, and a false isG1 prints as G7.
            Double muzzleVelocity = Convert.ToDouble(Session["MuzzleVelocity"], CultureInfo.InvariantCulture);
            Boolean isG1 = Convert.ToBoolean(Session["IsG1"], CultureInfo.InvariantCulture);
            Double altitude = Convert.ToDouble(Session["Altitude"], CultureInfo.InvariantCulture);
            Double temperature = Convert.ToDouble(Session["Temperature"], CultureInfo.InvariantCulture);
            Double pressure = Convert.ToDouble(Session["Pressure"], CultureInfo.InvariantCulture);
            Double humidity = Convert.ToDouble(Session["Humidity"], CultureInfo.InvariantCulture);

            //build input data
            StringBuilder inputString = new StringBuilder();

            // rowTop starts as the alternate-row fragment and flips after every row, so the first
            // row is alternate, the second plain, and so on. Each row added below has to flip the
            // stripe, except the last one before the table closes.
            inputString.Append(Properties.Resources.InputTableTop);
            Boolean isRowTop = true;
            String rowTop = Properties.Resources.InputTableAlternateRowTop;

            Double caliber = 0.0;
            Double weight = 0.0;
            String manufacturer = String.Empty;
            String bulletDescription = String.Empty;
            // The ammunition type decides which kind of record BulletId refers to; the factory
            // option reads an ammunition record.
            if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture))
            {
                Belvalia.ModelLayer.Models.Ammunition ammunition = null;
                try
                {
                    // A ValidationException from the lookup is caught and ignored, leaving
                    // ammunition null. Weight then stays 0 and the manufacturer and description
                    // stay empty, and the rows still render with those defaults.
                    ammunition = Belvalia.BusinessLayer.Ammunition.GetAmmunitionByAmmunitionId(Convert.ToInt64(Session["BulletId"], CultureInfo.InvariantCulture));
                }
                catch (ValidationException)
                {

                }
                if (ammunition != null)
                {
                    weight = Convert.ToDouble(ammunition.AmmunitionWeight, CultureInfo.InvariantCulture);
                    manufacturer = ammunition.ManufacturerName;
                    // Cartridge and ammunition description are joined with " -- " for the
                    // Ammunition row.
                    bulletDescription = ammunition.Cartridge + " -- " + ammunition.AmmunitionDescription;
                }
            }
            else
            {
                // Any ammunition type other than FactoryAmmunition reads a bullet record. Only this
                // path sets caliber.
                Bullet bullet = null;
                try
                {
                    // As with ammunition, a ValidationException leaves bullet null and keeps the
                    // zero and empty defaults.
                    bullet = Bullets.GetBulletByBulletId(Convert.ToInt64(Session["BulletId"], CultureInfo.InvariantCulture));
                }
                catch (ValidationException)
                {

                }
                if (bullet != null)
                {
                    weight = Convert.ToDouble(bullet.BulletWeight, CultureInfo.InvariantCulture);
                    caliber = Convert.ToDouble(bullet.BulletCaliber, CultureInfo.InvariantCulture);
                    manufacturer = bullet.ManufacturerName;
                    // Bullet type and BC source are joined with " -- " for the Bullet Type And BC
                    // Source row.
                    bulletDescription = bullet.BulletType + " -- " + bullet.BulletSource;
                }
            }

            //ballistic coefficient type
            inputString.Append(rowTop);
            // The coefficient type row is written for every ammunition type and is always the
            // first data row.
            inputString.Append(Properties.Resources.InputTableLeftColumnTop);
            inputString.Append("Ballistic Coefficient Type");
            inputString.Append(Properties.Resources.InputTableColumnBottom);
            inputString.Append(Properties.Resources.InputTableColumnTop);
            if (isG1)
            {
                inputString.Append("G1");
            }
            else
            {
                inputString.Append("G7");
            }
            inputString.Append(Properties.Resources.InputTableColumnBottom);
            inputString.Append(Properties.Resources.InputTableRowBottom);

            // Flips the stripe for the next row; the same block follows each row below.
            if (isRowTop)
            {
                isRowTop = false;
                rowTop = Properties.Resources.InputTableRowTop;
            }
            else
            {
                isRowTop = true;
                rowTop = Properties.Resources.InputTableAlternateRowTop;
            }

            //caliber
            if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.CustomAmmunition, CultureInfo.InvariantCulture))
            {
                //caliber
                inputString.Append(rowTop);
                // Custom ammunition shows four rows: caliber, weight, manufacturer, and bullet
                // type with BC source. Only the bullet path sets caliber, so it prints as 0 if
                // that lookup failed.
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Bullet Caliber (in)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                // Caliber prints up to four decimals with no trailing zeros: 0.3080 prints "0.308"
                // and 0 prints "0".
                inputString.Append(caliber.ToString("###0.####", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //weight
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Bullet Weight (gr)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                // Weight uses the same format, so 175 prints as "175" and 77.5 as "77.5".
                inputString.Append(weight.ToString("###0.####", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //manufacturer
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                // After C# escaping, the label contains a single backslash between Manufacturer
                // and Brand.
                inputString.Append("Manufacturer\\Brand");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(manufacturer);
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //bullet type
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Bullet Type And BC Source");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(bulletDescription);
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }
            }
            else if (Convert.ToInt32(Session["AmmunitionType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AmmunitionTypeOption.FactoryAmmunition, CultureInfo.InvariantCulture))
            {
                //manufacturer
                inputString.Append(rowTop);
                // Factory ammunition shows manufacturer, the cartridge description and weight,
                // with no caliber row. An ammunition type that is neither custom nor factory adds
                // none of these rows, and the summary goes straight to the ballistic coefficient.
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Manufacturer\\Brand");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(manufacturer);
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //ammunition
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Ammunition");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(bulletDescription);
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //weight
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Bullet Weight (gr)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(weight.ToString("###0.####", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }
            }

            //ballistic coefficient
            inputString.Append(rowTop);
            inputString.Append(Properties.Resources.InputTableLeftColumnTop);
            inputString.Append("Ballistic Coefficient");
            inputString.Append(Properties.Resources.InputTableColumnBottom);
            inputString.Append(Properties.Resources.InputTableColumnTop);
            // At least one and up to four decimals: 0.5 prints "0.5", 0.2345 prints "0.2345", and
            // 0.23456 rounds to "0.2346".
            inputString.Append(ballisticCoefficient.ToString("###0.0###", CultureInfo.InvariantCulture));
            inputString.Append(Properties.Resources.InputTableColumnBottom);
            inputString.Append(Properties.Resources.InputTableRowBottom);

            if (isRowTop)
            {
                isRowTop = false;
                rowTop = Properties.Resources.InputTableRowTop;
            }
            else
            {
                isRowTop = true;
                rowTop = Properties.Resources.InputTableAlternateRowTop;
            }

            //muzzle velocity
            inputString.Append(rowTop);
            inputString.Append(Properties.Resources.InputTableLeftColumnTop);
            inputString.Append("Muzzle Velocity (f/s)");
            inputString.Append(Properties.Resources.InputTableColumnBottom);
            inputString.Append(Properties.Resources.InputTableColumnTop);
            // Printed in whole feet per second, so 2650.6 shows as "2651".
            inputString.Append(muzzleVelocity.ToString("###0", CultureInfo.InvariantCulture));
            inputString.Append(Properties.Resources.InputTableColumnBottom);
            inputString.Append(Properties.Resources.InputTableRowBottom);

            if (isRowTop)
            {
                isRowTop = false;
                rowTop = Properties.Resources.InputTableRowTop;
            }
            else
            {
                isRowTop = true;
                rowTop = Properties.Resources.InputTableAlternateRowTop;
            }

            // The atmospheric type decides which conditions are listed. Temperature shows
            // temperature, pressure, humidity and a computed density altitude; Altitude shows
            // altitude, temperature, humidity and a density altitude computed at fixed pressure;
            // Density shows only the density altitude; any other value shows fixed text.
            if (Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AtmosphericTypeOption.Temperature, CultureInfo.InvariantCulture))
            {
                //temperature
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Temperature (Degrees F)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                // Up to two decimals: 72.456 prints "72.46" and 5 prints "5".
                inputString.Append(temperature.ToString("##0.##", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //pressure
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Pressure (Hg)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(pressure.ToString("##0.##", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //humidity
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Humidity (%)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(humidity.ToString("##0.##", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //density altitude
                Double densityAltitude = 0.0;
                // Computed from the same temperature, pressure and humidity shown above; a missing
                // or sub-one result is shown as 0.
                densityAltitude = GetDensityAltitude(temperature, pressure, humidity);

                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Density Altitude (Feet)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                // Rounded to whole feet.
                inputString.Append(densityAltitude.ToString("#####0", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);
            }
            else if (Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AtmosphericTypeOption.Altitude, CultureInfo.InvariantCulture))
            {
                //altitude
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Altitude (Feet)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                // Altitude rounds to whole feet, so 2499.6 prints "2500".
                inputString.Append(altitude.ToString("#####0", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //temperature
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Temperature (Degrees F)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(temperature.ToString("##0.##", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //humidity
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Humidity (%)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(humidity.ToString("##0.##", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //density altitude
                Double densityAltitude = 0.0;
                // Uses the entered altitude; the session pressure is neither shown nor used in
                // this branch.
                densityAltitude = GetDensityAltitudeForAltitude(altitude, temperature, humidity);

                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Density Altitude (Feet)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append(densityAltitude.ToString("#####0", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);
            }
            else if (Convert.ToInt32(Session["AtmosphericType"], CultureInfo.InvariantCulture) == Convert.ToInt32(AtmosphericTypeOption.Density, CultureInfo.InvariantCulture))
            {
                //density altitude
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Density Altitude (Feet)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                // In Density mode the Altitude session entry is displayed directly as the density
                // altitude, and no calculation runs.
                inputString.Append(altitude.ToString("#####0", CultureInfo.InvariantCulture));
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);
            }
            else
            {
                //altitude
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Altitude (Feet)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                // Fallback for any other atmospheric type: altitude, temperature, pressure and
                // humidity are fixed text, not session values, and no density altitude row is
                // added.
                inputString.Append("2500");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //temperature
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Temperature (Degrees F)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append("50");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //pressure
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Pressure (Hg)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append("27.32");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);

                if (isRowTop)
                {
                    isRowTop = false;
                    rowTop = Properties.Resources.InputTableRowTop;
                }
                else
                {
                    isRowTop = true;
                    rowTop = Properties.Resources.InputTableAlternateRowTop;
                }

                //humidity
                inputString.Append(rowTop);
                inputString.Append(Properties.Resources.InputTableLeftColumnTop);
                inputString.Append("Humidity (%)");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableColumnTop);
                inputString.Append("50");
                inputString.Append(Properties.Resources.InputTableColumnBottom);
                inputString.Append(Properties.Resources.InputTableRowBottom);
            }

            // Closes the table. The last row of each branch does not flip the stripe, since no row
            // follows it.
            inputString.Append(Properties.Resources.InputTableBottom);

            // Written on every LoadBestReticles call, so the summary is rebuilt together with the
            // match on first load and after each unit change.
            InputValues.Text = inputString.ToString();
        }

        #endregion
    }
}
