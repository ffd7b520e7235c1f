/*
 * Business-layer entry points for bullet records: each public method validates its arguments
 * through the ValidationFramework, then hands the work to the matching DataLayer.Bullets call.
 * Writes follow a fixed order. First every field is validated, then the store is checked for a
 * duplicate or a missing record, and last the write runs inside a TransactionScope that is
 * completed only when the data layer reports at least one affected row. Rule failures and
 * conflicts surface as ValidationException, while an aborted transaction becomes a false return.
 * The class holds no state and every member is static.
 */
using System.Collections.Generic;
using System.Transactions;
using Belvalia.ModelLayer.Models;
using Belvalia.SharedLibrary.Resources.BusinessLayer;
using Belvalia.ValidationFramework;

namespace Belvalia.BusinessLayer
{
    public sealed class Bullets
    {
        /// <summary>
        /// The private constructor keeps the type static-only, so callers always go through the
        /// class name.
        /// </summary>
        private Bullets() { }

        /// <summary>
        /// Creates a bullet from seven descriptive values and returns true when the data layer
        /// inserted a row. It throws ValidationException when any field fails validation or an
        /// identical bullet already exists. It returns false when no row was inserted or the
        /// transaction aborts, and rethrows any other exception.
        /// </summary>
        public static bool InsertBullet(
            decimal bulletCaliber,
            decimal bulletWeight,
            string manufacturerName,
            string bulletType,
            string bulletSource,
            decimal g1BallisticCoefficient,
            decimal g7BallisticCoefficient)
        {
            // Validate data.
            string validationResult = string.Empty;
            // validationMessage starts empty and each check below folds its result into it, so
            // every field is checked before anything is thrown and all failures arrive in one
            // exception rather than stopping at the first.
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletCaliberValidate(bulletCaliber);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletWeightValidate(bulletWeight);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.ManufacturerNameValidate(manufacturerName);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletTypeValidate(bulletType);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletSourceValidate(bulletSource);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            // The ballistic coefficient checks come from the Ammunition validators, not the
            // Bullets ones, so a rule change there affects both bullets and ammunition.
            validationResult = ValidationFramework.Validation.Ammunition.G1BallisticCoefficientValidate(g1BallisticCoefficient);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Ammunition.G7BallisticCoefficientValidate(g7BallisticCoefficient);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            // A non-empty message after all seven checks means at least one field failed; nothing
            // is read from or written to the store in that case.
            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            // Check for existing bullet.
            Bullet bullet = null;
            // The duplicate check uses all seven values, so two bullets that differ in any one of
            // them, for example only the G7 coefficient, count as distinct. This lookup runs
            // before and outside the transaction below.
            bullet = DataLayer.Bullets.CheckForIdenticalBullet(bulletCaliber, bulletWeight, manufacturerName, bulletType, bulletSource, g1BallisticCoefficient, g7BallisticCoefficient);

            if (bullet != null)
            {
                throw new ValidationException(ApplicationMessages.Bullets_BulletAlreadyExists);
            }

            // Create bullet.
            bool bulletCreated = false;

            try
            {
                // The scope is disposed at the end of the using block; if Complete was not called
                // by then, the work done inside it is rolled back.
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    int rowsAffected = 0;
                    rowsAffected = DataLayer.Bullets.InsertBullet(
                        bulletCaliber,
                        bulletWeight,
                        manufacturerName,
                        bulletType,
                        bulletSource,
                        g1BallisticCoefficient,
                        g7BallisticCoefficient);

                    // Zero rows means nothing was inserted, so bulletCreated stays false, Complete
                    // is skipped and the method returns false without an exception.
                    if (rowsAffected > 0)
                    {
                        bulletCreated = true;
                    }

                    if (bulletCreated)
                    {
                        transactionScope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException) { return false; }
            catch { throw; }

            // Holds true only after Complete was called. A TransactionAbortedException, which
            // TransactionScope raises on disposal when the transaction did not commit, returns
            // false before this point.
            return bulletCreated;
        }

        /// <summary>
        /// Unfiltered passthrough with no validation; the list is returned as the data layer
        /// produced it.
        /// </summary>
        public static IList<Bullet> GetAllBullets()
        {
            IList<Bullet> bullets = DataLayer.Bullets.GetAllBullets();
            return bullets;
        }

        /// <summary>
        /// Validates the id first, then returns whatever the data layer finds, which may be null
        /// when no bullet has that id. Unlike DeleteBullet and UpdateBullet, this method does not
        /// turn a missing record into an exception.
        /// </summary>
        public static Bullet GetBulletByBulletId(long bulletId)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletIdValidate(bulletId);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            Bullet bullet = DataLayer.Bullets.GetBulletByBulletId(bulletId);
            return bullet;
        }

        /// <summary>
        /// Deletes one bullet by id. The order matters: the id is validated, then the record is
        /// loaded to confirm it exists, and a missing record throws Bullets_BulletNotFound. Only
        /// then is the delete issued in a transaction. Returns true when at least one row was
        /// deleted and false when none was or the transaction aborted.
        /// </summary>
        public static bool DeleteBullet(
            long bulletId)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletIdValidate(bulletId);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            // Check for existing bullet.
            Bullet bullet = null;
            // The loaded record is kept rather than just tested, because its TimeModified is
            // passed to the delete below.
            bullet = DataLayer.Bullets.GetBulletByBulletId(bulletId);

