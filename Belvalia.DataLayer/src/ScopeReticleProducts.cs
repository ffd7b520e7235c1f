/*
 * Provides data access for scope–reticle product rows through eight stored procedures: one insert,
 * one update, one delete and five reads, each run through SqlServerHelper. Every read opens a
 * connection with the ordinary connection string, executes a reader and maps rows into
 * ScopeReticleProduct using the same eight-column mapping. The filtered reads return null when an
 * input guard rejects the argument, and the list reads return an empty list when no row matches.
 * Writes use the admin connection string and return the ExecuteNonQuery result, or 0 when a guard
 * rejects the input. Update and delete send the TimeModified string back as Timestamp bytes.
 */
namespace Belvalia.DataLayer
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using Belvalia.ModelLayer.Models;

    public sealed class ScopeReticleProducts
	{
		#region SQL constants
		private const string ProcedureInsertScopeReticleProduct = "InsertScopeReticleProduct";
		private const string ProcedureDeleteScopeReticleProduct = "DeleteScopeReticleProduct";
		private const string ProcedureUpdateScopeReticleProduct = "UpdateScopeReticleProduct";
		private const string ProcedureGetAllScopeReticleProducts = "GetAllScopeReticleProducts";
		private const string ProcedureGetScopeReticleProductsByReticleId = "GetScopeReticleProductsByReticleId";
		private const string ProcedureGetScopeReticleProductsByScopeIdAndReticleId = "GetScopeReticleProductsByScopeIdAndReticleId";
		private const string ProcedureGetScopeReticleProductByScopeReticleProductId = "GetScopeReticleProductByScopeReticleProductId";
		private const string ProcedureGetScopeReticleProductByPartNumber = "GetScopeReticleProductByPartNumber";

        #region SQL input parameters

        public const string ParameterScopeReticleProductIdIn = "@scopeReticleProductId_in";
        public const string ParameterScopeIdIn = "@scopeId_in";
        public const string ParameterReticleIdIn = "@reticleId_in";
        public const string ParameterPartNumberIn = "@partNumber_in";
        public const string ParameterDescriptionIn = "@description_in";
        public const string ParameterTimeModifiedIn = "@timeModified_in";

        #endregion SQL input parameters

        #region SQL output columns

        public const string ColumnScopeReticleProductId = "ScopeReticleProductId";
        public const string ColumnScopeId = "ScopeId";
        public const string ColumnReticleId = "ReticleId";
        /// <summary>
        /// The scope and reticle name columns come back only from the read procedures. Insert and
        /// update send ids alone, and the ScopeName and ReticleName values filled into the model
        /// are never sent back to the database.
        /// </summary>
        public const string ColumnScopeName = "ScopeName";
        public const string ColumnReticleName = "ReticleName";
        public const string ColumnPartNumber = "PartNumber";
        public const string ColumnDescription = "Description";
        public const string ColumnTimeModified = "TimeModified";
        #endregion SQL output columns

        #endregion SQL constants

        #region Constructors

        /// <summary>
        /// No instance can be created outside the class; all members are constants or static
        /// methods.
        /// </summary>
        private ScopeReticleProducts() { }

		#endregion

		#region DataLayer methods: Insert, Get, Delete and Update
		public static int InsertScopeReticleProduct(long scopeId, long reticleId, string partNumber, string description)
		{
			int result = 0;

			// Only negative scope and reticle ids are rejected here, so an id of 0 reaches the
			// procedure. Both text values must be non-empty. Any rejection returns 0 without
			// opening a connection.
			if (scopeId < 0)
			{
			    return result;
			}
			if (reticleId < 0)
			{
			    return result;
			}
            if (string.IsNullOrEmpty(partNumber))
			{
			    return result;
			}
            if (string.IsNullOrEmpty(description))
			{
			    return result;
			}

			// The four parameters are scope, reticle, part number and description, and their names
			// must match the procedure's parameter names. The index i steps from 0 to 3 as each
			// slot is filled.
			SqlParameter[] parameters = new SqlParameter[4];
			int i = 0;

            i = 0;
			parameters[i] = new SqlParameter();
            parameters[i].ParameterName = ParameterScopeIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
            parameters[i].Value = scopeId;
            i++;
			parameters[i] = new SqlParameter();
            parameters[i].ParameterName = ParameterReticleIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
            parameters[i].Value = reticleId;
            i++;
			parameters[i] = new SqlParameter();
            parameters[i].ParameterName = ParameterPartNumberIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.VarChar;
            parameters[i].Value = partNumber;
            i++;
			parameters[i] = new SqlParameter();
            parameters[i].ParameterName = ParameterDescriptionIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.VarChar;
            parameters[i].Value = description;

			try
			{
				SqlConnection conn = null;

				try
				{
					// Writes go through the admin connection string, while reads use the ordinary
					// one.
					conn = new SqlConnection(SqlServerHelper.AdminConnectionString);
					conn.Open();
					result = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureInsertScopeReticleProduct, parameters);
				}
				finally
				{
					// Closing and disposing in the finally block releases the connection whether
					// or not ExecuteNonQuery throws. The bare throw in the outer catch passes any
					// exception to the caller with its stack trace intact.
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

		public static IList<ScopeReticleProduct> GetAllScopeReticleProducts()
		{
			try
			{
				SqlConnection conn = null;
				// GetAll has no input guard, so it never returns null, and an empty result set
				// yields an empty list.
				List<ScopeReticleProduct> scopeReticleProducts = new List<ScopeReticleProduct>();
				ScopeReticleProduct scopeReticleProduct = null;
				SqlDataReader reader = null;

				try
				{
					conn = new SqlConnection(SqlServerHelper.ConnectionString);
					conn.Open();
					// This uses the helper's overload without a parameter array, because the
					// procedure takes no input.
					reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetAllScopeReticleProducts);
					while (reader.Read())
					{
                        // Arguments follow the constructor's order: product id, scope id, reticle
                        // id, scope name, reticle name, part number, description, time modified. A
                        // DBNull id or TimeModified throws on conversion or cast. A DBNull text
                        // column becomes an empty string through DBNull's ToString.
                        scopeReticleProduct = new ScopeReticleProduct(Convert.ToInt64(reader[ColumnScopeReticleProductId], CultureInfo.InvariantCulture),
                                                                      Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture),
                                                                      Convert.ToInt64(reader[ColumnReticleId], CultureInfo.InvariantCulture),
                                                                      reader[ColumnScopeName].ToString(),
                                                                      reader[ColumnReticleName].ToString(),
                                                                      reader[ColumnPartNumber].ToString(),
                                                                      reader[ColumnDescription].ToString(),
                                                                      SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
						scopeReticleProducts.Add(scopeReticleProduct);
					}
				}
				finally
				{
					// The reader is closed and disposed before the connection it reads over, and
					// both steps run even when mapping a row throws.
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
				return scopeReticleProducts;
			}
			catch
			{
				throw;
			}
		}

		public static IList<ScopeReticleProduct> GetScopeReticleProductsForReticle(long reticleId)
		{
			// The procedure called is the ByReticleId one. A non-positive id returns null, while a
			// valid id with no rows returns an empty list, so callers can tell a rejected id from
			// an empty match.
			if (reticleId <= 0)
			{
			    return null;
			}

			SqlParameter[] parameters = new SqlParameter[1];
			int i = 0;

			i = 0;
			parameters[i] = new SqlParameter();
            parameters[i].ParameterName = ParameterReticleIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
            parameters[i].Value = reticleId;

			try
			{
				SqlConnection conn = null;
				List<ScopeReticleProduct> scopeReticleProducts = new List<ScopeReticleProduct>();
				ScopeReticleProduct scopeReticleProduct = null;
				SqlDataReader reader = null;

				try
				{
					conn = new SqlConnection(SqlServerHelper.ConnectionString);
					conn.Open();
					// Each returned row becomes one list entry, in the order the procedure yields
					// them.
					reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetScopeReticleProductsByReticleId, parameters);
					while (reader.Read())
					{
                        scopeReticleProduct = new ScopeReticleProduct(Convert.ToInt64(reader[ColumnScopeReticleProductId], CultureInfo.InvariantCulture),
                                                                      Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture),
                                                                      Convert.ToInt64(reader[ColumnReticleId], CultureInfo.InvariantCulture),
                                                                      reader[ColumnScopeName].ToString(),
                                                                      reader[ColumnReticleName].ToString(),
                                                                      reader[ColumnPartNumber].ToString(),
                                                                      reader[ColumnDescription].ToString(),
                                                                      SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
						scopeReticleProducts.Add(scopeReticleProduct);
					}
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
				return scopeReticleProducts;
			}
			catch
			{
				throw;
			}
		}

        public static ScopeReticleProduct GetScopeReticleProductForPartNumber(string partNumber)
        {
			// A null or empty part number returns null without a database call.
			if (string.IsNullOrEmpty(partNumber))
			{
			    return null;
			}

			SqlParameter[] parameters = new SqlParameter[1];
			int i = 0;

			i = 0;
			parameters[i] = new SqlParameter();
            parameters[i].ParameterName = ParameterPartNumberIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.VarChar;
            parameters[i].Value = partNumber;

			try
			{
				SqlConnection conn = null;
                SqlDataReader reader = null;

				try
				{
					conn = new SqlConnection(SqlServerHelper.ConnectionString);
					conn.Open();
                    reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetScopeReticleProductByPartNumber, parameters);
                    // Only the first row is mapped. Any further rows with the same part number are
                    // ignored, and an empty result reaches the return null below.
                    if (reader.Read())
					{
                        // The product is built inside the try, so it is complete before the
                        // finally blocks close the reader and connection.
                        return new ScopeReticleProduct(Convert.ToInt64(reader[ColumnScopeReticleProductId], CultureInfo.InvariantCulture),
                                                       Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture),
                                                       Convert.ToInt64(reader[ColumnReticleId], CultureInfo.InvariantCulture),
                                                       reader[ColumnScopeName].ToString(),
                                                       reader[ColumnReticleName].ToString(),
                                                       reader[ColumnPartNumber].ToString(),
                                                       reader[ColumnDescription].ToString(),
                                                       SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
					}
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
                return null;
			}
			catch
			{
				throw;
			}
        }

		public static IList<ScopeReticleProduct> GetScopeReticleProductsForScopeAndReticle(long scopeId, long reticleId)
		{
			// Both ids must be positive: for example, scopeId 3 with reticleId 0 returns null
			// before any parameter is built.
			if (scopeId <= 0)
			{
			    return null;
			}
            if (reticleId <= 0)
			{
			    return null;
			}

			// The two parameters go in scope-then-reticle order, with i moving from 0 to 1.
			SqlParameter[] parameters = new SqlParameter[2];
			int i = 0;

			i = 0;
			parameters[i] = new SqlParameter();
            parameters[i].ParameterName = ParameterScopeIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
            parameters[i].Value = scopeId;
            i++;
			parameters[i] = new SqlParameter();
            parameters[i].ParameterName = ParameterReticleIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
            parameters[i].Value = reticleId;

			try
			{
				SqlConnection conn = null;
				List<ScopeReticleProduct> scopeReticleProducts = new List<ScopeReticleProduct>();
				ScopeReticleProduct scopeReticleProduct = null;
				SqlDataReader reader = null;

				try
				{
					conn = new SqlConnection(SqlServerHelper.ConnectionString);
					conn.Open();
					// The procedure called is the ByScopeIdAndReticleId one, and every matching
					// row is added, so several products can share a scope and reticle pair.
					reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetScopeReticleProductsByScopeIdAndReticleId, parameters);
					while (reader.Read())
					{
                        scopeReticleProduct = new ScopeReticleProduct(Convert.ToInt64(reader[ColumnScopeReticleProductId], CultureInfo.InvariantCulture),
                                                                      Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture),
                                                                      Convert.ToInt64(reader[ColumnReticleId], CultureInfo.InvariantCulture),
                                                                      reader[ColumnScopeName].ToString(),
                                                                      reader[ColumnReticleName].ToString(),
                                                                      reader[ColumnPartNumber].ToString(),
                                                                      reader[ColumnDescription].ToString(),
                                                                      SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
						scopeReticleProducts.Add(scopeReticleProduct);
					}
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
				return scopeReticleProducts;
			}
			catch
			{
				throw;
			}
		}

		public static ScopeReticleProduct GetScopeReticleProductByScopeReticleProductId(long scopeReticleProductId)
		{
			// A non-positive id returns null, the same result as an id with no matching row.
			if (scopeReticleProductId <= 0)
			{
			    return null;
			}

			SqlParameter[] parameters = new SqlParameter[1];
			int i = 0;

			i = 0;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterScopeReticleProductIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
            parameters[i].Value = scopeReticleProductId;

			// The connection is created before the outer try, so the outer finally only closes it.
			// The inner try/finally closes the reader first.
			SqlConnection conn = new SqlConnection(SqlServerHelper.ConnectionString);
			try
			{
				conn.Open();
				SqlDataReader reader = null;
				try
				{
					reader = SqlServerHelper.ExecuteReader(conn, CommandType.StoredProcedure, ProcedureGetScopeReticleProductByScopeReticleProductId, parameters);
                    // Only the first row is read; with no rows, control reaches the return null
                    // below after both finally blocks run.
                    if (reader.Read())
					{
	                    return new ScopeReticleProduct(Convert.ToInt64(reader[ColumnScopeReticleProductId], CultureInfo.InvariantCulture),
                                                       Convert.ToInt64(reader[ColumnScopeId], CultureInfo.InvariantCulture),
                                                       Convert.ToInt64(reader[ColumnReticleId], CultureInfo.InvariantCulture),
                                                       reader[ColumnScopeName].ToString(),
                                                       reader[ColumnReticleName].ToString(),
                                                       reader[ColumnPartNumber].ToString(),
                                                       reader[ColumnDescription].ToString(),
                                                       SqlServerHelper.ConvertByteArrayToString((byte[])reader[ColumnTimeModified]));
					}
				}
				finally
				{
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

		public static int DeleteScopeReticleProduct(long scopeReticleProductId, string timeModified)
		{
            int result = 0;

			// Both a positive id and a non-empty timeModified are required; otherwise 0 is
			// returned without a database call.
			if (scopeReticleProductId <= 0)
			{
			    return result;
			}
			if (string.IsNullOrEmpty(timeModified))
			{
			    return result;
			}

			SqlParameter[] parameters = new SqlParameter[2];
			int i = 0;

			i = 0;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterScopeReticleProductIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
			parameters[i].Value = scopeReticleProductId;
			i++;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterTimeModifiedIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Timestamp;
			// The timeModified string, as produced on read by ConvertByteArrayToString, is
			// converted back into bytes for the Timestamp parameter.
			parameters[i].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

			try
			{
				SqlConnection conn = null;

				try
				{
					// Deletes use the admin connection string like the other writes.
					conn = new SqlConnection(SqlServerHelper.AdminConnectionString);
					conn.Open();
					result = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureDeleteScopeReticleProduct, parameters);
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

		public static int UpdateScopeReticleProduct(long scopeReticleProductId, long scopeId, long reticleId, string partNumber, string description, string timeModified)
		{
			int result = 0;

			// The product id must be positive, but scope and reticle ids of 0 pass because only
			// negatives are rejected. Part number, description and timeModified must all be
			// non-empty. The first failed check returns 0.
			if (scopeReticleProductId <= 0)
			{
			    return result;
			}
            if (scopeId < 0)
			{
			    return result;
			}
			if (reticleId < 0)
			{
			    return result;
			}
			if (string.IsNullOrEmpty(partNumber))
			{
			    return result;
			}
			if (string.IsNullOrEmpty(description))
			{
			    return result;
			}
			if (string.IsNullOrEmpty(timeModified))
			{
			    return result;
			}

			// Six parameters go in the order product id, scope, reticle, part number, description,
			// timestamp. The index i advances after each slot, from 0 up to 5 for the last element
			// of the array.
			SqlParameter[] parameters = new SqlParameter[6];
			int i = 0;

			i = 0;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterScopeReticleProductIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
			parameters[i].Value = scopeReticleProductId;
			i++;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterScopeIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
			parameters[i].Value = scopeId;
			i++;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterReticleIdIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Int;
			parameters[i].Value = reticleId;
			i++;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterPartNumberIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.VarChar;
			parameters[i].Value = partNumber;
			i++;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterDescriptionIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.VarChar;
			parameters[i].Value = description;
			i++;
			parameters[i] = new SqlParameter();
			parameters[i].ParameterName = ParameterTimeModifiedIn;
            parameters[i].Direction = ParameterDirection.Input;
			parameters[i].SqlDbType = SqlDbType.Timestamp;
			// The timestamp string from a read is turned back into bytes, as in
			// DeleteScopeReticleProduct.
			parameters[i].Value = SqlServerHelper.ConvertStringToByteArray(timeModified);

			try
			{
				SqlConnection conn = null;

				try
				{
					conn = new SqlConnection(SqlServerHelper.AdminConnectionString);
					conn.Open();
					// The connection is closed and disposed in the finally block before the result
					// is returned, whether or not ExecuteNonQuery throws.
					result = SqlServerHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, ProcedureUpdateScopeReticleProduct, parameters);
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
