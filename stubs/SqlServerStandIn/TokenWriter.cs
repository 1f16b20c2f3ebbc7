// Part of the stand-in for Microsoft SQL Server: builds the TDS 7.2 tokens of a reply.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    public class TokenWriter
    {
        private static readonly DateTime _sqlEpoch = new DateTime(1900, 1, 1);
        private readonly MemoryStream _buffer = new MemoryStream();
        private readonly BinaryWriter _w;

        public TokenWriter()
        {
            _w = new BinaryWriter(_buffer);
        }

        public byte[] ToArray()
        {
            _w.Flush();
            return _buffer.ToArray();
        }

        public void Done(byte token, ushort status, ushort command, long rowCount)
        {
            _w.Write(token);
            _w.Write(status);
            _w.Write(command);
            _w.Write(rowCount);
        }

        public void Error(int number, byte severity, string message)
        {
            byte[] body = Body(b =>
            {
                b.Write(number);
                // State is fixed at 1, server name at STANDIN, procedure name empty and line
                // number at 1 for every error in this stub, whereas SQL Server fills these from
                // the failing batch and its own instance name.
                b.Write((byte)1);
                b.Write(severity);
                UsVarChar(b, message);
                BVarChar(b, "STANDIN");
                BVarChar(b, "");
                b.Write(1);
            });
            _w.Write((byte)0xAA);
            _w.Write((ushort)body.Length);
            _w.Write(body);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            EnvChangeBody(type, b => { BVarChar(b, newValue); BVarChar(b, oldValue); });
        }

        public void EnvChangeCollation(byte[] collation)
        {
            EnvChangeBody(7, b => { b.Write((byte)collation.Length); b.Write(collation); b.Write((byte)0); });
        }

        /// <summary>TDS 7.2 (0x72090002), program version 9.0.5000.</summary>
        public void LoginAck()
        {
            byte[] body = Body(b =>
            {
                b.Write((byte)1);
                b.Write(new byte[] { 0x72, 0x09, 0x00, 0x02 });
                BVarChar(b, "Microsoft SQL Server");
                b.Write(new byte[] { 9, 0, 0x13, 0x88 });
            });
            _w.Write((byte)0xAD);
            _w.Write((ushort)body.Length);
            _w.Write(body);
        }

        public void ReturnStatus(int status)
        {
            _w.Write((byte)0x79);
            _w.Write(status);
        }

        public void ColMetadata(List<string> names, byte[] types, bool[] longText, byte[] collation)
        {
            _w.Write((byte)0x81);
            _w.Write((ushort)names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                // Each column goes out with user type 0 and only the nullable flag set in this
                // stub, unlike SQL Server, which reports each column's own nullability and other
                // flags.
                _w.Write(0);
                _w.Write((ushort)0x0001);
                switch (types[i])
                {
                    case TdsSession.TypeNVarChar:
                        _w.Write(types[i]);
                        _w.Write(longText[i] ? (ushort)0xFFFF : (ushort)8000);
                        _w.Write(collation);
                        break;
                    case TdsSession.TypeBigInt:
                        _w.Write(TdsSession.TypeIntN);
                        _w.Write((byte)8);
                        break;
                    default:
                        _w.Write(types[i]);
                        _w.Write((byte)(types[i] == TdsSession.TypeIntN ? 4 : types[i] == TdsSession.TypeBitN ? 1 : 8));
                        break;
                }
                BVarChar(_w, names[i]);
            }
        }

        public void Row(object[] values, byte[] types, bool[] longText)
        {
            _w.Write((byte)0xD1);
            for (int i = 0; i < values.Length; i++)
            {
                object v = values[i];
                bool isNull = v == null || v is DBNull;
                switch (types[i])
                {
                    case TdsSession.TypeNVarChar:
                        byte[] text = isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                        if (longText[i])
                        {
                            _w.Write(isNull ? ulong.MaxValue : (ulong)text.Length);
                            if (isNull) break;
                            if (text.Length > 0) { _w.Write((uint)text.Length); _w.Write(text); }
                            _w.Write(0u);
                        }
                        else
                        {
                            _w.Write(isNull ? (ushort)0xFFFF : (ushort)text.Length);
                            if (!isNull) _w.Write(text);
                        }
                        break;
                    case TdsSession.TypeIntN:
                        _w.Write((byte)(isNull ? 0 : 4));
                        if (!isNull) _w.Write(Convert.ToInt32(v, CultureInfo.InvariantCulture));
                        break;
                    case TdsSession.TypeBigInt:
                        _w.Write((byte)(isNull ? 0 : 8));
                        if (!isNull) _w.Write(Convert.ToInt64(v, CultureInfo.InvariantCulture));
                        break;
                    case TdsSession.TypeBitN:
                        _w.Write((byte)(isNull ? 0 : 1));
                        if (!isNull) _w.Write((byte)(IsTrue(v) ? 1 : 0));
                        break;
                    case TdsSession.TypeFloatN:
                        _w.Write((byte)(isNull ? 0 : 8));
                        if (!isNull) _w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture));
                        break;
                    default:
                        DateTime when = v is DateTime ? (DateTime)v : DateTime.MinValue;
                        isNull |= !(v is DateTime) && !DateTime.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out when);
                        _w.Write((byte)(isNull ? 0 : 8));
                        if (!isNull)
                        {
                            _w.Write((when.Date - _sqlEpoch).Days);
                            _w.Write((uint)Math.Round((when - when.Date).TotalMilliseconds * 0.3));
                        }
                        break;
                }
            }
        }

        private static bool IsTrue(object v)
        {
            bool b;
            return bool.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), out b) ? b : Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0;
        }

        private void EnvChangeBody(byte type, Action<BinaryWriter> write)
        {
            byte[] body = Body(b => { b.Write(type); write(b); });
            _w.Write((byte)0xE3);
            _w.Write((ushort)body.Length);
            _w.Write(body);
        }

        private static byte[] Body(Action<BinaryWriter> write)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter b = new BinaryWriter(ms);
            write(b);
            b.Flush();
            return ms.ToArray();
        }

        private static void BVarChar(BinaryWriter b, string s)
        {
            b.Write((byte)s.Length);
            b.Write(Encoding.Unicode.GetBytes(s));
        }

        private static void UsVarChar(BinaryWriter b, string s)
        {
            b.Write((ushort)s.Length);
            b.Write(Encoding.Unicode.GetBytes(s));
        }
    }
}
