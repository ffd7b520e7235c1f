namespace Belvalia.DataLayer
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using Belvalia.ModelLayer.Models;

    #region ReticleRanges

    /// <summary>
    /// The reticle ranges.
    /// </summary>
    public sealed class ReticleRanges
    {
        /// <summary>
        /// Stores the name of the insert reticle range procedure.
        /// </summary>
        private const string ProcedureInsertReticleRange = "InsertReticleRange";

        /// <summary>
        /// Stores the name of the delete reticle range procedure.
        /// </summary>
        private const string ProcedureDeleteReticleRange = "DeleteReticleRange";

        /// <summary>
        /// Stores the name of the update reticle range procedure.
        /// </summary>
        private const string ProcedureUpdateReticleRange = "UpdateReticleRange";

        /// <summary>
        /// Stores the name of the get reticle ranges by reticle id procedure.
        /// </summary>
        private const string ProcedureGetReticleRangesByReticleId = "GetReticleRangesByReticleId";

        /// <summary>
        /// Stores the name of the get reticle range by reticle range id procedure.
        /// </summary>
        private const string ProcedureGetReticleRangeByReticleRangeId = "GetReticleRangeByReticleRangeId";

        /// <summary>
        /// Stores the name of the get reticle range by reticle id and range procedure.
        /// </summary>
        private const string ProcedureGetReticleRangesByReticleIdAndRange = "GetReticleRangesByReticleIdAndRange";

        /// <summary>
        /// Stores the name of the reticle range id input parameter.
        /// </summary>
        public const string ParameterReticleRangeIdIn = "@reticleRangeId_in";

        /// <summary>
        /// Stores the name of the reticle id input parameter.
        /// </summary>
        public const string ParameterReticleIdIn = "@reticleId_in";

        /// <summary>
        /// Stores the name of the range input parameter.
        /// </summary>
        public const string ParameterRangeIn = "@range_in";

        /// <summary>
        /// Stores the name of the ballistic drop input parameter.
        /// </summary>
        public const string ParameterBallisticDropIn = "@ballisticDrop_in";

        /// <summary>
        /// Stores the name of the time modified input parameter.
        /// </summary>
        public const string ParameterTimeModifiedIn = "@timeModified_in";

        /// <summary>
        /// Stores the name of the reticle range id output column.
        /// </summary>
        public const string ColumnReticleRangeId = "ReticleRangeId";
        
        /// <summary>
        /// Stores the name of the reticle id output column.
        /// </summary>
        public const string ColumnReticleId = "ReticleId";
        
        /// <summary>
        /// Stores the name of the range output column.
        /// </summary>
        public const string ColumnRange = "Range";
        
        /// <summary>
        /// Stores the name of the ballistic drop output column.
        /// </summary>
        public const string ColumnBallisticDrop = "BallisticDrop";
        
        /// <summary>
        /// Stores the name of the time modified output column.
        /// </summary>
        public const string ColumnTimeModified = "TimeModified";

        /// <summary>
        /// Prevents a default instance of the <see cref="ReticleRanges"/> class from being created.
        /// </summary>
        private ReticleRanges()
        {
        }

        /// <summary>
        /// The insert reticle range.
        /// </summary>
        /// <param name="reticleId">
        /// The reticle id.
        /// </param>
        /// <param name="range">
        /// The range.
        /// </param>
        /// <param name="ballisticDrop">
        /// The ballistic drop.
        /// </param>
        /// <returns>
        /// The rows affected as <see cref="int"/>.
        /// </returns>
        public static int InsertReticleRange(long reticleId, decimal range, decimal ballisticDrop)
        {
            // Any input rejected below returns 0, the same value as an insert that affected no
            // row.
            int result = 0;

            // Unlike the other methods, a reticle ID of 0 passes this check; only negatives are
            // rejected here.
            if (reticleId < 0)
            {
                return result;
            }

            // The negated form rejects every range below zero; a range of exactly 0 is accepted.
            if (!(range >= 0))
            {
                return result;
            }

            // The lower limit is -100 inclusive: -100 passes and -100.01 returns 0; no upper limit
            // is checked.
            if (!(ballisticDrop >= -100))
            {
                return result;
            }

            // No timestamp parameter is sent, as a new row has no row version yet; the database
            // assigns it.
            SqlParameter[] parameters =
                {
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterReticleIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Int, 
                            Value = reticleId
                        }, 
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterRangeIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Decimal, 
                            Value = range
                        }, 
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterBallisticDropIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Decimal, 
                            Value = ballisticDrop
                        }
                };

            // Exceptions are rethrown unchanged, so the caller gets 0 only for rejected input or
            // an insert that affected no row.
            try
            {
                using (SqlConnection connection = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    connection.Open();

                    // execute the query and return the rows affected
                    result = SqlServerHelper.ExecuteNonQuery(
                        connection, CommandType.StoredProcedure, ReticleRanges.ProcedureInsertReticleRange, parameters);
                }
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// The get reticle ranges.
        /// </summary>
        /// <param name="reticleId">
        /// The reticle id.
        /// </param>
        /// <returns>
        /// The reticle ranges as <see cref="IList{ReticleRange}"/>.
        /// </returns>
        public static IList<ReticleRange> GetReticleRangesForReticle(long reticleId)
        {
            // Invalid input returns null, but a valid reticle with no ranges returns an empty
            // list, so callers must handle both.
            if (reticleId <= 0)
            {
                return null;
            }

            SqlParameter[] parameters = new[]
                {
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterReticleIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Int, 
                            Value = reticleId
                        }
                };

            // This method closes the reader and connection by hand in the finally block rather
            // than with using blocks; the reader must close before the connection it reads from.
            try
            {
                SqlConnection connection = null;
                
                IList<ReticleRange> list = new List<ReticleRange>();
                ReticleRange o = null;

                SqlDataReader reader = null;

                try
                {
                    // open the connection, execute the query and build and return the model object
                    connection = new SqlConnection(SqlServerHelper.ConnectionString);
                    connection.Open();
                    reader = SqlServerHelper.ExecuteReader(
                        connection, CommandType.StoredProcedure, ReticleRanges.ProcedureGetReticleRangesByReticleId, parameters);
                    
                    // if results were returned
                    while (reader.Read())
                    {
                        // create the model from the return reader and add to list
                        o = new ReticleRange(
                            Convert.ToInt64(
                                reader[ReticleRanges.ColumnReticleRangeId], CultureInfo.InvariantCulture), 
                                Convert.ToInt64(
                                    reader[ReticleRanges.ColumnReticleId], CultureInfo.InvariantCulture), 
                                    Convert.ToDecimal(reader[ReticleRanges.ColumnRange], CultureInfo.InvariantCulture), 
                                    Convert.ToDecimal(
                                        reader[ReticleRanges.ColumnBallisticDrop], CultureInfo.InvariantCulture), 
                                        SqlServerHelper.ConvertByteArrayToString(
                                            (byte[])reader[ReticleRanges.ColumnTimeModified]));
                        list.Add(o);
                    }

                    return list;
                }
                finally
                {
                    // A null check is needed because either object stays null if Open or
                    // ExecuteReader throws first.
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }

                    if (connection != null)
                    {
                        connection.Close();
                        connection.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The get reticle range by reticle range ID.
        /// </summary>
        /// <param name="reticleRangeId">
        /// The reticle range id.
        /// </param>
        /// <returns>
        /// The returned reticle as <see cref="ReticleRange"/> class.
        /// </returns>
        public static ReticleRange GetReticleRangeByReticleRangeId(long reticleRangeId)
        {
            // Zero and negative IDs return null without a query, the same as an ID that finds no
            // row.
            if (reticleRangeId <= 0)
            {
                return null;
            }

            SqlParameter[] parameters = new[]
                {
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterReticleRangeIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Int, 
                            Value = reticleRangeId
                        }
                };

            // The lookup by ID uses the plain connection string, while the lookup by reticle and
            // range uses the admin one.
            using (SqlConnection connection = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                connection.Open();

                // open the connection, execute the query and build and return the model object
                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(
                    connection, CommandType.StoredProcedure, ReticleRanges.ProcedureGetReticleRangeByReticleRangeId, parameters))
                {
                    // If rows were returned, read and move the cursor to the first row
                    if (reader.Read())
                    {
                        // create the new model using the return values from the database and return the new model
                        return new ReticleRange(
                            Convert.ToInt64(reader[ReticleRanges.ColumnReticleRangeId], CultureInfo.InvariantCulture),
                            Convert.ToInt64(reader[ReticleRanges.ColumnReticleId], CultureInfo.InvariantCulture),
                            Convert.ToDecimal(reader[ReticleRanges.ColumnRange], CultureInfo.InvariantCulture),
                            Convert.ToDecimal(reader[ReticleRanges.ColumnBallisticDrop], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((byte[])reader[ReticleRanges.ColumnTimeModified]));
                    }
                }
            }

            // no rows found in the database, return null ref
            return null;
        }

        /// <summary>
        /// The get reticle range by reticle id and range.
        /// </summary>
        /// <param name="reticleId">
        /// The reticle id.
        /// </param>
        /// <param name="range">
        /// The range.
        /// </param>
        /// <returns>
        /// The <see cref="ReticleRange"/>.
        /// </returns>
        public static ReticleRange GetReticleRangeByReticleIdAndRange(long reticleId, decimal range)
        {
            // This method requires a positive reticle ID, so a range inserted with reticle ID 0
            // cannot be found here.
            if (reticleId <= 0)
            {
                return null;
            }

            if (!(range >= 0))
            {
                return null;
            }

            SqlParameter[] parameters = new[]
                {
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterReticleIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Int, 
                            Value = reticleId
                        }, 
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterRangeIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Decimal, 
                            Value = range
                        }
                };

            // Only the first row is used; if more than one row has this reticle and range, the
            // rest are ignored.
            using (SqlConnection connection = new SqlConnection(SqlServerHelper.AdminConnectionString))
            {
                connection.Open();

                // open the connection, execute the query and build and return the model object
                using (SqlDataReader reader = SqlServerHelper.ExecuteReader(
                    connection, CommandType.StoredProcedure, ReticleRanges.ProcedureGetReticleRangesByReticleIdAndRange, parameters))
                {
                    // If rows were returned, read and move the cursor to the first row
                    if (reader.Read())
                    {
                        // create the new model using the return values from the database and return the new model
                        return new ReticleRange(
                            Convert.ToInt64(reader[ReticleRanges.ColumnReticleRangeId], CultureInfo.InvariantCulture),
                            Convert.ToInt64(reader[ReticleRanges.ColumnReticleId], CultureInfo.InvariantCulture),
                            Convert.ToDecimal(reader[ReticleRanges.ColumnRange], CultureInfo.InvariantCulture),
                            Convert.ToDecimal(reader[ReticleRanges.ColumnBallisticDrop], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((byte[])reader[ReticleRanges.ColumnTimeModified]));
                    }
                }
            }

            // no rows found in the database, return null ref
            return null;
        }

        /// <summary>
        /// The delete reticle range.
        /// </summary>
        /// <param name="reticleRangeId">
        /// The reticle range id.
        /// </param>
        /// <param name="timeModified">
        /// The time modified.
        /// </param>
        /// <returns>
        /// The rows affected as <see cref="int"/>.
        /// </returns>
        public static int DeleteReticleRange(long reticleRangeId, string timeModified)
        {
            // A return of 0 can mean rejected input, a missing row, or a timestamp that no longer
            // matches the stored one.
            int result = 0;

            if (reticleRangeId <= 0)
            {
                return result;
            }

            // The delete requires the row version read earlier, so a row changed since that read
            // is not deleted, given the procedure compares it.
            if (String.IsNullOrEmpty(timeModified))
            {
                return result;
            }

            SqlParameter[] parameters =
                {
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterReticleRangeIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Int, 
                            Value = reticleRangeId
                        }, 
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterTimeModifiedIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Timestamp, 
                            Value = SqlServerHelper.ConvertStringToByteArray(timeModified)
                        }
                };

            try
            {
                using (SqlConnection connection = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    connection.Open();

                    // execute the query and return the rows affected
                    result = SqlServerHelper.ExecuteNonQuery(
                        connection, CommandType.StoredProcedure, ReticleRanges.ProcedureDeleteReticleRange, parameters);
                }
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// The update reticle range.
        /// </summary>
        /// <param name="reticleRangeId">
        /// The reticle range id.
        /// </param>
        /// <param name="reticleId">
        /// The reticle id.
        /// </param>
        /// <param name="range">
        /// The range.
        /// </param>
        /// <param name="ballisticDrop">
        /// The ballistic drop.
        /// </param>
        /// <param name="timeModified">
        /// The time modified.
        /// </param>
        /// <returns>
        /// The rows affected as <see cref="int"/>.
        /// </returns>
        public static int UpdateReticleRange(long reticleRangeId, long reticleId, decimal range, decimal ballisticDrop, string timeModified)
        {
            // A result of 0 covers both rejected input and a concurrency mismatch; callers should
            // re-read the row before retrying.
            int result = 0;

            if (reticleRangeId <= 0)
            {
                return result;
            }

            // Updates require a positive reticle ID, while inserts also accept 0, so a row
            // inserted with 0 cannot be updated to keep that value.
            if (reticleId <= 0)
            {
                return result;
            }

            if (!(range >= 0))
            {
                return result;
            }

            // The same range and drop limits as the insert apply here: range at least 0 and drop
            // at least -100.
            if (!(ballisticDrop >= -100))
            {
                return result;
            }

            if (String.IsNullOrEmpty(timeModified))
            {
                return result;
            }

            // The parameter names must match the procedure's declared parameters, because they are
            // bound by name.
            SqlParameter[] parameters =
                {
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterReticleRangeIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Int, 
                            Value = reticleRangeId
                        }, 
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterReticleIdIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Int, 
                            Value = reticleId
                        }, 
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterRangeIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Decimal, 
                            Value = range
                        }, 
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterBallisticDropIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Decimal, 
                            Value = ballisticDrop
                        }, 
                    new SqlParameter
                        {
                            ParameterName = ReticleRanges.ParameterTimeModifiedIn, 
                            Direction = ParameterDirection.Input, 
                            SqlDbType = SqlDbType.Timestamp, 
                            Value = SqlServerHelper.ConvertStringToByteArray(timeModified)
                        }
                };

            try
            {
                // All writes go through the admin connection string, while some reads use the
                // plain one.
                using (SqlConnection connection = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    connection.Open();

                    // execute the query and return the rows affected
                    result = SqlServerHelper.ExecuteNonQuery(
                        connection, CommandType.StoredProcedure, ReticleRanges.ProcedureUpdateReticleRange, parameters);
                }
            }
            catch
            {
                throw;
            }

            return result;
        }
    }
    #endregion
}
