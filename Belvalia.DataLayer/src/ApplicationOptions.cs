/*
 * Reads and updates a single application option row through two stored procedures, with
 * SqlServerHelper supplying connection strings, command execution and conversions.
 * GetOptionByOptionId opens a connection with the ordinary connection string and maps the first
 * result row into an ApplicationOption. UpdateOption uses the admin connection string and returns
 * whatever SqlServerHelper.ExecuteNonQuery reports. TimeModified is held as a string in the model:
 * it is converted from bytes on read and back to bytes for the Timestamp parameter on update.
 */
namespace Belvalia.DataLayer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using Belvalia.ModelLayer.Models;

    public sealed class ApplicationOptions
	{
		#region SQL constants
		private const string ProcedureGetOptionByOptionId = "GetOptionByOptionId";
		private const string ProcedureUpdateOption = "UpdateOption";

        #region SQL input parameters

        public const string ParameterOptionIdIn = "@optionId_in";
        public const string ParameterUseAmmunitionG7In = "@useAmmunitionG7_in";
        public const string ParameterTimeModifiedIn = "@timeModified_in";

        #endregion SQL input parameters

        #region SQL output columns

        public const string ColumnOptionId = "OptionId";
        public const string ColumnUseAmmunitionG7 = "UseAmmunitionG7";
        public const string ColumnTimeModified = "TimeModified";
        #endregion SQL output columns

        #endregion SQL constants

        #region Constructors

        /// <summary>
        /// No instance can be created outside the class; every member is a constant or a static
        /// method.
        /// </summary>
        private ApplicationOptions() { }

		#endregion

		#region DataLayer methods: Get and Update

		public static ApplicationOption GetOptionByOptionId(long optionId)
		{
			// A non-positive id returns null without a database call, so null covers both a
			// rejected id and a missing row.
			if (optionId <= 0)
			{
			    return null;
			}

			SqlParameter[] parameters = new SqlParameter[1];
			int i = 0;

			i = 0;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterOptionIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
            parameters[i].Value = optionId;

			// Reads use the ordinary connection string, while UpdateOption uses the admin one.
			SqlConnection conn = new SqlConnection(SqlServerHelper.ConnectionString);
			try
			{
				conn.Open();
				SqlDataReader reader = null;
				try
				{
					reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetOptionByOptionId, parameters);
                    // Only the first row is used, and an empty result falls through to return
                    // null. A DBNull in the id or TimeModified column makes the conversion or the
                    // byte[] cast throw. The object is fully built before the finally blocks close
                    // the reader and the connection.
                    if (reader.Read())
					{
	                    return  new ApplicationOption(Convert.ToInt64(reader[ColumnOptionId], CultureInfo.InvariantCulture),
                                                      Convert.ToBoolean(reader[ColumnUseAmmunitionG7], CultureInfo.InvariantCulture),
                                                      SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
					}
				}
				finally
				{
					// The reader is closed before its connection because it reads over that
					// connection.
					if (reader != null)
					{
						reader.Close();
					}
				}
                return null;
			}
			finally
			{
				if (conn != null)
				{
					conn.Close();
				}
			}
		}

		public static int UpdateOption(long optionId, bool useAmmunitionG7, string timeModified)
		{
			int result = 0;

			// Invalid input returns 0, the starting value of result, before any parameter is
			// built.
			if (optionId <= 0)
			{
			    return result;
			}
			if (string.IsNullOrEmpty(timeModified))
			{
			    return result;
			}

			SqlParameter[] parameters = new SqlParameter[3];
			int i = 0;

			i = 0;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterOptionIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
			parameters[i].Value = optionId;
			i++;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterUseAmmunitionG7In;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Bit;
			parameters[i].Value = SqlServerHelper.ConvertBoolean(useAmmunitionG7);
			i++;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterTimeModifiedIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Timestamp;
			// The string form produced by ConvertByteArrayToString on read is turned back into
			// bytes here.
			parameters[i].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

			try
			{
				SqlConnection conn = null;

				try
				{
					// The connection is closed and disposed in the finally block even when the
					// procedure call throws.
					conn = new SqlConnection(SqlServerHelper.AdminConnectionString);
					conn.Open();
					result = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureUpdateOption, parameters);
				}
				finally
				{
					if (conn != null)
					{
						conn.Close();
                        conn.Dispose();
					}
				}
				return result;
			}
			catch
			{
				throw;
			}
		}
		#endregion
	}
}
