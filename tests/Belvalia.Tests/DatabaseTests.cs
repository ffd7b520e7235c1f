/*
 * Checks user log on and password change, error logs and application option 1 against the real
 * database through the business and data layers. Each test changes shared rows and puts them back,
 * either in a finally block or by clearing them. The assembly attribute runs all test classes one
 * at a time, because these tests, the site tests and the calculator tests share one database.
 */
using System;
using System.Linq;
using Belvalia.ValidationFramework;
using Xunit;
using BusinessMessages = Belvalia.SharedLibrary.Resources.BusinessLayer.ApplicationMessages;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belvalia.Tests
{
    /// <summary>
    /// Users, error logs and options through the business layer, the SQL Server stand-in and MariaDB.
    /// </summary>
    public class DatabaseTests
    {
        public const string AdminLogOnId = "admin";
        /// <summary>
        /// The seeded administrator's log on; the password test restores it so the next run can
        /// still log on.
        /// </summary>
        public const string AdminPassword = "Belvalia2026";

        [Fact]
        public void LogOnFindsTheSeededAdministratorAndAPasswordChangeKeepsTheNewOne()
        {
            var admin = BusinessLayer.Users.LogOn(AdminLogOnId, AdminPassword);
            Assert.Equal(AdminLogOnId, admin.LogOnId);
            try
            {
                // The arguments are the id, the log on id, the old password, the new password and
                // its confirmation.
                Assert.True(BusinessLayer.Users.UpdateUser(admin.UserId, AdminLogOnId, AdminPassword, "Changed2026", "Changed2026"));
                Assert.Equal(admin.UserId, BusinessLayer.Users.LogOn(AdminLogOnId, "Changed2026").UserId);
                // The old password now fails with the incorrect log on message.
                var refused = Assert.Throws<ValidationException>(() => BusinessLayer.Users.LogOn(AdminLogOnId, AdminPassword));
                Assert.Equal(BusinessMessages.Users_LogOnIdOrPasswordIncorrect, refused.Message);

                // The row version read before the change is stale now: the update finds no row.
                Assert.Equal(0, DataLayer.Users.UpdateUser(admin.UserId, AdminLogOnId, admin.PasswordHash, admin.PasswordSalt, admin.TimeModified));
                // The stale update changed nothing, so the new password still works.
                Assert.Equal(admin.UserId, BusinessLayer.Users.LogOn(AdminLogOnId, "Changed2026").UserId);
            }
            finally
            {
                // Restores the seeded password even when an assertion above fails.
                BusinessLayer.Users.UpdateUser(admin.UserId, AdminLogOnId, "Changed2026", AdminPassword, AdminPassword);
            }
        }

        [Fact]
        public void ErrorLogsAreInsertedListedReadAndClearedTogether()
        {
            string text = "Test error " + Guid.NewGuid();
            Assert.True(BusinessLayer.ErrorLogs.InsertErrorLog("127.0.0.1", "xunit", "System.Exception", text));

            var logged = BusinessLayer.ErrorLogs.GetAllErrorLogs().Single(log => log.ErrorText == text);
            var read = BusinessLayer.ErrorLogs.GetErrorLogByErrorLogId(logged.ErrorLogId);
            Assert.Equal("System.Exception", read.ErrorType);
            Assert.Equal("127.0.0.1", read.IPAddress);
            // Five minutes either way allows for clock differences between this machine and the
            // database.
            Assert.InRange(read.ErrorDate, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));

            // Deletes every error log, not only this test's; it returns true when rows were
            // removed and false when none were left.
            Assert.True(BusinessLayer.ErrorLogs.DeleteAllErrorLogs());
            Assert.Empty(BusinessLayer.ErrorLogs.GetAllErrorLogs());
            Assert.False(BusinessLayer.ErrorLogs.DeleteAllErrorLogs());
        }

        [Fact]
        public void OptionOneIsReadAndUpdated()
        {
            bool before = BusinessLayer.ApplicationOptions.GetOptionByOptionId(1).UseAmmunitionG7;
            try
            {
                // Flips the flag, so the update changes the value whatever it was before.
                Assert.True(BusinessLayer.ApplicationOptions.UpdateOption(1, !before));
                Assert.Equal(!before, BusinessLayer.ApplicationOptions.GetOptionByOptionId(1).UseAmmunitionG7);
            }
            finally
            {
                // Puts the original value back even if an assertion failed.
                BusinessLayer.ApplicationOptions.UpdateOption(1, before);
            }
        }
    }
}
