namespace Belvalia.DataLayer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using Belvalia.ModelLayer.Models;

    #region Users

    /// <summary>
    /// The users.
    /// </summary>
    public sealed class Users
    {
        /// <summary>
        /// Stores the name of the update user procedure.
        /// </summary>
        private const string ProcedureUpdateUser = "UpdateUser";

        /// <summary>
        /// Stores the name of the get user by user ID procedure.
        /// </summary>
        private const string ProcedureGetUserByUserId = "GetUserByUserId";

        /// <summary>
        /// Stores the name of the get user by log on ID procedure.
        /// </summary>
        private const string ProcedureGetUserByLogOnId = "GetUserByLogOnId";

        /// <summary>
        /// Stores the name of the user ID input parameter.
        /// </summary>
        private const string ParameterUserIdIn = "@userId_in";

        /// <summary>
        /// Stores the name of the log on ID input parameter.
        /// </summary>
        private const string ParameterLogOnIdIn = "@logOnId_in";

        /// <summary>
        /// Stores the name of the password hash input parameter.
        /// </summary>
        private const string ParameterPasswordHashIn = "@passwordHash_in";

        /// <summary>
        /// Stores the name of the password salt input parameter.
        /// </summary>
        private const string ParameterPasswordSaltIn = "@passwordSalt_in";

        /// <summary>
        /// Stores the name of the time modified input parameter.
        /// </summary>
        public const string ParameterTimeModifiedIn = "@timeModified_in";

        /// <summary>
        /// Stores the name of the user ID column.
        /// </summary>
        private const string ColumnUserId = "UserId";

        /// <summary>
        /// Stores the name of the log on ID column.
        /// </summary>
        private const string ColumnLogOnId = "LogOnId";

        /// <summary>
        /// Stores the name of the password hash column.
        /// </summary>
        private const string ColumnPasswordHash = "PasswordHash";

        /// <summary>
        /// Stores the name of the password salt column.
        /// </summary>
        private const string ColumnPasswordSalt = "PasswordSalt";

        /// <summary>
        /// Stores the name of the time modified column.
        /// </summary>
        private const string ColumnTimeModified = "TimeModified";

        /// <summary>
        /// Prevents a default instance of the <see cref="Users"/> class from being created.
        /// </summary>
        private Users()
        {
        }

        /// <summary>
        /// The update user.
        /// </summary>
        /// <param name="userId">
        /// The user ID.
        /// </param>
        /// <param name="logOnId">
        /// The log on ID.
        /// </param>
        /// <param name="passwordHash">
        /// The password Hash.
        /// </param>
        /// <param name="passwordSalt">
        /// The password salt.
        /// </param>
        /// <param name="timeModified">
        /// The time modified.
        /// </param>
        /// <returns>
        /// The rows affected as <see cref="int"/>.
        /// </returns>
        public static int UpdateUser(long userId, string logOnId, string passwordHash, string passwordSalt, string timeModified)
        {
            // Zero doubles as the failure value: callers cannot tell a rejected argument from an
            // update that matched no row, such as one whose timestamp no longer matches.
            int result = 0;

            // Only positive IDs reach the database; zero and negatives return 0 without opening a
            // connection.
            if (userId <= 0)
            {
                return result;
            }

            // A null or empty log on ID, hash, salt or timestamp makes the method return 0 before
            // any database call, so no field can be blanked through this path.
            if (String.IsNullOrEmpty(logOnId))
            {
                return result;
            }

            if (String.IsNullOrEmpty(passwordHash))
            {
                return result;
            }

            if (String.IsNullOrEmpty(passwordSalt))
            {
                return result;
            }

            // The timestamp string is the concurrency token from an earlier read; without it the
            // procedure would have no row version to compare.
            if (String.IsNullOrEmpty(timeModified))
            {
                return result;
            }

            // The parameter names must match the stored procedure's declared parameters, because
            // the values are bound by name, not by position.
            SqlParameter[] parameters =
                {
                    new SqlParameter
                        {
                            // The ID is sent as SqlDbType.Int although it arrives as a long, so
                            // IDs above the Int32 range cannot be passed through this parameter.
                            ParameterName = Users.ParameterUserIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Int, 
                            Value = userId
                        }, 
                    new SqlParameter
                        {
                            ParameterName = Users.ParameterLogOnIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.VarChar, 
                            Value = logOnId
                        }, 
                    new SqlParameter
                        {
                            ParameterName = Users.ParameterPasswordHashIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.VarChar, 
                            Value = passwordHash
                        }, 
                    new SqlParameter
                        {
                            ParameterName = Users.ParameterPasswordSaltIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.VarChar, 
                            Value = passwordSalt
                        }, 
                    new SqlParameter
                        {
                            ParameterName = Users.ParameterTimeModifiedIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Timestamp, 
                            Value = SqlServerHelper.ConvertStringToByteArray(timeModified)
                        }
                };

            // The catch only rethrows, so SQL and connection errors reach the caller unchanged and
            // the method returns a count only on success.
            try
            {
                // The connection is disposed when the using block ends, even if the procedure
                // throws.
                using (SqlConnection connection = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    connection.Open();

                    // execute the query and return the rows affected
                    result = SqlServerHelper.ExecuteNonQuery(
                        connection, CommandType.StoredProcedure, Users.ProcedureUpdateUser, parameters);
                }
            }
            catch
            {
                throw;
            }

            // The rows affected come from the stored procedure, so a count of 0 after valid input
            // means no row matched the ID and timestamp pair.
            return result;
        }

        /// <summary>
        /// The get user.
        /// </summary>
        /// <param name="logOnId">
        /// The log on Id.
        /// </param>
        /// <returns>
        /// The user model object as <see cref="User"/>.
        /// </returns>
        public static User GetUser(string logOnId)
        {
            // Null or empty input returns null, the same result as a log on ID with no row, so
            // callers see one "not found" case.
            if (String.IsNullOrEmpty(logOnId))
            {
                return null;
            }

            SqlParameter[] parameters = new[]
                {
                    new SqlParameter
                        {
                            ParameterName = Users.ParameterLogOnIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.VarChar, 
                            Value = logOnId
                        }
                };

            // The log on lookup uses the admin connection string, as the update does, so it reads
            // the password hash and salt under that login.
            using (SqlConnection connection = new SqlConnection(SqlServerHelper.AdminConnectionString))
            {
                // Only the first row is read; if the procedure returns more than one, the rest are
                // ignored.
                connection.Open();

                // open the connection, execute the query and build and return the model object
                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(
                    connection, CommandType.StoredProcedure, Users.ProcedureGetUserByLogOnId, parameters))
                {
                    // If rows were returned, read and move the cursor to the first row
                    if (reader.Read())
                    {
                        // create the new model using the return values from the database and return the new model
                        return new User(
                            Convert.ToInt64(reader[Users.ColumnUserId], CultureInfo.CurrentCulture), 
                            reader[Users.ColumnLogOnId].ToString(), 
                            reader[Users.ColumnPasswordHash].ToString(), 
                            reader[Users.ColumnPasswordSalt].ToString(), 
                            SqlServerHelper.ConvertByteArrayToString((byte[])reader[Users.ColumnTimeModified]));
                    }
                }
            }

            // no rows found in the database, return null ref
            return null;
        }

        /// <summary>
        /// The get users.
        /// </summary>
        /// <param name="userId">
        /// The user ID.
        /// </param>
        /// <returns>
        /// The User as <see cref="User"/>.
        /// </returns>
        public static User GetUser(long userId)
        {
            // Zero and negative IDs return null without a database call, the same as an ID that
            // matches no row.
            if (userId <= 0)
            {
                return null;
            }

            SqlParameter[] parameters = new[]
                {
                    new SqlParameter
                        {
                            ParameterName = Users.ParameterUserIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Int, 
                            Value = userId
                        }
                };

            using (SqlConnection connection = new SqlConnection(SqlServerHelper.AdminConnectionString))
            {
                // The TimeModified cast to byte[] throws if the column comes back as DBNull, so
                // the procedure must always return a row version.
                connection.Open();

                // open the connection, execute the query and build and return the model object
                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(
                    connection, CommandType.StoredProcedure, Users.ProcedureGetUserByUserId, parameters))
                {
                    // If rows were returned, read and move the cursor to the first row
                    if (reader.Read())
                    {
                        // create the new model using the return values from the database and return the new model
                        return new User(
                            Convert.ToInt64(reader[Users.ColumnUserId], CultureInfo.CurrentCulture),
                            reader[Users.ColumnLogOnId].ToString(),
                            reader[Users.ColumnPasswordHash].ToString(),
                            reader[Users.ColumnPasswordSalt].ToString(),
                            SqlServerHelper.ConvertByteArrayToString((byte[])reader[Users.ColumnTimeModified]));
                    }
                }
            }

            // no rows found in the database, return null ref
            return null;
        }
    }

    #endregion
}
