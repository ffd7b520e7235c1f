/*
 * Calls the business layer directly and checks what is stored for each catalogue entity: insert,
 * read, update, delete, and the duplicate a validation rule must refuse. A refused write throws
 * ValidationException with a resource message, which the tests compare exactly. A few steps call
 * the data layer with the timestamp read before an update, to show that a stale version deletes
 * nothing. Every name ends in the run suffix, and each test deletes what it made.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Belvalia.ValidationFramework;
using Xunit;
using BusinessLayer = Belvalia.BusinessLayer;
using Messages = Belvalia.SharedLibrary.Resources.BusinessLayer.ApplicationMessages;

namespace Belvalia.Tests
{
    /// <summary>
    /// Bullets, ammunition, catalogue lists, scopes, reticles, ranges and part numbers through the
    /// business layer, the SQL Server stand-in and MariaDB. Names carry a fresh suffix so runs
    /// don't collide.
    /// </summary>
    public class EntityTests
    {
        /// <summary>
        /// Eight hex characters of a fresh GUID, fixed for the class, appended to names so rows
        /// from other runs never match.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Upload root passed to reticle calls, inside the temp folder.
        /// </summary>
        private static readonly string Uploads = Path.Combine(Path.GetTempPath(), "belvalia-" + Run);

        [Fact]
        public void BulletsAreAddedListedEditedAndDeletedAndIdenticalOnesRefused()
        {
            string maker = "Maker " + Run;
            Assert.True(BusinessLayer.Bullets.InsertBullet(0.308m, 175m, maker, "HPBT", "Factory", 0.505m, 0.243m));
            // Only the case of maker and bullet type differs from the first insert, so the
            // duplicate check ignores case.
            var refused = Assert.Throws<ValidationException>(() => BusinessLayer.Bullets.InsertBullet(0.308m, 175m, maker.ToUpperInvariant(), "hpbt", "Factory", 0.505m, 0.243m));
            Assert.Equal(Messages.Bullets_BulletAlreadyExists, refused.Message);

            var bullet = BusinessLayer.Bullets.GetAllBullets().Single(b => b.ManufacturerName == maker);
            // The update changes weight and both coefficients, setting G7 to zero.
            Assert.True(BusinessLayer.Bullets.UpdateBullet(bullet.BulletId, 0.308m, 168m, maker, "HPBT", "Factory", 0.462m, 0m));
            var edited = BusinessLayer.Bullets.GetBulletByBulletId(bullet.BulletId);
            Assert.Equal(168m, edited.BulletWeight);
            // Saving stamps a new TimeModified on the row.
            Assert.NotEqual(bullet.TimeModified, edited.TimeModified);

            // The version read before the edit is stale: the delete changes nothing.
            Assert.Equal(0, DataLayer.Bullets.DeleteBullet(bullet.BulletId, bullet.TimeModified));
            Assert.True(BusinessLayer.Bullets.DeleteBullet(bullet.BulletId));
            Assert.Null(BusinessLayer.Bullets.GetBulletByBulletId(bullet.BulletId));
        }

        [Fact]
        public void CatalogueListsSeparateG1AndG7Loads()
        {
            // Each maker gets a bullet with only one coefficient set: the G1 maker has G7 zero,
            // the G7 maker has G1 zero, and the lists sort them on that.
            string g1Maker = "G1 Maker " + Run, g7Maker = "G7 Maker " + Run;
            Assert.True(BusinessLayer.Bullets.InsertBullet(0.224m, 77m, g1Maker, "BTHP", "Factory", 0.372m, 0m));
            Assert.True(BusinessLayer.Bullets.InsertBullet(0.224m, 77m, g7Maker, "BTHP", "Factory", 0m, 0.19m));
            // The ammunition has only a G1 coefficient, so its maker appears among the G1
            // ammunition makers only.
            Assert.True(BusinessLayer.Ammunition.InsertAmmunition("223 Rem " + Run, 77m, g1Maker, "Match", 0.372m, 0m, 2750m));

            // Calibers and weights come back as titles: 0.224m as "0.224" and 77m as "77".
            Assert.Contains("0.224", BusinessLayer.Manufacturers.GetG1BulletCalibers().Select(m => m.ManufacturerTitle));
            Assert.Contains("77", BusinessLayer.Manufacturers.GetG7BulletWeights(0.224m).Select(m => m.ManufacturerTitle));
            var g1 = BusinessLayer.Manufacturers.GetG1BulletManufacturers(0.224m, 77m).Select(m => m.ManufacturerTitle).ToList();
            var g7 = BusinessLayer.Manufacturers.GetG7BulletManufacturers(0.224m, 77m).Select(m => m.ManufacturerTitle).ToList();
            Assert.Contains(g1Maker, g1);
            Assert.DoesNotContain(g7Maker, g1);
            Assert.Contains(g7Maker, g7);
            Assert.Single(BusinessLayer.Bullets.GetG7Bullets(0.224m, 77m, g7Maker));
            // The G7-only bullet must be missing from the G1 query for the same caliber, weight
            // and maker.
            Assert.Empty(BusinessLayer.Bullets.GetG1Bullets(0.224m, 77m, g7Maker));
            Assert.Contains(g1Maker, BusinessLayer.Manufacturers.GetG1AmmunitionManufacturers().Select(m => m.ManufacturerTitle));
            Assert.DoesNotContain(g1Maker, BusinessLayer.Manufacturers.GetG7AmmunitionManufacturers().Select(m => m.ManufacturerTitle));
            Assert.Single(BusinessLayer.Ammunition.GetG1AmmunitionByManufacturer(g1Maker));
        }

        [Fact]
        public void AmmunitionIsAddedEditedAndDeletedAndAnEditOntoAnotherRowRefused()
        {
            string cartridge = "308 Win " + Run;
            Assert.True(BusinessLayer.Ammunition.InsertAmmunition(cartridge, 175m, "Maker", "Match", 0.505m, 0.243m, 2600m));
            Assert.True(BusinessLayer.Ammunition.InsertAmmunition(cartridge, 168m, "Maker", "Match", 0.462m, 0.218m, 2650m));
            // Sorting by weight puts the 168 round in rows[0] and the 175 round in rows[1].
            var rows = BusinessLayer.Ammunition.GetAllAmmunition().Where(a => a.Cartridge == cartridge).OrderBy(a => a.AmmunitionWeight).ToList();

            // Giving rows[0] the exact values of rows[1] would make two identical rows, so the
            // update is refused.
            var refused = Assert.Throws<ValidationException>(() => BusinessLayer.Ammunition.UpdateAmmunition(rows[0].AmmunitionId, cartridge, 175m, "Maker", "Match", 0.505m, 0.243m, 2600m));
            Assert.Equal(Messages.Ammunition_AmmunitionAlreadyExists, refused.Message);
            // Keeping its own values and changing only the velocity collides with no other row, so
            // it is saved.
            Assert.True(BusinessLayer.Ammunition.UpdateAmmunition(rows[0].AmmunitionId, cartridge, 168m, "Maker", "Match", 0.462m, 0.218m, 2700m));
            Assert.Equal(2700m, BusinessLayer.Ammunition.GetAmmunitionByAmmunitionId(rows[0].AmmunitionId).MuzzleVelocity);
            Assert.True(BusinessLayer.Ammunition.DeleteAmmunition(rows[0].AmmunitionId));
            Assert.True(BusinessLayer.Ammunition.DeleteAmmunition(rows[1].AmmunitionId));
            Assert.DoesNotContain(BusinessLayer.Ammunition.GetAllAmmunition(), a => a.Cartridge == cartridge);
        }

        [Fact]
        public void ReticleRangesAreKeptInRangeOrderOncePerRange()
        {
            long reticleId = NewReticle("Ranges " + Run, 1);
            // Range 300 is inserted before 100, to show that reads sort by range.
            Assert.True(BusinessLayer.ReticleRanges.InsertReticleRange(reticleId, 300m, 2.5m));
            Assert.True(BusinessLayer.ReticleRanges.InsertReticleRange(reticleId, 100m, -1.5m));
            // Range 100 already exists for this reticle; a different drop does not make it a new
            // row.
            var refused = Assert.Throws<ValidationException>(() => BusinessLayer.ReticleRanges.InsertReticleRange(reticleId, 100m, 0m));
            Assert.Equal(Messages.ReticleRanges_ReticleRangeAlreadyExists, refused.Message);

            var ranges = BusinessLayer.ReticleRanges.GetReticleRangesForReticle(reticleId);
            Assert.Equal(new[] { 100m, 300m }, ranges.Select(r => r.Range));
            // ranges[1] is the 300 row, moved to 200 with a new drop.
            Assert.True(BusinessLayer.ReticleRanges.UpdateReticleRange(ranges[1].ReticleRangeId, reticleId, 200m, 1.25m));
            Assert.Equal(1.25m, BusinessLayer.ReticleRanges.GetReticleRangeByReticleRangeId(ranges[1].ReticleRangeId).BallisticDrop);
            Assert.True(BusinessLayer.ReticleRanges.DeleteReticleRange(ranges[0].ReticleRangeId));
            Assert.Single(BusinessLayer.ReticleRanges.GetReticleRangesForReticle(reticleId));
            // The reticle is deleted while one range is still stored, and the call reports
            // success.
            Assert.True(BusinessLayer.Reticles.DeleteReticle(reticleId, Uploads));
        }

        [Fact]
        public void ReticlesAreUniquePerTypeAndEditedAndDeleted()
        {
            string name = "Reticle " + Run;
            long reticleId = NewReticle(name, 1);
            // Same name and same type as an existing reticle is refused.
            var refused = Assert.Throws<ValidationException>(() => NewReticle(name, 1));
            Assert.Equal(Messages.Reticles_ReticleAlreadyExists, refused.Message);

            // The name lookup finds the first reticle, of type 1, yet type 2 now holds the name too.
            long otherType = NewReticle(name, 2);
            // Type 2 now holds the name too, so a second type-2 insert is refused.
            Assert.Throws<ValidationException>(() => NewReticle(name, 2));
            // Moving the first reticle to type 2 would clash with the type-2 row, so the update
            // throws.
            Assert.Throws<ValidationException>(() => BusinessLayer.Reticles.UpdateReticle(reticleId, name, "cross.png", null, "http://example.com/d", "http://example.com/w", 2, 1.5m, 2.5m, Uploads));
            Assert.True(BusinessLayer.Reticles.DeleteReticle(otherType, Uploads));

            var reticle = BusinessLayer.Reticles.GetReticleByReticleId(reticleId);
            Assert.Equal("Velocity 600", reticle.ReticleTypeTitle);
            // With the type-2 row gone, the same move is saved.
            Assert.True(BusinessLayer.Reticles.UpdateReticle(reticleId, name, "cross.png", null, "http://example.com/d", "http://example.com/w", 2, 1.5m, 2.5m, Uploads));
            Assert.Equal(2, BusinessLayer.Reticles.GetReticleByReticleId(reticleId).ReticleTypeId);

            // A new image name with no uploaded file keeps the stored image.
            string site = Uploads + Path.DirectorySeparatorChar, image = site + @"Uploads\Reticles\" + reticleId + @"\Image\";
            Directory.CreateDirectory(image);
            // A one-byte file stands where the stored image name points, so the next step can
            // check it survives.
            File.WriteAllBytes(image + "cross.png", new byte[1]);
            Assert.True(BusinessLayer.Reticles.UpdateReticle(reticleId, name, "renamed.png", null, "http://example.com/d", "http://example.com/w", 2, 1.5m, 2.5m, site));
            Assert.True(File.Exists(image + "cross.png"));
            // reticle was read before the two updates, so its timestamp is stale and nothing is
            // deleted.
            Assert.Equal(0, DataLayer.Reticles.DeleteReticle(reticleId, reticle.TimeModified));
            Assert.True(BusinessLayer.Reticles.DeleteReticle(reticleId, site));
            Assert.Null(BusinessLayer.Reticles.GetReticleByReticleId(reticleId));
        }

        [Fact]
        public void AScopeIsSavedWithItsReticleLinksInOneTransaction()
        {
            long first = NewReticle("Scope first " + Run, 1), second = NewReticle("Scope second " + Run, 2);
            string name = "Scope " + Run;

            // The second link repeats the first, so the whole insert rolls back, scope row included.
            Assert.False(BusinessLayer.Scopes.InsertScope(name, "http://example.com", new ArrayList { first, first }));
            Assert.Null(BusinessLayer.Scopes.GetScopeByScopeName(name, false));

            Assert.True(BusinessLayer.Scopes.InsertScope(name, "http://example.com", new ArrayList { first }));
            var scope = BusinessLayer.Scopes.GetScopeByScopeName(name, true);
            // Passing true loads the scope's reticle links along with the scope.
            Assert.Equal(new[] { first }, scope.ScopeReticles.Select(r => r.ReticleId));

            // The link list may hold ids as strings; "second" replaces "first" as the only link.
            Assert.True(BusinessLayer.Scopes.UpdateScope(scope.ScopeId, name, "http://example.com/2", new ArrayList { second.ToString() }));
            scope = BusinessLayer.Scopes.GetScopeByScopeId(scope.ScopeId, true);
            Assert.Equal(new[] { second }, scope.ScopeReticles.Select(r => r.ReticleId));
            // A reticle linked to a scope cannot be deleted; the call returns false.
            Assert.False(BusinessLayer.Reticles.DeleteReticle(second, Uploads));

            Assert.True(BusinessLayer.Scopes.DeleteScope(scope.ScopeId));
            Assert.Null(BusinessLayer.Scopes.GetScopeByScopeId(scope.ScopeId, false));
            // Once the scope is gone, neither reticle has a link left.
            Assert.True(BusinessLayer.Reticles.DeleteReticle(first, Uploads));
            Assert.True(BusinessLayer.Reticles.DeleteReticle(second, Uploads));
        }

        [Fact]
        public void PartNumbersJoinAScopeAndAReticleAndAreUnique()
        {
            long reticleId = NewReticle("Part " + Run, 1);
            Assert.True(BusinessLayer.Scopes.InsertScope("Part scope " + Run, "http://example.com", new ArrayList { reticleId }));
            long scopeId = BusinessLayer.Scopes.GetScopeByScopeName("Part scope " + Run, false).ScopeId;
            string partNumber = "PN-" + Run;

            Assert.True(BusinessLayer.ScopeReticleProducts.InsertScopeReticleProduct(scopeId, reticleId, partNumber, "Scope with reticle"));
            // The same scope, reticle and part number again is refused.
            var refused = Assert.Throws<ValidationException>(() => BusinessLayer.ScopeReticleProducts.InsertScopeReticleProduct(scopeId, reticleId, partNumber, "Again"));
            Assert.Equal(Messages.ScopeReticleProducts_ScopeReticleProductAlreadyExists, refused.Message);

            var product = BusinessLayer.ScopeReticleProducts.GetScopeReticleProductsForReticle(reticleId).Single();
            Assert.Equal("Part scope " + Run, product.ScopeName);
            // Saving the row with its own part number is not a clash with itself.
            Assert.True(BusinessLayer.ScopeReticleProducts.UpdateScopeReticleProduct(product.ScopeReticleProductId, scopeId, reticleId, partNumber, "Edited"));
            Assert.Equal("Edited", BusinessLayer.ScopeReticleProducts.GetScopeReticleProductForPartNumber(partNumber).Description);
            // A scope used by a part number cannot be deleted until the part number is.
            Assert.False(BusinessLayer.Scopes.DeleteScope(scopeId));
            Assert.True(BusinessLayer.ScopeReticleProducts.DeleteScopeReticleProduct(product.ScopeReticleProductId));
            Assert.True(BusinessLayer.Scopes.DeleteScope(scopeId));
            Assert.True(BusinessLayer.Reticles.DeleteReticle(reticleId, Uploads));
        }

        private static long NewReticle(string name, long reticleTypeId)
        {
            Assert.True(BusinessLayer.Reticles.InsertReticle(name, "cross.png", null, "http://example.com/d", "http://example.com/w", reticleTypeId, 1m, 2m, Uploads));
            // The lookup matches both name and type, since the same name may be stored once under
            // each type.
            return BusinessLayer.Reticles.GetAllReticles().Single(r => r.ReticleName == name && r.ReticleTypeId == reticleTypeId).ReticleId;
        }
    }
}
