/*
 * Business rules for reticles and for the links between reticles and scopes, placed between
 * callers and Belvalia.DataLayer.Reticles. Each public method that takes arguments first runs the
 * ValidationFramework checks on them, folds the messages into one string and throws a single
 * ValidationException if any check failed; only then does it reach the data layer. Writes run
 * inside a TransactionScope that is completed only when the data layer reports a positive id or
 * row count, so a false return keeps no database change. Insert, update and delete also keep a
 * folder per reticle under the application path, Uploads\Reticles\{id}\Image, and use
 * IsInsideFolder to keep file paths inside it.
 */
#region Namespaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Transactions;
using System.Web;
using Belvalia.DataLayer;
using Belvalia.ModelLayer.Models;
using Belvalia.ValidationFramework;
using Belvalia.SharedLibrary.Resources.BusinessLayer;
using Validation = Belvalia.ValidationFramework.Validation.Reticles;

#endregion

namespace Belvalia.BusinessLayer
{
    /// <summary>
    /// The class contains all Reticles related functions
    /// </summary>
    public sealed class Reticles
    {
        #region Constructors

        /// <summary>
        /// To prevent from being instantiated
        /// </summary>
        private Reticles()
        {
        }

        #endregion

        #region Functions

        /// <summary>
        /// Inserts new reticle and returns a Boolean value to confirm the status
        /// </summary>
        /// <param name="reticleName">Name of the reticle</param>
        /// <param name="reticleImage">Image of the reticle</param>
        /// <param name="imageFile">Image file of the reticle</param>
        /// <param name="reticleDetailLink">Detail link of the reticle</param>
        /// <param name="reticleWebLink">Web link of the reticle</param>
        /// <param name="reticleTypeId">Id of the reticle type</param>
        /// <param name="rho">Rho of the reticle</param>
        /// <param name="shi">Shi of the reticle</param>
        /// <param name="physicalApplicationPath">Physical application path</param>
        /// <returns>Result of save operation</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If one or more validations failed</exception>
        public static bool InsertReticle(
            string reticleName,
            string reticleImage,
            HttpPostedFile imageFile,
            string reticleDetailLink,
            string reticleWebLink,
            Int64 reticleTypeId,
            decimal rho,
            decimal shi,
            string physicalApplicationPath)
        {
            // reticleNameValidationMessage holds the result of whichever single check ran last,
            // not only the name check, while validationMessage gathers every result through
            // Utility.GetValidationMessage.
            string reticleNameValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            reticleNameValidationMessage = Validation.ReticleNameValidate(reticleName);
            validationMessage = Utility.GetValidationMessage(
                reticleNameValidationMessage,
                validationMessage);

            // The image-name result must stay in reticleNameValidationMessage until the extension
            // test below reads it, so no other check may be placed between the two.
            reticleNameValidationMessage = Validation.ReticleImageValidate(reticleImage);
            validationMessage = Utility.GetValidationMessage(
                reticleNameValidationMessage,
                validationMessage);

            // The extension of the uploaded file is tested only when the image name itself passed,
            // so a name that already failed does not get a second message.
            if (string.IsNullOrEmpty(reticleNameValidationMessage))
            {
                // A null imageFile means no file came with the request: only the name is
                // validated, and nothing is saved after the insert.
                if (imageFile != null)
                {
                    // This tests the uploaded file's own name, while the file is saved under
                    // reticleImage. All three tests ignore case, so "a.JPG", "a.Png" and "a.gif"
                    // pass while "a.jpeg" or "a.bmp" fails. The ToLower on the first test adds
                    // nothing, since EndsWith is already case-insensitive.
                    bool isFileTypeNotAllowed = !imageFile.FileName.ToLower(CultureInfo.CurrentCulture).EndsWith(
                        ".jpg",
                        true,
                        CultureInfo.CurrentCulture)
                        && !imageFile.FileName.EndsWith(
                            ".png",
                            true,
                            CultureInfo.CurrentCulture)
                        && !imageFile.FileName.EndsWith(
                            ".gif",
                            true,
                            CultureInfo.CurrentCulture);
                    if (isFileTypeNotAllowed)
                    {
                        // The wrong-type message joins the same accumulated text as the other
                        // failures, so it is reported together with them in the one exception
                        // below.
                        reticleNameValidationMessage = ApplicationMessages.Reticles_ReticleImageFileWrongType;
                        validationMessage = Utility.GetValidationMessage(
                            reticleNameValidationMessage,
                            validationMessage);
                    }
                }
            }

            reticleNameValidationMessage = Validation.ReticleDetailLinkValidate(reticleDetailLink);
            validationMessage = Utility.GetValidationMessage(
                reticleNameValidationMessage,
                validationMessage);

            reticleNameValidationMessage = Validation.ReticleWebLinkValidate(reticleWebLink);
            validationMessage = Utility.GetValidationMessage(
                reticleNameValidationMessage,
                validationMessage);

            reticleNameValidationMessage = Validation.ReticleTypeIdValidate(reticleTypeId);
            validationMessage = Utility.GetValidationMessage(
                reticleNameValidationMessage,
                validationMessage);

            // Rho and shi are checked only by the framework validators; this class adds no range
            // of its own.
            reticleNameValidationMessage = Validation.RhoValidate(rho);
            validationMessage = Utility.GetValidationMessage(
                reticleNameValidationMessage,
                validationMessage);

            reticleNameValidationMessage = Validation.ShiValidate(shi);
            validationMessage = Utility.GetValidationMessage(
                reticleNameValidationMessage,
                validationMessage);

            // Every check above has run before this single throw. No data-layer call has been made
            // yet, so a validation failure never leaves anything written.
            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            Reticle reticle = null;

            // Name uniqueness is per reticle type: the same name may exist under different types.
            reticle = Belvalia.DataLayer.Reticles.GetReticleByReticleName(reticleName);
            if (reticle != null)
            {
                // Example: "A" exists with type 1. Inserting "A" with type 1 throws at the first
                // test. With type 2, the found reticle has another type, so
                // ReticleNameExistsForType scans all reticles for a type-2 "A", ignoring case, and
                // throws only if it finds one. Passing 0 as the excluded id leaves no reticle out
                // of the scan.
                if (reticle.ReticleTypeId == reticleTypeId || ReticleNameExistsForType(reticleName, reticleTypeId, 0))
                {
                    throw new ValidationException(ApplicationMessages.Reticles_ReticleAlreadyExists);
                }
            }

            bool isSuccessful = false;

            try
            {
                // The scope is completed only at the end, when every step below succeeded. Leaving
                // it any other way, an exception included, rolls the inserted row back.
                using (TransactionScope ts = new TransactionScope())
                {
                    Int64 reticleId = 0;

                    // The data layer returns the new reticle's id; zero or less is treated as
                    // failure and skips all folder and file work.
                    reticleId = Belvalia.DataLayer.Reticles.InsertReticle(
                        reticleName,
                        reticleImage,
                        reticleDetailLink,
                        reticleWebLink,
                        reticleTypeId,
                        rho,
                        shi);

                    if (reticleId > 0)
                    {
                        isSuccessful = true;
                    }

                    // The folders are keyed by the new id, so they can only be built after the
                    // insert. Each CreateDirectory is skipped when its folder already exists.
                    if (isSuccessful)
                    {
                        // Create uploads directory if it doesnt exist
                        if (!Directory.Exists(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId))
                        {
                            Directory.CreateDirectory(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId);
                        }

                        // Create uploads directory if it doesnt exist
                        if (!Directory.Exists(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId + @"\Image"))
                        {
                            Directory.CreateDirectory(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId + @"\Image");
                        }

                        string saveFilePath = string.Empty;

                        // reticleImage is appended exactly as given, which is why the
                        // IsInsideFolder test below matters: a name such as "..\..\x.png" would
                        // otherwise resolve outside the Image folder.
                        saveFilePath = physicalApplicationPath + @"\Uploads\Reticles\" + reticleId + @"\Image\" + reticleImage;

                        if (imageFile != null)
                        {
                            // A path that escapes the folder raises the same wrong-type message as
                            // a bad extension. The throw leaves the scope uncompleted, so the
                            // inserted row is rolled back.
                            if (!IsInsideFolder(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId + @"\Image", saveFilePath))
                            {
                                throw new ValidationException(ApplicationMessages.Reticles_ReticleImageFileWrongType);
                            }

                            // Save uploaded image
                            imageFile.SaveAs(saveFilePath);
                        }

                        // Complete is reached only after SaveAs, so a failure while saving the
                        // file also undoes the database insert.
                        ts.Complete();
                    }
                }
            }
            catch (TransactionAbortedException)
            {
                // An aborted transaction is reported as false rather than thrown. Every other
                // exception, ValidationException included, reaches the caller unchanged through
                // the rethrow below.
                return false;
            }
            catch
            {
                throw;
            }

            // False here means the data layer returned no positive id, and the scope was left
            // uncompleted.
            return isSuccessful;
        }

