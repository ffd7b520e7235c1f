/*
 * Business rules for scopes and the reticles attached to them, built on Belvalia.DataLayer.Scopes
 * and on the scope-reticle calls of Belvalia.DataLayer.Reticles. Methods that take ids, names or
 * reticle lists run the Scopes validators, gather the messages and throw one ValidationException
 * before any data access. Insert and update write the scope row and its reticle links inside one
 * TransactionScope and complete it only when every data-layer call reported success, so a false
 * return keeps none of the writes. Scope names are kept unique by looking the name up before
 * writing.
 */
#region Namespaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Transactions;
using Belvalia.ModelLayer.Models;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.BusinessLayer;
using Validation = Belvalia.ValidationFramework.Validation.Scopes;

#endregion

namespace Belvalia.BusinessLayer
{
    /// <summary>
    /// The class contains all Scopes related functions
    /// </summary>
    public sealed class Scopes
    {
        #region Constructors

        /// <summary>
        /// To prevent from being instantiated
        /// </summary>
        private Scopes()
        {
        }

        #endregion

        #region Functions

        /// <summary>
        /// Inserts new Scope and returns a Boolean value to confirm the status
        /// </summary>
        /// <param name="scopeName">Name of the scope</param>
        /// <param name="scopeWebLink">Web link of the scope</param>
        /// <param name="reticles">Reticles for the scope</param>
        /// <returns>Result of save operation</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If one or more validations failed</exception>
        public static bool InsertScope(
            string scopeName,
            string scopeWebLink,
            ArrayList reticles)
        {
            // As in the Reticles class, one variable holds each check's result in turn while
            // validationMessage gathers them all before a single throw.
            string scopeNameValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            scopeNameValidationMessage = Validation.ScopeNameValidate(scopeName);
            validationMessage = Utility.GetValidationMessage(
                scopeNameValidationMessage,
                validationMessage);

            scopeNameValidationMessage = Validation.ScopeWebLinkValidate(scopeWebLink);
            validationMessage = Utility.GetValidationMessage(
                scopeNameValidationMessage,
                validationMessage);

            // The rules for the reticle list belong to the validator. The insert below treats a
            // null or empty list as failure in any case.
            scopeNameValidationMessage = Validation.ScopeReticlesValidate(reticles);
            validationMessage = Utility.GetValidationMessage(
                scopeNameValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            Scope scope = null;

            // Uniqueness is checked before the transaction starts; a name that is already used
            // throws rather than returning false.
            scope = Belvalia.DataLayer.Scopes.GetScopeByScopeName(scopeName, false);
            if (scope != null)
            {
                throw new ValidationException(ApplicationMessages.Scopes_ScopeAlreadyExists);
            }

            bool isSuccessful = false;

            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    Int64 scopeId = 0;

                    // The scope row is written first because its new id is needed for every link
                    // row.
                    scopeId = Belvalia.DataLayer.Scopes.InsertScope(
                        scopeName,
                        scopeWebLink);
                    if (scopeId > 0)
                    {
                        isSuccessful = true;
                    }

                    if (isSuccessful)
                    {
                        int rowsAffected = 0;

                        // A null or empty list sets isSuccessful to false, so the scope is never
                        // completed and the new scope row is rolled back: this method never keeps
                        // a scope without reticles.
                        if (reticles != null)
                        {
                            if (reticles.Count > 0)
                            {
                                for (int i = 0; i <= reticles.Count - 1; ++i)
                                {
                                    // Items may be any value Convert.ToInt64 accepts, such as
                                    // numeric strings from a form; a value it cannot convert
                                    // throws, and the rethrow leaves the scope uncompleted.
                                    // Example: ["3","8"] inserts links (id,3) and (id,8); if the
                                    // second returns 0 rows, the loop stops and the scope row and
                                    // the first link are rolled back.
                                    rowsAffected = Belvalia.DataLayer.Reticles.InsertScopeReticle(scopeId, Convert.ToInt64(reticles[i], CultureInfo.InvariantCulture));

                                    if (rowsAffected <= 0)
                                    {
                                        isSuccessful = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                isSuccessful = false;
                            }
                        }
                        else
                        {
                            isSuccessful = false;
                        }                        
                        
                    }

                    if (isSuccessful)
                    {
                        ts.Complete();
                    }
                }
            }
            catch (TransactionAbortedException)
            {
                // Aborted transactions return false; other exceptions, validation ones included,
                // pass through unchanged.
                return false;
            }
            catch
            {
                throw;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Returns a list of all scopes
        /// </summary>
        /// <param name="getReticles">Specify whether to get reticles or not</param>
        /// <returns>A list of scopes</returns>
        public static IList<Scope> GetAllScopes(bool getReticles)
        {
            // getReticles is forwarded unchanged, and the data layer's list is returned without
            // validation.
            IList<Scope> ammunitionTypes = Belvalia.DataLayer.Scopes.GetAllScopes(getReticles);

            return ammunitionTypes;
        }

        /// <summary>
        /// Returns a Scope by a given scope id
        /// </summary>
        /// <param name="scopeId">Scope Id for which to search</param>
        /// <param name="getReticles">Specify whether to get reticles or not</param>
        /// <returns>Scope found</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If scope not found</exception>
        public static Scope GetScopeByScopeId(Int64 scopeId, bool getReticles)
        {
            string scopeIdValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            scopeIdValidationMessage = Validation.ScopeIdValidate(scopeId);
            validationMessage = Utility.GetValidationMessage(
                scopeIdValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            // The result is returned as is, null included; only the validation above can throw
            // here.
            Scope ammunition = Belvalia.DataLayer.Scopes.GetScopeByScopeId(scopeId, getReticles);

            return ammunition;
        }

        /// <summary>
        /// Deletes a Scope and returns a Boolean value to confirm the status
        /// </summary>
        /// <param name="scopeId">Id of the Scope to delete</param>
        /// <returns>Result of delete operation</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If validations failed</exception>
        public static bool DeleteScope(Int64 scopeId)
        {
            string scopeIdValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            scopeIdValidationMessage = Validation.ScopeIdValidate(scopeId);
            validationMessage = Utility.GetValidationMessage(
                scopeIdValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            Scope scope = null;

            // Loaded without reticles, only to supply TimeModified and to throw when the scope is
            // missing.
            scope = Belvalia.DataLayer.Scopes.GetScopeByScopeId(scopeId, false);
            if (scope == null)
            {
                throw new ValidationException(ApplicationMessages.Scopes_ScopeNotFound);
            }

            bool isSuccessful = false;

            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    int rowsAffected = 0;

                    // This is the only write in the transaction; zero rows affected returns false
                    // with the scope left uncompleted.
                    rowsAffected = Belvalia.DataLayer.Scopes.DeleteScope(scopeId, scope.TimeModified);
                    if (rowsAffected > 0)
                    {
                        isSuccessful = true;
                    }

                    if (isSuccessful)
                    {
                        ts.Complete();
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

            return isSuccessful;
        }

        /// <summary>
        /// Updates a Scope and returns a Boolean value to confirm the status
        /// </summary>
        /// <param name="scopeId">Id of the Scope to update</param>
        /// <param name="scopeName">Name of the scope</param>
        /// <param name="scopeWebLink">Web link of the scope</param>
        /// <param name="reticles">Reticles for the scope</param>
        /// <returns>Result of update operation</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If one or more validations failed</exception>
        public static bool UpdateScope(
            Int64 scopeId,
            string scopeName,
            string scopeWebLink,
            ArrayList reticles)
        {
            string scopeIdValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            scopeIdValidationMessage = Validation.ScopeIdValidate(scopeId);
            validationMessage = Utility.GetValidationMessage(
                scopeIdValidationMessage,
                validationMessage);

            scopeIdValidationMessage = Validation.ScopeNameValidate(scopeName);
            validationMessage = Utility.GetValidationMessage(
                scopeIdValidationMessage,
                validationMessage);

            scopeIdValidationMessage = Validation.ScopeWebLinkValidate(scopeWebLink);
            validationMessage = Utility.GetValidationMessage(
                scopeIdValidationMessage,
                validationMessage);

            scopeIdValidationMessage = Validation.ScopeReticlesValidate(reticles);
            validationMessage = Utility.GetValidationMessage(
                scopeIdValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            Scope scope = null;

            // A name held by another scope throws; a match on this same scope is the normal case
            // when the name is unchanged.
            scope = Belvalia.DataLayer.Scopes.GetScopeByScopeName(scopeName, false);
            if (scope != null)
            {
                if (scope.ScopeId != scopeId)
                {
                    throw new ValidationException(ApplicationMessages.Scopes_ScopeAlreadyExists);
                }
            }

            // Reloaded with its reticles, which are the current links the two passes below compare
            // against, and with the TimeModified passed to the row update.
            scope = Belvalia.DataLayer.Scopes.GetScopeByScopeId(scopeId, true);
            if (scope == null)
            {
                throw new ValidationException(ApplicationMessages.Scopes_ScopeNotFound);
            }

            bool isSuccessful = false;

            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    int rowsAffected = 0;

                    rowsAffected = Belvalia.DataLayer.Scopes.UpdateScope(
                        scopeId,
                        scopeName,
                        scopeWebLink,
                        scope.TimeModified);

                    if (rowsAffected > 0)
                    {
                        isSuccessful = true;
                    }

                    if (isSuccessful)
                    {
                        // Delete any existing reticles which the user does not want now
                        int rowAffected = 0;
                        bool found;

                        // The first pass removes each current link whose reticle id is not in the
                        // requested list; with a null list, every current link is removed.
                        // Example: current links 1, 2, 3 and requested ["2","4"] delete 1 and 3.
                        if (scope.ScopeReticles != null)
                        {
                            found = false;
                            for (int i = 0; i <= scope.ScopeReticles.Count - 1; ++i)
                            {
                                found = false;
                                if (reticles != null)
                                {
                                    for (int j = 0; j <= reticles.Count - 1; ++j)
                                    {
                                        if (scope.ScopeReticles[i].ReticleId == Convert.ToInt64(reticles[j], CultureInfo.InvariantCulture))
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                }

                                if (!found)
                                {
                                    // Each link is deleted with its own TimeModified. A zero row
                                    // count stops this pass, and the later checks then skip both
                                    // the insert pass and Complete.
                                    rowAffected = Belvalia.DataLayer.Reticles.DeleteScopeReticle(
                                        scopeId,
                                        scope.ScopeReticles[i].ReticleId,
                                        scope.ScopeReticles[i].TimeModified);

                                    if (rowAffected <= 0)
                                    {
                                        isSuccessful = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (isSuccessful)
                    {
                        // Add the reticle which are not already in the scope
                        int rowAffected = 0;
                        bool found;

                        // The second pass adds each requested id not among the links loaded before
                        // the update; continuing the example, 4 is inserted and 2 is left as is.
                        // scope.ScopeReticles is not refreshed during this method, so an id listed
                        // twice is sent to the insert twice.
                        if (reticles != null)
                        {
                            found = false;
                            for (int i = 0; i <= reticles.Count - 1; ++i)
                            {
                                found = false;
                                if (scope.ScopeReticles != null)
                                {
                                    for (int j = 0; j <= scope.ScopeReticles.Count - 1; ++j)
                                    {
                                        if (Convert.ToInt64(reticles[i], CultureInfo.InvariantCulture) == scope.ScopeReticles[j].ReticleId)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                }

                                if (!found)
                                {
                                    rowAffected = Belvalia.DataLayer.Reticles.InsertScopeReticle(
                                        scopeId,
                                        Convert.ToInt64(reticles[i], CultureInfo.InvariantCulture));

                                    if (rowAffected <= 0)
                                    {
                                        isSuccessful = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Complete runs only when the row update and both passes succeeded, so a
                    // partial change is rolled back.
                    if (isSuccessful)
                    {
                        ts.Complete();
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

            return isSuccessful;
        }

        /// <summary>
        /// Returns a Scope by a given scope name
        /// </summary>
        /// <param name="scopeName">Name of the scope for which to search</param>
        /// <param name="getReticles">Specify whether to get reticles or not</param>
        /// <returns>Scope found</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If scope not found</exception>
        public static Scope GetScopeByScopeName(string scopeName, bool getReticles)
        {
            string scopeNameValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            scopeNameValidationMessage = Validation.ScopeNameValidate(scopeName);
            validationMessage = Utility.GetValidationMessage(
                scopeNameValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            // Returned as is, null when no scope has the name; getReticles is forwarded unchanged.
            Scope scope = Belvalia.DataLayer.Scopes.GetScopeByScopeName(scopeName, getReticles);

            return scope;
        }
        #endregion
    }
}
