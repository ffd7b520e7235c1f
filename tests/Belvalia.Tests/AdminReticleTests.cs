/*
 * Drives the admin pages over HTTP and checks the HTML that comes back. Each test logs on through
 * List, clicks through the add form, and then edits and deletes a row the way the grid's script
 * would, by posting the row id and an event name in hidden inputs. Row and RowId find a grid row
 * by its exact cell text, so ShowAll must first enlarge the grid's page so the row is rendered.
 * Reticles and scopes that a test needs but does not make through a page are inserted through the
 * business layer and deleted there at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using BusinessLayer = Belvalia.BusinessLayer;
using PageMessages = Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages;
using RuleMessages = Belvalia.SharedLibrary.Resources.ValidationFramework.ApplicationMessages;
using Messages = Belvalia.SharedLibrary.Resources.BusinessLayer.ApplicationMessages;

namespace Belvalia.Tests
{
    /// <summary>
    /// The admin site's scope, reticle, reticle range and part number pages, driven over HTTP as a
    /// user would: the list page's Add button, the add/edit form, and the grid's edit and delete
    /// buttons as their page script posts them (the row id and "Edit" or "Delete" in hidden inputs).
    /// Rows a job needs but does not make are put in through the business layer.
    /// </summary>
    public class AdminReticleTests
    {
        /// <summary>
        /// Eight hex characters of a fresh GUID, fixed once for the class, so every name a test
        /// creates is unique to this run.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Upload root handed to the business layer's reticle calls; it lives in the temp folder
        /// and is named after the run.
        /// </summary>
        private static readonly string Uploads = Path.Combine(Path.GetTempPath(), "belvalia-admin-" + Run);
        /// <summary>
        /// Image bytes for the upload posts; the same bytes are sent under both file names.
        /// </summary>
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        [Fact]
        public void ScopesAreSavedWithTheirReticlesExpandedEditedAndDeleted()
        {
            // The scope is first saved with no reticle box ticked, which must be refused.
            string reticle = "Scope reticle " + Run, scope = "Scope " + Run;
            long reticleId = NewReticle(reticle);
            Browser b = List("Scopes", "ScopeGrid");
            b.Post(submit: "$AddScopeButton");
            b.Post(Fields("$ScopeNameText", scope, "$ScopeWebLinkText", "http://example.com/s"), "$ScopeUpdateButton");
            Assert.Contains(RuleMessages.Scopes_ScopeReticlesRequired, Text(b));

            // Finds the checkbox whose label is the new reticle, taking its input name (group 1)
            // and its value (group 2), which the next post sends to tick that box.
            Match box = Regex.Match(b.Html, "name=\"([^\"]*ScopeReticlesList)\" value=\"(\\d+)\" />" + reticle + "<");
            b.Post(Fields("$ScopeNameText", scope, box.Groups[1].Value, box.Groups[2].Value), "$ScopeUpdateButton");
            // A valid save leaves the form and lands back on the list page.
            Assert.EndsWith("/Administration/Scopes.aspx", b.Url.AbsolutePath);
            ShowAll(b, "ScopeGrid");
            // The row's expand link carries "Expand:<id>", which is posted back as the grid's
            // event argument to show the scope's reticles.
            b.Post(target: "ctl00$MainBottomContent$ScopeGrid", argument: Regex.Match(Row(b, scope), "Expand:\\d+").Value);
            Assert.Contains(">" + reticle + "<", b.Html);

            // The reticle is still linked to the scope, so deleting it from the reticle page must
            // fail with the delete error.
            Delete(b, "Reticle", reticleId.ToString());
            Assert.Contains(PageMessages.Reticles_DeleteErrorMessage, Text(b));

            // Delete left the browser on the reticle page, so the scope list is opened again
            // before the edit.
            b.Get(Browser.Admin + "/Administration/Scopes.aspx");
            ShowAll(b, "ScopeGrid");
            string id = RowId(b, scope);
            b.Post(Fields("SelectedScopeIdHidden", id, "PageEventHidden", "Edit"));
            // The edit form comes back with the linked reticle's box already ticked.
            Assert.Matches("checked=\"checked\" />" + reticle + "<", b.Html);
            b.Post(Fields("$ScopeNameText", scope + " edited"), "$ScopeUpdateButton");
            ShowAll(b, "ScopeGrid");
            // The renamed row keeps the same id, so the save updated the row and did not insert a
            // new one.
            Assert.Equal(id, RowId(b, scope + " edited"));

            b.Post(Fields("SelectedScopeIdHidden", id, "PageEventHidden", "Delete"));
            Assert.Contains(PageMessages.Scopes_DeleteSuccessMessage, Text(b));
            Assert.DoesNotContain(">" + scope + " edited<", b.Html);
            // With the scope gone the reticle has no links left, so the business layer can now
            // delete it.
            Assert.True(BusinessLayer.Reticles.DeleteReticle(reticleId, Uploads));
        }

        [Fact]
        public void ReticlesAreSavedWithAnUploadedImageThatTheSiteServesEditedAndDeleted()
        {
            string reticle = "Reticle " + Run;
            Browser b = List("Reticles", "ReticleGrid");
            b.Post(submit: "$AddReticleButton");
            // The name is left empty so the first save is refused. The web link holds an
            // apostrophe to test how it is escaped in the row's script.
            var fields = Fields("$ReticleNameText", "", "$ReticleDetailLinkText", "http://example.com/d",
                "$ReticleWebLinkText", "http://example.com/o'neil", "$RhoText", "1.5", "$ShiText", "2.25");
            b.Post(fields, "$ReticleUpdateButton");
            Assert.Contains(RuleMessages.Reticles_ReticleNameRequired, Text(b));

            // The same dictionary is posted again, now with a name and an image file.
            fields["$ReticleNameText"] = reticle;
            b.Post(fields, "$ReticleUpdateButton", files: new[] { Tuple.Create("$ReticleImageUpload", "first.png", Png) });
            ShowAll(b, "ReticleGrid");
            // Uploaded images are served from a folder named after the reticle's id.
            string id = RowId(b, reticle), image = Browser.Admin + "/Uploads/Reticles/" + id + "/Image/";
            Assert.Contains("ReticleImageButtonClick(&#39;" + image + "first.png&#39;)", Row(b, reticle));
            Assert.Contains("ReticleWebLinkButtonClick(&#39;http://example.com/o\\u0027neil&#39;)", Row(b, reticle));
            Assert.True(Served(image + "first.png"));

            b.Post(Fields("SelectedReticleIdHidden", id, "PageEventHidden", "Edit"));
            // The edit form links to the image already stored.
            Assert.Contains("href=\"" + image + "first.png\"", b.Html);
            b.Post(Fields("$ReticleNameText", reticle + " edited"), "$ReticleUpdateButton", files: new[] { Tuple.Create("$ReticleImageUpload", "second.gif", Png) });
            ShowAll(b, "ReticleGrid");
            Assert.Contains(image + "second.gif", Row(b, reticle + " edited"));
            Assert.True(Served(image + "second.gif"));
            // Uploading a new image removes the old file, so its URL no longer serves the image.
            Assert.False(Served(image + "first.png"));

            b.Post(Fields("SelectedReticleIdHidden", id, "PageEventHidden", "Delete"));
            Assert.Contains(PageMessages.Reticles_DeleteSuccessMessage, Text(b));
            // Deleting the reticle also removes its uploaded image.
            Assert.False(Served(image + "second.gif"));
        }

        [Fact]
        public void RangesAreManagedForTheReticleChosenOnTheListPage()
        {
            string reticle = "Range reticle " + Run;
            // With no reticle yet the page opens, and an added range is refused for want of one.
            Browser b = List("ReticleRanges", null);
            Assert.Contains(PageMessages.ReticleRanges_ReticleRangesNotFoundMessage, Text(b));
            b.Post(submit: "$AddReticleRangeButton");
            // The add form is posted with no reticle chosen on the list page.
            b.Post(Fields("$RangeText", "300", "$BallisticDropText", "-2.5"), "$UpdateButton");
            Assert.Contains(RuleMessages.Reticles_ReticleIdRequired, Text(b));

            long reticleId = NewReticle(reticle);
            b = List("ReticleRanges", null);
            // Choosing the reticle posts the combo back with itself as the event target, as its
            // auto postback would.
            b.Post(Fields("$ReticleCombo", reticleId.ToString()), target: "ctl00$MainTopContent$ReticleCombo");
            b.Post(submit: "$AddReticleRangeButton");
            b.Post(Fields("$RangeText", "300", "$BallisticDropText", "-2.5"), "$UpdateButton");
            // After the save the list page still shows the chosen reticle as selected.
            Assert.Contains("<option value=\"" + reticleId + "\" selected=\"selected\">", b.Html);
            b.Post(submit: "$AddReticleRangeButton");
            // A second range at 300 is refused even though its drop differs.
            b.Post(Fields("$RangeText", "300", "$BallisticDropText", "-3"), "$UpdateButton");
            Assert.Contains(Messages.ReticleRanges_ReticleRangeAlreadyExists, Text(b));
            b.Post(submit: "$CancelButton");

            // The grid asks for its rows again when paged; the chosen reticle must still be read.
            b.Post(target: "ctl00$MainBottomContent$ReticleRangeGrid", argument: "PageSize:20");
            // Ranges show with one decimal place, so 300 appears as "300.0".
            string id = RowId(b, "300.0");
            b.Post(Fields("SelectedReticleRangeIdHidden", id, "PageEventHidden", "Edit"));
            b.Post(Fields("$RangeText", "400"), "$UpdateButton");
            // Editing the range to 400 keeps the same row id.
            Assert.Equal(id, RowId(b, "400.0"));

            b.Post(Fields("SelectedReticleRangeIdHidden", id, "PageEventHidden", "Delete"));
            Assert.Contains(PageMessages.ReticleRanges_DeleteSuccessMessage, Text(b));
            Assert.DoesNotContain(">400.0<", b.Html);
            // Cleanup: the reticle is deleted once its range is gone.
            Assert.True(BusinessLayer.Reticles.DeleteReticle(reticleId, Uploads));
        }

        [Fact]
        public void PartNumbersJoinAScopeAndAReticleAndKeepTheScopeFromDeletion()
        {
            string reticle = "Part reticle " + Run, part = "PN " + Run;
            // With no scope yet the add page opens, and a part number is refused for want of one.
            Browser b = List("PartNumbers", "PartNumberGrid");
            b.Post(submit: "$AddPartNumberButton");
            // The form is saved with no scope chosen.
            b.Post(Fields("$PartNumberText", part, "$DescriptionText", "No scope"), "$UpdateButton");
            Assert.Contains(RuleMessages.Scopes_ScopeIdRequired, Text(b));

            long reticleId = NewReticle(reticle);
            // Two scopes, each linked to the reticle, are made through the business layer, and
            // their ids are returned in name order.
            long[] scopes = new[] { "Part scope A " + Run, "Part scope B " + Run }.Select(name =>
            {
                Assert.True(BusinessLayer.Scopes.InsertScope(name, "http://example.com", new ArrayList { reticleId }));
                return BusinessLayer.Scopes.GetScopeByScopeName(name, false).ScopeId;
            }).ToArray();
            b = List("PartNumbers", "PartNumberGrid");
            b.Post(submit: "$AddPartNumberButton");
            // The scope combo sits in the form's content area, so its postback target differs from
            // the list page's combos.
            b.Post(Fields("$ScopeCombo", scopes[1].ToString()), target: "ctl00$MainStandardFormContent$ScopeCombo");
            // An empty part number is refused while the scope choice made above is kept.
            b.Post(Fields("$PartNumberText", "", "$DescriptionText", "Scope B with reticle"), "$UpdateButton");
            Assert.Contains(RuleMessages.ScopeReticleProducts_PartNumberRequired, Text(b));
            // Only the part number is sent again; the form keeps the other values from the last
            // post.
            b.Post(Fields("$PartNumberText", part), "$UpdateButton");
            ShowAll(b, "PartNumberGrid");
            string id = RowId(b, part);
            Assert.Contains(">Part scope B " + Run + "<", Row(b, part));

            // Editing keeps the stored scope and reticle (the combos are locked in edit mode).
            b.Post(Fields("SelectedPartNumberIdHidden", id, "PageEventHidden", "Edit"));
            b.Post(Fields("$DescriptionText", "Edited"), "$UpdateButton");
            ShowAll(b, "PartNumberGrid");
            // Singleline mode lets the pattern span cells: scope, reticle and the edited
            // description must appear in that order within the row.
            Assert.Matches("(?s)>Part scope B " + Run + "<.*>" + reticle + "<.*>Edited<", Row(b, part));

            // Scope B is used by the part number, so deleting it from the scope page fails.
            Delete(b, "Scope", scopes[1].ToString());
            Assert.Contains(PageMessages.Scopes_DeleteErrorMessage, Text(b));

            b.Get(Browser.Admin + "/Administration/PartNumbers.aspx");
            b.Post(Fields("SelectedPartNumberIdHidden", id, "PageEventHidden", "Delete"));
            Assert.Contains(PageMessages.PartNumbers_DeleteSuccessMessage, Text(b));
            Assert.DoesNotContain(">" + part + "<", b.Html);
            // All stops at the first false, so scope A is not deleted if deleting scope B fails.
            Assert.True(scopes.All(BusinessLayer.Scopes.DeleteScope));
            Assert.True(BusinessLayer.Reticles.DeleteReticle(reticleId, Uploads));
        }

        /// <summary>
        /// Logs on and opens the list page from the menu; grid (when named) shows up to 100 rows.
        /// </summary>
        private static Browser List(string page, string grid)
        {
            // Starts a new browser at the site root, where the logon form is.
            Browser b = new Browser().Get(Browser.Admin + "/Default.aspx");
            b.Post(Fields("$LogOnIdText", "admin", "$PasswordText", "Belvalia2026"), "$LogOnButton");
            // Follows the menu link whose href ends in the page's .aspx name, so the test reaches
            // the page the way a user would.
            b.Get(Regex.Match(b.Html, "href=\"([^\"]*/Administration/" + page + ".aspx)\"").Groups[1].Value);
            if (grid != null)
            {
                ShowAll(b, grid);
            }

            return b;
        }

        private static void ShowAll(Browser b, string grid)
        {
            // Posts "PageSize:100" as the grid's event argument, so up to 100 rows render on one
            // page and Row can find them.
            b.Post(target: "ctl00$MainBottomContent$" + grid, argument: "PageSize:100");
        }

        /// <summary>
        /// Confirms the delete button of a row of another list page.
        /// </summary>
        private static void Delete(Browser b, string table, string id)
        {
            // The table name is pluralised by adding "s": for example, "Reticle" opens
            // Reticles.aspx and posts SelectedReticleIdHidden.
            b.Get(Browser.Admin + "/Administration/" + table + "s.aspx");
            b.Post(Fields("Selected" + table + "IdHidden", id, "PageEventHidden", "Delete"));
        }

        private static string Row(Browser b, string cellText)
        {
            // Lazy, singleline matching takes each <tr> up to its first </tr>. The row chosen must
            // hold the exact cell text between > and < and an edit button, which skips header
            // rows. First throws if no row matches.
            return Regex.Matches(b.Html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => m.Value).First(row => row.Contains(">" + cellText + "<") && row.Contains("EditButtonClick"));
        }

        private static string RowId(Browser b, string cellText)
        {
            // Takes the digits inside EditButtonClick('<id>') as rendered, with each quote encoded
            // as &#39;.
            return Regex.Match(Row(b, cellText), "EditButtonClick\\(&#39;(\\d+)&#39;\\)").Groups[1].Value;
        }

        private static string Text(Browser b)
        {
            // Decodes entities so that resource messages holding quotes or ampersands can be
            // compared as plain text.
            return WebUtility.HtmlDecode(b.Html);
        }

        private static bool Served(string url)
        {
            // A separate browser that has not logged on, so the check depends only on the URL.
            using (var b = new Browser())
            {
                // The body is read as text, so the check looks for the image signature with its
                // non-text first byte read as U+FFFD. Any response that is not an image fails.
                return b.Get(url).Html.StartsWith("\uFFFDPNG", StringComparison.Ordinal);
            }
        }

        private static Dictionary<string, string> Fields(params string[] namesAndValues)
        {
            var fields = new Dictionary<string, string>();
            // Reads the arguments in name/value pairs: Fields("a", "1", "b", "2") gives {a: "1",
            // b: "2"}. A repeated name keeps its last value, and an odd count throws on the
            // missing value.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                fields[namesAndValues[i]] = namesAndValues[i + 1];
            }

            return fields;
        }

        private static long NewReticle(string name)
        {
            // Type 1 and the image file name are fixed. No file is uploaded, since the file
            // argument is null.
            Assert.True(BusinessLayer.Reticles.InsertReticle(name, "cross.png", null, "http://example.com/d", "http://example.com/w", 1, 1m, 2m, Uploads));
            // Single throws if another reticle already has this name, which the run suffix in the
            // name avoids.
            return BusinessLayer.Reticles.GetAllReticles().Single(r => r.ReticleName == name).ReticleId;
        }
    }
}
