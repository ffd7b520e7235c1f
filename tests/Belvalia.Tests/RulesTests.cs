/*
 * Checks validation rules and password hashing that fail before any database call. Rule methods
 * return an empty string when a value passes and a message when it fails. Business methods join
 * every failing message with '|' in rule order and throw one ValidationException. The password
 * test recomputes the hash with SHA1 to pin its format.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using Belvalia.ValidationFramework;
using Xunit;
using BusinessMessages = Belvalia.SharedLibrary.Resources.BusinessLayer.ApplicationMessages;
using Messages = Belvalia.SharedLibrary.Resources.ValidationFramework.ApplicationMessages;
using Rules = Belvalia.ValidationFramework.Validation;

namespace Belvalia.Tests
{
    /// <summary>
    /// The validation rules (010) and the password rules (008) that need no database.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void InsertBulletCollectsEveryBrokenRuleBeforeTouchingTheDatabase()
        {
            // Caliber 0.10 is below its range, weight 1300 above it and the maker is empty; all
            // three messages arrive in one exception in this order, and the two BC values pass.
            var e = Assert.Throws<ValidationException>(() =>
                BusinessLayer.Bullets.InsertBullet(0.10m, 1300m, "", "FMJ", "Factory", 0.5m, 0.2m));
            Assert.Equal(string.Join("|", Messages.Bullets_BulletCaliberRequired, Messages.Bullets_BulletWeightRequired,
                Messages.Bullets_ManufacturerNameRequired), e.Message);
        }

        [Fact]
        public void RangeRulesAcceptTheirBoundsAndRejectBeyondBothEnds()
        {
            // Bounds are inclusive: 0.14 and 0.52 pass, while 0.521 fails with the Required
            // message, which the rules use for out-of-range values too.
            Assert.Equal("", Rules.Bullets.BulletCaliberValidate(0.14m));
            Assert.Equal("", Rules.Bullets.BulletCaliberValidate(0.52m));
            Assert.Equal(Messages.Bullets_BulletCaliberRequired, Rules.Bullets.BulletCaliberValidate(0.521m));
            // -100 passes and -100.5 fails.
            Assert.Equal("", Rules.ReticleRanges.BallisticDropValidate(-100m));
            Assert.Equal(Messages.ReticleRanges_BallisticDropRequired, Rules.ReticleRanges.BallisticDropValidate(-100.5m));
            // 1000.1 as a range and 5001 as a muzzle velocity both fail.
            Assert.Equal(Messages.ReticleRanges_RangeRequired, Rules.ReticleRanges.RangeValidate(1000.1m));
            Assert.Equal(Messages.Ammunition_MuzzleVelocityRequired, Rules.Ammunition.MuzzleVelocityValidate(5001m));
        }

        [Fact]
        public void TextRulesRejectEmptyAndTooLong()
        {
            Assert.Equal(Messages.Scopes_ScopeNameRequired, Rules.Scopes.ScopeNameValidate(""));
            // 101 characters fail with the length message, while 100 pass.
            Assert.Equal(Messages.Scopes_ScopeNameLength, Rules.Scopes.ScopeNameValidate(new string('x', 101)));
            Assert.Equal("", Rules.Scopes.ScopeNameValidate(new string('x', 100)));
            // 51 characters fail for a log on id.
            Assert.Equal(Messages.Users_LogOnIdLength, Rules.Users.LogOnIdValidate(new string('x', 51)));
        }

        [Fact]
        public void AScopeNeedsAtLeastOneReticle()
        {
            var e = Assert.Throws<ValidationException>(() =>
                BusinessLayer.Scopes.InsertScope("Scope", "http://example.com", new ArrayList()));
            Assert.Equal(Messages.Scopes_ScopeReticlesRequired, e.Message);
        }

        [Fact]
        public void PasswordHashIsUpperCaseSha1OfPasswordAndSalt()
        {
            string salt = BusinessLayer.Users.CreateSalt(5);
            // 5 random bytes encode to 8 Base64 characters: 4 for each started group of 3 bytes,
            // and there are two groups.
            Assert.Equal(8, salt.Length);
            Assert.Equal(5, Convert.FromBase64String(salt).Length);
            // Each call draws a new salt, so two salts differ.
            Assert.NotEqual(salt, BusinessLayer.Users.CreateSalt(5));

            string hash = BusinessLayer.Users.CreatePasswordHash("Secret1", salt);
            // The hash is SHA1 over the UTF-8 bytes of password followed by salt, as hex without
            // dashes; BitConverter gives upper case.
            byte[] sha1 = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes("Secret1" + salt));
            Assert.Equal(BitConverter.ToString(sha1).Replace("-", ""), hash);

            Assert.True(Rules.Users.IsPasswordValid("Secret1", hash, salt));
            // Both the password and the stored hash are compared case-sensitively.
            Assert.False(Rules.Users.IsPasswordValid("secret1", hash, salt));
            Assert.False(Rules.Users.IsPasswordValid("Secret1", hash.ToLowerInvariant(), salt));
        }

        [Fact]
        public void LogOnAndPasswordChangeRefuseBadInputBeforeTheDatabase()
        {
            var empty = Assert.Throws<ValidationException>(() => BusinessLayer.Users.LogOn("", ""));
            // Both empty fields are reported together.
            Assert.Equal(Messages.Users_LogOnIdRequired + "|" + Messages.Users_PasswordRequired, empty.Message);

            // A confirmation that differs from the new password is refused.
            var mismatch = Assert.Throws<ValidationException>(() => BusinessLayer.Users.UpdateUser(1, "admin", "old", "new1", "new2"));
            Assert.Equal(BusinessMessages.Users_PasswordConfirmationDoesNotMatch, mismatch.Message);

            // A new password equal to the old one is refused.
            var same = Assert.Throws<ValidationException>(() => BusinessLayer.Users.UpdateUser(1, "admin", "old", "old", "old"));
            Assert.Equal(BusinessMessages.Users_NewPasswordSameAsOld, same.Message);
        }
    }
}
