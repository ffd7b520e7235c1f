/*
 * Checks the admin site's session flows over HTTP: log-on validation, password change, the options
 * page and log-off. It also checks how page errors and direct opening of add/edit pages are
 * routed. Each test logs on through Browser and asserts the final address after redirects and the
 * resource message shown. Two tests change shared state, the administrator's password and option
 * 1. Each reads the old value first and restores it in a finally block, so other tests that log on
 * with the standard password keep working.
 */
using System.Collections.Generic;
using System.Linq;
using Belvalia.ValidationFramework;
using Xunit;
using AdministrationMessages = Belvalia.SharedLibrary.Resources.Administration.ApplicationMessages;
using BusinessMessages = Belvalia.SharedLibrary.Resources.BusinessLayer.ApplicationMessages;
using ValidationMessages = Belvalia.SharedLibrary.Resources.ValidationFramework.ApplicationMessages;
using WebMessages = Belvalia.SharedLibrary.Resources.Web.ApplicationMessages;

namespace Belvalia.Tests
{
    /// <summary>
    /// The admin site's log on, home, change password, options, log off, error and access pages,
    /// driven over HTTP as a user would (the site must be started first).
    /// </summary>
    public class AdminSiteTests
    {
        /// <summary>
        /// The password defaults to the standard one. Passing another lets a test log on after
        /// changing it, or show that the old one no longer works.
        /// </summary>
        private static Browser LogOn(string password = DatabaseTests.AdminPassword)
        {
            return new Browser().Get(Browser.Admin + "/").Post(new Dictionary<string, string>
            {
                { "$LogOnIdText", DatabaseTests.AdminLogOnId }, { "$PasswordText", password }
            }, submit: "$LogOnButton");
        }

        [Fact]
        public void TheAdministratorLogsOnAndReachesHomeAfterAWrongPasswordAndEmptyFieldsAreRefused()
        {
            var browser = new Browser().Get(Browser.Admin + "/");
            // With both fields empty the page stays on /Default.aspx and shows both required-field
            // messages at once.
            browser.Post(new Dictionary<string, string> { { "$LogOnIdText", "" }, { "$PasswordText", "" } }, submit: "$LogOnButton");
            Assert.Equal("/Default.aspx", browser.Url.AbsolutePath);
            Assert.Contains(ValidationMessages.Users_LogOnIdRequired, browser.Html);
            Assert.Contains(ValidationMessages.Users_PasswordRequired, browser.Html);

            // A wrong password keeps the user on the log-on page with the combined id-or-password
            // message.
            browser.Post(new Dictionary<string, string> { { "$LogOnIdText", DatabaseTests.AdminLogOnId }, { "$PasswordText", "Wrong2026" } }, submit: "$LogOnButton");
            Assert.Equal("/Default.aspx", browser.Url.AbsolutePath);
            Assert.Contains(BusinessMessages.Users_LogOnIdOrPasswordIncorrect, browser.Html);

            browser.Post(new Dictionary<string, string> { { "$LogOnIdText", DatabaseTests.AdminLogOnId }, { "$PasswordText", DatabaseTests.AdminPassword } }, submit: "$LogOnButton");
            Assert.Equal("/Home.aspx", browser.Url.AbsolutePath);
            // The home page's add bullet link is looked for to confirm that the logged-on home
            // page was rendered.
            Assert.Contains("AddBulletLinkButton", browser.Html);
        }

        [Fact]
        public void TheAdministratorChangesThePasswordAndLogsOnWithTheNewOne()
        {
            // The id is read before the change, because the restore needs it and the standard
            // password will no longer log on afterwards.
            long userId = BusinessLayer.Users.LogOn(DatabaseTests.AdminLogOnId, DatabaseTests.AdminPassword).UserId;
            try
            {
                var browser = LogOn().Get(Browser.Admin + "/Administration/ChangePassword.aspx").Post(new Dictionary<string, string>
                {
                    { "$PasswordText", DatabaseTests.AdminPassword }, { "$NewPasswordText", "Changed2026" }, { "$ConfirmPasswordText", "Changed2026" }
                }, submit: "$UpdateButton");
                Assert.Equal("/Home.aspx", browser.Url.AbsolutePath);
                Assert.Contains(AdministrationMessages.ChangePassword_UpdateSuccessMessage, browser.Html);

                // Each LogOn call uses a new Browser, so these are fresh sessions: the new
                // password reaches home and the old one stays on the log-on page.
                Assert.Equal("/Home.aspx", LogOn("Changed2026").Url.AbsolutePath);
                Assert.Equal("/Default.aspx", LogOn().Url.AbsolutePath);
            }
            finally
            {
                try
                {
                    // Restores the standard password by giving the new one as the current
                    // password.
                    BusinessLayer.Users.UpdateUser(userId, DatabaseTests.AdminLogOnId, "Changed2026", DatabaseTests.AdminPassword, DatabaseTests.AdminPassword);
                }
                catch (ValidationException)
                {
                    // The password was not changed.
                }
            }
        }

