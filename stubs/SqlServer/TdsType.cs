// SQL Server stand-in: the TDS data types it reads in RPC parameters and writes in result sets
// and output parameters (TYPE_INFO of the TDS protocol).
namespace Belvalia.Stubs.SqlServer
{
    using System;

    internal sealed class TdsType
    {
        public const byte Int1 = 0x30;
        public const byte Bit = 0x32;
        public const byte Int2 = 0x34;
        public const byte Int4 = 0x38;
        public const byte Float8 = 0x3E;
        public const byte Int8 = 0x7F;
        public const byte IntN = 0x26;
        public const byte DateTime2N = 0x2A;
        public const byte BitN = 0x68;
        public const byte DecimalN = 0x6A;
        public const byte NumericN = 0x6C;
        public const byte FloatN = 0x6D;
        public const byte BigVarBinary = 0xA5;
        public const byte BigVarChar = 0xA7;
        public const byte BigBinary = 0xAD;
        public const byte BigChar = 0xAF;
        public const byte NVarChar = 0xE7;
        public const byte NChar = 0xEF;

        /// <summary>
        /// SQL_Latin1_General_CP1_CI_AS (LCID 0x0409, sort id 52: code page 1252).
        /// </summary>
        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public byte Token;

        /// <summary>
        /// Length byte or word of the type; 0xFFFF marks a (max) type sent in chunks (PLP).
        /// </summary>
        public int MaxLength;

        public byte Precision;

        public byte Scale;

        public byte[] Collation;

        public bool IsPlp
        {
            get { return MaxLength == 0xFFFF && HasUShortLength; }
        }

        public bool HasUShortLength
        {
            get { return Token == BigVarBinary || Token == BigVarChar || Token == BigBinary || Token == BigChar || Token == NVarChar || Token == NChar; }
        }

        public bool IsUnicode
        {
            get { return Token == NVarChar || Token == NChar; }
        }

        public bool IsAnsi
        {
            get { return Token == BigVarChar || Token == BigChar; }
        }

        /// <summary>
        /// The type written for a value of this .NET type read from MariaDB: integers as int or
        /// bigint, decimal(38, scale), bit, float, datetime2, varbinary(max), and nvarchar(max) for
        /// strings and everything else.
        /// </summary>
        public static TdsType ForValue(Type type, int scale)
        {
            if (type == typeof(bool))
            {
                return new TdsType { Token = BitN, MaxLength = 1 };
            }
            if (type == typeof(sbyte) || type == typeof(byte) || type == typeof(short) || type == typeof(ushort) || type == typeof(int))
            {
                return new TdsType { Token = IntN, MaxLength = 4 };
            }
            if (type == typeof(uint) || type == typeof(long) || type == typeof(ulong))
            {
                return new TdsType { Token = IntN, MaxLength = 8 };
            }
            if (type == typeof(decimal))
            {
                return new TdsType { Token = DecimalN, MaxLength = 17, Precision = 38, Scale = (byte)Math.Min(Math.Max(scale, 0), 28) };
            }
            if (type == typeof(float) || type == typeof(double))
            {
                return new TdsType { Token = FloatN, MaxLength = 8 };
            }
            if (type == typeof(DateTime))
            {
                return new TdsType { Token = DateTime2N, Scale = 7 };
            }
            if (type == typeof(byte[]))
            {
                return new TdsType { Token = BigVarBinary, MaxLength = 0xFFFF };
            }
            return new TdsType { Token = NVarChar, MaxLength = 0xFFFF, Collation = DefaultCollation };
        }
    }
}
