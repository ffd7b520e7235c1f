// SQL Server stand-in: builds the token stream of one TDS server reply (ENVCHANGE, LOGINACK,
// ERROR, COLMETADATA, ROW, RETURNSTATUS, RETURNVALUE, DONE tokens) in memory.
namespace Belvalia.Stubs.SqlServer
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Numerics;
    using System.Text;

    internal sealed class TdsWriter
    {
        public const byte TokenDone = 0xFD;
        public const byte TokenDoneProc = 0xFE;
        public const byte TokenDoneInProc = 0xFF;

        public const int DoneFinal = 0x00;
        public const int DoneMore = 0x01;
        public const int DoneError = 0x02;
        public const int DoneCount = 0x10;
        public const int DoneAttention = 0x20;

        public const int CommandSelect = 0xC1;
        public const int CommandUpdate = 0xC5;

        public const byte EnvDatabase = 1;
        public const byte EnvLanguage = 2;
        public const byte EnvPacketSize = 4;
        public const byte EnvCollation = 7;
        public const byte EnvBeginTransaction = 8;
        public const byte EnvCommitTransaction = 9;
        public const byte EnvRollbackTransaction = 10;

        private readonly MemoryStream buffer = new MemoryStream();

        public byte[] ToArray()
        {
            return buffer.ToArray();
        }

        public void Byte(int value)
        {
            buffer.WriteByte((byte)value);
        }

        public void UInt16(int value)
        {
            Byte(value);
            Byte(value >> 8);
        }

        public void Int32(int value)
        {
            Bytes(BitConverter.GetBytes(value));
        }

        public void Int64(long value)
        {
            Bytes(BitConverter.GetBytes(value));
        }

        public void Bytes(byte[] value)
        {
            buffer.Write(value, 0, value.Length);
        }

        /// <summary>
        /// B_VARCHAR: a length byte in characters, then UTF-16 text.
        /// </summary>
        public void BVarChar(string value)
        {
            Byte(value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UInt16(3 + (newValue.Length + oldValue.Length) * 2);
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        /// <summary>
        /// ENVCHANGE whose values are B_VARBYTE (collation, transaction descriptors).
        /// </summary>
        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UInt16(3 + newValue.Length + oldValue.Length);
            Byte(type);
            Byte(newValue.Length);
            Bytes(newValue);
            Byte(oldValue.Length);
            Bytes(oldValue);
        }

        /// <summary>
        /// LOGINACK for TDS 7.4 (the protocol version of SQL Server 2012).
        /// </summary>
        public void LoginAck()
        {
            string name = "Microsoft SQL Server";
            Byte(0xAD);
            UInt16(10 + name.Length * 2);
            Byte(1);
            Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(name);
            Bytes(new byte[] { 11, 0, 0x08, 0x34 });
        }

        /// <summary>
        /// ERROR token; class 11 to 19 is a SqlException on an open connection, 20 and up also breaks it.
        /// </summary>
        public void Error(int number, int errorClass, string message)
        {
            // The server name, the empty procedure name and the line number 0 are fixed in this
            // stub, whereas SQL Server reports its own name and the procedure and line where the
            // error arose.
            string server = "127.0.0.1";
            if (message.Length > 4000)
            {
                message = message.Substring(0, 4000);
            }
            Byte(0xAA);
            UInt16(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int32(number);
            // The error state is always 1 here, whereas SQL Server sends the state that belongs to
            // the error.
            Byte(1);
            Byte(errorClass);
            UInt16(message.Length);
            Bytes(Encoding.Unicode.GetBytes(message));
            BVarChar(server);
            BVarChar(string.Empty);
            Int32(0);
        }

        public void Done(byte token, int status, int command, long count)
        {
            Byte(token);
            UInt16(status);
            UInt16(command);
            Int64(count);
        }

        public void ColumnMetadata(string[] names, TdsType[] types)
        {
            Byte(0x81);
            UInt16(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                Int32(0);
                // Every column gets the same user type and flags word, whereas SQL Server sends
                // each column's own flags.
                UInt16(0x0001);
                TypeInfo(types[i]);
                BVarChar(names[i]);
            }
        }

        public void Row(TdsType[] types, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < types.Length; i++)
            {
                Value(types[i], values[i]);
            }
        }

        public void ReturnStatus(int value)
        {
            Byte(0x79);
            Int32(value);
        }

        public void ReturnValue(int ordinal, string name, TdsType type, object value)
        {
            Byte(0xAC);
            UInt16(ordinal);
            BVarChar(name);
            Byte(0x01);
            Int32(0);
            UInt16(0x0001);
            TypeInfo(type);
            Value(type, value);
        }

        /// <summary>
        /// TYPE_INFO of the types that TdsType.ForValue gives.
        /// </summary>
        public void TypeInfo(TdsType type)
        {
            Byte(type.Token);
            switch (type.Token)
            {
                case TdsType.DecimalN:
                    Byte(type.MaxLength);
                    Byte(type.Precision);
                    Byte(type.Scale);
                    break;
                case TdsType.DateTime2N:
                    Byte(type.Scale);
                    break;
                case TdsType.NVarChar:
                    UInt16(type.MaxLength);
                    Bytes(type.Collation);
                    break;
                case TdsType.BigVarBinary:
                    UInt16(type.MaxLength);
                    break;
                default:
                    Byte(type.MaxLength);
                    break;
            }
        }

        /// <summary>
        /// One value of a type that TdsType.ForValue gives; null and DBNull are NULL.
        /// </summary>
        public void Value(TdsType type, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (type.Token)
            {
                case TdsType.IntN:
                    if (isNull)
                    {
                        Byte(0);
                    }
                    else if (type.MaxLength == 4)
                    {
                        Byte(4);
                        Int32(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        Byte(8);
                        Int64(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    }
                    break;
                case TdsType.BitN:
                    if (isNull)
                    {
                        Byte(0);
                    }
                    else
                    {
                        Byte(1);
                        Byte(Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? 1 : 0);
                    }
                    break;
                case TdsType.FloatN:
                    if (isNull)
                    {
                        Byte(0);
                    }
                    else
                    {
                        Byte(8);
                        Int64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
                    }
                    break;
                case TdsType.DecimalN:
                    if (isNull)
                    {
                        Byte(0);
                    }
                    else
                    {
                        DecimalValue(Convert.ToDecimal(value, CultureInfo.InvariantCulture), type.Scale);
                    }
                    break;
                case TdsType.DateTime2N:
                    if (isNull)
                    {
                        Byte(0);
                    }
                    else
                    {
                        // 100 ns units since midnight in 5 bytes, then days since 0001-01-01 in 3 bytes
                        DateTime date = (DateTime)value;
                        byte[] time = BitConverter.GetBytes(date.TimeOfDay.Ticks);
                        byte[] days = BitConverter.GetBytes(date.Date.Ticks / TimeSpan.TicksPerDay);
                        Byte(8);
                        buffer.Write(time, 0, 5);
                        buffer.Write(days, 0, 3);
                    }
                    break;
                default:
                    // nvarchar(max) or varbinary(max), sent as one chunk and a terminator
                    if (isNull)
                    {
                        Int64(-1);
                        break;
                    }
                    byte[] bytes = type.Token == TdsType.NVarChar ? Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)) : (byte[])value;
                    Int64(bytes.Length);
                    if (bytes.Length > 0)
                    {
                        Int32(bytes.Length);
                        Bytes(bytes);
                    }
                    Int32(0);
                    break;
            }
        }

        /// <summary>
        /// DECIMALN value: length 17, sign byte (1 positive), 16-byte magnitude at the column's scale.
        /// </summary>
        private void DecimalValue(decimal value, int scale)
        {
            int[] bits = decimal.GetBits(Math.Round(value, scale));
            BigInteger magnitude = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
            magnitude *= BigInteger.Pow(10, scale - ((bits[3] >> 16) & 0xFF));
            byte[] bytes = new byte[16];
            byte[] raw = magnitude.ToByteArray(true, false);
            Buffer.BlockCopy(raw, 0, bytes, 0, Math.Min(raw.Length, 16));
            Byte(17);
            Byte(bits[3] < 0 ? 0 : 1);
            Bytes(bytes);
        }
    }
}
