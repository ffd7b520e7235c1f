/*
 * Business-layer entry points for error log records: inputs are checked first, then the work goes
 * to the ErrorLogsAccess data layer. Each write runs inside a TransactionScope and is committed
 * only when the data call reports at least one affected row. Otherwise the scope is disposed
 * without Complete and the work rolls back. Reads pass straight through, and the lookup by id
 * checks the id first.
 */
using System.Collections.Generic;
using Belvalia.ModelLayer.Models;
using Belvalia.DataLayer;
using Belvalia.ValidationFramework.Validation;
using Belvalia.ValidationFramework;
using System.Transactions;
using ErrorLogsValidation = Belvalia.ValidationFramework.Validation.ErrorLogs;
using ErrorLogsAccess = Belvalia.DataLayer.ErrorLogs;

namespace Belvalia.BusinessLayer
{
    /// <summary>
    /// Holds only static methods; the private constructor stops callers from creating instances.
    /// </summary>
    public sealed class ErrorLogs
    {
        private ErrorLogs()
        {
        }

        /// <summary>
        /// Returns true only when the insert affects rows and the scope is completed. Zero rows or
        /// an aborted transaction gives false, and any other exception reaches the caller.
        /// </summary>
        public static bool InsertErrorLog(string ipAddress, string browserType, string systemErrorType, string errorText)
        {
            string validateResult = string.Empty;
            string validateMessage = string.Empty;

            //Validation...
            validateResult = ErrorLogsValidation.IPAddressValidate(ipAddress);
            // The running message is passed back in on each call, so the outcome of all four
            // checks is gathered before any decision to throw.
            validateMessage = Utility.GetValidationMessage(validateResult, validateMessage);

            validateResult = ErrorLogsValidation.BrowserTypeValidate(browserType);
            validateMessage = Utility.GetValidationMessage(validateResult, validateMessage);

            validateResult = ErrorLogsValidation.ErrorTypeValidate(systemErrorType);
            validateMessage = Utility.GetValidationMessage(validateResult, validateMessage);

            validateResult = ErrorLogsValidation.ErrorTextValidate(errorText);
            validateMessage = Utility.GetValidationMessage(validateResult, validateMessage);

            // Any non-empty message stops the call here, before a transaction is opened or the
            // database is touched.
            if (!string.IsNullOrEmpty(validateMessage))
            {
                throw new ValidationException(validateMessage);
            }

            bool _returnValue = false;

            try
            {
                using (TransactionScope _transactionScope = new TransactionScope())
                {
                    int _rowEffected = 0;
                    _rowEffected = ErrorLogsAccess.InsertErrorLog(ipAddress, browserType, systemErrorType, errorText);

                    // For example, 0 rows leaves the result false, so Complete is skipped and
                    // disposal rolls the insert back.
                    if (_rowEffected > 0)
                    {
                        _returnValue = true;
                    }

                    if (_returnValue)
                        _transactionScope.Complete();
                }   //TransactionScope will dispose and rollback if transaction is not completed. rollback includes nested TransactionScope
            }
            catch (TransactionAbortedException)
            {
                // An abort raised when the scope commits or disposes is reported as a plain
                // failure rather than rethrown.
                return false;
            }
            catch
            {
                throw;
            }

            return _returnValue;
        }

        public static IList<ErrorLog> GetAllErrorLogs()
        {
            // No validation or transaction is used here; the list is returned as the data layer
            // gives it.
            IList<ErrorLog> _data = ErrorLogsAccess.GetAllErrorLogs();

            return _data;
        }

        public static bool DeleteAllErrorLogs()
        {
            bool _returnValue = false;

            try
            {
                using (TransactionScope _transactionScope = new TransactionScope())
                {
                    int _rowEffected = 0;
                    _rowEffected = ErrorLogsAccess.DeleteAllErrorLogs();

                    // An empty table deletes 0 rows, so this returns false even when nothing went
                    // wrong.
                    if (_rowEffected > 0)
                    {
                        _returnValue = true;
                    }

                    if (_returnValue)
                        _transactionScope.Complete();
                }   //TransactionScope will dispose and rollback if transaction is not completed. rollback includes nested TransactionScope
            }
            catch (TransactionAbortedException)
            {
                return false;
            }
            catch
            {
                throw;
            }

            return _returnValue;
        }

        public static ErrorLog GetErrorLogByErrorLogId(long errorLogId)
        {
            string validateResult = string.Empty;
            string validateMessage = string.Empty;

            //Validation...
            validateResult = ErrorLogsValidation.ErrorLogIdValidate(errorLogId);
            // Only the id is checked, and the same message gathering as in InsertErrorLog is used.
            validateMessage = Utility.GetValidationMessage(validateResult, validateMessage);

            if (!string.IsNullOrEmpty(validateMessage))
            {
                throw new ValidationException(validateMessage);
            }

            ErrorLog _data = ErrorLogsAccess.GetErrorLogByErrorLogId(errorLogId);

            return _data;
        }
    }
}