        [Fact]
        public void TheOptionSetOnOptionsIsKept()
        {
            // Option 1 is read first, so the test can flip it and put it back.
            bool before = BusinessLayer.ApplicationOptions.GetOptionByOptionId(1).UseAmmunitionG7;
            // bool.ToString gives "True" or "False"; for example, before = false gives "True",
            // which must match one of the combo's option values.
            string chosen = (!before).ToString();
            try
            {
                // The home page's option link posts back with its full control name as event
                // target.
                var browser = LogOn().Post(target: "ctl00$MainStandardFormContent$OptionLinkButton");
                Assert.Equal("/Administration/Options.aspx", browser.Url.AbsolutePath);
                browser.Post(new Dictionary<string, string> { { "$UseAmmunitionG7Combo", chosen } }, submit: "$UpdateButton");
                Assert.Equal("/Home.aspx", browser.Url.AbsolutePath);
                Assert.Contains(AdministrationMessages.Options_UpdateSuccessMessage, browser.Html);

                // The option image button reopens Options.aspx, whose combo must now mark the
                // chosen value as selected.
                browser.Post(target: "ctl00$MainStandardFormContent$OptionImageButton");
                Assert.Contains("<option value=\"" + chosen + "\" selected=\"selected\">", browser.Html);
                Assert.Equal(!before, BusinessLayer.ApplicationOptions.GetOptionByOptionId(1).UseAmmunitionG7);
            }
            finally
            {
                // Restores the value read before the test, whatever the outcome.
                BusinessLayer.ApplicationOptions.UpdateOption(1, before);
            }
        }

        [Fact]
        public void LoggingOffSendsTheUserBackToLogOnAndEndsTheSession()
        {
            // A GET on the log-off page redirects to the log-on page, which shows the log-on
            // button.
            var browser = LogOn().Get(Browser.Admin + "/LogOff.aspx");
            Assert.Equal("/Default.aspx", browser.Url.AbsolutePath);
            Assert.Contains("$LogOnButton", browser.Html);

            // The same cookies are reused, so a protected page now sends the user to the session
            // timeout page instead of being served.
            Assert.Equal("/SessionTimeout.aspx", browser.Get(Browser.Admin + "/Home.aspx").Url.AbsolutePath);
            Assert.Contains(WebMessages.SessionTimeout_TimeoutMessage, browser.Html);
        }

        /// <summary>
        /// A page's error (an add/edit page opened directly reads its missing origin) goes through
        /// WebpageBase.OnError, a missing page through Global.Application_Error.
        /// </summary>
        [Fact]
        public void AnUnhandledErrorLandsOnErrorPageAndIsLogged()
        {
            // Takes the highest existing log id, or 0 when no logs exist, so that only entries
            // caused by this test are examined below.
            long last = BusinessLayer.ErrorLogs.GetAllErrorLogs().Select(log => log.ErrorLogId).DefaultIfEmpty(0).Max();
            var browser = LogOn();

            // Opened directly, without going through its list, this page fails and the user is
            // redirected to the error page.
            browser.Get(Browser.Admin + "/Administration/BulletAddEdit.aspx");
            Assert.Equal("/ErrorPage.aspx", browser.Url.AbsolutePath);
            Assert.Contains(WebMessages.ErrorPage_SystemErrorTopMessage, browser.Html);
            // A page that does not exist also ends on the error page.
            browser.Get(Browser.Admin + "/Administration/NoSuchPage.aspx");
            Assert.Equal("/ErrorPage.aspx", browser.Url.AbsolutePath);

            var logged = BusinessLayer.ErrorLogs.GetAllErrorLogs().Where(log => log.ErrorLogId > last).ToList();
            // Each failure leaves its own entry; the error type and the page name in the text tell
            // the two apart.
            Assert.Contains(logged, log => log.ErrorType == "NullReferenceException" && log.ErrorText.Contains("BulletAddEdit"));
            Assert.Contains(logged, log => log.ErrorType == "HttpException" && log.ErrorText.Contains("NoSuchPage.aspx"));
        }

        [Fact]
        public void AnAddEditPageOpenedWithoutComingFromItsListLandsOnInvalidAccess()
        {
            // Opened directly, this add/edit page lands on the invalid access page rather than the
            // error page.
            var browser = LogOn().Get(Browser.Admin + "/Administration/PartNumberAddEdit.aspx");
            Assert.Equal("/InvalidAccess.aspx", browser.Url.AbsolutePath);
            Assert.Contains(WebMessages.InvalidAccess_InvalidAccessMessage, browser.Html);
        }
    }
}
