// SQL Server stand-in: one client session. It answers PRELOGIN (encryption not supported) and any
// LOGIN7, runs each RPC request as a call of the same-named MariaDB procedure on the session's own
// MariaDB connection, and keeps one MariaDB transaction between the transaction manager requests
// (begin, commit, rollback) that SqlClient sends for a connection enlisted in a TransactionScope.
namespace Belvalia.Stubs.SqlServer
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using MySqlConnector;

    internal sealed class TdsSession
    {
        private const byte PacketSqlBatch = 0x01;
        private const byte PacketRpc = 0x03;
        private const byte PacketReply = 0x04;
        private const byte PacketAttention = 0x06;
        private const byte PacketTransactionManager = 0x0E;
        private const byte PacketLogin7 = 0x10;
        private const byte PacketPrelogin = 0x12;

        private const int StatusEndOfMessage = 0x01;
        private const int StatusResetConnection = 0x08;
        private const int StatusResetConnectionKeepTransaction = 0x10;

        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly string mysqlConnectionString;
        private readonly int spid;
        private readonly bool trace;

        private MySqlConnection mysql;
        private MySqlTransaction transaction;
        private long transactionCount;
        private byte[] transactionDescriptor;
        private int packetSize = 4096;
        private bool closeAfterReply;

        public TdsSession(TcpClient client, string mysqlConnectionString, int spid, bool trace)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.mysqlConnectionString = mysqlConnectionString;
            this.spid = spid;
            this.trace = trace;
        }

        public void Run()
        {
            try
            {
                byte type;
                int status;
                byte[] payload;
                while (!closeAfterReply && ReadMessage(out type, out status, out payload))
                {
                    // Only the open transaction is rolled back on a reset here; SQL Server's
                    // connection reset also clears the rest of the session state, such as
                    // temporary tables and SET options, and none of that is touched by this stub.
                    if ((status & StatusResetConnection) != 0 && (status & StatusResetConnectionKeepTransaction) == 0 && transaction != null)
                    {
                        Log("reset connection: rolling back the open transaction");
                        EndTransaction(false);
                    }
                    TdsWriter reply = new TdsWriter();
                    switch (type)
                    {
                        case PacketPrelogin:
                            Log("PRELOGIN");
                            WriteReply(PreloginReply());
                            continue;
                        case PacketLogin7:
                            int newPacketSize = Login(new TdsReader(payload), reply);
                            WriteReply(reply.ToArray());
                            packetSize = newPacketSize;
                            continue;
                        case PacketRpc:
                            Rpc(new TdsReader(payload), reply, (status & StatusResetConnection) != 0);
                            break;
                        case PacketTransactionManager:
                            TransactionManager(new TdsReader(payload), reply);
                            break;
                        // SQL Server runs the batch and returns its results, but this stub runs
                        // nothing and answers every batch with one final DONE, so statements sent
                        // as plain text have no effect.
                        case PacketSqlBatch:
                            TdsReader batch = new TdsReader(payload);
                            batch.SkipAllHeaders();
                            Log("SQL batch (answered with DONE only): " + batch.ReadUnicode(batch.Remaining / 2));
                            reply.Done(TdsWriter.TokenDone, TdsWriter.DoneFinal, 0, 0);
                            break;
                        case PacketAttention:
                            Log("ATTENTION");
                            reply.Done(TdsWriter.TokenDone, TdsWriter.DoneAttention, 0, 0);
                            break;
                        default:
                            Log("unknown packet type 0x" + type.ToString("X2", CultureInfo.InvariantCulture) + ": closing");
                            return;
                    }
                    WriteReply(reply.ToArray());
                }
            }
            catch (Exception ex)
            {
                Log("session ended: " + ex.Message);
            }
            finally
            {
                if (transaction != null)
                {
                    Log("client gone: rolling back the open transaction");
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (mysql != null)
                {
                    mysql.Dispose();
                }
                client.Close();
            }
        }

        /// <summary>
        /// PRELOGIN reply: version 11.0, encryption not supported (so no TLS at all), no instance, no MARS.
        /// </summary>
        private static byte[] PreloginReply()
        {
            return new byte[]
            {
                0x00, 0x00, 26, 0x00, 6,
                0x01, 0x00, 32, 0x00, 1,
                0x02, 0x00, 33, 0x00, 1,
                0x03, 0x00, 34, 0x00, 0,
                0x04, 0x00, 34, 0x00, 1,
                0xFF,
                11, 0, 0x08, 0x34, 0, 0,
                0x02,
                0x00,
                0x00,
            };
        }

        /// <summary>
        /// Accepts any LOGIN7 and opens the session's MariaDB connection. Returns the packet size
        /// that the session uses from then on.
        /// </summary>
        private int Login(TdsReader login, TdsWriter reply)
        {
            login.Position = 8;
            int requestedPacketSize = login.ReadInt32();
            login.Position = 68;
            int databaseOffset = login.ReadUInt16();
            int databaseLength = login.ReadUInt16();
            // The name is only echoed back in ENVCHANGE, and the MariaDB connection string alone
            // picks the database; an empty name gives master, whereas SQL Server switches to the
            // named database or to the login's default one.
            login.Position = databaseOffset;
            string database = databaseLength > 0 ? login.ReadUnicode(databaseLength) : "master";
            Log("LOGIN7 database " + database + ", packet size " + requestedPacketSize);
            try
            {
                mysql = new MySqlConnection(mysqlConnectionString);
                mysql.Open();
            }
            catch (Exception ex)
            {
                reply.Error(18456, 14, "Login failed: the SQL Server stand-in cannot reach MariaDB: " + ex.Message);
                reply.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
                closeAfterReply = true;
                return packetSize;
            }
            int newPacketSize = requestedPacketSize >= 512 && requestedPacketSize <= 32767 ? requestedPacketSize : 4096;
            reply.EnvChange(TdsWriter.EnvDatabase, database, string.Empty);
            reply.EnvChange(TdsWriter.EnvCollation, TdsType.DefaultCollation, new byte[0]);
            reply.EnvChange(TdsWriter.EnvLanguage, "us_english", string.Empty);
            reply.LoginAck();
            reply.EnvChange(TdsWriter.EnvPacketSize, newPacketSize.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
            reply.Done(TdsWriter.TokenDone, TdsWriter.DoneFinal, 0, 0);
            return newPacketSize;
        }

        /// <summary>
        /// One RPC request: procedure name, option flags, then parameters (name, status, TYPE_INFO, value).
        /// Result sets, the rows affected, the return status and the output parameters go back in that order.
        /// </summary>
        private void Rpc(TdsReader request, TdsWriter reply, bool reset)
        {
            List<RpcParameter> parameters = new List<RpcParameter>();
            string procedure;
            try
            {
                request.SkipAllHeaders();
                int nameLength = request.ReadUInt16();
                if (nameLength == 0xFFFF)
                {
                    throw new NotSupportedException("The SQL Server stand-in runs stored procedures by name only (no system procedure " + request.ReadUInt16() + ").");
                }
                procedure = request.ReadUnicode(nameLength);
                // The RPC option flags are read and dropped, whereas SQL Server acts on them, for
                // example to recompile or to leave out the column metadata.
                request.ReadUInt16();
                while (request.Remaining > 0)
                {
                    RpcParameter parameter = new RpcParameter();
                    parameter.Name = request.ReadBVarChar();
                    // Only the by-reference bit of the status byte is used; a parameter flagged to
                    // take its default value is still passed with whatever value was sent, unlike
                    // SQL Server.
                    parameter.Output = (request.ReadByte() & 0x01) != 0;
                    parameter.Type = request.ReadTypeInfo();
                    parameter.Value = request.ReadValue(parameter.Type);
                    parameters.Add(parameter);
                }
            }
            catch (Exception ex)
            {
                Log("RPC not understood: " + ex.Message);
                reply.Error(50000, 16, ex.Message);
                reply.Done(TdsWriter.TokenDoneProc, TdsWriter.DoneError, 0, 0);
                return;
            }

            if (trace)
            {
                StringBuilder text = new StringBuilder();
                foreach (RpcParameter parameter in parameters)
                {
                    text.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} 0x{2:X2}{3}={4}", text.Length > 0 ? ", " : string.Empty, parameter.Name, parameter.Type.Token, parameter.Output ? " OUT" : string.Empty, Shorten(parameter.Value));
                }
                Log("RPC " + procedure + "(" + text + ")" + (reset ? " [reset]" : string.Empty) + (transaction != null ? " [in transaction]" : string.Empty));
            }

            // "dbo.Name" or "[dbo].[Name]" -> Name
            string name = procedure.Substring(procedure.LastIndexOf('.') + 1).Trim('[', ']');
            try
            {
                using (MySqlCommand command = new MySqlCommand(name, mysql, transaction))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    foreach (RpcParameter parameter in parameters)
                    {
                        MySqlParameter mysqlParameter = new MySqlParameter(parameter.Name.TrimStart('@'), parameter.Value ?? DBNull.Value);
                        mysqlParameter.Direction = parameter.Output ? ParameterDirection.InputOutput : ParameterDirection.Input;
                        command.Parameters.Add(mysqlParameter);
                    }
                    int rows;
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount > 0)
                            {
                                WriteResultSet(reader, reply);
                            }
                        }
                        while (reader.NextResult());
                        reader.Close();
                        rows = reader.RecordsAffected;
                    }
                    if (rows >= 0)
                    {
                        reply.Done(TdsWriter.TokenDoneInProc, TdsWriter.DoneMore | TdsWriter.DoneCount, TdsWriter.CommandUpdate, rows);
                    }
                    // The return status is always 0 here, whereas SQL Server sends the value that
                    // the procedure returned.
                    reply.ReturnStatus(0);
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        if (parameters[i].Output)
                        {
                            object value = command.Parameters[i].Value;
                            int scale = value is decimal ? (decimal.GetBits((decimal)value)[3] >> 16) & 0xFF : 0;
                            // The output type follows the .NET type of the value MariaDB gave
                            // back, not the parameter's declared type as with SQL Server, so a
                            // string output comes back as nvarchar(max) and a NULL one does too.
                            TdsType type = TdsType.ForValue(value == null || value is DBNull ? typeof(string) : value.GetType(), scale);
                            reply.ReturnValue(i, parameters[i].Name, type, value);
                        }
                    }
                    reply.Done(TdsWriter.TokenDoneProc, TdsWriter.DoneFinal, 0, 0);
                    Log("  -> rows affected " + rows);
                }
            }
            catch (Exception ex)
            {
                MySqlException mysqlError = ex as MySqlException;
                bool broken = mysql.State != ConnectionState.Open;
                Log("  -> error: " + ex.Message + (broken ? " (MariaDB connection lost)" : string.Empty));
                reply.Error(mysqlError != null ? mysqlError.Number : 50000, broken ? 20 : 16, ex.Message);
                reply.Done(TdsWriter.TokenDoneProc, TdsWriter.DoneError, 0, 0);
                closeAfterReply = broken;
            }
        }

        private static void WriteResultSet(MySqlDataReader reader, TdsWriter reply)
        {
            int count = reader.FieldCount;
            string[] names = new string[count];
            TdsType[] types = new TdsType[count];
            System.Collections.ObjectModel.ReadOnlyCollection<System.Data.Common.DbColumn> schema = reader.GetColumnSchema();
            for (int i = 0; i < count; i++)
            {
                names[i] = reader.GetName(i);

                // MySqlConnector reads BIT(1) as an integer; SQL Server's bit is a bool
                Type type = schema[i].DataTypeName == "BIT" && schema[i].ColumnSize == 1 ? typeof(bool) : reader.GetFieldType(i);
                // Column types come from TdsType.ForValue and not from the declared column types,
                // so every string column is sent as nvarchar(max) and every integer column as int
                // or bigint, where SQL Server would report each column's own type and length.
                types[i] = TdsType.ForValue(type, schema[i].NumericScale ?? 0);
            }
            reply.ColumnMetadata(names, types);
            object[] values = new object[count];
            long rows = 0;
            while (reader.Read())
            {
                reader.GetValues(values);
                reply.Row(types, values);
                rows++;
            }
            reply.Done(TdsWriter.TokenDoneInProc, TdsWriter.DoneMore | TdsWriter.DoneCount, TdsWriter.CommandSelect, rows);
        }

        /// <summary>
        /// Transaction manager request: 5 begin (isolation level, name), 7 commit and 8 rollback
        /// (name, flags; flag 1 begins a new transaction afterwards).
        /// </summary>
        private void TransactionManager(TdsReader request, TdsWriter reply)
        {
            try
            {
                request.SkipAllHeaders();
                int kind = request.ReadUInt16();
                switch (kind)
                {
                    case 5:
                        BeginTransaction(request.ReadByte(), request, reply);
                        break;
                    case 7:
                    case 8:
                        request.ReadBVarChar();
                        int flags = request.Remaining > 0 ? request.ReadByte() : 0;
                        Log("TM " + (kind == 7 ? "COMMIT" : "ROLLBACK"));
                        byte[] descriptor = transactionDescriptor ?? new byte[8];
                        EndTransaction(kind == 7);
                        reply.EnvChange(kind == 7 ? TdsWriter.EnvCommitTransaction : TdsWriter.EnvRollbackTransaction, new byte[0], descriptor);
                        if ((flags & 0x01) != 0)
                        {
                            BeginTransaction(request.ReadByte(), request, reply);
                        }
                        break;
                    default:
                        throw new NotSupportedException("Transaction manager request " + kind + " is not supported by the SQL Server stand-in.");
                }
                reply.Done(TdsWriter.TokenDone, TdsWriter.DoneFinal, 0, 0);
            }
            catch (Exception ex)
            {
                Log("  -> error: " + ex.Message);
                reply.Error(ex is MySqlException ? ((MySqlException)ex).Number : 50000, 16, ex.Message);
                reply.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
            }
        }

        private void BeginTransaction(int isolation, TdsReader request, TdsWriter reply)
        {
            request.ReadBVarChar();
            Log("TM BEGIN isolation " + isolation);
            if (transaction == null)
            {
                IsolationLevel[] levels = { IsolationLevel.Unspecified, IsolationLevel.ReadUncommitted, IsolationLevel.ReadCommitted, IsolationLevel.RepeatableRead, IsolationLevel.Serializable, IsolationLevel.Snapshot };
                transaction = mysql.BeginTransaction(isolation < levels.Length ? levels[isolation] : IsolationLevel.Unspecified);
                transactionCount++;
                transactionDescriptor = BitConverter.GetBytes(((long)spid << 32) | transactionCount);
            }
            reply.EnvChange(TdsWriter.EnvBeginTransaction, transactionDescriptor, new byte[0]);
        }

        private void EndTransaction(bool commit)
        {
            MySqlTransaction ending = transaction;
            transaction = null;
            transactionDescriptor = null;
            if (ending == null)
            {
                return;
            }
            using (ending)
            {
                if (commit)
                {
                    ending.Commit();
                }
                else
                {
                    ending.Rollback();
                }
            }
        }

        /// <summary>
        /// Reads one client message: packets (8-byte header, then data) up to the end-of-message flag.
        /// Returns false when the client has closed the connection.
        /// </summary>
        private bool ReadMessage(out byte type, out int status, out byte[] payload)
        {
            type = 0;
            status = 0;
            payload = null;
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadFully(header, 8))
                {
                    if (first)
                    {
                        return false;
                    }
                    throw new EndOfStreamException("The client closed the connection inside a message.");
                }
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                int length = (header[2] << 8) | header[3];
                byte[] data = new byte[length - 8];
                if (!ReadFully(data, data.Length))
                {
                    throw new EndOfStreamException("The client closed the connection inside a packet.");
                }
                message.Write(data, 0, data.Length);
                if ((header[1] & StatusEndOfMessage) != 0)
                {
                    payload = message.ToArray();
                    return true;
                }
            }
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>
        /// Sends a reply as tabular-result packets of at most the negotiated packet size.
        /// </summary>
        private void WriteReply(byte[] data)
        {
            if (data.Length == 0)
            {
                return;
            }
            int chunk = packetSize - 8;
            byte packetId = 1;
            for (int offset = 0; offset < data.Length || offset == 0; offset += chunk)
            {
                int length = Math.Min(chunk, data.Length - offset);
                bool last = offset + length >= data.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = PacketReply;
                packet[1] = (byte)(last ? StatusEndOfMessage : 0);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[4] = (byte)(spid >> 8);
                packet[5] = (byte)spid;
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                if (last)
                {
                    break;
                }
            }
        }

        private static string Shorten(object value)
        {
            string text = value == null ? "NULL" : value is byte[] ? Convert.ToHexString((byte[])value) : Convert.ToString(value, CultureInfo.InvariantCulture);
            return text.Length > 80 ? text.Substring(0, 80) + "..." : text;
        }

        private void Log(string text)
        {
            if (trace)
            {
                Console.WriteLine("[{0}] {1}", spid, text);
            }
        }

        private sealed class RpcParameter
        {
            public string Name;

            public bool Output;

            public TdsType Type;

            public object Value;
        }
    }
}
