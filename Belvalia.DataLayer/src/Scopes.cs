/*
 * Maps the scope table's insert, reads, update and delete to stored procedures run through
 * SqlServerHelper, returning Scope objects for the reads. Each method first rejects zero ids and
 * null or empty strings, then builds named SqlParameters, opens its own connection in a using
 * block and runs the procedure; nothing is shared between calls. The reads turn the TimeModified
 * bytes into a string with SqlServerHelper.ConvertByteArrayToString. UpdateScope and DeleteScope
 * take that string back and convert it to bytes with ConvertStringToByteArray for a Timestamp
 * parameter, so a caller passes the TimeModified string from an earlier read. When getReticles is
 * true, a read also fetches each scope's reticles through Reticles.GetReticlesForScope.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

using Belvalia.ModelLayer.Models;

namespace Belvalia.DataLayer
{
    public sealed class Scopes
    {
        /// <summary>
        /// Stored procedure names, kept private because only this class runs them.
        /// </summary>
        private const string ProcedureGetAllScopes          = "GetAllScopes";
        private const string ProcedureGetScopeByScopeId     = "GetScopeByScopeId";
        private const string ProcedureGetScopeByScopeName   = "GetScopeByScopeName";
        private const string ProcedureInsertScope           = "InsertScope";
        private const string ProcedureDeleteScope           = "DeleteScope";
        private const string ProcedureUpdateScope           = "UpdateScope";

        /// <summary>
        /// The only output parameter; InsertScope reads the new scope's id from it after the
        /// procedure runs.
        /// </summary>
        public const string ParameterScopeIdOut     = "@scopeId_out";
        public const string ParameterScopeIdIn      = "@scopeId_in";
        public const string ParameterScopeNameIn    = "@scopeName_in";
        public const string ParameterScopeWebLinkIn = "@scopeWebLink_in";
        public const string ParameterTimeModifiedIn = "@timeModified_in";

        /// <summary>
        /// Column names used to index the reader; a name missing from a result set makes the
        /// indexer throw IndexOutOfRangeException.
        /// </summary>
        public const string ColumnScopeId       = "ScopeId";
        public const string ColumnScopeName     = "ScopeName";
        public const string ColumnScopeWebLink  = "ScopeWebLink";
        public const string ColumnTimeModified  = "TimeModified";

        /// <summary>
        /// The private constructor blocks instances; all members are static.
        /// </summary>
        private Scopes() { }

        
        /// <summary>
        /// Insert a new Scope into the Scopes table
        /// </summary>
        /// <param name="scopeName">The name of the Scope as a string</param>
        /// <param name="scopeWebLink">The web link for the Scope as a string</param>
        /// <returns>Returns the scopeId of the newly inserted Scope</returns>
        public static Int64 InsertScope(String scopeName, String scopeWebLink)
        {
            // A return of 0 means the input was rejected before any database call.
            Int64 scopeId = 0;

            // Either string being null or empty ends the call; InsertScope("Name", null) returns
            // 0.
            if (String.IsNullOrEmpty(scopeName)) { return scopeId; }
            if (String.IsNullOrEmpty(scopeWebLink)) { return scopeId; }

            // Three slots: name at index 0, web link at 1 and the output id at 2. The read after
            // execution depends on that last position.
            SqlParameter[] parameters = new SqlParameter[3];
            Int32 counter = 0;

            counter = 0;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterScopeNameIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.VarChar;
            parameters[counter].Value = scopeName;

            counter++;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterScopeWebLinkIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.VarChar;
            parameters[counter].Value = scopeWebLink;

            counter++;
            parameters[counter] = new SqlParameter();
            // Output direction with no Value set. SqlClient copies the procedure's value into this
            // parameter object once the command has run.
            parameters[counter].ParameterName = ParameterScopeIdOut;
            parameters[counter].Direction = ParameterDirection.Output;
            parameters[counter].SqlDbType = SqlDbType.Int;

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    // Inserting opens with the admin connection string, as do updating, deleting
                    // and lookup by name.
                    sqlConnection.Open();

                    // Execute the procedure
                    SqlServerHelper.ExecuteNonQuery(sqlConnection, CommandType.StoredProcedure, ProcedureInsertScope, parameters);

                    //Get the out parameters
                    scopeId = Convert.ToInt64(parameters[2].Value, CultureInfo.CurrentCulture);

                    // The id returned is the output parameter read back from index 2. The row
                    // count from ExecuteNonQuery is not used, and reordering the array would make
                    // that index read a different parameter.
                    return scopeId;
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Get all Scopes from the database
        /// </summary>
        /// <param name="getReticles">If true then this will also retrieve all associated Reticles</param>
        /// <returns>An IList of Scope objects</returns>
        public static IList<Scope> GetAllScopes(Boolean getReticles)
        {
            try
            {
                // The plain ConnectionString is used here, as in GetScopeByScopeId, not the admin
                // one.
                using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.ConnectionString))
                {
                    sqlConnection.Open();

                    // Created before reading, so no rows gives an empty list rather than null.
                    IList<Scope> scopes = new List<Scope>();
                    Scope scope = null;

                    using (SqlDataReader reader = SqlServerHelper.ExecuteReader(sqlConnection, CommandType.StoredProcedure, ProcedureGetAllScopes))
                    {
                        while (reader.Read())
                        {
                            // getReticles only decides which Scope constructor is used; both
                            // branches read the same four columns.
                            if (getReticles)
                            {
                                IList<ScopeReticle> reticles = null;
                                // Called once per row while this reader is still open, so reading
                                // N scopes with getReticles makes N further reticle lookups.
                                reticles = Reticles.GetReticlesForScope(Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture));

                                // TimeModified is cast straight to Byte[], so a NULL value
                                // (DBNull) throws InvalidCastException. The resulting string is
                                // the token that UpdateScope and DeleteScope later take back.
                                scope = new Scope(Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture), reader[ColumnScopeName].ToString(), reader[ColumnScopeWebLink].ToString(), reticles, SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));
                                scopes.Add(scope);
                            }
                            else
                            {
                                // This overload leaves out the reticle list.
                                scope = new Scope(Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture), reader[ColumnScopeName].ToString(), reader[ColumnScopeWebLink].ToString(), SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));
                                scopes.Add(scope);
                            }
                        }

                        return scopes;
                    }
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Get a specific Scope from the database by scopeId
        /// </summary>
        /// <param name="scopeId">The scopeId of the Scope to be retrieved</param>
        /// <param name="getReticles">If true then this will also retrieve all associated Reticles</param>
        /// <returns>A Scope object</returns>
        public static Scope GetScopeByScopeId(Int64 scopeId, Boolean getReticles)
        {
            // A zero or negative id returns null without opening a connection, the same result as
            // an id with no matching row.
            if (scopeId <= 0) { return null; }

            SqlParameter[] parameters = new SqlParameter[1];
            Int32 counter = 0;

            counter = 0;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterScopeIdIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.Int;
            parameters[counter].Value = scopeId;

            using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                sqlConnection.Open();

                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(sqlConnection, CommandType.StoredProcedure, ProcedureGetScopeByScopeId, parameters))
                {
                    // Only the first row is used; an empty result falls through to null.
                    if (reader.Read())
                    {
                        if (getReticles)
                        {
                            IList<ScopeReticle> reticles = null;
                            // The id passed on is the one read from the row, and it is converted
                            // the same way as the Scope's own id.
                            reticles = Reticles.GetReticlesForScope(Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture));

                            return new Scope(Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture), reader[ColumnScopeName].ToString(), reader[ColumnScopeWebLink].ToString(),reticles, SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));
                        }
                        else
                        {
                            return new Scope(Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture), reader[ColumnScopeName].ToString(), reader[ColumnScopeWebLink].ToString(), SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));
                        }
                    }

                    return null;
                }
            }
        }


        /// <summary>
        /// Delete a Scope from the database by scopeId
        /// </summary>
        /// <param name="scopeId">The Scope to be deleted</param>
        /// <param name="timeModified">The last time this item was modified as a string</param>
        /// <returns>An int showing the number of rows affected</returns>
        public static Int32 DeleteScope(Int64 scopeId, String timeModified)
        {
            Int32 affectedRows = 0;

            // Both guards return 0 with no database call; for example, DeleteScope(5, "") returns
            // 0.
            if (scopeId <= 0) { return affectedRows; }
            if (String.IsNullOrEmpty(timeModified)) { return affectedRows; }

            SqlParameter[] parameters = new SqlParameter[2];
            Int32 counter = 0;

            counter = 0;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterScopeIdIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.Int;
            parameters[counter].Value = scopeId;

            counter++;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterTimeModifiedIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.Timestamp;
            // Turns the string made by ConvertByteArrayToString on read back into bytes, sent as
            // SqlDbType.Timestamp.
            parameters[counter].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    sqlConnection.Open();

                    // Whatever count SqlServerHelper.ExecuteNonQuery reports is passed to the
                    // caller.
                    affectedRows = SqlServerHelper.ExecuteNonQuery(sqlConnection, CommandType.StoredProcedure, ProcedureDeleteScope, parameters);

                    return affectedRows;
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Update an existing Scope
        /// </summary>
        /// <param name="scopeId">The scopeId of the Scope to be changed</param>
        /// <param name="scopeName">The new name for the Scope as a string</param>
        /// <param name="scopeWebLink">The new web link for the Scope as a string</param>
        /// <param name="timeModified">The timeModified of the Scope to be changed</param>
        /// <returns>An int showing the number of rows affected</returns>
        public static Int32 UpdateScope(Int64 scopeId, String scopeName, String scopeWebLink, String timeModified)
        {
            Int32 affectedRows = 0;

            // Any zero id or empty string ends the call with 0 before a connection is opened;
            // UpdateScope(3, "A", "", "t") returns 0.
            if (scopeId <= 0) { return affectedRows; }
            if (String.IsNullOrEmpty(scopeName)) { return affectedRows; }
            if (String.IsNullOrEmpty(scopeWebLink)) { return affectedRows; }
            if (String.IsNullOrEmpty(timeModified)) { return affectedRows; }

            // Four slots in the order id, name, web link and timestamp, filled as counter goes
            // from 0 to 3; SqlClient binds them by name.
            SqlParameter[] parameters = new SqlParameter[4];
            Int32 counter = 0;

            counter = 0;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterScopeIdIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.Int;
            parameters[counter].Value = scopeId;

            counter++;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterScopeNameIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.VarChar;
            parameters[counter].Value = scopeName;

            counter++;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterScopeWebLinkIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.VarChar;
            parameters[counter].Value = scopeWebLink;

            counter++;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterTimeModifiedIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.Timestamp;
            // Uses the same string-to-bytes round trip as DeleteScope, so the timeModified string
            // must be in the form the Get methods produce.
            parameters[counter].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    sqlConnection.Open();

                    // Whatever count SqlServerHelper.ExecuteNonQuery reports is passed to the
                    // caller.
                    affectedRows = SqlServerHelper.ExecuteNonQuery(sqlConnection, CommandType.StoredProcedure, ProcedureUpdateScope, parameters);

                    return affectedRows;
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Get a specific Scope from the database by scopeName
        /// </summary>
        /// <param name="scopeName">The scopeName of the Scope to be retrieved</param>
        /// <param name="getReticles">If true then this will also retrieve all associated Reticles</param>
        /// <returns>A Scope object</returns>
        public static Scope GetScopeByScopeName(String scopeName, Boolean getReticles)
        {
            // A null or empty name returns null without opening a connection.
            if (String.IsNullOrEmpty(scopeName)) { return null; }

            SqlParameter[] parameters = new SqlParameter[1];
            Int32 counter = 0;

            counter = 0;
            parameters[counter] = new SqlParameter();
            parameters[counter].ParameterName = ParameterScopeNameIn;
            parameters[counter].Direction = ParameterDirection.Input;
            parameters[counter].SqlDbType = SqlDbType.VarChar;
            parameters[counter].Value = scopeName;

            // Unlike the lookup by id, this lookup opens with the admin connection string.
            using (SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString))
            {
                sqlConnection.Open();

                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(sqlConnection, CommandType.StoredProcedure, ProcedureGetScopeByScopeName, parameters))
                {
                    // Only the first matching row is used; if no row matches, the method returns
                    // null.
                    if (reader.Read())
                    {
                        if (getReticles)
                        {
                            IList<ScopeReticle> reticles = null;
                            // Reticles are looked up by the id read from the row, because the
                            // caller supplied only a name.
                            reticles = Reticles.GetReticlesForScope(Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture));

                            return new Scope(Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture), reader[ColumnScopeName].ToString(), reader[ColumnScopeWebLink].ToString(),  reticles, SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));
                        }
                        else
                        {
                            return new Scope(Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture), reader[ColumnScopeName].ToString(), reader[ColumnScopeWebLink].ToString(), SqlServerHelper.ConvertByteArrayToString((Byte[])reader[ColumnTimeModified]));
                        }
                    }

                    return null;
                }
            }
        }
    }
}