            if (bullet == null)
            {
                throw new ValidationException(ApplicationMessages.Bullets_BulletNotFound);
            }

            // Delete bullet.
            bool bulletDeleted = false;

            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    int rowsAffected = 0;
                    // Sends the id together with the TimeModified read above. If the data layer
                    // reports zero rows, the scope is left incomplete and false is returned.
                    rowsAffected = DataLayer.Bullets.DeleteBullet(
                        bulletId,
                        bullet.TimeModified);

                    if (rowsAffected > 0)
                    {
                        bulletDeleted = true;
                    }

                    if (bulletDeleted)
                    {
                        transactionScope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException) { return false; }
            catch { throw; }

            return bulletDeleted;
        }

        /// <summary>
        /// Replaces all seven descriptive values of an existing bullet. The id and every field are
        /// validated first, then come a duplicate check and an existence check, and the write
        /// happens last inside a transaction.
        /// </summary>
        public static bool UpdateBullet(
            long bulletId,
            decimal bulletCaliber,
            decimal bulletWeight,
            string manufacturerName,
            string bulletType,
            string bulletSource,
            decimal g1BallisticCoefficient,
            decimal g7BallisticCoefficient)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletIdValidate(bulletId);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletCaliberValidate(bulletCaliber);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletWeightValidate(bulletWeight);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.ManufacturerNameValidate(manufacturerName);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletTypeValidate(bulletType);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletSourceValidate(bulletSource);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Ammunition.G1BallisticCoefficientValidate(g1BallisticCoefficient);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Ammunition.G7BallisticCoefficientValidate(g7BallisticCoefficient);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            // Check for identical bullet.
            Bullet bullet = null;
            // Looks for any record with the same seven values. For example, updating bullet 5 to
            // values that bullet 9 already has throws Bullets_BulletAlreadyExists. Finding bullet
            // 5 itself means the values are being re-saved unchanged, which is allowed.
            bullet = DataLayer.Bullets.CheckForIdenticalBullet(bulletCaliber, bulletWeight, manufacturerName, bulletType, bulletSource, g1BallisticCoefficient, g7BallisticCoefficient);

            if (bullet != null)
            {
                if (bullet.BulletId != bulletId)
                {
                    throw new ValidationException(ApplicationMessages.Bullets_BulletAlreadyExists);
                }
            }

            // Check for existing bullet.
            bullet = DataLayer.Bullets.GetBulletByBulletId(bulletId);

            // The bullet variable is reused: the duplicate-check result is replaced by the record
            // for bulletId, and null here means the id does not exist.
            if (bullet == null)
            {
                throw new ValidationException(ApplicationMessages.Bullets_BulletNotFound);
            }

            // Update bullet.
            bool bulletUpdated = false;

            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    int rowsAffected = 0;
                    // The TimeModified from the record just loaded is passed alongside the new
                    // values; a result of zero rows leaves the scope incomplete and yields false.
                    rowsAffected = DataLayer.Bullets.UpdateBullet(
                        bulletId,
                        bulletCaliber,
                        bulletWeight,
                        manufacturerName,
                        bulletType,
                        bulletSource,
                        g1BallisticCoefficient,
                        g7BallisticCoefficient,
                        bullet.TimeModified);

                    if (rowsAffected > 0)
                    {
                        bulletUpdated = true;
                    }

                    if (bulletUpdated)
                    {
                        transactionScope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException) { return false; }
            catch { throw; }

            return bulletUpdated;
        }

        /// <summary>
        /// Validates caliber, weight and manufacturer name, then returns
        /// DataLayer.Bullets.GetG1Bullets for that combination. No ballistic coefficient is checked
        /// or passed here.
        /// </summary>
        public static IList<Bullet> GetG1Bullets(
            decimal bulletCaliber,
            decimal bulletWeight,
            string manufacturerName)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletCaliberValidate(bulletCaliber);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletWeightValidate(bulletWeight);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.ManufacturerNameValidate(manufacturerName);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            IList<Bullet> bullets = DataLayer.Bullets.GetG1Bullets(bulletCaliber, bulletWeight, manufacturerName);
            return bullets;
        }

        /// <summary>
        /// Mirrors GetG1Bullets with the same three validations and differs only in calling the
        /// data layer's G7 query, so keep the two in step when changing either one.
        /// </summary>
        public static IList<Bullet> GetG7Bullets(
            decimal bulletCaliber,
            decimal bulletWeight,
            string manufacturerName)
        {
            // Validate data.
            string validationResult = string.Empty;
            string validationMessage = string.Empty;

            validationResult = ValidationFramework.Validation.Bullets.BulletCaliberValidate(bulletCaliber);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.BulletWeightValidate(bulletWeight);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            validationResult = ValidationFramework.Validation.Bullets.ManufacturerNameValidate(manufacturerName);
            validationMessage = ValidationFramework.Utility.GetValidationMessage(validationResult, validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            IList<Bullet> bullets = DataLayer.Bullets.GetG7Bullets(bulletCaliber, bulletWeight, manufacturerName);
            return bullets;
        }
    }
}
