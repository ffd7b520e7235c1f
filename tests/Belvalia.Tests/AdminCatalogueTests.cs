/*
 * Exercises the admin catalogue pages end to end through Browser. Each test logs on as the
 * administrator and walks a page flow by posting forms. It checks the address it lands on and the
 * messages shown, then cross-checks the stored rows through BusinessLayer. The bullet and
 * ammunition tests tag their rows with a random manufacturer name, so the rows can be found by
 * that name alone. A finally block deletes any rows still carrying that name, so a failed
 * assertion leaves nothing behind. The error log test inserts its own entry, views it in the
 * detail window and ends by clearing all logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xunit;
using AdministrationMessages = Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages;
using BusinessMessages = Belvalia.SharedLibrary.Resources.BusinessLayer.ApplicationMessages;
using ValidationMessages = Belvalia.SharedLibrary.Resources.ValidationFramework.ApplicationMessages;

namespace Belvalia.Tests
{
    /// <summary>
    /// The admin site's bullets, factory ammunition and error logs pages, driven over HTTP as a user
    /// would: edit, delete and the detail button post the hidden fields as the page scripts do
    /// (the site must be started first).
    /// </summary>
    public class AdminCatalogueTests
    {
        /// <summary>
        /// Opens the admin site root, which serves the log-on form, and submits the administrator's
        /// credentials. The returned Browser keeps the session cookie, so later calls on it act as
        /// the logged-on user.
        /// </summary>
        private static Browser LogOn()
        {
            return new Browser().Get(Browser.Admin + "/").Post(new Dictionary<string, string>
            {
                { "$LogOnIdText", DatabaseTests.AdminLogOnId }, { "$PasswordText", DatabaseTests.AdminPassword }
            }, submit: "$LogOnButton");
        }

        /// <summary>
        /// Resource messages are compared against decoded text, because the page HTML-encodes
        /// characters such as quotes and ampersands that a message may contain. Raw Html is still
        /// used where an attribute value is checked.
        /// </summary>
        private static string Text(Browser browser)
        {
            return WebUtility.HtmlDecode(browser.Html);
        }

        [Fact]
        public void ABulletIsAddedEditedAndDeletedFromTheListAndOneWithoutManufacturerIsRefused()
        {
            // The first eight hex digits of a new Guid make the manufacturer name unique for each
            // run, so lookups and cleanup by name touch only this test's rows.
            string maker = "Bullet maker " + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                AddEditAndDeleteABullet(maker);
            }
            finally
            {
                // Runs whether or not the flow passed and deletes every bullet still carrying the
                // test's name. After a full pass there is nothing left to delete.
                foreach (var bullet in BusinessLayer.Bullets.GetAllBullets().Where(bullet => bullet.ManufacturerName == maker))
                {
                    BusinessLayer.Bullets.DeleteBullet(bullet.BulletId);
                }
            }
        }

        private static void AddEditAndDeleteABullet(string maker)
        {
            // Posting the list page's add button, found by its name suffix, should lead to the
            // empty add/edit form.
            var browser = LogOn().Get(Browser.Admin + "/Administration/Bullets.aspx").Post(submit: "$AddBulletButton");
            Assert.Equal("/Administration/BulletAddEdit.aspx", browser.Url.AbsolutePath);

            // Manufacturer is left empty first to trigger the required-field rule. Every other
            // field holds a valid value, so that is the only error shown.
            var fields = new Dictionary<string, string>
            {
                { "$ManufacturerCombo", "" }, { "$BulletTypeCombo", "HPBT" }, { "$BulletSourceCombo", "Test" }, { "$BulletCaliberText", "0.308" },
                { "$BulletWeightText", "168" }, { "$G1BallisticCoefficientText", "0.462" }, { "$G7BallisticCoefficientText", "0.224" }
            };
            browser.Post(fields, submit: "$UpdateButton");
            // A refused save stays on the add/edit page rather than redirecting.
            Assert.Equal("/Administration/BulletAddEdit.aspx", browser.Url.AbsolutePath);
            Assert.Contains(ValidationMessages.Bullets_ManufacturerNameRequired, Text(browser));

            // Reusing the same dictionary with only the manufacturer filled in shows that this one
            // field caused the refusal.
            fields["$ManufacturerCombo"] = maker;
            browser.Post(fields, submit: "$UpdateButton");
            Assert.Equal("/Administration/Bullets.aspx", browser.Url.AbsolutePath);
            Assert.Contains(AdministrationMessages.BulletAddEdit_AddSuccessMessage, Text(browser));
            // Single fails if the add created no row or more than one row with this name. It gives
            // the id that the list's edit script must carry.
            long id = BusinessLayer.Bullets.GetAllBullets().Single(bullet => bullet.ManufacturerName == maker).BulletId;
            Assert.Contains("EditButtonClick('" + id + "')", Text(browser));

            // Mimics the list's EditButtonClick script: the id goes in the hidden field and the
            // event name in PageEventHidden, then the form posts with no button or event target.
            browser.Post(new Dictionary<string, string> { { "SelectedBulletIdHidden", id.ToString() }, { "PageEventHidden", "Edit" } });
            Assert.Equal("/Administration/BulletAddEdit.aspx", browser.Url.AbsolutePath);
            // The edit form comes back filled from the stored row. The maker name has no
            // characters that need encoding, so the raw attribute matches.
            Assert.Contains("value=\"" + maker + "\"", browser.Html);
            // Only the weight is sent. Post keeps the other inputs and selects at their rendered
            // values, so the rest of the row is saved unchanged.
            browser.Post(new Dictionary<string, string> { { "$BulletWeightText", "175" } }, submit: "$UpdateButton");
            Assert.Equal("/Administration/Bullets.aspx", browser.Url.AbsolutePath);
            Assert.Contains(AdministrationMessages.BulletAddEdit_UpdateSuccessMessage, Text(browser));
            // Checks the store directly rather than the page, so the update is known to have been
            // saved.
            Assert.Equal(175m, BusinessLayer.Bullets.GetBulletByBulletId(id).BulletWeight);

            // The same hidden-field post with "Delete" removes the row and shows the list again,
            // which must no longer mention the maker anywhere.
            browser.Post(new Dictionary<string, string> { { "SelectedBulletIdHidden", id.ToString() }, { "PageEventHidden", "Delete" } });
            Assert.Contains(AdministrationMessages.Bullets_DeleteSuccessMessage, Text(browser));
            Assert.DoesNotContain(maker, browser.Html);
        }

        [Fact]
        public void AmmunitionAddedFromHomeReturnsHomeAndIsEditedAndDeletedFromTheListAndAnIdenticalOneIsRefused()
        {
            string maker = "Ammunition maker " + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                AddEditAndDeleteAmmunitionFromHome(maker);
            }
            finally
            {
                // Runs whether or not the flow passed and removes every ammunition row still
                // carrying this test's name.
                foreach (var ammunition in BusinessLayer.Ammunition.GetAllAmmunition().Where(ammunition => ammunition.ManufacturerName == maker))
                {
                    BusinessLayer.Ammunition.DeleteAmmunition(ammunition.AmmunitionId);
                }
            }
        }

        private static void AddEditAndDeleteAmmunitionFromHome(string maker)
        {
            // The home page's add link is a link button, so it posts back with its full control
            // name as __EVENTTARGET instead of a submit name.
            var browser = LogOn().Post(target: "ctl00$MainStandardFormContent$AddAmmunitionLinkButton");
            Assert.Equal("/Administration/AmmunitionAddEdit.aspx", browser.Url.AbsolutePath);

            var fields = new Dictionary<string, string>
            {
                { "$ManufacturerCombo", maker }, { "$CartridgeCombo", ".308 Win" }, { "$DescriptionCombo", "168gr HPBT" }, { "$AmmunitionWeightText", "168" },
                { "$G1BallisticCoefficientText", "0.462" }, { "$G7BallisticCoefficientText", "0.224" }, { "$MuzzleVelocityText", "2650" }
            };
            // Opened from home, a successful add returns to /Home.aspx, not to the ammunition
            // list.
            browser.Post(fields, submit: "$UpdateButton");
            Assert.Equal("/Home.aspx", browser.Url.AbsolutePath);
            Assert.Contains(AdministrationMessages.AmmunitionAddEdit_AddSuccessMessage, Text(browser));
            long id = BusinessLayer.Ammunition.GetAllAmmunition().Single(ammunition => ammunition.ManufacturerName == maker).AmmunitionId;

            // The add form is opened again, this time from the list, and posted with identical
            // values. The business layer's duplicate check must refuse it and keep the user on the
            // form.
            browser.Get(Browser.Admin + "/Administration/Ammunition.aspx").Post(submit: "$AddAmmunitionButton");
            browser.Post(fields, submit: "$UpdateButton");
            Assert.Equal("/Administration/AmmunitionAddEdit.aspx", browser.Url.AbsolutePath);
            Assert.Contains(BusinessMessages.Ammunition_AmmunitionAlreadyExists, Text(browser));
            // Cancel leaves the form without saving and goes back to the list. The edit and delete
            // posts below are made from that list.
            browser.Post(submit: "$CancelButton");
            Assert.Equal("/Administration/Ammunition.aspx", browser.Url.AbsolutePath);

            browser.Post(new Dictionary<string, string> { { "SelectedAmmunitionIdHidden", id.ToString() }, { "PageEventHidden", "Edit" } });
            Assert.Equal("/Administration/AmmunitionAddEdit.aspx", browser.Url.AbsolutePath);
            Assert.Contains("value=\"" + maker + "\"", browser.Html);
            // Only muzzle velocity is changed; the other fields are posted back as the page
            // rendered them.
            browser.Post(new Dictionary<string, string> { { "$MuzzleVelocityText", "2700" } }, submit: "$UpdateButton");
            Assert.Equal("/Administration/Ammunition.aspx", browser.Url.AbsolutePath);
            Assert.Contains(AdministrationMessages.AmmunitionAddEdit_UpdateSuccessMessage, Text(browser));
            // The stored value is compared as the decimal 2700.
            Assert.Equal(2700m, BusinessLayer.Ammunition.GetAmmunitionByAmmunitionId(id).MuzzleVelocity);

            browser.Post(new Dictionary<string, string> { { "SelectedAmmunitionIdHidden", id.ToString() }, { "PageEventHidden", "Delete" } });
            Assert.Contains(AdministrationMessages.Ammunition_DeleteSuccessMessage, Text(browser));
            Assert.DoesNotContain(maker, browser.Html);
        }

        [Fact]
        public void AnErrorLogIsShownInTheDetailWindowAndClearedWithAllOthers()
        {
            // A fresh Guid in the text lets the entry be found by its exact text among any other
            // logs.
            string text = "Admin page test error " + Guid.NewGuid();
            // The entry is inserted through the business layer, not through a page error, so the
            // test controls every field.
            Assert.True(BusinessLayer.ErrorLogs.InsertErrorLog("127.0.0.1", "xunit", "System.Exception", text));
            long id = BusinessLayer.ErrorLogs.GetAllErrorLogs().Single(log => log.ErrorText == text).ErrorLogId;

            var browser = LogOn().Get(Browser.Admin + "/Administration/ErrorLogs.aspx");
            // The list must render the detail script call with this entry's id.
            Assert.Contains("ShowDetailsForm('" + id + "')", Text(browser));

            // Posts the id as the detail script would, with the page's ajax manager as event
            // target and the window content's name as argument. The response must contain the
            // logged text.
            browser.Post(new Dictionary<string, string> { { "SelectedErrorLogIdHidden", id.ToString() } }, target: "ctl00$RadAjaxManager1", argument: "ErrorLogDetailContent");
            Assert.Contains(text, browser.Html);

            // An entry that is gone shows the page's not-found message in the window instead.
            browser.Post(new Dictionary<string, string> { { "SelectedErrorLogIdHidden", (id + 1000000).ToString() } }, target: "ctl00$RadAjaxManager1", argument: "ErrorLogDetailContent");
            Assert.Contains(AdministrationMessages.ErrorLogs_ErrorLogDetailsFoundMessage, Text(browser));
            Assert.DoesNotContain(text, browser.Html);

            // Clearing posts the clear button as event target together with the ClearAll page
            // event, as the button's script does.
            browser.Post(new Dictionary<string, string> { { "PageEventHidden", "ClearAll" } }, target: "ctl00$MainTopContent$ClearAllErrorLogsButton");
            Assert.Contains(AdministrationMessages.ErrorLogs_ClearAllLogsSuccessMessage, Text(browser));
            // Checked against the store: no log with this text may remain after clearing.
            Assert.DoesNotContain(BusinessLayer.ErrorLogs.GetAllErrorLogs(), log => log.ErrorText == text);
        }
    }
}
