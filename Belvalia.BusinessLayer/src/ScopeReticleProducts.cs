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
    /// Static business rules for scope and reticle product pairings; each write validates every
    /// input first, then checks the stored rows, and only then opens a transaction.
    /// </summary>
    public sealed class ScopeReticleProducts
    {
        #region Constructor

        /// <summary>
        /// The private constructor keeps callers on the static members; there is no instance state.
        /// </summary>
        private ScopeReticleProducts()
        {
        }

        #endregion

        #region Methods

        #region InsertScopeReticleProduct

        /// <summary>
        /// Inserts a new scope_reticle_product into the database.
        /// Part number must be unique.
        /// </summary>
        /// <param name="scopeId">Scope ID must be a positive number.</param>
        /// <param name="reticleId">Reticle ID must be a positive number.</param>
        /// <param name="partNumber">Part number is required and cannot be more than 16 chars.</param>
        /// <param name="description">Description is required and cannot be more than 256 chars.</param>
        /// <returns>True/False depending on if the scope_reticle_product was inserted or not.</returns>
        public static bool InsertScopeReticleProduct(long scopeId, long reticleId, string partNumber,
                                                     string description)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            // Every validator runs even after one fails, so the caller gets all input errors in
            // one combined message rather than only the first.
            validationResult = Validation.Scopes.ScopeIdValidate(scopeId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Reticles.ReticleIdValidate(reticleId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.ScopeReticleProducts.PartNumberValidate(partNumber);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.ScopeReticleProducts.DescriptionValidate(description);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            // An empty combined message is the only sign that all inputs passed; nothing reaches
            // the database before this check.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            ScopeReticleProduct scopeReticleProduct = null;

            // The duplicate check runs outside the transaction, so a row with the same part number
            // written by someone else between this read and the insert is not caught here.
            scopeReticleProduct = DataLayer.ScopeReticleProducts.GetScopeReticleProductForPartNumber(partNumber);
            if (scopeReticleProduct != null)
            {
                throw new ValidationException(ApplicationMessages.ScopeReticleProducts_ScopeReticleProductAlreadyExists);
            }

            // Database Call
            bool result = false;
            // Only an aborted transaction becomes a false return; any other exception, including
            // one from the data layer, reaches the caller unchanged.
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // Zero affected rows counts as failure, and the scope is then disposed without
                    // Complete, which rolls the work back.
                    numRecords = DataLayer.ScopeReticleProducts.InsertScopeReticleProduct(scopeId, reticleId, partNumber,
                                                                                          description);
                    if (numRecords > 0)
                    {
                        result = true;
                    }

                    if (result)
                    {
                        // Complete is called only after a positive row count, so a scope that is
                        // never completed leaves nothing committed.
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

        #region GetAllScopeReticleProducts

        /// <summary>
        /// Gets all scope_reticle_product.
        /// </summary>
        /// <returns>scope_reticle_product</returns>
        public static IList<ScopeReticleProduct> GetAllScopeReticleProducts()
        {
            IList<ScopeReticleProduct> scopeReticleProducts = DataLayer.ScopeReticleProducts.GetAllScopeReticleProducts();
            return scopeReticleProducts;
        }

        #endregion

        #region GetScopeReticleProductsForReticle

        /// <summary>
        /// Get scope_reticle_product for a reticle.
        /// </summary>
        /// <param name="reticleId">Reticle ID must be a positive number.</param>
        /// <returns>scope_reticle_product</returns>
        public static IList<ScopeReticleProduct> GetScopeReticleProductsForReticle(long reticleId)
        {
            // A read that fails validation throws instead of returning an empty list, so an empty
            // list always means a valid id with no matches.
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult = Validation.Reticles.ReticleIdValidate(reticleId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            IList<ScopeReticleProduct> scopeReticleProducts =
                DataLayer.ScopeReticleProducts.GetScopeReticleProductsForReticle(reticleId);

            return scopeReticleProducts;
        }

        #endregion

        #region GetScopeReticleProductForPartNumber

        /// <summary>
        /// Returns a scope_reticle_product that matches the criteria.
        /// </summary>
        /// <param name="partNumber">Part number is required and cannot be more than 16 chars</param>
        /// <returns>scope_reticle_product</returns>
        public static ScopeReticleProduct GetScopeReticleProductForPartNumber(string partNumber)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult = Validation.ScopeReticleProducts.PartNumberValidate(partNumber);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // A part number that passes validation but matches nothing returns null, not an
            // exception.
            ScopeReticleProduct scopeReticleProduct =
                DataLayer.ScopeReticleProducts.GetScopeReticleProductForPartNumber(partNumber);
            return scopeReticleProduct;
        }

        #endregion

        #region GetScopeReticleProductsForScopeAndReticle

        /// <summary>
        /// Get scope_reticle_product for a scope and reticle.
        /// </summary>
        /// <param name="scopeId">Scope ID must be a positive number.</param>
        /// <param name="reticleId">Reticle ID must be a positive number.</param>
        /// <returns>scope_reticle_product</returns>
        public static IList<ScopeReticleProduct> GetScopeReticleProductsForScopeAndReticle(long scopeId, long reticleId)
        {
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult = Validation.Scopes.ScopeIdValidate(scopeId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Reticles.ReticleIdValidate(reticleId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            IList<ScopeReticleProduct> scopeReticleProducts =
                DataLayer.ScopeReticleProducts.GetScopeReticleProductsForScopeAndReticle(scopeId, reticleId);

            return scopeReticleProducts;
        }

        #endregion

        #region GetScopeReticleProductByScopeReticleProductId

        /// <summary>
        /// Returns a scope_reticle_product based on a scope_reticle_product id.
        /// </summary>
        /// <param name="scopeReticleProductId">Scope Reticle Id must be a positive number.</param>
        /// <returns>scope_reticle_product</returns>
        public static ScopeReticleProduct GetScopeReticleProductByScopeReticleProductId(long scopeReticleProductId)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult =
                Validation.ScopeReticleProducts.ScopeReticleProductIdValidate(scopeReticleProductId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            ScopeReticleProduct scopeReticleProduct =
                DataLayer.ScopeReticleProducts.GetScopeReticleProductByScopeReticleProductId(scopeReticleProductId);
            return scopeReticleProduct;
        }

        #endregion

        #region DeleteScopeReticleProduct

        /// <summary>
        /// Deletes a scope_reticle_product.
        /// </summary>
        /// <param name="scopeReticleProductId">Scope Reticle Id must be a positive number.</param>
        /// <returns>True/False depending on if the scope_reticle_product was deleted or not.</returns>
        public static bool DeleteScopeReticleProduct(long scopeReticleProductId)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult =
                Validation.ScopeReticleProducts.ScopeReticleProductIdValidate(scopeReticleProductId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            ScopeReticleProduct scopeReticleProduct = null;

            // The stored row is loaded first so its TimeModified can go along with the delete; a
            // missing row is reported as a validation error and not as a false return.
            scopeReticleProduct =
                DataLayer.ScopeReticleProducts.GetScopeReticleProductByScopeReticleProductId(scopeReticleProductId);
            if (scopeReticleProduct == null)
            {
                throw new ValidationException(ApplicationMessages.ScopeReticleProducts_ScopeReticleProductNotFound);
            }

            // Database Call
            bool result = false;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // TimeModified read before the transaction goes with the delete, so if the row
                    // changed after that read the data layer can report zero rows and the method
                    // returns false.
                    numRecords = DataLayer.ScopeReticleProducts.DeleteScopeReticleProduct(scopeReticleProductId, scopeReticleProduct.TimeModified);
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

        #region UpdateScopeReticleProduct

        /// <summary>
        /// Updates an existing scope_reticle_product.
        /// Part number must be unique.
        /// </summary>
        /// <param name="scopeReticleProductId">Scope Reticle Id must be a positive number.</param>
        /// <param name="scopeId">Scope ID must be a positive number.</param>
        /// <param name="reticleId">Reticle ID must be a positive number.</param>
        /// <param name="partNumber">Part number is required and cannot be more than 16 chars.</param>
        /// <param name="description">Description is required and cannot be more than 256 chars.</param>
        /// <returns>True/False depending on if the scope_reticle_product was updated or not.</returns>
        public static bool UpdateScopeReticleProduct(long scopeReticleProductId, long scopeId, long reticleId,
                                                     string partNumber, string description)
        {
            // All Input Parameter Validation
            string validationResult = string.Empty;
            string errorMessage = string.Empty;
            validationResult =
                Validation.ScopeReticleProducts.ScopeReticleProductIdValidate(scopeReticleProductId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Scopes.ScopeIdValidate(scopeId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.Reticles.ReticleIdValidate(reticleId);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.ScopeReticleProducts.PartNumberValidate(partNumber);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);
            validationResult = Validation.ScopeReticleProducts.DescriptionValidate(description);
            errorMessage = Belvalia.ValidationFramework.Utility.GetValidationMessage(validationResult, errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ValidationException(errorMessage);
            }

            // Other Conditional Validation
            ScopeReticleProduct scopeReticleProduct = null;

            // The part number may belong to the row being updated; only a match on a different id
            // counts as a duplicate, so saving a row with its own part number still goes through.
            scopeReticleProduct = DataLayer.ScopeReticleProducts.GetScopeReticleProductForPartNumber(partNumber);
            if (scopeReticleProduct != null)
            {
                // if this record is really different, throw error

                // if not, just move on since we are saving "same to same" but not throwing errors
                if (scopeReticleProduct.ScopeReticleProductId != scopeReticleProductId)
                {
                    throw new ValidationException(ApplicationMessages.ScopeReticleProducts_ScopeReticleProductAlreadyExists);
                }
            }

            // This lookup replaces the part-number match held in the same variable; from here on
            // it holds the row being updated, whose TimeModified the update uses.
            scopeReticleProduct =
                DataLayer.ScopeReticleProducts.GetScopeReticleProductByScopeReticleProductId(scopeReticleProductId);
            if (scopeReticleProduct == null)
            {
                throw new ValidationException(ApplicationMessages.ScopeReticleProducts_ScopeReticleProductNotFound);
            }

            // Database Call
            bool result = false;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    int numRecords = 0;
                    // The update passes the TimeModified read above, so a change made by someone
                    // else in between gives zero rows and a false return instead of overwriting
                    // it.
                    numRecords = DataLayer.ScopeReticleProducts.UpdateScopeReticleProduct(scopeReticleProductId, scopeId,
                                                                                          reticleId, partNumber,
                                                                                          description, scopeReticleProduct.TimeModified);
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
