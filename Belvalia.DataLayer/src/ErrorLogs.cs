/*
 * Wraps the four error-log stored procedures as static calls, so callers never handle connections
 * or commands. Each method checks its input, builds its SqlParameter array, opens its own
 * SqlConnection inside a using block and passes the procedure name and parameters to
 * SqlServerHelper, which runs the command. No state is kept between calls and no call order is
 * required. Inserting uses SqlServerHelper.ConnectionString, while reading and deleting use
 * AdminConnectionString. The read methods build an ErrorLog from each row, looking up its columns
 * by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

using Belvalia.ModelLayer.Models;

namespace Belvalia.DataLayer
{
    /// <summary>
    /// This class is used to insert and select from the ErrorLogs table
    /// </summary>
    public sealed class ErrorLogs
    {
        /// <summary>
        /// Names of the stored procedures, run with CommandType.StoredProcedure; they stay private
        /// because only this class calls them.
        /// </summary>
        private const String ProcedureGetErrorLogByErrorLogId   = "GetErrorLogByErrorLogId";
        private const String ProcedureInsertErrorLog            = "InsertErrorLog";
        private const String ProcedureGetAllErrorLogs           = "GetAllErrorLogs";
        private const String ProcedureDeleteAllErrorLogs        = "DeleteAllErrorLogs";

        /// <summary>
        /// SqlClient binds stored procedure parameters by name, so each of these must match a
        /// parameter the procedure declares.
        /// </summary>
        public const String ParameterErrorLogIdIn   = "@errorLogId_in";
        public const String ParameterErrorTextIn    = "@errorText_in";
        public const String ParameterIPAddressIn    = "@ipAddress_in";
        public const String ParameterBrowserTypeIn  = "@browserType_in";
        public const String ParameterErrorTypeIn    = "@errorType_in";

        /// <summary>
        /// Used to index the reader by name; if a column is missing from the procedure's result
        /// set, the indexer throws IndexOutOfRangeException.
        /// </summary>
        public const String ColumnErrorDate     = "ErrorDate";
        public const String ColumnIPAddress     = "IPAddress";
        public const String ColumnBrowserType   = "BrowserType";
        public const String ColumnErrorType     = "ErrorType";
        public const String ColumnErrorLogId    = "ErrorLogId";
        public const String ColumnErrorText     = "ErrorText";

        /// <summary>
        /// The private constructor blocks instances; every member is static.
        /// </summary>
        private ErrorLogs() { }

        
        /// <summary>
        /// Insert a new ErrorLog into the ErrorLogs table
        /// </summary>
        /// <param name="ipAddress">The IP Address of the visitor as a string</param>
        /// <param name="browserType">The browser type of the visitor as a string</param>
        /// <param name="systemErrorType">The system error type as a string</param>
        /// <param name="errorText">The error text as a string</param>
        /// <returns>An int showing the number of rows added</returns>
        public static Int32 InsertErrorLog(String ipAddress, String browserType, String systemErrorType, String errorText)
        {
            // Stays 0 when a guard rejects the input, so a 0 result covers both missing input and
            // nothing inserted.
            Int32 returnValue = 0;
            
            if (String.IsNullOrEmpty(ipAddress)) { return returnValue; }
            if (String.IsNullOrEmpty(browserType)) { return returnValue; }
            if (String.IsNullOrEmpty(systemErrorType)) { return returnValue; }
            if (String.IsNullOrEmpty(errorText)) { return returnValue; }

            // One slot per argument, filled in order as counter goes from 0 to 3; adding a
            // parameter means enlarging the array as well.
            SqlParameter[] parameters   = new SqlParameter[4];
            Int32 counter               = 0;

            counter = 0;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterIPAddressIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.VarChar;
            parameters[counter].Value = ipAddress;

            counter++;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterBrowserTypeIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.VarChar;
            parameters[counter].Value = browserType;

            counter++;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterErrorTypeIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.VarChar;
            parameters[counter].Value = systemErrorType;

            counter++;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterErrorTextIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.VarChar;
            parameters[counter].Value = errorText;

            // The bare throw rethrows the original exception with its stack trace, so failures
            // from Open or from running the procedure reach the caller unchanged.
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.ConnectionString))
                {
                    sqlConnection.Open();

                    // The result is whatever SqlServerHelper.ExecuteNonQuery reports for the
                    // procedure.
                    returnValue = SqlServerHelper.ExecuteNonQuery(sqlConnection, CommandType.StoredProcedure, ProcedureInsertErrorLog, parameters);

                    return returnValue;
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Get all ErrorLogs from the ErrorLogs table
        /// </summary>
        /// <returns>An IList of ErrorLog objects containg all errors</returns>
        public static IList<ErrorLog> GetAllErrorLogs()
        {
            try
            {
                // Reading uses the admin connection string rather than the one used for inserting.
                using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    sqlConnection.Open();

                    // Created before any row is read, so an empty table yields an empty list, not
                    // null.
                    IList<ErrorLog> errorLogs   = new List<ErrorLog>();
                    ErrorLog errorLog           = null;

                    using (SqlDataReader reader = SqlServerHelper.ExecuteReader(sqlConnection, CommandType.StoredProcedure, ProcedureGetAllErrorLogs))
                    {
                        while (reader.Read())
                        {
                            // The id goes through Convert.ToInt64, so an int or bigint column both
                            // fit. ErrorDate is cast directly, so a NULL date (DBNull) throws
                            // InvalidCastException. The text columns use ToString, which turns
                            // DBNull into an empty string.
                            errorLog = new ErrorLog(Convert.ToInt64(reader[ColumnErrorLogId], CultureInfo.InvariantCulture), (DateTime)reader[ColumnErrorDate], reader[ColumnIPAddress].ToString(), reader[ColumnBrowserType].ToString(), reader[ColumnErrorType].ToString(), reader[ColumnErrorText].ToString());
                            errorLogs.Add(errorLog);
                        }

                        return errorLogs;
                    }
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Delete all ErrorLogs from the ErrorLogs table
        /// </summary>
        /// <returns>An int showing the number of rows affected</returns>
        public static Int32 DeleteAllErrorLogs()
        {
            Int32 affectedRows = 0;

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    sqlConnection.Open();

                    // Takes no parameters; the count returned is whatever
                    // SqlServerHelper.ExecuteNonQuery reports.
                    affectedRows = SqlServerHelper.ExecuteNonQuery(sqlConnection, CommandType.StoredProcedure, ProcedureDeleteAllErrorLogs);

                    return affectedRows;
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Get a specific ErrorLog by errorLogId
        /// </summary>
        /// <param name="errorLogId">The errorLogId of the error being searched for</param>
        /// <returns>The ErrorLog object of the error (if it exists)</returns>
        public static ErrorLog GetErrorLogByErrorLogId(Int64 errorLogId)
        {
            // A zero or negative id returns null without touching the database, the same result as
            // an id with no row.
            if (errorLogId <= 0) { return null; }

            SqlParameter[] parameters   = new SqlParameter[1];
            Int32 counter               = 0;

            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterErrorLogIdIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.Int;
            parameters[counter].Value = errorLogId;

            // There is no try/catch here, but exceptions still propagate to the caller just as in
            // the other methods.
            using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString))
            {
                sqlConnection.Open();

                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(sqlConnection, CommandType.StoredProcedure, ProcedureGetErrorLogByErrorLogId, parameters))
                {
                    // Only the first row is read; any further rows are ignored, and an empty
                    // result gives null.
                    if (reader.Read())
                    {
                        return new ErrorLog(Convert.ToInt64(reader[ColumnErrorLogId], CultureInfo.InvariantCulture), (DateTime)reader[ColumnErrorDate], reader[ColumnIPAddress].ToString(), reader[ColumnBrowserType].ToString(), reader[ColumnErrorType].ToString(), reader[ColumnErrorText].ToString());
                    }

                    return null;
                }
            }
        }
    }
}
