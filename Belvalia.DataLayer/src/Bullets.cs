using Belvalia.ModelLayer.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Belvalia.DataLayer
{
    /// <summary>
    /// A static class used to access the Bullets table within the database
    /// </summary>
    public sealed class Bullets
    {
        #region Constructor

        /// <summary>
        /// Private constructor to prevent instantiation
        /// Use static method access
        /// </summary>
        private Bullets()
        {
        }


        #endregion

        #region Stored Procedures

        /// <summary>
        /// Name of the stored procedure used to
        /// insert a new bullet
        /// </summary>
        private const string ProcedureInsertBullet = "InsertBullet";


        /// <summary>
        /// Name of the stored procedure used to
        /// retrieve all bullets
        /// </summary>
        private const string ProcedureGetAllBullets = "GetAllBullets";


        /// <summary>
        /// Name of the stored procedure used to
        /// retrieve a bullet by bulletId
        /// </summary>
        private const string ProcedureGetBulletByBulletId = "GetBulletByBulletId";


        /// <summary>
        /// Name of the stored procedure used to
        /// delete a bullet
        /// </summary>
        private const string ProcedureDeleteBullet = "DeleteBullet";


        /// <summary>
        /// Name of the stored procedure used to
        /// update a bullet
        /// </summary>
        private const string ProcedureUpdateBullet = "UpdateBullet";


        /// <summary>
        /// Name of the stored procedure used to
        /// check to see if a bullet already exists in
        /// the database.
        /// </summary>
        private const string ProcedureCheckForIdenticalBullet = "CheckForIdenticalBullet";

        /// <summary>
        /// Name of the stored procedure used to
        /// retrieve all G1 bullets
        /// </summary>
        private const string ProcedureGetG1Bullets = "GetG1Bullets";


        /// <summary>
        /// Name of the stored procedure used to
        /// retrieve all G7 bullets
        /// </summary>
        private const string ProcedureGetG7Bullets = "GetG7Bullets";




        #endregion

        #region Parameters

        /// <summary>
        /// Parameter name for bulletId
        /// used for input
        /// </summary>
        public const string ParameterBulletIdIn = "@bulletId_in";


        /// <summary>
        /// Parameter name for bulletCaliber
        /// used for input
        /// </summary>
        public const string ParameterBulletCaliberIn = "@bulletCaliber_in";


        /// <summary>
        /// Parameter name for bulletWeight
        /// used for input
        /// </summary>
        public const string ParameterBulletWeightIn = "@bulletWeight_in";


        /// <summary>
        /// Parameter name for manufacturerName
        /// used for input
        /// </summary>
        public const string ParameterManufacturerNameIn = "@manufacturerName_in";


        /// <summary>
        /// Parameter name for bulletType
        /// used for input
        /// </summary>
        public const string ParameterBulletTypeIn = "@bulletType_in";


        /// <summary>
        /// Parameter name for bulletSource
        /// used for input
        /// </summary>
        public const string ParameterBulletSourceIn = "@bulletSource_in";


        /// <summary>
        /// Parameter name for g1BallisticCoefficient
        /// used for input
        /// </summary>
        public const string ParameterG1BallisticCoefficientIn = "@g1BallisticCoefficient_in";

        /// <summary>
        /// Parameter name for g7BallisticCoefficient
        /// used for input
        /// </summary>
        public const string ParameterG7BallisticCoefficientIn = "@g7BallisticCoefficient_in";

        /// <summary>
        /// Parameter name for timeModified
        /// used for input
        /// </summary>
        public const string ParameterTimeModifiedIn = "@timeModified_in";

        #endregion

        #region Columns

        /// <summary>
        /// Column name for BulletId
        /// </summary>
        public const string ColumnBulletId = "BulletId";


        /// <summary>
        /// Column name for BulletCaliber
        /// </summary>
        public const string ColumnBulletCaliber = "BulletCaliber";


        /// <summary>
        /// Column name for BulletWeight
        /// </summary>
        public const string ColumnBulletWeight = "BulletWeight";


        /// <summary>
        /// Column name for ManufacturerName
        /// </summary>
        public const string ColumnManufacturerName = "ManufacturerName";


        /// <summary>
        /// Column name for BulletType
        /// </summary>
        public const string ColumnBulletType = "BulletType";


        /// <summary>
        /// Column name for BulletSource
        /// </summary>
        public const string ColumnBulletSource = "BulletSource";


        /// <summary>
        /// Column name for G1BallisticCoefficient
        /// </summary>
        public const string ColumnG1BallisticCoefficient = "G1BallisticCoefficient";


        /// <summary>
        /// Column name for G7BallisticCoefficient
        /// </summary>
        public const string ColumnG7BallisticCoefficient = "G7BallisticCoefficient";

        /// <summary>
        /// Column name for TimeModified
        /// </summary>
        public const string ColumnTimeModified = "TimeModified";
        #endregion

        #region Public Methods


        /// <summary>
        /// Inserts a new bullet record
        /// </summary>
        /// <param name="bulletCaliber">decimal containing the bullet's caliber measured in inches.  .243, .270, .338 </param>
        /// <param name="bulletWeight">decimal containing the weight of the bullet in grains</param>
        /// <param name="manufacturerName">string containing the manufacturer name</param>
        /// <param name="bulletType">string containing the bullet style   FMJ, HP, BT</param>
        /// <param name="bulletSource">string containing the source of the bullet information</param>
        /// <param name="g1BallisticCoefficient">decimal containing the G1 ballistic coefficient</param>
        /// <param name="g7BallisticCoefficient">decimal containing the G7 ballistic coefficient</param>        
        /// <returns>int saying how many rows affected by the stored procedure</returns>
        public static int InsertBullet(decimal bulletCaliber, decimal bulletWeight, string manufacturerName, string bulletType, string bulletSource, decimal g1BallisticCoefficient, decimal g7BallisticCoefficient)
        {
            int count = 0;

            // Invalid input returns 0 without calling the database, so a caller cannot tell
            // rejected input from an insert that affected no rows. Zero passes every numeric
            // check; only negative values are rejected.
            if (bulletCaliber < 0)
                return count;
            if (bulletWeight < 0)
                return count;
            // IsNullOrEmpty rejects null and "" but lets whitespace-only strings through to the
            // procedure.
            if (String.IsNullOrEmpty(manufacturerName))
                return count;
            if (String.IsNullOrEmpty(bulletType))
                return count;
            if (String.IsNullOrEmpty(bulletSource))
                return count;
            if (g1BallisticCoefficient < 0)
                return count;
            if (g7BallisticCoefficient < 0)
                return count;

            // build the parameter set
            int position;
            SqlParameter[] param;
            // The array length must equal the number of parameters filled below. Any slot left
            // null would be passed to the helper unset.
            param = new SqlParameter[7];

            // The position counter is set to 0 twice; the second assignment below is the one each
            // block builds on.
            position = 0;

            // bulletCaliber
            position = 0;
            param[position] = new SqlParameter();
            // With CommandType.StoredProcedure the value is bound by this name, not by array
            // position, so each name must match the procedure's declared parameter.
            param[position].ParameterName = ParameterBulletCaliberIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = bulletCaliber;
            position++;

            // bulletWeight
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletWeightIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = bulletWeight;
            position++;

            // manufacturerName
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterManufacturerNameIn;
            param[position].Direction = ParameterDirection.Input;
            // Length is left unset, so SqlClient sizes the VarChar from the string value.
            param[position].SqlDbType = SqlDbType.VarChar;
            param[position].Value = manufacturerName;
            position++;

            // bulletType
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletTypeIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.VarChar;
            param[position].Value = bulletType;
            position++;

            // bulletSource
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletSourceIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.VarChar;
            param[position].Value = bulletSource;
            position++;

            // g1
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterG1BallisticCoefficientIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = g1BallisticCoefficient;
            position++;

            // g7
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterG7BallisticCoefficientIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            // Position is not advanced after the last slot, because the seven-element array is
            // already full.
            param[position].Value = g7BallisticCoefficient;


            // execute the sproc
            try
            {

                // Inserts run on the admin connection; the plain reads use ConnectionString
                // instead.
                using (var conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    conn.Open();
                    count = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureInsertBullet, param);
                    // The count is whatever the procedure reports as rows affected. It can be 0 or
                    // -1 depending on how the procedure is written, for example if it sets
                    // NOCOUNT.
                    return count;
                }
            }
            catch
            {
                // Any SQL or connection error is passed on unchanged to the caller. Only the
                // argument checks above turn into a 0 result.
                throw;
            }
        }

        /// <summary>
        /// Returns an IList of bullet objects
        /// </summary>
        /// <returns>IList of bullet objects</returns>
        public static IList<Bullet> GetAllBullets()
        {
            try
            {
                // The reader and connection are declared outside the inner try so the finally
                // block can still close them if Open or ExecuteReader throws part way.
                SqlConnection conn = null;
                var returnList = new List<Bullet>();
                Bullet bObj = null;
                SqlDataReader rdr = null;


                try
                {
                    conn = new SqlConnection(SqlServerHelper.ConnectionString);
                    conn.Open();
                    // No parameters are passed, so the procedure decides which rows come back and
                    // in what order.
                    rdr = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetAllBullets);
                    while (rdr.Read())
                    {
                        // Each row becomes a Bullet. Convert.ToDecimal and Convert.ToInt64 throw
                        // on a DBNull column, while ToString on DBNull yields "". A null in any
                        // numeric column therefore stops the whole read.
                        bObj = new Bullet(
                            Convert.ToInt64(rdr[ColumnBulletId], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletCaliber], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletWeight], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            rdr[ColumnManufacturerName].ToString(),
                            rdr[ColumnBulletType].ToString(),
                            rdr[ColumnBulletSource].ToString(),
                            Convert.ToDecimal(rdr[ColumnG1BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnG7BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            SqlServerHelper.ConvertByteArrayToString((byte[])rdr[ColumnTimeModified]));
                        // The list is only returned once every row has been read. An exception
                        // mid-read discards the rows gathered so far.
                        returnList.Add(bObj);


                    }
                    // When there are no rows this returns an empty list, never null.
                    return returnList;
                }
                finally
                {
                    // The reader is closed before the connection because it holds the connection
                    // busy while open.
                    if (rdr != null)
                    {
                        rdr.Close();
                        rdr.Dispose();
                    }
                    if (conn != null)
                    {
                        // Close followed by Dispose on the connection repeats the same work;
                        // Dispose alone would release it too.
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
        /// Gets a bullet record for the specfic bulletId
        /// </summary>
        /// <param name="bulletId">long containing the bulletId</param>
        /// <returns>A bullet object or null if it doesnt exist</returns>
        public static Bullet GetBulletByBulletId(long bulletId)
        {
            // check for valid ID
            if (bulletId <= 0)
                return null;

            // build stored procedure command
            var param = new SqlParameter[1];

            // bulletId is checked as greater than zero above, so ids of 0 or less return null
            // without a database call.
            int position = 0;

            // bulletId
            position = 0;
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletIdIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Int;
            // The value is a long but the parameter type is declared SqlDbType.Int.
            param[position].Value = bulletId;

            // The using block disposes the connection even when returning from inside the try. The
            // finally block closes the reader first, before the connection is disposed.
            using (var conn = new SqlConnection(SqlServerHelper.ConnectionString))
            {
                conn.Open();

                SqlDataReader rdr = null;
                try
                {
                    rdr = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetBulletByBulletId, param);

                    // Only the first row is read. If the procedure returned several rows for one
                    // id, the rest would be ignored.
                    if (rdr.Read())
                        return new Bullet(
                            Convert.ToInt64(rdr[ColumnBulletId], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletCaliber], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletWeight], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            rdr[ColumnManufacturerName].ToString(),
                            rdr[ColumnBulletType].ToString(),
                            rdr[ColumnBulletSource].ToString(),
                            Convert.ToDecimal(rdr[ColumnG1BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnG7BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            SqlServerHelper.ConvertByteArrayToString((byte[])rdr[ColumnTimeModified]));

                    // Null here means the id was valid but no row came back. Null is also returned
                    // before the query for ids of 0 or less.
                    return null;
                }
                finally
                {
                    // The reader is closed but not disposed here, unlike the list methods. Close
                    // releases the connection for disposal by the enclosing using.
                    if (rdr != null)
                        rdr.Close();
                }
            }
        }

        /// <summary>
        /// Deletes a bullet record by bulletId
        /// </summary>
        /// <param name="bulletId">bigint containing the bullet to delete</param>
        /// <param name="timeModified">string containing the timestamp of the record we are deleting</param>
        /// <returns>int of how many rows were affected</returns>
        public static int DeleteBullet(long bulletId, string timeModified)
        {
            // A result of 0 covers bad arguments, a missing row, and any case where the procedure
            // declines to delete. Callers have to treat all of these the same way.
            int count = 0;

            if (bulletId <= 0)
                return count;

            // The timestamp string is the one produced by ConvertByteArrayToString when the row
            // was read. It must be passed back unchanged so it converts to the same bytes.
            if (string.IsNullOrEmpty(timeModified))
                return count;

            // build sproc call
            var param = new SqlParameter[2];
            int position = 0;

            // bulletId
            position = 0;
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletIdIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Int;
            // The id is sent as SqlDbType.Int even though the method takes a long.
            param[position].Value = bulletId;
            position++;

            // timeModified
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterTimeModifiedIn;
            param[position].Direction = ParameterDirection.Input;
            // SqlDbType.Timestamp is SQL Server's rowversion type and expects a byte array. This
            // is why the string is converted back to bytes before binding.
            param[position].SqlDbType = SqlDbType.Timestamp;
            param[position].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);


            // execute sproc
            try
            {

                // Deletes run on the admin connection.
                using (var conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    conn.Open();
                    // The procedure receives both the id and the row's timestamp. A returned count
                    // of 0 is how a caller sees that nothing was deleted.
                    count = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureDeleteBullet, param);
                    return count;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Updates a currently existing bullet record
        /// </summary>
        /// <param name="bulletId">long containing the bulletId</param>
        /// <param name="bulletCaliber">decimal representing the caliber of the projectile</param>
        /// <param name="bulletWeight">decimal representing the weight of the projectile in grains</param>
        /// <param name="manufacturerName">string representing the manufacturer name of the bullet</param>
        /// <param name="bulletType">string representing the bullet type</param>
        /// <param name="bulletSource">string representing the source of the bullet information</param>
        /// <param name="g1BallisticCoefficient">decimal representing the G1 Ballistic coefficient</param>
        /// <param name="g7BallisticCoefficient">decimal representing the G7 Ballistic coefficient</param>
        /// <param name="timeModified">string containing the timestamp of the record</param>
        /// <returns>int representing how many rows affected by this SP</returns>
        public static int UpdateBullet(long bulletId, decimal bulletCaliber, decimal bulletWeight, string manufacturerName, string bulletType, string bulletSource, decimal g1BallisticCoefficient, decimal g7BallisticCoefficient, string timeModified)
        {
            // Every argument is checked before any parameter is built. The first failing check
            // returns 0, so the database is not touched.
            int count = 0;

            //checks
            if (bulletId <= 0)
                return count;
            if (bulletCaliber < 0)
                return count;
            if (bulletWeight < 0)
                return count;
            if (String.IsNullOrEmpty(manufacturerName))
                return count;
            if (String.IsNullOrEmpty(bulletType))
                return count;
            if (String.IsNullOrEmpty(bulletSource))
                return count;
            if (g1BallisticCoefficient < 0)
                return count;
            if (g7BallisticCoefficient < 0)
                return count;
            // Without a timestamp the update is refused here rather than sent to the procedure.
            if (String.IsNullOrEmpty(timeModified))
                return count;


            // build stored procedure
            var param = new SqlParameter[9];
            // Nine slots, one per parameter below. The order here is only for readability, since
            // binding is by name.
            int position = 0;

            // The position counter is reset to 0 three times before the first slot; only the last
            // reset matters.
            position = 0;

            // bulletId
            position = 0;
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletIdIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Int;
            param[position].Value = bulletId;
            position++;

            // bulletCaliber
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletCaliberIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = bulletCaliber;
            position++;

            // bulletWeight
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletWeightIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = bulletWeight;
            position++;

            // manufacturerName
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterManufacturerNameIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.VarChar;
            param[position].Value = manufacturerName;
            position++;

            // bulletType
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletTypeIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.VarChar;
            param[position].Value = bulletType;
            position++;


            // bulletSource
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletSourceIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.VarChar;
            param[position].Value = bulletSource;
            position++;

            // g1BallisticCoefficient
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterG1BallisticCoefficientIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = g1BallisticCoefficient;
            position++;

            // g7BallisticCoefficient
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterG7BallisticCoefficientIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = g7BallisticCoefficient;
            position++;

            // timeModified
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterTimeModifiedIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Timestamp;
            // The timestamp goes through the same string-to-bytes conversion as in DeleteBullet. A
            // string that was altered or did not come from a read will not reproduce the stored
            // value.
            param[position].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

            // execute the procedure
            try
            {

                // Updates run on the admin connection.
                using (var conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
                {
                    conn.Open();
                    count = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureUpdateBullet, param);
                    // A count of 0 means the procedure changed no row for this id and timestamp.
                    return count;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Checks to see if an Bullet already exists in the database given its fields
        /// 
        /// Will return either a valid existing Bullet or null
        /// </summary>
        /// <param name="bulletCaliber">decimal containing bullet caliber</param>
        /// <param name="bulletWeight">decimal containing bullet weight</param>
        /// <param name="manufacturerName">string containing manufacturer name</param>
        /// <param name="bulletType">string containing bullet type FMJ, HP, BT</param>
        /// <param name="bulletSource">string containing the source of the bullet information </param>
        /// <param name="g1BallisticCoefficient">decimal containing the G1 ballistic coefficient </param>
        /// <param name="g7BallisticCoefficient">decimal containing the G7 ballistic coefficient </param>
        /// <returns>A valid Bullet object or null</returns>
        public static Bullet CheckForIdenticalBullet(decimal bulletCaliber, decimal bulletWeight, string manufacturerName, string bulletType, string bulletSource, decimal g1BallisticCoefficient, decimal g7BallisticCoefficient)
        {
            // First check:
            // do we have valid data?
            if (bulletCaliber < 0)
                return null;
            // Invalid input returns null, which is the same value as "no identical bullet found".
            // Callers cannot tell the two apart.
            if (bulletWeight < 0)
                return null;
            if (String.IsNullOrEmpty(manufacturerName))
                return null;
            if (String.IsNullOrEmpty(bulletType))
                return null;
            if (String.IsNullOrEmpty(bulletSource))
                return null;
            if (g1BallisticCoefficient < 0)
                return null;
            if (g7BallisticCoefficient < 0)
                return null;

            // Second check:
            // If we have valid data, execute the stored procedure

            // build sproc call
            var param = new SqlParameter[7];
            // The seven parameters mirror InsertBullet's, so a candidate insert can be checked
            // with the same values first.
            int position = 0;

            // bulletCaliber
            position = 0;
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletCaliberIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = bulletCaliber;
            position++;

            // bulletWeight
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletWeightIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = bulletWeight;
            position++;

            // manufacturerName
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterManufacturerNameIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.VarChar;
            param[position].Value = manufacturerName;
            position++;

            // bulletType
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletTypeIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.VarChar;
            param[position].Value = bulletType;
            position++;

            // bulletSource
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterBulletSourceIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.VarChar;
            param[position].Value = bulletSource;
            position++;

            // g1BallisticCoefficient
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterG1BallisticCoefficientIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            param[position].Value = g1BallisticCoefficient;
            position++;

            // g7BallisticCoefficient
            param[position] = new SqlParameter();
            param[position].ParameterName = ParameterG7BallisticCoefficientIn;
            param[position].Direction = ParameterDirection.Input;
            param[position].SqlDbType = SqlDbType.Decimal;
            // This is the last slot, so position is not advanced.
            param[position].Value = g7BallisticCoefficient;


            // This lookup uses the admin connection, unlike the other reads, which use
            // ConnectionString.
            using (var conn = new SqlConnection(SqlServerHelper.AdminConnectionString))
            {
                conn.Open();

                SqlDataReader rdr = null;

                try
                {
                    rdr = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureCheckForIdenticalBullet, param);

                    // Only the first matching row is returned, even if the procedure returns
                    // several.
                    if (rdr.Read())
                        return new Bullet(
                            Convert.ToInt64(rdr[ColumnBulletId], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletCaliber], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletWeight], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            rdr[ColumnManufacturerName].ToString(),
                            rdr[ColumnBulletType].ToString(),
                            rdr[ColumnBulletSource].ToString(),
                            Convert.ToDecimal(rdr[ColumnG1BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnG7BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            SqlServerHelper.ConvertByteArrayToString((byte[])rdr[ColumnTimeModified]));
                    // No row means no match. The timestamp from a returned Bullet is the one to
                    // pass to a later update or delete.
                    return null;
                }
                finally
                {
                    if (rdr != null)
                    {
                        // The reader is closed before the using block disposes the connection.
                        rdr.Close();
                    }
                }
            }

        }

        /// <summary>
        /// Returns an IList of G1 bullet objects matching the given caliber, weight and manufacturer
        /// </summary>
        /// <param name="bulletCaliber">decimal containing bullet caliber</param>
        /// <param name="bulletWeight">decimal containing bullet weight</param>
        /// <param name="manufacturerName">string containing manufacturer name</param>
        /// <returns>IList of bullet objects</returns>
        public static IList<Bullet> GetG1Bullets(decimal bulletCaliber, decimal bulletWeight, string manufacturerName)
        {
            // Argument checks sit inside the outer try but return before any connection is opened.
            try
            {
                // check for valid data
                if (bulletCaliber < 0)
                    return null;
                if (bulletWeight < 0)
                    return null;
                // Only caliber, weight and manufacturer are sent. Whether a row qualifies as a G1
                // bullet is decided by the procedure.
                if (String.IsNullOrEmpty(manufacturerName))
                    return null;

                //  build sproc call
                var param = new SqlParameter[3];
                int position = 0;

                // bulletCaliber
                position = 0;
                param[position] = new SqlParameter();
                param[position].ParameterName = ParameterBulletCaliberIn;
                param[position].Direction = ParameterDirection.Input;
                param[position].SqlDbType = SqlDbType.Decimal;
                param[position].Value = bulletCaliber;
                position++;

                // bulletWeight
                param[position] = new SqlParameter();
                param[position].ParameterName = ParameterBulletWeightIn;
                param[position].Direction = ParameterDirection.Input;
                param[position].SqlDbType = SqlDbType.Decimal;
                param[position].Value = bulletWeight;
                position++;

                // manufacturerName
                param[position] = new SqlParameter();
                param[position].ParameterName = ParameterManufacturerNameIn;
                param[position].Direction = ParameterDirection.Input;
                param[position].SqlDbType = SqlDbType.VarChar;
                // This is the last slot of three, so position is not advanced.
                param[position].Value = manufacturerName;


                // The connection and reader are declared before the inner try so the finally block
                // can still clean up after a failed Open.
                SqlConnection conn = null;
                var returnList = new List<Bullet>();
                Bullet bObj = null;
                SqlDataReader rdr = null;


                try
                {
                    conn = new SqlConnection(SqlServerHelper.ConnectionString);
                    conn.Open();
                    // The same parameter array is passed on every call. Each call builds a fresh
                    // array, so it is never shared between calls.
                    rdr = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetG1Bullets, param);
                    while (rdr.Read())
                    {
                        // Both G1 and G7 columns are read, so the procedure must return the full
                        // column set. A missing column name throws IndexOutOfRangeException from
                        // the reader.
                        bObj = new Bullet(
                            Convert.ToInt64(rdr[ColumnBulletId], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletCaliber], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletWeight], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            rdr[ColumnManufacturerName].ToString(),
                            rdr[ColumnBulletType].ToString(),
                            rdr[ColumnBulletSource].ToString(),
                            Convert.ToDecimal(rdr[ColumnG1BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnG7BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            SqlServerHelper.ConvertByteArrayToString((byte[])rdr[ColumnTimeModified]));
                        // Rows are added in the order the procedure returns them.
                        returnList.Add(bObj);


                    }
                    return returnList;
                }
                finally
                {
                    // The reader is closed and disposed before the connection.
                    if (rdr != null)
                    {
                        rdr.Close();
                        rdr.Dispose();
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
        /// Returns an IList of G7 bullet objects matching the given caliber, weight and manufacturer
        /// </summary>
        /// <param name="bulletCaliber">decimal containing bullet caliber</param>
        /// <param name="bulletWeight">decimal containing bullet weight</param>
        /// <param name="manufacturerName">string containing manufacturer name</param>
        /// <returns>IList of bullet objects</returns>
        public static IList<Bullet> GetG7Bullets(decimal bulletCaliber, decimal bulletWeight, string manufacturerName)
        {
            // This method has the same structure as GetG1Bullets. The two differ only in the
            // procedure name, so changes usually need to be made in both.
            try
            {
                // check for valid data
                if (bulletCaliber < 0)
                    return null;
                if (bulletWeight < 0)
                    return null;
                // The G7 selection itself is done by the procedure; only the three matching fields
                // are sent from here.
                if (String.IsNullOrEmpty(manufacturerName))
                    return null;

                //  build sproc call
                var param = new SqlParameter[3];
                int position = 0;

                // bulletCaliber
                position = 0;
                param[position] = new SqlParameter();
                param[position].ParameterName = ParameterBulletCaliberIn;
                param[position].Direction = ParameterDirection.Input;
                param[position].SqlDbType = SqlDbType.Decimal;
                param[position].Value = bulletCaliber;
                position++;

                // bulletWeight
                param[position] = new SqlParameter();
                param[position].ParameterName = ParameterBulletWeightIn;
                param[position].Direction = ParameterDirection.Input;
                param[position].SqlDbType = SqlDbType.Decimal;
                param[position].Value = bulletWeight;
                position++;

                // manufacturerName
                param[position] = new SqlParameter();
                param[position].ParameterName = ParameterManufacturerNameIn;
                param[position].Direction = ParameterDirection.Input;
                param[position].SqlDbType = SqlDbType.VarChar;
                param[position].Value = manufacturerName;


                SqlConnection conn = null;
                var returnList = new List<Bullet>();
                Bullet bObj = null;
                SqlDataReader rdr = null;


                try
                {
                    conn = new SqlConnection(SqlServerHelper.ConnectionString);
                    conn.Open();
                    // Only the procedure name differs from the G1 call; the parameter names and
                    // order are the same.
                    rdr = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetG7Bullets, param);
                    while (rdr.Read())
                    {
                        // A DBNull in either coefficient column throws here, even though this list
                        // is meant for G7 use.
                        bObj = new Bullet(
                            Convert.ToInt64(rdr[ColumnBulletId], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletCaliber], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnBulletWeight], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            rdr[ColumnManufacturerName].ToString(),
                            rdr[ColumnBulletType].ToString(),
                            rdr[ColumnBulletSource].ToString(),
                            Convert.ToDecimal(rdr[ColumnG1BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            Convert.ToDecimal(rdr[ColumnG7BallisticCoefficient], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            SqlServerHelper.ConvertByteArrayToString((byte[])rdr[ColumnTimeModified]));
                        returnList.Add(bObj);


                    }
                    return returnList;
                }
                finally
                {
                    // The reader is released before the connection, as in the other list methods.
                    if (rdr != null)
                    {
                        rdr.Close();
                        rdr.Dispose();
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
        #endregion
    }
}
