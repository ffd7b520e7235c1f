using System;
using System.Collections.Generic;
using System.Transactions;

using Belvalia.DataLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ValidationFramework;
using Validation = Belvalia.ValidationFramework.Validation;

using ApplicationMessages = Belvalia.SharedLibrary.Resources.BusinessLayer.ApplicationMessages;

namespace Belvalia.BusinessLayer
{
    /// <summary>
    /// Static business rules for reticle range drop values; a reticle may hold each range value
    /// only once.
    /// </summary>
    public sealed class ReticleRanges
    {
        #region Constructor

        private ReticleRanges()
        {
        }

        #endregion

        #region Methods

        #region InsertReticleRange

        /// <summary>
        /// Inserts a new reticle_range into the database.
        /// Range values must be unique.
        /// </summary>
        /// <param name="reticleId">Reticle ID must be a positive number.</param>
        /// <param name="range">Range cannot be less than 0 and more than 99.99.</param>
        /// <param name="ballisticDrop">Ballistic Drop cannot be less than 0 and more than 99.99.</param>
        /// <returns>True/False depending on if the reticle_range was inserted or not.</returns>
        public static bool InsertReticleRange(long reticleId, decimal range, decimal ballisticDrop)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            // All three validators run so that a bad reticle id, range and drop are reported
            // together.
            validationResult = Validation.Reticles.ReticleIdValidate(reticleId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.ReticleRanges.RangeValidate(range);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.ReticleRanges.BallisticDropValidate(ballisticDrop);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            ReticleRange reticleRange = null;

            // Uniqueness is per reticle and range pair; the same range on a different reticle is
            // allowed, and the drop value plays no part.
            reticleRange = DataLayer.ReticleRanges.GetReticleRangeByReticleIdAndRange(reticleId, range);
            if (reticleRange != null)
            {
                throw new ValidationException(ApplicationMessages.ReticleRanges_ReticleRangeAlreadyExists);
            }

            // Database Call
            bool result = false;
            // Only an aborted transaction is turned into false; other exceptions go to the caller.
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // Zero affected rows leaves the scope uncompleted and returns false.
                    numRecords = DataLayer.ReticleRanges.InsertReticleRange(reticleId, range, ballisticDrop);
                    if (numRecords > 0)
                    {
                        result = true;
                    }

                    if (result)
                    {
                        scope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException)
            {
                return false;
            }
            catch
            {
                throw;
            }

            return result;
        }

        #endregion

        #region GetReticleRangesForReticle

        /// <summary>
        /// Get reticle_range for a reticle.
        /// </summary>
        /// <param name="reticleId">Reticle ID must be a positive number.</param>
        /// <returns>reticle_range</returns>
        public static IList<ReticleRange> GetReticleRangesForReticle(long reticleId)
        {
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            // An invalid reticle id throws here instead of returning an empty list.
            validationResult = Validation.Reticles.ReticleIdValidate(reticleId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            IList<ReticleRange> reticleRanges =
                DataLayer.ReticleRanges.GetReticleRangesForReticle(reticleId);

            return reticleRanges;
        }

        #endregion

        #region GetReticleRangeByReticleRangeId

        /// <summary>
        /// Returns a reticle_range based on a reticle_range id.
        /// </summary>
        /// <param name="reticleRangeId">Reticle Range Id must be a positive number.</param>
        /// <returns>reticle_range</returns>
        public static ReticleRange GetReticleRangeByReticleRangeId(long reticleRangeId)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult = Validation.ReticleRanges.ReticleRangeIdValidate(reticleRangeId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            ReticleRange reticleRange =
                DataLayer.ReticleRanges.GetReticleRangeByReticleRangeId(reticleRangeId);
            return reticleRange;
        }

        #endregion

        #region DeleteReticleRange

        /// <summary>
        /// Deletes a reticle_range.
        /// </summary>
        /// <param name="reticleRangeId">Reticle Range Id must be a positive number.</param>
        /// <returns>True/False depending on if the reticle_range was deleted or not.</returns>
        public static bool DeleteReticleRange(long reticleRangeId)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult = Validation.ReticleRanges.ReticleRangeIdValidate(reticleRangeId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            ReticleRange reticleRange = null;

            // The stored row supplies TimeModified for the delete, and a missing row throws a
            // not-found error.
            reticleRange = DataLayer.ReticleRanges.GetReticleRangeByReticleRangeId(reticleRangeId);
            if (reticleRange == null)
            {
                throw new ValidationException(ApplicationMessages.ReticleRanges_ReticleRangeNotFound);
            }

            // Database Call
            bool result = false;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // If the row changed after the read above, the data layer can report zero rows
                    // and the method returns false.
                    numRecords = DataLayer.ReticleRanges.DeleteReticleRange(reticleRangeId, reticleRange.TimeModified);
                    if (numRecords > 0)
                    {
                        result = true;
                    }

                    if (result)
                    {
                        scope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException)
            {
                return false;
            }
            catch
            {
                throw;
            }

            return result;
        }

        #endregion

        #region UpdateReticleRange

        /// <summary>
        /// Updates an existing reticle range.
        /// </summary>
        /// <param name="reticleRangeId">Reticle Range Id must be a positive number.</param>
        /// <param name="reticleId">Reticle ID must be a positive number.</param>
        /// <param name="range">Range cannot be less than 0 and more than 99.99.</param>
        /// <param name="ballisticDrop">Ballistic Drop cannot be less than 0 and more than 99.99.</param>
        /// <returns>True/False depending on if the reticle_range was updated or not.</returns>
        public static bool UpdateReticleRange(long reticleRangeId, long reticleId, decimal range, decimal ballisticDrop)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult =
                Validation.ReticleRanges.ReticleRangeIdValidate(reticleRangeId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Reticles.ReticleIdValidate(reticleId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.ReticleRanges.RangeValidate(range);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.ReticleRanges.BallisticDropValidate(ballisticDrop);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            ReticleRange reticleRange = null;

            // The pair may belong to this same row, for example when only the drop value changes;
            // only a match on another id is rejected.
            reticleRange = DataLayer.ReticleRanges.GetReticleRangeByReticleIdAndRange(reticleId, range);
            if (reticleRange != null)
            {
                // if this record is really different, throw error

                // if not, just move on since we are saving "same to same" but not throwing errors
                if (reticleRange.ReticleRangeId != reticleRangeId)
                {
                    throw new ValidationException(ApplicationMessages.ReticleRanges_ReticleRangeAlreadyExists);
                }
            }

            // The variable now holds the row being updated, and its TimeModified is used for the
            // update.
            reticleRange =
                DataLayer.ReticleRanges.GetReticleRangeByReticleRangeId(reticleRangeId);
            if (reticleRange == null)
            {
                throw new ValidationException(
                    ApplicationMessages.ReticleRanges_ReticleRangeNotFound);
            }

            // Database Call
            bool result = false;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // Moving a range to another reticle is allowed here, as long as that reticle
                    // has no row with the same range.
                    numRecords = DataLayer.ReticleRanges.UpdateReticleRange(reticleRangeId, reticleId, range, ballisticDrop, reticleRange.TimeModified);
                    if (numRecords > 0)
                    {
                        result = true;
                    }

                    if (result)
                    {
                        scope.Complete();
                    }
                }
            }
            catch (TransactionAbortedException)
            {
                return false;
            }
            catch
            {
                throw;
            }

            return result;
        }

        #endregion

        #endregion
    }
}
