// Part of the stand-in for Microsoft SQL Server: one client connection, spoken in TDS 7.2 (PRELOGIN
// without encryption, LOGIN7 with one SQL login, SQL batches and sp_executesql calls).
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    public class TdsSession
    {
        private const byte PacketBatch = 0x01, PacketRpc = 0x03, PacketReply = 0x04, PacketAttention = 0x06,
            PacketLogin7 = 0x10, PacketPrelogin = 0x12;
        private const byte TokenColMetadata = 0x81, TokenRow = 0xD1, TokenDone = 0xFD, TokenDoneProc = 0xFE,
            TokenDoneInProc = 0xFF, TokenError = 0xAA, TokenEnvChange = 0xE3, TokenLoginAck = 0xAD, TokenReturnStatus = 0x79;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        public const byte TypeIntN = 0x26, TypeBitN = 0x68, TypeDateTimeN = 0x6F, TypeFloatN = 0x6D,
            TypeVarChar = 0xA7, TypeChar = 0xAF, TypeNVarChar = 0xE7, TypeNChar = 0xEF, TypeNText = 0x63, TypeText = 0x23;
        /// <summary>bigint (INT8); sent as an 8-byte INTN.</summary>
        public const byte TypeBigInt = 0x7F;
        private const int PacketSize = 4096;
        private const int ProcIdExecuteSql = 10;
        // Latin1_General_CI_AS: LCID 0x0409, case-insensitive, sort ID 52.
        private static readonly byte[] _collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime _sqlEpoch = new DateTime(1900, 1, 1);
        /// <summary>
        /// varchar and text parameters are decoded as ISO-8859-1 whatever collation the client
        /// sends; SQL Server reads them in the collation's code page, 1252 for Latin1_General,
        /// which differs in bytes 0x80 to 0x9F.
        /// </summary>
        private static readonly Encoding _ansi = Encoding.GetEncoding(28591);

        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly DatabaseFolder _databases;
        private readonly string _user, _password;
        private SQLiteConnection _conn;
        private byte _packetID;

        public TdsSession(TcpClient client, DatabaseFolder databases, string user, string password)
        {
            _client = client;
            _stream = client.GetStream();
            _databases = databases;
            _user = user;
            _password = password;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    if (type == PacketPrelogin) SendPreloginReply();
                    else if (type == PacketLogin7) { if (!Login(message)) break; }
                    else if (type == PacketBatch) RunBatch(message);
                    else if (type == PacketRpc) RunRpc(message);
                    else if (type == PacketAttention)
                    {
                        TokenWriter w = new TokenWriter();
                        w.Done(TokenDone, DoneAttention, 0, 0);
                        Send(w.ToArray());
                    }
                }
            }
            catch (IOException) { }
            catch (Exception ex) { Console.Error.WriteLine("session ended: " + ex); }
            finally
            {
                if (_conn != null) _conn.Dispose();
                _client.Close();
            }
        }

        #region Packets

        private byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] header = ReadExact(8);
                if (header == null) return null;
                type = header[0];
                byte[] body = ReadExact(((header[2] << 8) | header[3]) - 8);
                if (body == null) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private byte[] ReadExact(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                n = _stream.Read(buffer, read, count - read);
                if (n == 0) return null;
            }
            return buffer;
        }

        /// <summary>Sends one reply message, split into packets of the negotiated size.</summary>
        private void Send(byte[] payload)
        {
            int offset = 0;
            do
            {
                int chunk = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + chunk == payload.Length;
                // Bytes 4 and 5, the SPID, are always 0 here, whereas SQL Server puts the
                // session's process ID in them.
                byte[] header = { PacketReply, (byte)(last ? 1 : 0), (byte)((chunk + 8) >> 8), (byte)(chunk + 8), 0, 0, _packetID++, 0 };
                _stream.Write(header, 0, 8);
                _stream.Write(payload, offset, chunk);
                offset += chunk;
            } while (offset < payload.Length);
        }

        #endregion

        #region Login

        private void SendPreloginReply()
        {
            // Options: VERSION 9.0.5000, ENCRYPTION not supported, INSTOPT, THREADID, MARS off.
            byte[][] data = { new byte[] { 9, 0, 0x13, 0x88, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            MemoryStream reply = new MemoryStream();
            int offset = data.Length * 5 + 1;
            for (int option = 0; option < data.Length; option++)
            {
                reply.Write(new byte[] { (byte)option, (byte)(offset >> 8), (byte)offset, 0, (byte)data[option].Length }, 0, 5);
                offset += data[option].Length;
            }
            reply.WriteByte(0xFF);
            foreach (byte[] d in data) reply.Write(d, 0, d.Length);
            Send(reply.ToArray());
        }

        /// <summary>Accepts the one configured login; false ends the session.</summary>
        private bool Login(byte[] login)
        {
            string user = LoginString(login, 40, false);
            string password = LoginString(login, 44, true);
            string database = LoginString(login, 68, false);
            // An empty database name opens master, whereas SQL Server opens the login's default
            // database.
            if (database.Length == 0) database = "master";

            TokenWriter w = new TokenWriter();
            if (user != _user || password != _password)
            {
                w.Error(18456, 14, "Login failed for user '" + user + "'.");
                w.Done(TokenDone, DoneError, 0, 0);
                Send(w.ToArray());
                return false;
            }
            if (!_databases.Exists(database))
            {
                w.Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                w.Done(TokenDone, DoneError, 0, 0);
                Send(w.ToArray());
                return false;
            }
            _conn = _databases.Open(database);

            w.EnvChange(1, database, "master");
            w.EnvChangeCollation(_collation);
            w.EnvChange(2, "us_english", "");
            // The packet size the client asks for in LOGIN7 is ignored and 4096 is reported as
            // both new and old value, where SQL Server grants the requested size.
            w.EnvChange(4, PacketSize.ToString(CultureInfo.InvariantCulture), PacketSize.ToString(CultureInfo.InvariantCulture));
            w.LoginAck();
            w.Done(TokenDone, 0, 0, 0);
            Send(w.ToArray());
            return true;
        }

        /// <summary>A LOGIN7 string from its offset/length pair; the password is unscrambled.</summary>
        private static string LoginString(byte[] login, int field, bool scrambled)
        {
            int offset = BitConverter.ToUInt16(login, field), length = BitConverter.ToUInt16(login, field + 2) * 2;
            byte[] bytes = new byte[length];
            Array.Copy(login, offset, bytes, 0, length);
            if (scrambled)
            {
                for (int i = 0; i < length; i++)
                {
                    int b = bytes[i] ^ 0xA5;
                    bytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
                }
            }
            return Encoding.Unicode.GetString(bytes);
        }

        #endregion

        #region Requests

        private void RunBatch(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            SkipAllHeaders(r);
            string sql = Encoding.Unicode.GetString(r.ReadBytes(message.Length - (int)r.BaseStream.Position));
            TokenWriter w = new TokenWriter();
            try
            {
                WriteResult(w, _databases.Execute(_conn, sql, new Dictionary<string, object>()), TokenDone, 0);
            }
            catch (SqlError e)
            {
                w.Error(e.Number, e.Severity, e.Message);
                w.Done(TokenDone, DoneError, 0, 0);
            }
            Send(w.ToArray());
        }

        /// <summary>sp_executesql: @stmt, @params, then the declared parameters.</summary>
        private void RunRpc(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            SkipAllHeaders(r);
            ushort nameLength = r.ReadUInt16();
            string procedure = nameLength == 0xFFFF
                ? (r.ReadUInt16() == ProcIdExecuteSql ? "sp_executesql" : "")
                : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16();

            List<object> values = new List<object>();
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (r.BaseStream.Position < message.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                // Each parameter's status byte is dropped, so OUTPUT parameters get no RETURNVALUE
                // token back, unlike SQL Server, which returns their values after the call.
                r.ReadByte();
                object value = ReadValue(r);
                values.Add(value);
                if (values.Count > 2) parameters[name.TrimStart('@')] = value;
            }

            TokenWriter w = new TokenWriter();
            try
            {
                if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    throw new SqlError(2812, 16, "Could not find stored procedure '" + procedure + "'.");
                WriteResult(w, _databases.Execute(_conn, (string)values[0], parameters), TokenDoneInProc, DoneMore);
                w.ReturnStatus(0);
                w.Done(TokenDoneProc, 0, 0, 0);
            }
            catch (SqlError e)
            {
                w.Error(e.Number, e.Severity, e.Message);
                w.Done(TokenDoneProc, DoneError, 0, 0);
            }
            Send(w.ToArray());
        }

        private static void SkipAllHeaders(BinaryReader r)
        {
            int total = r.ReadInt32();
            r.ReadBytes(total - 4);
        }

        /// <summary>Reads one RPC parameter's TYPE_INFO and value; null for NULL.</summary>
        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case TypeIntN:
                case TypeBitN:
                case TypeDateTimeN:
                case TypeFloatN:
                    {
                        r.ReadByte();
                        byte[] data = r.ReadBytes(r.ReadByte());
                        if (data.Length == 0) return null;
                        if (type == TypeBitN) return data[0] != 0;
                        if (type == TypeFloatN) return data.Length == 4 ? BitConverter.ToSingle(data, 0) : BitConverter.ToDouble(data, 0);
                        if (type == TypeDateTimeN)
                            return data.Length == 4
                                ? _sqlEpoch.AddDays(BitConverter.ToUInt16(data, 0)).AddMinutes(BitConverter.ToUInt16(data, 2))
                                : _sqlEpoch.AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, 4) * 10 / 3.0));
                        if (data.Length == 1) return (int)data[0];
                        if (data.Length == 2) return (int)BitConverter.ToInt16(data, 0);
                        if (data.Length == 4) return BitConverter.ToInt32(data, 0);
                        return BitConverter.ToInt64(data, 0);
                    }
                case TypeVarChar:
                case TypeChar:
                case TypeNVarChar:
                case TypeNChar:
                    {
                        ushort maxLength = r.ReadUInt16();
                        r.ReadBytes(5);
                        byte[] data = maxLength == 0xFFFF ? ReadPlp(r) : ReadShortLength(r);
                        if (data == null) return null;
                        return (type == TypeNVarChar || type == TypeNChar) ? Encoding.Unicode.GetString(data) : _ansi.GetString(data);
                    }
                case TypeNText:
                case TypeText:
                    {
                        r.ReadInt32();
                        r.ReadBytes(5);
                        int length = r.ReadInt32();
                        if (length < 0) return null;
                        byte[] data = r.ReadBytes(length);
                        return type == TypeNText ? Encoding.Unicode.GetString(data) : _ansi.GetString(data);
                    }
                default:
                    // Other types, such as decimal, uniqueidentifier or varbinary, throw here;
                    // Run's catch then logs the exception and closes the connection without a
                    // reply, where SQL Server accepts them.
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        private static byte[] ReadShortLength(BinaryReader r)
        {
            ushort length = r.ReadUInt16();
            return length == 0xFFFF ? null : r.ReadBytes(length);
        }

        private static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            MemoryStream data = new MemoryStream();
            for (uint chunk = r.ReadUInt32(); chunk > 0; chunk = r.ReadUInt32())
                data.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
            return data.ToArray();
        }

        #endregion

        #region Results

        private static void WriteResult(TokenWriter w, QueryResult result, byte doneToken, ushort doneStatus)
        {
            ushort command = 0;
            if (result.Columns != null)
            {
                command = 0xC1;
                byte[] types = new byte[result.Columns.Count];
                bool[] longText = new bool[types.Length];
                for (int i = 0; i < types.Length; i++)
                {
                    types[i] = WireType(result.DeclaredTypes[i], result.Rows, i);
                    foreach (object[] row in result.Rows)
                        longText[i] |= types[i] == TypeNVarChar && !(row[i] is DBNull) && Convert.ToString(row[i], CultureInfo.InvariantCulture).Length > 4000;
                }
                w.ColMetadata(result.Columns, types, longText, _collation);
                foreach (object[] row in result.Rows)
                    w.Row(row, types, longText);
            }
            w.Done(doneToken, (ushort)(doneStatus | DoneCount), command, result.RowCount);
        }

        /// <summary>
        /// The column's type on the wire, from its declared SQLite type, or from its values where it
        /// has none: whole numbers that fit come as int, as SQL Server's int columns do.
        /// </summary>
        private static byte WireType(string declared, List<object[]> rows, int column)
        {
            string d = declared.ToUpperInvariant();
            if (d.Contains("BIT") || d.Contains("BOOL")) return TypeBitN;
            if (d.Contains("DATE") || d.Contains("TIME")) return TypeDateTimeN;
            if (d.Contains("CHAR") || d.Contains("TEXT") || d.Contains("CLOB")) return TypeNVarChar;
            if (d.Contains("REAL") || d.Contains("FLOA") || d.Contains("DOUB")) return TypeFloatN;
            bool whole = true, fitsInt = true, any = false;
            foreach (object[] row in rows)
            {
                object v = row[column];
                if (v is DBNull) continue;
                any = true;
                if (v is long || v is int) fitsInt &= Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue;
                else if (v is double) return TypeFloatN;
                else whole = false;
            }
            if (d.Contains("INT") || (any && whole)) return fitsInt && !d.Contains("BIGINT") ? TypeIntN : TypeBigInt;
            // A column with no declared type and no non-null values is sent as nvarchar, whereas
            // SQL Server describes each column by its real type.
            return TypeNVarChar;
        }

        #endregion
    }
}
