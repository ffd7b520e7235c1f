/*
 * Maps ammunition records between SQL Server stored procedures and the model layer's Ammunition
 * type, with static methods to insert, list all, list by manufacturer for G1 or G7, fetch one by
 * id, update, delete and look for an identical existing record. Each method checks its arguments
 * first and returns 0 or null without touching the database when one fails, then fills a
 * fixed-size SqlParameter array using the shared parameter-name constants. Inserts, updates,
 * deletes and the identical-record check use SqlServerHelper.AdminConnectionString, while the
 * other reads use SqlServerHelper.ConnectionString. Reads turn each row into a model object by
 * reading the shared column constants in one fixed order, and a row's TimeModified bytes reach
 * callers as a string that Update and Delete turn back into bytes. Every method opens its own
 * connection and closes it in a finally block, so no connection state is shared between calls.
 */
namespace Belvalia.DataLayer
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using ModelLayer.Models;

    /// <summary>
    /// Holds only constants and static methods, so concurrent calls share no fields. Its simple
    /// name is the same as the model class Belvalia.ModelLayer.Models.Ammunition, and inside this
    /// namespace the bare name resolves to this class, which is why every method writes the model
    /// type fully qualified.
    /// </summary>
    public sealed class Ammunition
    {
        /// <summary>
        /// Stored procedure names, each passed as command text with CommandType.StoredProcedure by
        /// exactly one method below, so renaming a procedure in the database means changing only
        /// its constant here.
        /// </summary>
        private const string ProcedureInsertAmmunition = "InsertAmmunition";

        private const string ProcedureGetAllAmmunition = "GetAllAmmunition";

        /// <summary>
        /// The PROCEDURE_GET_G1_AMMUNITION_BY_MANUFACTURER
        /// </summary>
        private const string ProcedureGetG1AmmunitionByManufacturer = "GetG1AmmunitionByManufacturer";

        /// <summary>
        /// The PROCEDURE_GET_G7_AMMUNITION_BY_MANUFACTURER
        /// </summary>
        private const string ProcedureGetG7AmmunitionByManufacturer = "GetG7AmmunitionByManufacturer";

        private const string ProcedureGetAmmunitionByAmmunitionId = "GetAmmunitionByAmmunitionId";

        private const string ProcedureDeleteAmmunition = "DeleteAmmunition";

        private const string ProcedureUpdateAmmunition = "UpdateAmmunition";

        private const string ProcedureCheckForIdenticalAmmunition = "CheckForIdenticalAmmunition";

        /// <summary>
        /// Parameter names shared by several methods; the text must match the parameter names the
        /// stored procedures declare. For example, ParameterManufacturerNameIn is sent by the
        /// insert, the update, the identical check and both manufacturer queries, so one change
        /// here affects all five calls.
        /// </summary>
        public const string ParameterAmmunitionIdIn = "@ammunitionId_in";
        public const string ParameterCartridgeIn = "@cartridge_in";
        public const string ParameterAmmunitionWeightIn = "@ammunitionWeight_in";
        public const string ParameterManufacturerNameIn = "@manufacturerName_in";
        public const string ParameterAmmunitionDescriptionIn = "@ammunitionDescription_in";
        public const string ParameterG1BallisticCoefficientIn = "@g1BallisticCoefficient_in";
        public const string ParameterG7BallisticCoefficientIn = "@g7BallisticCoefficient_in";
        public const string ParameterMuzzleVelocityIn = "@muzzleVelocity_in";
        /// <summary>
        /// Sent only by DeleteAmmunition and UpdateAmmunition, as a Timestamp-typed byte array
        /// rebuilt from the string that the read methods hand out.
        /// </summary>
        public const string ParameterTimeModifiedIn = "@timeModified_in";

        /// <summary>
        /// Column names looked up on each SqlDataReader row by name. Every mapping block reads all
        /// nine, so a result set that lacks any of them makes the reader's indexer throw
        /// IndexOutOfRangeException instead of leaving a field empty.
        /// </summary>
        public const string ColumnAmmunitionId = "AmmunitionId";
        public const string ColumnCartridge = "Cartridge";
        public const string ColumnAmmunitionWeight = "AmmunitionWeight";
        public const string ColumnManufacturerName = "ManufacturerName";
        public const string ColumnAmmunitionDescription = "AmmunitionDescription";
        public const string ColumnG1BallisticCoefficient = "G1BallisticCoefficient";
        public const string ColumnG7BallisticCoefficient = "G7BallisticCoefficient";
        public const string ColumnMuzzleVelocity = "MuzzleVelocity";
        /// <summary>
        /// Read as a raw byte array and passed through SqlServerHelper.ConvertByteArrayToString, so
        /// the model carries this column as text rather than bytes.
        /// </summary>
        public const string ColumnTimeModified = "TimeModified";

        /// <summary>
        /// Prevents a default instance of the Ammunition class from being created.
        /// </summary>
        private Ammunition()
        {
        }

        #region Methods

        /// <param name="cartridge">
        /// The cartridge.
        /// </param>
        /// <param name="ammunitionWeight">
        /// The ammunition Weight.
        /// </param>
        /// <param name="manufacturerName">
        /// The manufacturer Name.
        /// </param>
        /// <param name="ammunitionDescription">
        /// The ammunition Description.
        /// </param>
        /// <param name="g1BallisticCoefficient">
        /// The g1 Ballistic Coefficient.
        /// </param>
        /// <param name="g7BallisticCoefficient">
        /// The g7 Ballistic Coefficient.
        /// </param>
        /// <param name="muzzleVelocity">
        /// The muzzle Velocity.
        /// </param>
        public static int InsertAmmunition(string cartridge, decimal ammunitionWeight, string manufacturerName,
            string ammunitionDescription, decimal g1BallisticCoefficient, decimal g7BallisticCoefficient,
            decimal muzzleVelocity)
        {
            // Sends a new record to the InsertAmmunition procedure and returns the count that
            // SqlServerHelper.ExecuteNonQuery gives back. 0 also means rejected input, so callers
            // cannot tell a failed check from a call that reported zero. The checks run in
            // parameter order, and the first failure returns before any connection opens.
            int result = 0;
            // Null and "" are rejected alike, but a string made only of spaces passes, because
            // IsNullOrEmpty does not trim.
            if (String.IsNullOrEmpty(cartridge))
            {
                return result;
            }

            // Only negatives are rejected, so zero is accepted: a weight of -0.5 returns 0 here,
            // while 0 goes on to the database. The three decimal checks below follow the same
            // rule.
            if (ammunitionWeight < 0)
            {
                return result;
            }

            if (String.IsNullOrEmpty(manufacturerName))
            {
                return result;
            }

            if (String.IsNullOrEmpty(ammunitionDescription))
            {
                return result;
            }

            if (g1BallisticCoefficient < 0)
            {
                return result;
            }

            if (g7BallisticCoefficient < 0)
            {
                return result;
            }

            if (muzzleVelocity < 0)
            {
                return result;
            }

            // Seven slots, one per argument, filled in the method's parameter order as the index
            // walks from 0 to 6.
            var sqlParams = new SqlParameter[7];

            int index = 0;

            index = 0;

            // Each parameter is marked Input and given an explicit SqlDbType rather than one
            // inferred from the CLR value: strings go as VarChar and decimals as Decimal.
            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterCartridgeIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = cartridge;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterAmmunitionWeightIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = ammunitionWeight;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterManufacturerNameIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = manufacturerName;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterAmmunitionDescriptionIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = ammunitionDescription;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterG1BallisticCoefficientIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = g1BallisticCoefficient;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterG7BallisticCoefficientIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = g7BallisticCoefficient;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterMuzzleVelocityIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            // The last parameter does not advance the index, because slot 6 is the end of the
            // seven-element array.
            sqlParams[index].Value = muzzleVelocity;

            // The outer catch only rethrows with a bare throw, which keeps the original stack
            // trace, so exceptions from opening the connection or running the procedure reach the
            // caller unchanged.
            try
            {
                SqlConnection sqlConnection = null;
                try
                {
                    // Uses the admin connection string, like the other methods that change data
                    // and the identical-record check.
                    sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString);
                    sqlConnection.Open();

                    result = SqlServerHelper.ExecuteNonQuery(
                        sqlConnection, CommandType.StoredProcedure, ProcedureInsertAmmunition, sqlParams);

                    // Returning inside the try still runs the finally below, so the connection is
                    // closed before the caller receives the count.
                    return result;
                }

                finally
                {
                    // The null check covers a SqlConnection constructor that throws, for example
                    // on a malformed connection string, which leaves the variable null when the
                    // finally runs.
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns every row the GetAllAmmunition procedure yields, mapped to model objects in the
        /// order the reader delivers them. An empty result set gives an empty list, so a successful
        /// call never returns null, and any failure surfaces as an exception instead.
        /// </summary>
        public static IList<Belvalia.ModelLayer.Models.Ammunition> GetAllAmmunition()
        {
            try
            {
                SqlConnection sqlConnection = null;
                IList<Belvalia.ModelLayer.Models.Ammunition> result =
                    new List<Belvalia.ModelLayer.Models.Ammunition>();

                // Reassigned on each pass of the loop. Each pass builds a new object, so the list
                // holds distinct instances.
                Belvalia.ModelLayer.Models.Ammunition currentAmmunition = null;

                // Declared outside the inner try so the finally can close it even when
                // ExecuteReader or the mapping of a row throws partway through.
                SqlDataReader sqlDataReader = null;

                try
                {
                    // Plain ConnectionString here, not the admin one.
                    sqlConnection = new SqlConnection(SqlServerHelper.ConnectionString);
                    sqlConnection.Open();

                    sqlDataReader = SqlServerHelper.ExecuteReader(
                        sqlConnection, CommandType.StoredProcedure, ProcedureGetAllAmmunition);

                    // Read moves to the next row and returns false after the last one; with no
                    // rows the loop body never runs.
                    while (sqlDataReader.Read())
                    {
                        // The model constructor takes id, cartridge, weight, manufacturer,
                        // description, G1, G7, velocity and TimeModified in this order. The same
                        // block appears in the four other reads, so a change to the constructor
                        // must be repeated in all five. A DBNull in a numeric column or in
                        // TimeModified makes Convert or the byte[] cast throw
                        // InvalidCastException, while a DBNull in a text column becomes "" through
                        // ToString.
                        currentAmmunition = new Belvalia.ModelLayer.Models.Ammunition(
                            Convert.ToInt64(sqlDataReader[ColumnAmmunitionId], CultureInfo.InvariantCulture), 
                            sqlDataReader[ColumnCartridge].ToString(), 
                            Convert.ToDecimal(sqlDataReader[ColumnAmmunitionWeight], CultureInfo.InvariantCulture), 
                            sqlDataReader[ColumnManufacturerName].ToString(), 
                            sqlDataReader[ColumnAmmunitionDescription].ToString(), 
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG1BallisticCoefficient], CultureInfo.InvariantCulture), 
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG7BallisticCoefficient], CultureInfo.InvariantCulture), 
                            Convert.ToDecimal(
                                sqlDataReader[ColumnMuzzleVelocity], CultureInfo.InvariantCulture), 
                            SqlServerHelper.ConvertByteArrayToString((byte[])sqlDataReader[ColumnTimeModified]));

                        result.Add(currentAmmunition);
                    }

                    return result;
                }

                finally
                {
                    // Closes the reader before the connection it reads from. If a row throws
                    // partway through, the rows already added are discarded, because the list is
                    // only returned after the loop finishes.
                    if (sqlDataReader != null)
                    {
                        sqlDataReader.Close();
                        sqlDataReader.Dispose();
                    }

                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the g1 ammunition by manufacturer.
        /// </summary>
        /// <param name="manufacturerName">Name of the manufacturer.</param>
        /// <returns>The g1Ammunition result</returns>
        public static IList<Belvalia.ModelLayer.Models.Ammunition> GetG1AmmunitionByManufacturer(string manufacturerName)
        {
            // A null or empty manufacturer yields null rather than an empty list, so callers must
            // test for null separately from a query with no matches, which returns an empty list.
            if (string.IsNullOrEmpty(manufacturerName))
            {
                return null;
            }

            // One parameter, so the index stays at 0 and is never incremented.
            var sqlParams = new SqlParameter[1];

            int index = 0;

            index = 0;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterManufacturerNameIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = manufacturerName;

            try
            {
                SqlConnection sqlConnection = null;
                IList<Belvalia.ModelLayer.Models.Ammunition> result =
                    new List<Belvalia.ModelLayer.Models.Ammunition>();

                Belvalia.ModelLayer.Models.Ammunition currentAmmunition = null;

                SqlDataReader sqlDataReader = null;

                try
                {
                    // Read path, so it uses the plain connection string.
                    sqlConnection = new SqlConnection(SqlServerHelper.ConnectionString);
                    sqlConnection.Open();

                    // The procedure receives only the manufacturer, and any selection by
                    // coefficient happens inside it. Every column, G7 included, is still mapped
                    // for each returned row.
                    sqlDataReader = SqlServerHelper.ExecuteReader(
                        sqlConnection, CommandType.StoredProcedure, ProcedureGetG1AmmunitionByManufacturer, sqlParams);

                    while (sqlDataReader.Read())
                    {
                        currentAmmunition = new Belvalia.ModelLayer.Models.Ammunition(
                            Convert.ToInt64(sqlDataReader[ColumnAmmunitionId], CultureInfo.InvariantCulture),
                            sqlDataReader[ColumnCartridge].ToString(),
                            Convert.ToDecimal(sqlDataReader[ColumnAmmunitionWeight], CultureInfo.InvariantCulture),
                            sqlDataReader[ColumnManufacturerName].ToString(),
                            sqlDataReader[ColumnAmmunitionDescription].ToString(),
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG1BallisticCoefficient], CultureInfo.InvariantCulture),
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG7BallisticCoefficient], CultureInfo.InvariantCulture),
                            Convert.ToDecimal(
                                sqlDataReader[ColumnMuzzleVelocity], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((byte[])sqlDataReader[ColumnTimeModified]));

                        result.Add(currentAmmunition);
                    }

                    return result;
                }

                finally
                {
                    // Same cleanup order as GetAllAmmunition: reader first, then connection.
                    if (sqlDataReader != null)
                    {
                        sqlDataReader.Close();
                        sqlDataReader.Dispose();
                    }

                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Gets the g7 ammunition by manufacturer.
        /// </summary>
        /// <param name="manufacturerName">
        /// Name of the manufacturer.
        /// </param>
        /// <returns>
        /// The g7Ammunition result
        /// </returns>
        public static IList<Belvalia.ModelLayer.Models.Ammunition> GetG7AmmunitionByManufacturer(string manufacturerName)
        {
            // Mirrors GetG1AmmunitionByManufacturer step for step; only the procedure name
            // differs, so changes to validation or mapping must be made in both methods.
            if (string.IsNullOrEmpty(manufacturerName))
            {
                return null;
            }

            var sqlParams = new SqlParameter[1];

            int index = 0;

            index = 0;

            // The single manufacturer parameter, built exactly as in the G1 query.
            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterManufacturerNameIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = manufacturerName;

            try
            {
                SqlConnection sqlConnection = null;
                IList<Belvalia.ModelLayer.Models.Ammunition> result =
                    new List<Belvalia.ModelLayer.Models.Ammunition>();

                Belvalia.ModelLayer.Models.Ammunition currentAmmunition = null;

                SqlDataReader sqlDataReader = null;

                try
                {
                    sqlConnection = new SqlConnection(SqlServerHelper.ConnectionString);
                    sqlConnection.Open();

                    // Passes ProcedureGetG7AmmunitionByManufacturer; the returned rows map exactly
                    // as in the G1 query.
                    sqlDataReader = SqlServerHelper.ExecuteReader(
                        sqlConnection, CommandType.StoredProcedure, ProcedureGetG7AmmunitionByManufacturer, sqlParams);

                    while (sqlDataReader.Read())
                    {
                        currentAmmunition = new Belvalia.ModelLayer.Models.Ammunition(
                            Convert.ToInt64(sqlDataReader[ColumnAmmunitionId], CultureInfo.InvariantCulture),
                            sqlDataReader[ColumnCartridge].ToString(),
                            Convert.ToDecimal(sqlDataReader[ColumnAmmunitionWeight], CultureInfo.InvariantCulture),
                            sqlDataReader[ColumnManufacturerName].ToString(),
                            sqlDataReader[ColumnAmmunitionDescription].ToString(),
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG1BallisticCoefficient], CultureInfo.InvariantCulture),
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG7BallisticCoefficient], CultureInfo.InvariantCulture),
                            Convert.ToDecimal(
                                sqlDataReader[ColumnMuzzleVelocity], CultureInfo.InvariantCulture),
                            SqlServerHelper.ConvertByteArrayToString((byte[])sqlDataReader[ColumnTimeModified]));

                        result.Add(currentAmmunition);
                    }

                    return result;
                }

                finally
                {
                    if (sqlDataReader != null)
                    {
                        sqlDataReader.Close();
                        sqlDataReader.Dispose();
                    }

                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <param name="ammunitionId">
        /// The ammunition id.
        /// </param>
        public static Belvalia.ModelLayer.Models.Ammunition GetAmmunitionByAmmunitionId(long ammunitionId)
        {
            // Ids of zero or below return null without a database call. The same null comes back
            // when no row has the id, so -1 and an unknown 42 look the same to the caller.
            if (ammunitionId <= 0)
            {
                return null;
            }

            var sqlParams = new SqlParameter[1];

            int index = 0;

            index = 0;

            // The single parameter carries the id the procedure looks up.
            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterAmmunitionIdIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Int;
            sqlParams[index].Value = ammunitionId;

            // The connection is created before the try and there is no catch-and-rethrow wrapper,
            // so a constructor failure goes straight to the caller.
            SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.ConnectionString);
            try
            {
                sqlConnection.Open();

                // Declared inside the outer try, so its finally runs before the connection's
                // finally and the reader is always closed first.
                SqlDataReader sqlDataReader = null;

                try
                {
                    sqlDataReader = SqlServerHelper.ExecuteReader(
                        sqlConnection, CommandType.StoredProcedure, ProcedureGetAmmunitionByAmmunitionId, sqlParams);

                    // Only the first row is read; any further rows the procedure returns are
                    // ignored.
                    if (sqlDataReader.Read())
                    {
                        // All columns are read before the return completes, so the finally that
                        // closes the reader runs only after the model is fully built.
                        return new Belvalia.ModelLayer.Models.Ammunition(
                            Convert.ToInt64(sqlDataReader[ColumnAmmunitionId], CultureInfo.InvariantCulture), 
                            sqlDataReader[ColumnCartridge].ToString(), 
                            Convert.ToDecimal(sqlDataReader[ColumnAmmunitionWeight], CultureInfo.InvariantCulture), 
                            sqlDataReader[ColumnManufacturerName].ToString(), 
                            sqlDataReader[ColumnAmmunitionDescription].ToString(), 
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG1BallisticCoefficient], CultureInfo.InvariantCulture), 
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG7BallisticCoefficient], CultureInfo.InvariantCulture), 
                            Convert.ToDecimal(
                                sqlDataReader[ColumnMuzzleVelocity], CultureInfo.InvariantCulture), 
                            SqlServerHelper.ConvertByteArrayToString((byte[])sqlDataReader[ColumnTimeModified]));
                    }

                    // Reached when the procedure returns no rows.
                    return null;
                }

                finally
                {
                    // Runs on the found return, the not-found return and on any exception thrown
                    // by the mapping.
                    if (sqlDataReader != null)
                    {
                        sqlDataReader.Close();
                    }
                }
            }

            finally
            {
                // Runs after the inner finally, so the reader is already closed when the
                // connection is.
                if (sqlConnection != null)
                {
                    sqlConnection.Close();
                }
            }
        }

        /// <param name="ammunitionId">
        /// The ammunition id.
        /// </param>
        /// <param name="timeModified">
        /// The time Modified.
        /// </param>
        public static int DeleteAmmunition(long ammunitionId, string timeModified)
        {
            // Calls DeleteAmmunition with the id and the TimeModified string, and returns the
            // count from SqlServerHelper.ExecuteNonQuery, or 0 for rejected input. The reads
            // produce that string with ConvertByteArrayToString and this method turns it into
            // bytes with ConvertStringToByteArray, so callers pass back the string a read
            // returned.
            int result = 0;
            if (ammunitionId <= 0)
            {
                return result;
            }

            // An empty or null timeModified is rejected just like a non-positive id, and both
            // return the same 0.
            if (String.IsNullOrEmpty(timeModified))
            {
                return result;
            }

            // Two slots: the id at 0 and timeModified at 1.
            var sqlParams = new SqlParameter[2];

            int index = 0;

            index = 0;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterAmmunitionIdIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Int;
            sqlParams[index].Value = ammunitionId;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterTimeModifiedIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            // The string-to-bytes conversion runs here, before any connection opens, so anything
            // it throws leaves no connection to clean up.
            sqlParams[index].SqlDbType = SqlDbType.Timestamp;
            sqlParams[index].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            try
            {
                SqlConnection sqlConnection = null;
                try
                {
                    // Deletion runs on the admin connection string.
                    sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString);
                    sqlConnection.Open();

                    result = SqlServerHelper.ExecuteNonQuery(
                        sqlConnection, CommandType.StoredProcedure, ProcedureDeleteAmmunition, sqlParams);

                    // The finally below closes and disposes the connection before this count
                    // reaches the caller.
                    return result;
                }

                finally
                {
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <param name="ammunitionId">
        /// The ammunition id.
        /// </param>
        /// <param name="cartridge">
        /// The cartridge.
        /// </param>
        /// <param name="ammunitionWeight">
        /// The ammunition Weight.
        /// </param>
        /// <param name="manufacturerName">
        /// The manufacturer Name.
        /// </param>
        /// <param name="ammunitionDescription">
        /// The ammunition Description.
        /// </param>
        /// <param name="g1BallisticCoefficient">
        /// The g1 Ballistic Coefficient.
        /// </param>
        /// <param name="g7BallisticCoefficient">
        /// The g7 Ballistic Coefficient.
        /// </param>
        /// <param name="muzzleVelocity">
        /// The muzzle Velocity.
        /// </param>
        /// <param name="timeModified">
        /// The time Modified.
        /// </param>
        public static int UpdateAmmunition(long ammunitionId, string cartridge, decimal ammunitionWeight,
            string manufacturerName, string ammunitionDescription, decimal g1BallisticCoefficient,
            decimal g7BallisticCoefficient, decimal muzzleVelocity, string timeModified)
        {
            // Sends the id, all seven fields and TimeModified to UpdateAmmunition on the admin
            // connection and returns the ExecuteNonQuery count. The checks cover a positive id,
            // then the same field checks as InsertAmmunition, then a non-empty timeModified, in
            // that order. Any failure returns 0 without contacting the database.
            int result = 0;
            // An id of 0 fails here before any other field is checked.
            if (ammunitionId <= 0)
            {
                return result;
            }

            if (String.IsNullOrEmpty(cartridge))
            {
                return result;
            }

            if (ammunitionWeight < 0)
            {
                return result;
            }

            if (String.IsNullOrEmpty(manufacturerName))
            {
                return result;
            }

            if (String.IsNullOrEmpty(ammunitionDescription))
            {
                return result;
            }

            if (g1BallisticCoefficient < 0)
            {
                return result;
            }

            if (g7BallisticCoefficient < 0)
            {
                return result;
            }

            if (muzzleVelocity < 0)
            {
                return result;
            }

            if (String.IsNullOrEmpty(timeModified))
            {
                return result;
            }

            // Nine slots: the id at 0, the seven fields at 1 through 7 in the same order the
            // insert uses, and timeModified at 8.
            var sqlParams = new SqlParameter[9];

            int index = 0;

            index = 0;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterAmmunitionIdIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Int;
            sqlParams[index].Value = ammunitionId;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterCartridgeIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = cartridge;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterAmmunitionWeightIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = ammunitionWeight;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterManufacturerNameIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = manufacturerName;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterAmmunitionDescriptionIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = ammunitionDescription;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterG1BallisticCoefficientIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = g1BallisticCoefficient;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterG7BallisticCoefficientIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = g7BallisticCoefficient;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterMuzzleVelocityIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = muzzleVelocity;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterTimeModifiedIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Timestamp;
            // Last slot, so the index stays at 8. The conversion to bytes runs before the
            // connection opens, as in DeleteAmmunition.
            sqlParams[index].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            try
            {
                SqlConnection sqlConnection = null;
                try
                {
                    // Updates run on the admin connection string.
                    sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString);
                    sqlConnection.Open();

                    result = SqlServerHelper.ExecuteNonQuery(
                        sqlConnection, CommandType.StoredProcedure, ProcedureUpdateAmmunition, sqlParams);

                    // The finally below closes and disposes the connection before the count is
                    // returned.
                    return result;
                }

                finally
                {
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <param name="cartridge">
        /// The cartridge.
        /// </param>
        /// <param name="ammunitionWeight">
        /// The ammunition Weight.
        /// </param>
        /// <param name="manufacturerName">
        /// The manufacturer Name.
        /// </param>
        /// <param name="ammunitionDescription">
        /// The ammunition Description.
        /// </param>
        /// <param name="g1BallisticCoefficient">
        /// The g1 Ballistic Coefficient.
        /// </param>
        /// <param name="g7BallisticCoefficient">
        /// The g7 Ballistic Coefficient.
        /// </param>
        /// <param name="muzzleVelocity">
        /// The muzzle Velocity.
        /// </param>
        public static Belvalia.ModelLayer.Models.Ammunition CheckForIdenticalAmmunition(string cartridge, decimal ammunitionWeight,
            string manufacturerName, string ammunitionDescription, decimal g1BallisticCoefficient,
            decimal g7BallisticCoefficient, decimal muzzleVelocity)
        {
            // Sends the seven candidate fields to CheckForIdenticalAmmunition and returns the
            // first row as a model, or null when no row comes back. Null also comes back for any
            // argument that fails the same checks InsertAmmunition applies, so null alone does not
            // prove that no match exists. Unlike the other reads, this one uses the admin
            // connection string.
            if (String.IsNullOrEmpty(cartridge))
            {
                return null;
            }

            if (ammunitionWeight < 0)
            {
                return null;
            }

            if (String.IsNullOrEmpty(manufacturerName))
            {
                return null;
            }

            if (String.IsNullOrEmpty(ammunitionDescription))
            {
                return null;
            }

            if (g1BallisticCoefficient < 0)
            {
                return null;
            }

            if (g7BallisticCoefficient < 0)
            {
                return null;
            }

            if (muzzleVelocity < 0)
            {
                return null;
            }

            // Same seven parameters, names, types and order as InsertAmmunition builds, so the
            // procedure receives the candidate exactly as an insert would send it.
            var sqlParams = new SqlParameter[7];

            int index = 0;

            index = 0;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterCartridgeIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = cartridge;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterAmmunitionWeightIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = ammunitionWeight;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterManufacturerNameIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = manufacturerName;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterAmmunitionDescriptionIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.VarChar;
            sqlParams[index].Value = ammunitionDescription;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterG1BallisticCoefficientIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = g1BallisticCoefficient;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterG7BallisticCoefficientIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = g7BallisticCoefficient;
            index++;

            sqlParams[index] = new SqlParameter();
            sqlParams[index].ParameterName = ParameterMuzzleVelocityIn;
            sqlParams[index].Direction = ParameterDirection.Input;
            sqlParams[index].SqlDbType = SqlDbType.Decimal;
            sqlParams[index].Value = muzzleVelocity;

            // As in GetAmmunitionByAmmunitionId, the connection is created before the try with no
            // catch wrapper, so a constructor failure propagates directly.
            SqlConnection sqlConnection = new SqlConnection(SqlServerHelper.AdminConnectionString);
            try
            {
                sqlConnection.Open();

                SqlDataReader sqlDataReader = null;

                try
                {
                    sqlDataReader = SqlServerHelper.ExecuteReader(
                        sqlConnection, CommandType.StoredProcedure, ProcedureCheckForIdenticalAmmunition, sqlParams);

                    // Only the first matching row becomes the result; any further rows are
                    // ignored.
                    if (sqlDataReader.Read())
                    {
                        return new Belvalia.ModelLayer.Models.Ammunition(
                            Convert.ToInt64(sqlDataReader[ColumnAmmunitionId], CultureInfo.InvariantCulture), 
                            sqlDataReader[ColumnCartridge].ToString(), 
                            Convert.ToDecimal(sqlDataReader[ColumnAmmunitionWeight], CultureInfo.InvariantCulture), 
                            sqlDataReader[ColumnManufacturerName].ToString(), 
                            sqlDataReader[ColumnAmmunitionDescription].ToString(), 
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG1BallisticCoefficient], CultureInfo.InvariantCulture), 
                            Convert.ToDecimal(
                                sqlDataReader[ColumnG7BallisticCoefficient], CultureInfo.InvariantCulture), 
                            Convert.ToDecimal(
                                sqlDataReader[ColumnMuzzleVelocity], CultureInfo.InvariantCulture), 
                            SqlServerHelper.ConvertByteArrayToString((byte[])sqlDataReader[ColumnTimeModified]));
                    }

                    // Reached when the procedure returns no rows for valid input.
                    return null;
                }

                finally
                {
                    // Closes the reader before the outer finally closes the connection.
                    if (sqlDataReader != null)
                    {
                        sqlDataReader.Close();
                    }
                }
            }

            finally
            {
                // Runs on every exit path, after the reader has been closed.
                if (sqlConnection != null)
                {
                    sqlConnection.Close();
                }
            }
        }
        #endregion
    }
}
