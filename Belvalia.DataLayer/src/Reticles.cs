/*
 * Wraps the reticle stored procedures behind static methods. Each method checks its arguments,
 * builds a SqlParameter array, opens its own SqlConnection and maps result rows to Reticle,
 * ReticleType or ScopeReticle models. Inserts, updates and deletes, including the scope-reticle
 * link rows, connect with SqlServerHelper.AdminConnectionString, while most reads use
 * SqlServerHelper.ConnectionString. No state is shared between calls because every connection is
 * created and disposed inside one method. Read methods turn the binary TimeModified column into a
 * string with SqlServerHelper.ConvertByteArrayToString, and the update and delete methods expect
 * that same string back, converting it to bytes with ConvertStringToByteArray. Invalid arguments
 * do not raise exceptions: writes return 0 and single-row or scoped reads return null without
 * touching the database.
 */
using Belvalia.ModelLayer.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Belvalia.DataLayer
{
    /// <summary>
    /// Reticle data layer
    /// </summary>
    public sealed class Reticles
    {
        #region Private Constants
        /// <summary>
        /// Stored Procedure that retrieves all the reticle types from the database.
        /// </summary>
        private const string ProcedureGetAllReticleTypes = "GetAllReticleTypes";

        /// <summary>
        /// Stored Procedure that retrieves all the reticles from the database.
        /// </summary>
        private const string ProcedureGetAllReticles = "GetAllReticles";

        /// <summary>
        /// Stored Procedure that retrieves all the reticles for a scope from the database.
        /// </summary>
        private const string ProcedureGetReticlesForScope = "GetReticlesForScope";

        /// <summary>
        /// Stored Procedure that retrieves a single reticle by reticle name from the database.
        /// </summary>
        private const string ProcedureGetReticleByReticleName = "GetReticleByReticleName";

        /// <summary>
        /// Stored Procedure that retrieves a single reticle by reticle Id from the database.
        /// </summary>
        private const string ProcedureGetReticleByReticleId = "GetReticleByReticleId";

        /// <summary>
        /// Stored Procedure inserts an reticle into the database.
        /// </summary>
        private const string ProcedureInsertReticle = "InsertReticle";

        /// <summary>
        /// Stored Procedure deletes an reticle from the database.
        /// </summary>
        private const string ProcedureDeleteReticle = "DeleteReticle";

        /// <summary>
        /// Stored Procedure updates an reticle from the database.
        /// </summary>
        private const string ProcedureUpdateReticle = "UpdateReticle";

        /// <summary>
        /// Stored Procedure deletes an Scopereticle from the database.
        /// </summary>
        private const string ProcedureDeleteScopeReticle = "DeleteScopeReticle";

        /// <summary>
        /// Stored Procedure inserts an Scopereticle into the database.
        /// </summary>
        private const string ProcedureInsertScopeReticle = "InsertScopeReticle";

        /// <summary>
        /// Stored Procedure that gets a row from the ScopeReticle table by ScopeId and ReticleId.
        /// </summary>
        private const string ProcedureGetScopeReticleByScopeIdAndReticleId = "GetScopeReticleByScopeIdAndReticleId";
        #endregion Private Constants

        #region Public Constants
        /// <summary>
        /// Stored Procedure output parameter name for Id of inserted row.
        /// </summary>
        public const string ParameterReticleIdOut = "@reticleId_out";

        /// <summary>
        /// Stored Procedure input parameter name for scope id.
        /// </summary>
        public const string ParameterScopeIdIn = "@scopeId_in";

        /// <summary>
        /// Stored Procedure input parameter name for Id.
        /// </summary>
        public const string ParameterReticleIdIn = "@reticleId_in";

        /// <summary>
        /// Stored Procedure input parameter name for reticle name.
        /// </summary>
        public const string ParameterReticleNameIn = "@reticleName_in";

        /// <summary>
        /// Stored Procedure input parameter name for reticle image.
        /// </summary>
        public const string ParameterReticleImageIn = "@reticleImage_in";

        /// <summary>
        /// Stored Procedure input parameter name for detail link.
        /// </summary>
        public const string ParameterReticleDetailLinkIn = "@reticleDetailLink_in";

        /// <summary>
        /// Stored Procedure input parameter name for web link.
        /// </summary>
        public const string ParameterReticleWebLinkIn = "@reticleWebLink_in";

        /// <summary>
        /// Stored Procedure input parameter name for reticle Type Id.
        /// </summary>
        public const string ParameterReticleTypeIdIn = "@reticleTypeId_in";

        /// <summary>
        /// Stored Procedure input parameter name for rho.
        /// </summary>
        public const string ParameterRhoIn = "@rho_in";

        /// <summary>
        /// Stored Procedure input parameter name for shi.
        /// </summary>
        public const string ParameterShiIn = "@shi_in";

        /// <summary>
        /// Stored Procedure input parameter name for modified date.
        /// </summary>
        public const string ParameterTimeModifiedIn = "@timeModified_in";

        /// <summary>
        /// Stored Procedure output column name for ReticleId.
        /// </summary>
        public const string ColumnReticleId = "ReticleId";

        /// <summary>
        /// Stored Procedure output column name for ReticleName.
        /// </summary>
        public const string ColumnReticleName = "ReticleName";

        /// <summary>
        /// Stored Procedure output column name for ReticleImage.
        /// </summary>
        public const string ColumnReticleImage = "ReticleImage";

        /// <summary>
        /// Stored Procedure output column name for ReticleDetailLink.
        /// </summary>
        public const string ColumnReticleDetailLink = "ReticleDetailLink";

        /// <summary>
        /// Stored Procedure output column name for ReticleWebLink.
        /// </summary>
        public const string ColumnReticleWebLink = "ReticleWebLink";

        /// <summary>
        /// Stored Procedure output column name for Rho.
        /// </summary>
        public const string ColumnRho = "Rho";

        /// <summary>
        /// Stored Procedure output column name for Shi.
        /// </summary>
        public const string ColumnShi = "Shi";

        /// <summary>
        /// Stored Procedure output column name for TimeModified.
        /// </summary>
        public const string ColumnTimeModified = "TimeModified";

        /// <summary>
        /// Stored Procedure output column name for ReticleTypeId.
        /// </summary>
        public const string ColumnReticleTypeId = "ReticleTypeId";

        /// <summary>
        /// Stored Procedure output column name for ReticleType.
        /// </summary>
        public const string ColumnReticleType = "ReticleType";

        #endregion Public Constants

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the Reticles class.
        /// </summary>
        private Reticles() { }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Inserts a new reticle into the database.
        /// </summary>
        /// <param name="reticleName">reticle name to add.</param>
        /// <param name="reticleImage">image name to add.</param>
        /// <param name="reticleDetailLink">reticle detail link to add.</param>
        /// <param name="reticleWebLink">reticle web link to add.</param>
        /// <param name="reticleTypeId">reticle type id to add.</param>
        /// <param name="rho">rho to add.</param>
        /// <param name="shi">shi to add.</param>
        /// <returns>id of the inserted reticle</returns>
        public static long InsertReticle(string reticleName, string reticleImage, string reticleDetailLink, string reticleWebLink, long reticleTypeId, decimal rho, decimal shi)
        {
            // Stays 0 when any check below fails, so 0 tells the caller nothing was inserted; a
            // successful call returns the id read back from the output parameter.
            long insertedId = 0;
            // The four strings are rejected only when null or empty; a whitespace-only string such
            // as " " passes and is sent as it is.
            if (String.IsNullOrEmpty(reticleName))
            {
                return insertedId;
            }

            if (String.IsNullOrEmpty(reticleImage))
            {
                return insertedId;
            }

            if (String.IsNullOrEmpty(reticleDetailLink))
            {
                return insertedId;
            }

            // Each check returns on the first failure, so the caller cannot tell which argument
            // was rejected, only that 0 came back.
            if (String.IsNullOrEmpty(reticleWebLink))
            {
                return insertedId;
            }

            // Zero is accepted for rho and shi; only negative values such as -0.5 make the method
            // return 0 before any database work.
            if (rho < 0)
            {
                return insertedId;
            }

            if (shi < 0)
            {
                return insertedId;
            }

            // The type id must be positive; 0 and negative ids are rejected.
            if (reticleTypeId <= 0)
            {
                return insertedId;
            }

            // Eight slots: the seven inputs in the order filled below and the output id in the
            // last slot, index 7, which the read after execution depends on.
            SqlParameter[] param = new SqlParameter[8];
            int paramCount = 0;

            paramCount = 0;

            // Each parameter takes its name from the public constants, and these names must match
            // the names the stored procedure declares.
            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleNameIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.VarChar;
            // The name is sent as VarChar with no Size set, so the parameter length is inferred
            // from the string's length.
            param[paramCount].Value = reticleName;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleImageIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.VarChar;
            param[paramCount].Value = reticleImage;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleDetailLinkIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.VarChar;
            param[paramCount].Value = reticleDetailLink;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleWebLinkIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.VarChar;
            param[paramCount].Value = reticleWebLink;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleTypeIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = reticleTypeId;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterRhoIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Decimal;
            param[paramCount].Value = rho;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterShiIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Decimal;
            param[paramCount].Value = shi;

            paramCount += 1;

            // The output parameter gets no Value here; after ExecuteNonQuery, the procedure's
            // output is read from param[7].Value.
            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleIdOut;
            param[paramCount].Direction = ParameterDirection.Output;
            param[paramCount].SqlDbType = SqlDbType.Int;

            // The catch below rethrows with a bare throw, so callers see the original exception
            // and stack trace; errors from opening the connection or running the procedure are not
            // turned into a 0 result.
            try
            {
                // Opened with the admin connection string, as in every write method here; the
                // using block disposes the connection on return or on an exception.
                using (SqlConnection conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    conn.Open();

                    // The helper's return value is ignored here; success is judged only by the
                    // output id read next.
                    SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureInsertReticle, param);

                    // Index 7 is the output parameter built last above; if parameters are added or
                    // reordered, this index must still point at the output parameter.
                    insertedId = Convert.ToInt64(param[7].Value, System.Globalization.CultureInfo.CurrentCulture);

                    return insertedId;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all the reticle types available.
        /// </summary>
        /// <returns>collection of reticle types.</returns>
        public static IList<ReticleType> GetAllReticleTypes()
        {
            // Returns every row of the procedure as a ReticleType, or an empty list when there are
            // no rows; when it returns normally, the result is never null.
            try
            {
                // Declared outside the inner try so the finally block can close whatever was
                // opened; either may still be null if construction, opening or execution threw
                // first.
                SqlConnection conn = null;
                List<ReticleType> reticleTypes = new List<ReticleType>();
                ReticleType curRow = null;
                SqlDataReader reader = null;
                
                try
                {
                    // Reads use SqlServerHelper.ConnectionString rather than the admin one used by
                    // the writes.
                    conn = new SqlConnection(SqlServerHelper.ConnectionString);

                    conn.Open();

                    // No parameters are passed, so the overload without a parameter array is used.
                    reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetAllReticleTypes);

                    // Read advances one row at a time and returns false after the last row, ending
                    // the loop; zero rows leave the list empty.
                    while (reader.Read())
                    {
                        // Each row needs a ReticleTypeId column convertible to a long and a
                        // ReticleType column; a database null in ReticleType becomes an empty
                        // string through DBNull.ToString().
                        curRow = new ReticleType(Convert.ToInt64(reader[ColumnReticleTypeId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleType].ToString());
                        reticleTypes.Add(curRow);
                    }

                    // The list is fully built before returning, so the finally block can close the
                    // reader and connection without affecting the result.
                    return reticleTypes;
                }
                finally
                {
                    // The reader is closed before its connection, and both Close and Dispose are
                    // called on each; the null checks cover failures that happened before either
                    // was assigned.
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }

                    if (conn != null)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }
            }
            catch
            {
                // Bare rethrow: the outer try adds no handling, and the finally block has already
                // run by the time the exception reaches here.
                throw;
            }
        }

        /// <summary>
        /// Gets all the reticles available.
        /// </summary>
        /// <returns>collection of reticles.</returns>
        public static IList<Reticle> GetAllReticles()
        {
            // Same open, read and clean-up pattern as GetAllReticleTypes, but each row maps to a
            // full Reticle, including its type name and version string.
            try
            {
                SqlConnection conn = null;
                List<Reticle> reticles = new List<Reticle>();
                Reticle curRow = null;
                SqlDataReader reader = null;
                
                try
                {
                    conn = new SqlConnection(SqlServerHelper.ConnectionString);

                    conn.Open();

                    // The procedure must return every column named by the Column constants,
                    // including ReticleType; otherwise the reader's name indexer throws
                    // IndexOutOfRangeException.
                    reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetAllReticles);

                    while (reader.Read())
                    {
                        // Column-to-argument order: id, name, image, detail link, web link, type
                        // id, type name, rho, shi, then the TimeModified bytes turned into a
                        // string. The cast to byte[] throws InvalidCastException if TimeModified
                        // comes back as a database null, and that exception passes through the
                        // finally block and the rethrow.
                        curRow = new Reticle(Convert.ToInt64(reader[ColumnReticleId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleName].ToString(), reader[ColumnReticleImage].ToString(), reader[ColumnReticleDetailLink].ToString(), reader[ColumnReticleWebLink].ToString(), Convert.ToInt64(reader[ColumnReticleTypeId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleType].ToString(), Convert.ToDecimal(reader[ColumnRho], System.Globalization.CultureInfo.InvariantCulture), Convert.ToDecimal(reader[ColumnShi], System.Globalization.CultureInfo.InvariantCulture), SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
                        reticles.Add(curRow);
                    }

                    // As with the type list, the result is never null when the method returns
                    // normally.
                    return reticles;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }

                    if (conn != null)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all the reticles available for a scope.
        /// </summary>
        /// <param name="scopeId">the scope id.</param>
        /// <returns>collection of reticles.</returns>
        public static IList<ScopeReticle> GetReticlesForScope(long scopeId)
        {
            // A non-positive scope id yields null, while a valid id with no linked reticles yields
            // an empty list, so callers must handle both.
            if (scopeId <= 0)
            {
                return null;
            }

            // A single input, the scope id, sent to the procedure as SQL int.
            SqlParameter[] param = new SqlParameter[1];
            int paramCount = 0;

            paramCount = 0;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterScopeIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = scopeId;

            try
            {
                SqlConnection conn = null;
                List<ScopeReticle> reticles = new List<ScopeReticle>();
                ScopeReticle curRow = null;
                SqlDataReader reader = null;
                
                try
                {
                    conn = new SqlConnection(SqlServerHelper.ConnectionString);

                    conn.Open();

                    // Passes the one-element parameter array built above; rows are then read one
                    // at a time from the reader.
                    reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetReticlesForScope, param);

                    while (reader.Read())
                    {
                        // The ScopeId given to ScopeReticle is the method's argument, not a column
                        // from the row; the rest of the mapping matches GetAllReticles.
                        curRow = new ScopeReticle(scopeId, Convert.ToInt64(reader[ColumnReticleId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleName].ToString(), reader[ColumnReticleImage].ToString(), reader[ColumnReticleDetailLink].ToString(), reader[ColumnReticleWebLink].ToString(), Convert.ToInt64(reader[ColumnReticleTypeId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleType].ToString(), Convert.ToDecimal(reader[ColumnRho], System.Globalization.CultureInfo.InvariantCulture), Convert.ToDecimal(reader[ColumnShi], System.Globalization.CultureInfo.InvariantCulture), SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
                        reticles.Add(curRow);
                    }

                    return reticles;
                }
                finally
                {
                    // Same clean-up as the other list readers: the reader first, then the
                    // connection, each only if it was assigned.
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }

                    if (conn != null)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets an reticle by Id.
        /// </summary>
        /// <param name="reticleId">Id of reticle to retrieve.</param>
        /// <returns>the reticle.</returns>
        public static Reticle GetReticleByReticleId(long reticleId)
        {
            // Returns null both for a non-positive id, without any database call, and when the
            // procedure returns no row.
            if (reticleId <= 0)
            {
                return null;
            }

            // The id is sent as SQL int under the same parameter name that DeleteReticle and
            // UpdateReticle use.
            SqlParameter[] param = new SqlParameter[1];
            int paramCount = 0;

            paramCount = 0;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = reticleId;

            // Unlike the list readers, this method uses nested using blocks, which dispose the
            // reader and then the connection when either return runs; there is no catch, so
            // exceptions propagate directly.
            using (SqlConnection conn = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                conn.Open();

                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetReticleByReticleId, param))
                {
                    // Only the first row is read; any further rows the procedure returns are
                    // ignored.
                    if (reader.Read())
                    {
                        // Returning from inside the using blocks still disposes the reader and
                        // connection before the caller receives the Reticle.
                        return new Reticle(Convert.ToInt64(reader[ColumnReticleId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleName].ToString(), reader[ColumnReticleImage].ToString(), reader[ColumnReticleDetailLink].ToString(), reader[ColumnReticleWebLink].ToString(), Convert.ToInt64(reader[ColumnReticleTypeId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleType].ToString(), Convert.ToDecimal(reader[ColumnRho], System.Globalization.CultureInfo.InvariantCulture), Convert.ToDecimal(reader[ColumnShi], System.Globalization.CultureInfo.InvariantCulture), SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Delete an reticle.
        /// </summary>
        /// <param name="reticleId">the reticle Id to delete.</param>
        /// <param name="timeModified">time the reticle was last modified.</param>
        /// <returns>The number of rows affected.</returns>
        public static int DeleteReticle(long reticleId, string timeModified)
        {
            // Returns 0 for an invalid id or a missing timeModified without calling the database;
            // otherwise the count comes from SqlServerHelper.ExecuteNonQuery.
            int rowsAffected = 0;

            if (reticleId <= 0)
            {
                return rowsAffected;
            }

            // timeModified must be the string ConvertByteArrayToString produced when the reticle
            // was read, because it is converted back to bytes with the matching helper and sent as
            // a timestamp value.
            if (String.IsNullOrEmpty(timeModified))
            {
                return rowsAffected;
            }

            // Two inputs: the reticle id and the version bytes.
            SqlParameter[] param = new SqlParameter[2];
            int paramCount = 0;

            paramCount = 0;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = reticleId;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterTimeModifiedIn;
            param[paramCount].Direction = ParameterDirection.Input;
            // SqlDbType.Timestamp is SQL Server's rowversion type, the same binary value that the
            // read methods expose as the TimeModified string.
            param[paramCount].SqlDbType = SqlDbType.Timestamp;
            param[paramCount].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            try
            {
                using (SqlConnection conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    conn.Open();

                    // A 0 returned here looks the same to the caller as the 0 from a failed
                    // argument check above.
                    rowsAffected = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureDeleteReticle, param);

                    return rowsAffected;
                }
            }
            catch
            {
                // Bare rethrow, as in the other write methods.
                throw;
            }
        }

        /// <summary>
        /// Updates an reticle in the database.
        /// </summary>
        /// <param name="reticleId">id of the row to update.</param>
        /// <param name="reticleName">reticle name to update.</param>
        /// <param name="reticleImage">image name to update.</param>
        /// <param name="reticleDetailLink">reticle detail link to update.</param>
        /// <param name="reticleWebLink">reticle web link to update.</param>
        /// <param name="reticleTypeId">reticle type id to update.</param>
        /// <param name="rho">rho to update.</param>
        /// <param name="shi">shi to update.</param>
        /// <param name="timeModified">time row was last modified.</param>
        /// <returns>number of rows affected.</returns>
        public static int UpdateReticle(long reticleId, string reticleName, string reticleImage, string reticleDetailLink, string reticleWebLink, long reticleTypeId, decimal rho, decimal shi, string timeModified)
        {
            // Applies the same checks as InsertReticle, plus a positive reticle id and a non-empty
            // timeModified; any failed check returns 0 before parameters are built.
            int rowsAffected = 0;
            if (reticleId <= 0)
            {
                return rowsAffected;
            }

            if (String.IsNullOrEmpty(reticleName))
            {
                return rowsAffected;
            }

            if (String.IsNullOrEmpty(reticleImage))
            {
                return rowsAffected;
            }

            if (String.IsNullOrEmpty(reticleDetailLink))
            {
                return rowsAffected;
            }

            if (String.IsNullOrEmpty(reticleWebLink))
            {
                return rowsAffected;
            }

            if (rho < 0)
            {
                return rowsAffected;
            }

            if (shi < 0)
            {
                return rowsAffected;
            }

            if (reticleTypeId <= 0)
            {
                return rowsAffected;
            }

            // An empty version string ends the update with 0, the same as any other failed check.
            if (String.IsNullOrEmpty(timeModified))
            {
                return rowsAffected;
            }

            // Nine inputs and no output: the id first, then the seven fields in the same order as
            // InsertReticle, then the version bytes last.
            SqlParameter[] param = new SqlParameter[9];
            int paramCount = 0;

            paramCount = 0;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = reticleId;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleNameIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.VarChar;
            param[paramCount].Value = reticleName;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleImageIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.VarChar;
            param[paramCount].Value = reticleImage;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleDetailLinkIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.VarChar;
            param[paramCount].Value = reticleDetailLink;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleWebLinkIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.VarChar;
            param[paramCount].Value = reticleWebLink;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleTypeIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = reticleTypeId;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterRhoIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Decimal;
            param[paramCount].Value = rho;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterShiIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Decimal;
            param[paramCount].Value = shi;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterTimeModifiedIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Timestamp;
            // Same string-to-bytes conversion as DeleteReticle, so the caller must pass back the
            // TimeModified string from an earlier read.
            param[paramCount].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            try
            {
                using (SqlConnection conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    conn.Open();

                    // Returns the helper's result directly and no TimeModified value; callers who
                    // need the row's current values must read it again, for example with
                    // GetReticleByReticleId.
                    rowsAffected = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureUpdateReticle, param);

                    return rowsAffected;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Delete a scope reticle by scope and reticle Id.
        /// </summary>
        /// <param name="scopeId">the scope Id to delete.</param>
        /// <param name="reticleId">the reticle Id to delete.</param>
        /// <param name="timeModified">time the row was last modified.</param>
        /// <returns>The number of rows affected.</returns>
        public static int DeleteScopeReticle(long scopeId, long reticleId, string timeModified)
        {
            // Both ids must be positive and timeModified non-empty; the link row is identified by
            // the scope and reticle id pair plus its version bytes.
            int rowsAffected = 0;

            if (scopeId <= 0)
            {
                return rowsAffected;
            }

            if (reticleId <= 0)
            {
                return rowsAffected;
            }

            if (String.IsNullOrEmpty(timeModified))
            {
                return rowsAffected;
            }

            // Three inputs in the order scope id, reticle id, version; the parameter names are
            // shared with the reticle methods.
            SqlParameter[] param = new SqlParameter[3];
            int paramCount = 0;

            paramCount = 0;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterScopeIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = scopeId;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = reticleId;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterTimeModifiedIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Timestamp;
            param[paramCount].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            try
            {
                // Uses the admin connection like the other writes, and the exception path is the
                // same bare rethrow.
                using (SqlConnection conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    conn.Open();

                    rowsAffected = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureDeleteScopeReticle, param);

                    return rowsAffected;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts an scope reticle into the database.
        /// </summary>
        /// <param name="scopeId">scope id to add.</param>
        /// <param name="reticleId">reticle id to add.</param>
        /// <returns>number of rows affected</returns>
        public static int InsertScopeReticle(long scopeId, long reticleId)
        {
            // Unlike InsertReticle, this method returns the helper's affected-row count rather
            // than a new id, and no output parameter is built.
            int rowsAffected = 0;
            if (scopeId <= 0)
            {
                return rowsAffected;
            }

            if (reticleId <= 0)
            {
                return rowsAffected;
            }

            // Only the two ids are sent; no version bytes are passed for an insert.
            SqlParameter[] param = new SqlParameter[2];
            int paramCount = 0;

            paramCount = 0;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterScopeIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = scopeId;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = reticleId;

            try
            {
                using (SqlConnection conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    conn.Open();

                    rowsAffected = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureInsertScopeReticle, param);

                    return rowsAffected;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets a scope reticle by scope and reticle Id.
        /// </summary>
        /// <param name="scopeId">Scope Id to retrieve.</param>
        /// <param name="reticleId">Reticle Id to retrieve.</param>
        /// <returns>the scope reticle.</returns>
        public static ScopeReticle GetScopeReticleByScopeIdAndReticleId(long scopeId, long reticleId)
        {
            // Returns null when either id is non-positive or when the procedure returns no row.
            if (scopeId <= 0)
            {
                return null;
            }

            if (reticleId <= 0)
            {
                return null;
            }

            SqlParameter[] param = new SqlParameter[2];
            int paramCount = 0;

            paramCount = 0;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterScopeIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = scopeId;

            paramCount += 1;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleIdIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.Int;
            param[paramCount].Value = reticleId;

            // Opened with the ordinary connection string, like GetReticleByReticleId.
            using (SqlConnection conn = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                conn.Open();

                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetScopeReticleByScopeIdAndReticleId, param))
                {
                    if (reader.Read())
                    {
                        // Here the ScopeId comes from the row's ScopeId column, read by a literal
                        // name, whereas GetReticlesForScope uses its argument; the row must
                        // therefore include a ScopeId column convertible to a long.
                        return new ScopeReticle(Convert.ToInt64(reader["ScopeId"], System.Globalization.CultureInfo.InvariantCulture), Convert.ToInt64(reader[ColumnReticleId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleName].ToString(), reader[ColumnReticleImage].ToString(), reader[ColumnReticleDetailLink].ToString(), reader[ColumnReticleWebLink].ToString(), Convert.ToInt64(reader[ColumnReticleTypeId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleType].ToString(), Convert.ToDecimal(reader[ColumnRho], System.Globalization.CultureInfo.InvariantCulture), Convert.ToDecimal(reader[ColumnShi], System.Globalization.CultureInfo.InvariantCulture), SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Gets an reticle by name.
        /// </summary>
        /// <param name="reticleName">name of reticle to retrieve.</param>
        /// <returns>the reticle.</returns>
        public static Reticle GetReticleByReticleName(string reticleName)
        {
            // A null or empty name returns null without a database call; a name with no matching
            // row also returns null.
            if (String.IsNullOrEmpty(reticleName))
            {
                return null;
            }

            SqlParameter[] param = new SqlParameter[1];
            int paramCount = 0;

            paramCount = 0;

            param[paramCount] = new SqlParameter();
            param[paramCount].ParameterName = ParameterReticleNameIn;
            param[paramCount].Direction = ParameterDirection.Input;
            param[paramCount].SqlDbType = SqlDbType.VarChar;
            param[paramCount].Value = reticleName;

            // This read opens its connection with the admin connection string, while the id-based
            // lookup uses the ordinary one.
            using (SqlConnection conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
            {
                conn.Open();

                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetReticleByReticleName, param))
                {
                    // Only the first returned row becomes the Reticle; if several rows share the
                    // name, the rest are skipped.
                    if (reader.Read())
                    {
                        return new Reticle(Convert.ToInt64(reader[ColumnReticleId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleName].ToString(), reader[ColumnReticleImage].ToString(), reader[ColumnReticleDetailLink].ToString(), reader[ColumnReticleWebLink].ToString(), Convert.ToInt64(reader[ColumnReticleTypeId], System.Globalization.CultureInfo.InvariantCulture), reader[ColumnReticleType].ToString(), Convert.ToDecimal(reader[ColumnRho], System.Globalization.CultureInfo.InvariantCulture), Convert.ToDecimal(reader[ColumnShi], System.Globalization.CultureInfo.InvariantCulture), SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
                    }

                    return null;
                }
            }
        }
        #endregion Public Methods
    }
}
