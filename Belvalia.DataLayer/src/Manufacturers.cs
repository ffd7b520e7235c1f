/*
 * Reads lookup lists from SQL Server stored procedures and turns each result row into a
 * Manufacturer holding a sequential id and one text value. Every public method takes the same
 * path: open a new connection from SqlServerHelper.ConnectionString, run one procedure through
 * SqlServerHelper.ExecuteReader, read the rows in order, then close and dispose the reader and the
 * connection in a finally block. Names, bullet types, sources, cartridges, descriptions, calibers
 * and weights all come back as Manufacturer objects, with calibers and weights turned into
 * invariant decimal text. The filtered methods build SqlParameter arrays from decimal arguments
 * and return null for negative input. No state is kept between calls.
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
	/// Sealed with a private constructor, so callers only use the static members; each call opens
	/// and releases its own connection.
	/// </summary>
	public sealed class Manufacturers
	{
			#region Private Static Variables

		/// <summary>
		/// Stored procedure names, passed as command text together with
		/// CommandType.StoredProcedure, so each must match a procedure that exists in the target
		/// database.
		/// </summary>
		private const string ProcedureGetAllBulletManufacturers = "GetAllBulletManufacturers";
		private const string ProcedureGetAllBulletTypes = "GetAllBulletTypes";
		private const string ProcedureGetAllBulletSources = "GetAllBulletSources";
		private const string ProcedureGetAllAmmunitionManufacturers = "GetAllAmmunitionManufacturers";
		private const string ProcedureGetAllAmmunitionCartridges = "GetAllAmmunitionCartridges";
		private const string ProcedureGetAllAmmunitionDescriptions = "GetAllAmmunitionDescriptions";
		private const string ProcedureGetG1BulletManufacturers = "GetG1BulletManufacturers";
		private const string ProcedureGetG7BulletManufacturers = "GetG7BulletManufacturers";
		private const string ProcedureGetG1AmmunitionManufacturers = "GetG1AmmunitionManufacturers";
		private const string ProcedureGetG7AmmunitionManufacturers = "GetG7AmmunitionManufacturers";
		private const string ProcedureGetG1BulletCalibers = "GetG1BulletCalibers";
		private const string ProcedureGetG1BulletWeights = "GetG1BulletWeights";
		private const string ProcedureGetG7BulletCalibers = "GetG7BulletCalibers";
		private const string ProcedureGetG7BulletWeights = "GetG7BulletWeights";

		/// <summary>
		/// SQL Server binds stored procedure parameters by name, so these strings must match the
		/// names the procedures declare, including the leading @.
		/// </summary>
		public const string ParameterManufacturerNameIn = "@manufacturerName_in";
		public const string ParameterBulletCaliberIn = "@bulletCaliber_in";
		public const string ParameterBulletWeightIn = "@bulletWeight_in";

		/// <summary>
		/// Result columns are read by name through the reader indexer, which throws if a procedure
		/// does not return a column with exactly this name.
		/// </summary>
		public const string ColumnManufacturerName = "ManufacturerName";
		public const string ColumnBulletType = "BulletType";
		public const string ColumnBulletSource = "BulletSource";
		public const string ColumnCartridge = "Cartridge";
		public const string ColumnAmmunitionDescription = "AmmunitionDescription";
		public const string ColumnBulletCaliber = "BulletCaliber";
		public const string ColumnBulletWeight = "BulletWeight";

			#endregion

			/// <summary>
			/// Keeps the class from being instantiated.
			/// </summary>
			private Manufacturers() { }

			#region Public Static Methods

			/// <summary>
			/// Returns every bullet manufacturer name in the order the procedure returns the rows;
			/// ids are positions in that result, not database keys.
			/// </summary>
			public static IList<Manufacturer> GetAllBulletManufacturers()
			{
				// The bare rethrow passes any exception from opening the connection or running the
				// procedure to the caller unchanged, with its stack trace.
				try
				{
					// Declared null outside the inner try so the finally block can tell which
					// resources were actually created before a failure.
					SqlConnection connection = null;
					List<Manufacturer> manufacturers = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						// The reader depends on the open connection, so the connection has to stay
						// open until every row has been read.
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetAllBulletManufacturers);

						// Ids start at 1 and go up by one per row, so three rows get ids 1, 2 and
						// 3. The same name can get a different id if the procedure returns its
						// rows in another order.
						long newId = 1;
						while (reader.Read())
						{
							// A NULL in the column comes back as DBNull, whose ToString gives an
							// empty string, so the list can hold an entry with an empty name.
							manufacturer = new Manufacturer(newId, reader[ColumnManufacturerName].ToString());
							manufacturers.Add(manufacturer);
							newId++;
						}

						// The list is complete before the return, so the finally block can dispose
						// the reader and connection without losing data; no rows gives an empty
						// list, not null.
						return manufacturers;
					}
					finally
					{
						// The reader is closed before its connection because it reads through that
						// connection.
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
			/// Same steps as GetAllBulletManufacturers, but reads the ammunition manufacturer
			/// procedure and the ManufacturerName column.
			/// </summary>
			public static IList<Manufacturer> GetAllAmmunitionManufacturers()
			{
				try
				{
					SqlConnection connection = null;
					List<Manufacturer> manufacturers = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetAllAmmunitionManufacturers);

						long newId = 1;
						while (reader.Read())
						{
							manufacturer = new Manufacturer(newId, reader[ColumnManufacturerName].ToString());
							manufacturers.Add(manufacturer);
							newId++;
						}

						return manufacturers;
					}
					finally
					{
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
			/// Returns bullet types wrapped in Manufacturer objects, with the type text in the name
			/// slot and ids numbered from 1 by row position.
			/// </summary>
			public static IList<Manufacturer> GetAllBulletTypes()
			{
				try
				{
					SqlConnection connection = null;
					List<Manufacturer> types = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetAllBulletTypes);

						long newId = 1;
						while (reader.Read())
						{
							// Reads the BulletType column rather than ManufacturerName.
							manufacturer = new Manufacturer(newId, reader[ColumnBulletType].ToString());
							types.Add(manufacturer);
							newId++;
						}

						return types;
					}
					finally
					{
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
			/// Returns bullet sources as Manufacturer objects, with ids numbered from 1 by row
			/// position.
			/// </summary>
			public static IList<Manufacturer> GetAllBulletSources()
			{
				try
				{
					SqlConnection connection = null;
					List<Manufacturer> sources = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetAllBulletSources);

						long newId = 1;
						while (reader.Read())
						{
							// Takes the text from the BulletSource column.
							manufacturer = new Manufacturer(newId, reader[ColumnBulletSource].ToString());
							sources.Add(manufacturer);
							newId++;
						}

						return sources;
					}
					finally
					{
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
			/// Returns ammunition descriptions as Manufacturer objects, with ids numbered from 1 by
			/// row position.
			/// </summary>
			public static IList<Manufacturer> GetAllAmmunitionDescriptions()
			{
				try
				{
					SqlConnection connection = null;
					List<Manufacturer> descriptions = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetAllAmmunitionDescriptions);

						long newId = 1;
						while (reader.Read())
						{
							// Takes the text from the AmmunitionDescription column.
							manufacturer = new Manufacturer(newId, reader[ColumnAmmunitionDescription].ToString());
							descriptions.Add(manufacturer);
							newId++;
						}

						return descriptions;
					}
					finally
					{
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
			/// Returns ammunition cartridges as Manufacturer objects, with ids numbered from 1 by
			/// row position.
			/// </summary>
			public static IList<Manufacturer> GetAllAmmunitionCartridges()
			{
				try
				{
					SqlConnection connection = null;
					List<Manufacturer> cartridges = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetAllAmmunitionCartridges);

						long newId = 1;
						while (reader.Read())
						{
							// Takes the text from the Cartridge column.
							manufacturer = new Manufacturer(newId, reader[ColumnCartridge].ToString());
							cartridges.Add(manufacturer);
							newId++;
						}

						return cartridges;
					}
					finally
					{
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
			/// Returns the G1 bullet manufacturers for a given caliber and weight. Null means a
			/// negative argument, while an empty list means the procedure found no match; zero is
			/// accepted and sent to the database.
			/// </summary>
			public static IList<Manufacturer> GetG1BulletManufacturers(decimal bulletCaliber, decimal bulletWeight)
			{
				try
				{
					// These checks run before any connection is opened, so a negative argument
					// costs no database round trip.
					if (bulletCaliber < 0) return null;
					if (bulletWeight < 0) return null;

					// The array holds caliber first and weight second; binding is by name, so
					// their order here does not matter to the procedure.
					SqlParameter[] param = new SqlParameter[2];
					int i = 0;

					i = 0;
					param[i] = new SqlParameter();
					param[i].ParameterName = ParameterBulletCaliberIn;
					param[i].Direction = ParameterDirection.Input;
					param[i].SqlDbType = SqlDbType.Decimal;
					param[i].Value = bulletCaliber;
					i++;
					param[i] = new SqlParameter();
					param[i].ParameterName = ParameterBulletWeightIn;
					param[i].Direction = ParameterDirection.Input;
					param[i].SqlDbType = SqlDbType.Decimal;
					param[i].Value = bulletWeight;

					SqlConnection connection = null;
					List<Manufacturer> data = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						// The parameter array is the only difference from the unfiltered readers;
						// everything after this step is the same.
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetG1BulletManufacturers, param);

						long newId = 1;
						while (reader.Read())
						{
							manufacturer = new Manufacturer(newId, reader[ColumnManufacturerName].ToString());
							data.Add(manufacturer);
							newId++;
						}

						return data;
					}
					finally
					{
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
			/// Same as GetG1BulletManufacturers except that it runs the G7 procedure, with the same
			/// null result for a negative caliber or weight.
			/// </summary>
			public static IList<Manufacturer> GetG7BulletManufacturers(decimal bulletCaliber, decimal bulletWeight)
			{
				try
				{
					if (bulletCaliber < 0) return null;
					if (bulletWeight < 0) return null;

					SqlParameter[] param = new SqlParameter[2];
					int i = 0;

					i = 0;
					param[i] = new SqlParameter();
					param[i].ParameterName = ParameterBulletCaliberIn;
					param[i].Direction = ParameterDirection.Input;
					param[i].SqlDbType = SqlDbType.Decimal;
					param[i].Value = bulletCaliber;
					i++;
					param[i] = new SqlParameter();
					param[i].ParameterName = ParameterBulletWeightIn;
					param[i].Direction = ParameterDirection.Input;
					param[i].SqlDbType = SqlDbType.Decimal;
					param[i].Value = bulletWeight;

					SqlConnection connection = null;
					List<Manufacturer> data = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetG7BulletManufacturers, param);

						long newId = 1;
						while (reader.Read())
						{
							manufacturer = new Manufacturer(newId, reader[ColumnManufacturerName].ToString());
							data.Add(manufacturer);
							newId++;
						}

						return data;
					}
					finally
					{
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
			/// Returns the G1 ammunition manufacturers with no filter; rows become Manufacturer
			/// objects numbered from 1.
			/// </summary>
			public static IList<Manufacturer> GetG1AmmunitionManufacturers()
			{
				try
				{
					SqlConnection connection = null;
					List<Manufacturer> data = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetG1AmmunitionManufacturers);

						long newId = 1;
						while (reader.Read())
						{
							manufacturer = new Manufacturer(newId, reader[ColumnManufacturerName].ToString());
							data.Add(manufacturer);
							newId++;
						}

						return data;
					}
					finally
					{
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
			/// Returns the G7 ammunition manufacturers with no filter; rows become Manufacturer
			/// objects numbered from 1.
			/// </summary>
			public static IList<Manufacturer> GetG7AmmunitionManufacturers()
			{
				try
				{
					SqlConnection connection = null;
					List<Manufacturer> data = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetG7AmmunitionManufacturers);

						long newId = 1;
						while (reader.Read())
						{
							manufacturer = new Manufacturer(newId, reader[ColumnManufacturerName].ToString());
							data.Add(manufacturer);
							newId++;
						}

						return data;
					}
					finally
					{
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
			/// Returns the G1 bullet calibers as text, each wrapped in a Manufacturer with a
			/// position-based id.
			/// </summary>
			public static IList<Manufacturer> GetG1BulletCalibers()
			{
				try
				{
					SqlConnection connection = null;
					List<Manufacturer> data = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetG1BulletCalibers);

						long newId = 1;
						while (reader.Read())
						{
							// Convert.ToDecimal throws InvalidCastException on a DBNull value, so
							// a NULL caliber ends the whole read instead of giving an empty entry.
							manufacturer = new Manufacturer(
								newId,
								Convert.ToDecimal(reader[ColumnBulletCaliber], CultureInfo.InvariantCulture).ToString("###0.####", CultureInfo.InvariantCulture));
							data.Add(manufacturer);
							newId++;
						}

						return data;
					}
					finally
					{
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
			/// Same as GetG1BulletCalibers but runs the G7 caliber procedure, formatting each value
			/// the same way.
			/// </summary>
			public static IList<Manufacturer> GetG7BulletCalibers()
			{
				try
				{
					SqlConnection connection = null;
					List<Manufacturer> data = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetG7BulletCalibers);

						long newId = 1;
						while (reader.Read())
						{
							// A NULL caliber throws here in the same way as in the G1 reader.
							manufacturer = new Manufacturer(
								newId,
								Convert.ToDecimal(reader[ColumnBulletCaliber], CultureInfo.InvariantCulture).ToString("###0.####", CultureInfo.InvariantCulture));
							data.Add(manufacturer);
							newId++;
						}

						return data;
					}
					finally
					{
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
			/// Returns the G1 bullet weights for one caliber as formatted text. A negative caliber
			/// gives null; a caliber with no rows gives an empty list.
			/// </summary>
			public static IList<Manufacturer> GetG1BulletWeights(decimal bulletCaliber)
			{
				try
				{
					// The check runs before the connection is opened, and zero passes through to
					// the procedure.
					if (bulletCaliber < 0) return null;

					// Only the caliber is sent, so the array has a single slot.
					SqlParameter[] param = new SqlParameter[1];
					int i = 0;

					i = 0;
					param[i] = new SqlParameter();
					param[i].ParameterName = ParameterBulletCaliberIn;
					param[i].Direction = ParameterDirection.Input;
					param[i].SqlDbType = SqlDbType.Decimal;
					param[i].Value = bulletCaliber;

					SqlConnection connection = null;
					List<Manufacturer> data = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetG1BulletWeights, param);

						long newId = 1;
						while (reader.Read())
						{
							// Weights use the same format as calibers, so 175.0 becomes "175" and
							// 168.50 becomes "168.5"; a NULL weight throws InvalidCastException.
							manufacturer = new Manufacturer(
								newId,
								Convert.ToDecimal(reader[ColumnBulletWeight], CultureInfo.InvariantCulture).ToString("###0.####", CultureInfo.InvariantCulture));
							data.Add(manufacturer);
							newId++;
						}

						return data;
					}
					finally
					{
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
			/// Same as GetG1BulletWeights but runs the G7 weight procedure, with the same null
			/// result for a negative caliber.
			/// </summary>
			public static IList<Manufacturer> GetG7BulletWeights(decimal bulletCaliber)
			{
				try
				{
					if (bulletCaliber < 0) return null;

					SqlParameter[] param = new SqlParameter[1];
					int i = 0;

					i = 0;
					param[i] = new SqlParameter();
					param[i].ParameterName = ParameterBulletCaliberIn;
					param[i].Direction = ParameterDirection.Input;
					param[i].SqlDbType = SqlDbType.Decimal;
					param[i].Value = bulletCaliber;

					SqlConnection connection = null;
					List<Manufacturer> data = new List<Manufacturer>();
					Manufacturer manufacturer = null;
					SqlDataReader reader = null;

					try
					{
						connection = new SqlConnection(SqlServerHelper.ConnectionString);
						connection.Open();
						reader = SqlServerHelper.ExecuteReader(connection, CommandType.StoredProcedure,
							ProcedureGetG7BulletWeights, param);

						long newId = 1;
						while (reader.Read())
						{
							// Formats each weight like the G1 reader, so callers get the same text
							// from both families.
							manufacturer = new Manufacturer(
								newId,
								Convert.ToDecimal(reader[ColumnBulletWeight], CultureInfo.InvariantCulture).ToString("###0.####", CultureInfo.InvariantCulture));
							data.Add(manufacturer);
							newId++;
						}

						return data;
					}
					finally
					{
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

			#endregion
	}
}