        /// <summary>
        /// Returns a list of all reticles
        /// </summary>
        /// <returns>A list of reticles</returns>
        public static IList<Reticle> GetAllReticles()
        {
            // Passed straight through from the data layer, with no validation or filtering.
            IList<Reticle> reticles = Belvalia.DataLayer.Reticles.GetAllReticles();

            return reticles;
        }

        /// <summary>
        /// Returns a list of all reticle types
        /// </summary>
        /// <returns>A list of reticle types</returns>
        public static IList<ReticleType> GetAllReticleTypes()
        {
            // Like GetAllReticles, a direct pass-through to the data layer.
            IList<ReticleType> reticleTypes = Belvalia.DataLayer.Reticles.GetAllReticleTypes();

            return reticleTypes;
        }

        /// <summary>
        /// Returns a list of all reticles for a scope
        /// </summary>
        /// <param name="scopeId">Scope Id to search reticles</param>
        /// <returns>A list of reticles</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If scope not found</exception>
        public static IList<ScopeReticle> GetReticlesForScope(Int64 scopeId)
        {
            string scopeIdValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            // The argument is a scope id, so it is checked with the Scopes validator rather than
            // the reticle one.
            scopeIdValidationMessage = Belvalia.ValidationFramework.Validation.Scopes.ScopeIdValidate(scopeId);
            validationMessage = Utility.GetValidationMessage(
                scopeIdValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            // The list from the data layer is returned without further checks.
            IList<ScopeReticle> reticles = Belvalia.DataLayer.Reticles.GetReticlesForScope(scopeId);

            return reticles;
        }

        /// <summary>
        /// Returns a Reticle by a given reticle Id
        /// </summary>
        /// <param name="reticleId">Id of the reticle for which to search</param>
        /// <returns>Reticle found</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If reticle not found</exception>
        public static Reticle GetReticleByReticleId(Int64 reticleId)
        {
            string reticleIdValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            reticleIdValidationMessage = Validation.ReticleIdValidate(reticleId);
            validationMessage = Utility.GetValidationMessage(
                reticleIdValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            // Whatever the data layer returns, null included, is passed back; only the validation
            // above can throw.
            Reticle reticle = Belvalia.DataLayer.Reticles.GetReticleByReticleId(reticleId);

            return reticle;
        }

        /// <summary>
        /// Deletes a reticle and returns a Boolean value to confirm the status
        /// </summary>
        /// <param name="reticleId">Id of the reticle to delete</param>
        /// <param name="physicalApplicationPath">Physical application path</param>
        /// <returns>Result of delete operation</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If validations failed</exception>
        public static bool DeleteReticle(Int64 reticleId, string physicalApplicationPath)
        {
            string reticleIdValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            reticleIdValidationMessage = Validation.ReticleIdValidate(reticleId);
            validationMessage = Utility.GetValidationMessage(
                reticleIdValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            Reticle reticle = null;

            // The row is loaded first because both its TimeModified and its stored image name are
            // needed below. A missing row throws before any transaction starts.
            reticle = Belvalia.DataLayer.Reticles.GetReticleByReticleId(reticleId);
            if (reticle == null)
            {
                throw new ValidationException(ApplicationMessages.Reticles_ReticleNotFound);
            }

            bool isSuccessful = false;

            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    int rowsAffected = 0;

                    // The loaded TimeModified is passed with the id. When no row is affected, the
                    // method returns false and the files are left alone.
                    rowsAffected = Belvalia.DataLayer.Reticles.DeleteReticle(reticleId, reticle.TimeModified);
                    if (rowsAffected > 0)
                    {
                        isSuccessful = true;
                    }

                    if (isSuccessful)
                    {
                        // Delete image
                        string deleteFilePath = string.Empty;

                        // The stored image name is deleted only when it resolves inside the
                        // reticle's Image folder and the file exists, so a missing file is not an
                        // error.
                        deleteFilePath = physicalApplicationPath + @"Uploads\Reticles\" + reticle.ReticleId + @"\Image\" + reticle.ReticleImage;

                        if (IsInsideFolder(physicalApplicationPath + @"Uploads\Reticles\" + reticle.ReticleId + @"\Image", deleteFilePath)
                            && File.Exists(deleteFilePath))
                        {
                            File.Delete(deleteFilePath);
                        }

                        // Remove image directory
                        deleteFilePath = physicalApplicationPath + @"Uploads\Reticles\" + reticle.ReticleId + @"\Image";

                        if (Directory.Exists(deleteFilePath))
                        {
                            // Both directory deletes are recursive and guarded by
                            // Directory.Exists, so leftover files or an already removed folder do
                            // not stop the delete.
                            Directory.Delete(deleteFilePath, true);
                        }

                        // Remove reticle directory
                        deleteFilePath = physicalApplicationPath + @"Uploads\Reticles\" + reticle.ReticleId;

                        if (Directory.Exists(deleteFilePath))
                        {
                            Directory.Delete(deleteFilePath, true);
                        }

                        // Complete runs after the folders are removed, so an IO exception while
                        // deleting them rolls the row deletion back.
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
        /// Updates a reticle and returns a Boolean value to confirm the status
        /// </summary>
        /// <param name="reticleId">Id of the reticle to update</param>
        /// <param name="reticleName">Name of the reticle</param>
        /// <param name="reticleImage">Image of the reticle</param>
        /// <param name="imageFile">Image file of the reticle</param>
        /// <param name="reticleDetailLink">Detail link of the reticle</param>
        /// <param name="reticleWebLink">Web link of the reticle</param>
        /// <param name="reticleTypeId">Id of the reticle type</param>
        /// <param name="rho">Rho of the reticle</param>
        /// <param name="shi">Shi of the reticle</param>
        /// <param name="physicalApplicationPath">Physical application path</param>
        /// <returns>Result of update operation</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If one or more validations failed</exception>
        public static bool UpdateReticle(
            Int64 reticleId,
            string reticleName,
            string reticleImage,
            HttpPostedFile imageFile,
            string reticleDetailLink,
            string reticleWebLink,
            Int64 reticleTypeId,
            decimal rho,
            decimal shi,
            string physicalApplicationPath)
        {
            // As in InsertReticle, one variable carries each single check's result in turn while
            // validationMessage gathers them all.
            string reticleIdValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            reticleIdValidationMessage = Validation.ReticleIdValidate(reticleId);
            validationMessage = Utility.GetValidationMessage(
                reticleIdValidationMessage,
                validationMessage);

            reticleIdValidationMessage = Validation.ReticleNameValidate(reticleName);
            validationMessage = Utility.GetValidationMessage(
                reticleIdValidationMessage,
                validationMessage);

            // An empty reticleImage means keep the current image. Its name is not validated, no
            // uploaded file is checked, and later no file is saved even if one was sent.
            if (!string.IsNullOrEmpty(reticleImage))
            {
                reticleIdValidationMessage = Validation.ReticleImageValidate(reticleImage);
                validationMessage = Utility.GetValidationMessage(
                    reticleIdValidationMessage,
                    validationMessage);

                // As on insert, the uploaded file's extension is tested only when the new image
                // name passed its own check.
                if (string.IsNullOrEmpty(reticleIdValidationMessage))
                {
                    if (imageFile != null)
                    {
                        // The case-insensitive test is the same as in InsertReticle: only .jpg,
                        // .png and .gif file names pass.
                        bool isFileTypeNotAllowed = !imageFile.FileName.ToLower(CultureInfo.CurrentCulture).EndsWith(
                            ".jpg",
                            true,
                            CultureInfo.CurrentCulture) 
                            && !imageFile.FileName.EndsWith(
                                ".png",
                                true,
                                CultureInfo.CurrentCulture)
                            && !imageFile.FileName.EndsWith(
                                ".gif",
                                true,
                                CultureInfo.CurrentCulture);
                        if (isFileTypeNotAllowed)
                        {
                            reticleIdValidationMessage = ApplicationMessages.Reticles_ReticleImageFileWrongType;
                            validationMessage = Utility.GetValidationMessage(
                                reticleIdValidationMessage,
                                validationMessage);
                        }
                    }
                }
            }

            reticleIdValidationMessage = Validation.ReticleDetailLinkValidate(reticleDetailLink);
            validationMessage = Utility.GetValidationMessage(
                reticleIdValidationMessage,
                validationMessage);

            reticleIdValidationMessage = Validation.ReticleWebLinkValidate(reticleWebLink);
            validationMessage = Utility.GetValidationMessage(
                reticleIdValidationMessage,
                validationMessage);

            reticleIdValidationMessage = Validation.ReticleTypeIdValidate(reticleTypeId);
            validationMessage = Utility.GetValidationMessage(
                reticleIdValidationMessage,
                validationMessage);

            reticleIdValidationMessage = Validation.RhoValidate(rho);
            validationMessage = Utility.GetValidationMessage(
                reticleIdValidationMessage,
                validationMessage);

            reticleIdValidationMessage = Validation.ShiValidate(shi);
            validationMessage = Utility.GetValidationMessage(
                reticleIdValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            Reticle reticle = null;

            reticle = Belvalia.DataLayer.Reticles.GetReticleByReticleName(reticleName);
            if (reticle != null)
            {
                // Example: reticle 5 is renamed "A", which reticle 7 holds under type 2. If 5
                // becomes type 2, the inner test throws. If 5 becomes type 3, it throws only when
                // the scan finds another type-3 "A". When the lookup returns reticle 5 itself,
                // only the scan, which skips id 5, can cause a throw.
                if (reticle.ReticleId != reticleId || ReticleNameExistsForType(reticleName, reticleTypeId, reticleId))
                {
                    if (reticle.ReticleTypeId == reticleTypeId || ReticleNameExistsForType(reticleName, reticleTypeId, reticleId))
                    {
                        throw new ValidationException(ApplicationMessages.Reticles_ReticleAlreadyExists);
                    }
                }
            }

            // The variable is reloaded by id after the name check, so the TimeModified and image
            // name used below belong to the reticle being updated, not to the one found by name.
            reticle = Belvalia.DataLayer.Reticles.GetReticleByReticleId(reticleId);
            if (reticle == null)
            {
                throw new ValidationException(ApplicationMessages.Reticles_ReticleNotFound);
            }

            bool isSuccessful = false;

            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    int rowsAffected = 0;

                    // tReticleImage is the name the database will store: the new name if one was
                    // given, otherwise the current one. oldReticleImage keeps the current name for
                    // the file deletion below.
                    string tReticleImage = reticleImage;
                    string oldReticleImage = reticle.ReticleImage;
                    if (string.IsNullOrEmpty(reticleImage))
                    {
                        tReticleImage = reticle.ReticleImage;
                    }

                    // Every field is written, so callers must pass current values for fields they
                    // do not mean to change; only the image name has a keep-current rule.
                    rowsAffected = Belvalia.DataLayer.Reticles.UpdateReticle(
                        reticleId,
                        reticleName,
                        tReticleImage,
                        reticleDetailLink,
                        reticleWebLink,
                        reticleTypeId,
                        rho,
                        shi,
                        reticle.TimeModified);

                    if (rowsAffected > 0)
                    {
                        isSuccessful = true;
                    }

                    if (isSuccessful)
                    {
                        // All folder and file work is skipped when no new image name was given.
                        if (!string.IsNullOrEmpty(reticleImage))
                        {
                            // Create uploads directory if it doesnt exist
                            if (!Directory.Exists(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId))
                            {
                                Directory.CreateDirectory(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId);
                            }

                            // Create uploads directory if it doesnt exist
                            if (!Directory.Exists(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId + @"\Image"))
                            {
                                Directory.CreateDirectory(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId + @"\Image");
                            }

                            string saveFilePath = string.Empty;
                            // The save path uses the new name. Its IsInsideFolder test below
                            // applies only when a file is actually to be written.
                            saveFilePath = physicalApplicationPath + @"\Uploads\Reticles\" + reticleId + @"\Image\" + reticleImage;

                            if (imageFile != null
                                && !IsInsideFolder(physicalApplicationPath + @"\Uploads\Reticles\" + reticleId + @"\Image", saveFilePath))
                            {
                                // The throw leaves the scope uncompleted, so the row update is
                                // rolled back.
                                throw new ValidationException(ApplicationMessages.Reticles_ReticleImageFileWrongType);
                            }

                            // The old file is removed only when a file is uploaded under another
                            // name. Uploading under the same name overwrites the file through SaveAs
                            // instead.
                            if (imageFile != null && oldReticleImage != tReticleImage)
                            {
                                string deleteFilePath = string.Empty;

                                // reticle.ReticleId equals reticleId after the reload above. The
                                // old path is guarded by IsInsideFolder and File.Exists, as in
                                // DeleteReticle. Because the comparison above is ordinal, a name
                                // differing only in case also triggers this delete before SaveAs
                                // writes the new file.
                                deleteFilePath = physicalApplicationPath + @"Uploads\Reticles\" + reticle.ReticleId + @"\Image\" + oldReticleImage;

                                if (IsInsideFolder(physicalApplicationPath + @"Uploads\Reticles\" + reticle.ReticleId + @"\Image", deleteFilePath)
                                    && File.Exists(deleteFilePath))
                                {
                                    File.Delete(deleteFilePath);
                                }
                            }

                            // A new name with no uploaded file only renames the reference in the
                            // database: no file is written and the old one stays.
                            if (imageFile != null)
                            {
                                // Save uploaded image
                                imageFile.SaveAs(saveFilePath);
                            }
                        }

                        // Complete runs after any file change, so an exception from Delete or
                        // SaveAs rolls back the row update.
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
        /// Deletes a reticle from scope and returns a Boolean value to confirm the status
        /// </summary>
        /// <param name="scopeId">Id of the scope</param>
        /// <param name="reticleId">Id of the reticle to delete</param>
        /// <returns>Result of delete operation</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If validations failed</exception>
        public static bool DeleteScopeReticle(Int64 scopeId, Int64 reticleId)
        {
            string validationMessage = string.Empty;
            string validationMessageTemp = string.Empty;

            // The scope id uses the Scopes validator and the reticle id uses the Reticles one;
            // both run before the single throw.
            validationMessageTemp = Belvalia.ValidationFramework.Validation.Scopes.ScopeIdValidate(scopeId);
            validationMessage = Utility.GetValidationMessage(
                validationMessageTemp,
                validationMessage);

            validationMessageTemp = Validation.ReticleIdValidate(reticleId);
            validationMessage = Utility.GetValidationMessage(
                validationMessageTemp,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            ScopeReticle scopeReticle = null;

            // The link row is loaded for its TimeModified. A missing link throws instead of
            // returning false.
            scopeReticle = Belvalia.DataLayer.Reticles.GetScopeReticleByScopeIdAndReticleId(scopeId, reticleId);
            if (scopeReticle == null)
            {
                throw new ValidationException(ApplicationMessages.Reticles_ScopeReticleNotFound);
            }

            bool isSuccessful = false;

            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    int rowsAffected = 0;

                    // Zero rows affected returns false with the scope left uncompleted.
                    rowsAffected = Belvalia.DataLayer.Reticles.DeleteScopeReticle(scopeId, reticleId, scopeReticle.TimeModified);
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
        /// Returns a reticle for a scope, search is performed on scope id and reticle id
        /// </summary>
        /// <param name="scopeId">Scope Id to search reticle</param>
        /// <param name="reticleId">Reticle Id to search scope</param>
        /// <returns>A scope reticle</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If scope not found, If reticle not found</exception>
        public static ScopeReticle GetScopeReticleByScopeIdAndReticleId(Int64 scopeId, Int64 reticleId)
        {
            string validationMessage = string.Empty;
            string validationMessageTemp = string.Empty;

            validationMessageTemp = Belvalia.ValidationFramework.Validation.Scopes.ScopeIdValidate(scopeId);
            validationMessage = Utility.GetValidationMessage(
                validationMessageTemp,
                validationMessage);

            validationMessageTemp = Validation.ReticleIdValidate(reticleId);
            validationMessage = Utility.GetValidationMessage(
                validationMessageTemp,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            // Returned as is, null included; unlike DeleteScopeReticle, a missing link does not
            // throw here.
            ScopeReticle scopeReticle = Belvalia.DataLayer.Reticles.GetScopeReticleByScopeIdAndReticleId(scopeId, reticleId);

            return scopeReticle;
        }

        /// <summary>
        /// Inserts new scope reticle and returns a Boolean value to confirm the status
        /// </summary>
        /// <param name="scopeId">Id of the scope</param>
        /// <param name="reticleId">Id of the reticle</param>
        /// <returns>Result of save operation</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If one or more validations failed</exception>
        public static bool InsertScopeReticle(Int64 scopeId, Int64 reticleId)
        {
            string validationMessage = string.Empty;
            string validationMessageTemp = string.Empty;

            validationMessageTemp = Belvalia.ValidationFramework.Validation.Scopes.ScopeIdValidate(scopeId);
            validationMessage = Utility.GetValidationMessage(
                validationMessageTemp,
                validationMessage);

            validationMessageTemp = Validation.ReticleIdValidate(reticleId);
            validationMessage = Utility.GetValidationMessage(
                validationMessageTemp,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            bool isSuccessful = false;

            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    int rowsAffected = 0;

                    // After validation, the pair goes straight to the data layer; only a positive
                    // row count completes the scope.
                    rowsAffected = Belvalia.DataLayer.Reticles.InsertScopeReticle(scopeId, reticleId);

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
        /// Returns a Reticle by a given reticle name
        /// </summary>
        /// <param name="reticleName">Name of the reticle for which to search</param>
        /// <returns>Reticle found</returns>
        /// <exception cref="Belvalia.ValidationFramework.ValidationException">If reticle not found</exception>
        public static Reticle GetReticleByReticleName(string reticleName)
        {
            string reticleNameValidationMessage = string.Empty;
            string validationMessage = string.Empty;

            reticleNameValidationMessage = Validation.ReticleNameValidate(reticleName);
            validationMessage = Utility.GetValidationMessage(
                reticleNameValidationMessage,
                validationMessage);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationException(validationMessage);
            }

            // Returned as is, null when no reticle has the name. InsertReticle and UpdateReticle
            // call the data layer directly for this lookup rather than through this method.
            Reticle reticle = Belvalia.DataLayer.Reticles.GetReticleByReticleName(reticleName);

            return reticle;
        }

        /// <summary>
        /// Checks whether a file path resolves to a location inside the given folder
        /// </summary>
        /// <param name="folderPath">Folder that must contain the file</param>
        /// <param name="filePath">Path of the file</param>
        /// <returns>True if the file lies inside the folder</returns>
        private static bool IsInsideFolder(string folderPath, string filePath)
        {
            // Example: folder C:\app\Uploads\Reticles\5\Image becomes
            // "C:\app\Uploads\Reticles\5\Image\" after trimming and appending one separator, so
            // C:\app\Uploads\Reticles\5\ImageOld\x.png no longer matches as a prefix. A file path
            // of ...\Image\..\x.png resolves to ...\5\x.png and fails.
            string folder = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string file = Path.GetFullPath(filePath);

            // The prefix test ignores case. The length test rejects a path that resolves to the
            // folder itself.
            return file.StartsWith(folder, StringComparison.OrdinalIgnoreCase) && file.Length > folder.Length;
        }

        /// <summary>
        /// Checks whether another reticle of the given type already uses the given name
        /// </summary>
        /// <param name="reticleName">Name of the reticle</param>
        /// <param name="reticleTypeId">Id of the reticle type</param>
        /// <param name="excludedReticleId">Id of a reticle to ignore</param>
        /// <returns>True if such a reticle exists</returns>
        private static bool ReticleNameExistsForType(string reticleName, Int64 reticleTypeId, Int64 excludedReticleId)
        {
            // Loads every reticle on each call and compares in memory, ignoring case in names, so
            // "abc" and "ABC" clash under one type. UpdateReticle passes its own id as
            // excludedReticleId; InsertReticle passes 0, which excludes nothing while ids are
            // positive.
            foreach (Reticle existingReticle in Belvalia.DataLayer.Reticles.GetAllReticles())
            {
                if (existingReticle.ReticleId != excludedReticleId
                    && existingReticle.ReticleTypeId == reticleTypeId
                    && string.Equals(existingReticle.ReticleName, reticleName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
