// Stand-in for Microsoft SQL Server, which cannot be had on these machines. A TDS 7.4 listener on
// 127.0.0.1 that the real System.Data.SqlClient connects to with Encrypt=false (the pre-login answers
// "encryption not supported"). It accepts any user and password, creates the login's database in MariaDB
// if it is missing, and hands every SQL batch, sp_executesql call and stored-procedure call on to MariaDB
// (sql_mode MSSQL) through MySqlConnector, after TSql.Rewrite has turned the T-SQL the jobs send into
// MariaDB's dialect. Rows, row counts, return status and errors go back as TDS tokens, so the client sees
// result sets and SqlExceptions as from a server. Transactions (BeginTransaction, Commit, Rollback, Save)
// map onto MariaDB's. It is not an engine of its own: MariaDB does all the work.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MySqlConnector;

namespace SqlServerStandIn
{
    /// <summary>
    /// The listener. new TdsServer(mariaDbConnectionString) listens on 127.0.0.1 on a free port (Port), or on
    /// the given one; each client connection gets its own MariaDB connection. Dispose stops listening.
    /// </summary>
    public sealed class TdsServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string engine;

        public TdsServer(string mariaDbConnectionString, int port = 0)
        {
            engine = mariaDbConnectionString;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "TdsServer " + Port }.Start();
        }

        public int Port { get; }

        /// <summary>A System.Data.SqlClient connection string for the given database on this stand-in.</summary>
        public string ConnectionString(string database) =>
            "Data Source=127.0.0.1," + Port + ";Initial Catalog=" + database + ";User ID=sa;Password=stand-in;Encrypt=False";

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => { using (client) new TdsSession(client.GetStream(), engine).Run(); }) { IsBackground = true }.Start();
            }
        }

        public void Dispose() => listener.Stop();
    }

    /// <summary>One client connection: reads TDS messages, answers each with one token stream.</summary>
    internal sealed class TdsSession
    {
        private const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        private const ushort More = 0x1, Error = 0x2, Count = 0x10, Attention = 0x20;
        private const ushort CmdSelect = 0xC1, CmdOther = 0x00;
        private static readonly Dictionary<int, int> ErrorNumbers = new Dictionary<int, int>
        {
            { 1062, 2627 }, { 1146, 208 }, { 1054, 207 }, { 1064, 102 }, { 1213, 1205 }, { 1205, 1222 }, { 1305, 2812 }, { 1048, 515 }
        };

        private readonly Stream net;
        private readonly string engine;
        private readonly MemoryStream output = new MemoryStream();
        private readonly BinaryWriter w;
        private readonly List<string> savepoints = new List<string>();
        private MySqlConnection db;
        private int packetSize = 4096;
        private byte packetId;
        private ulong transaction;
        private bool fmtOnly;

        public TdsSession(Stream net, string engine)
        {
            this.net = net;
            this.engine = engine;
            w = new BinaryWriter(output, Encoding.Unicode);
        }

        public void Run()
        {
            try
            {
                while (Read(out byte type, out byte status, out byte[] data))
                {
                    try
                    {
                        if ((status & 0x08) != 0) ResetSession();
                        switch (type)
                        {
                            case 0x12: PreLogin(); break;
                            case 0x10: Login(data); break;
                            case 0x01: Batch(data); break;
                            case 0x03: Rpc(data); break;
                            case 0x0E: TransactionRequest(data); break;
                            case 0x06: WriteDone(Done, Attention, CmdOther, 0); break;
                            default: throw new NotSupportedException("TDS message type " + type + " is not supported by the stand-in");
                        }
                    }
                    catch (Exception e) when (!(e is IOException))
                    {
                        // Whatever else goes wrong answers this request with an error instead of half a result.
                        w.Flush();
                        output.SetLength(0);
                        WriteError(50000, e.GetType().Name + ": " + e.Message);
                        WriteDone(Done, Error, CmdOther, 0);
                    }
                    Send();
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally { db?.Dispose(); }
        }

        // ---- messages ----

        private void PreLogin()
        {
            // Options VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS (off), then the data.
            byte[][] values = { new byte[] { 13, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                w.Write((byte)i);
                w.Write((byte)(offset >> 8)); w.Write((byte)offset);
                w.Write((byte)(values[i].Length >> 8)); w.Write((byte)values[i].Length);
                offset += values[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (var v in values) w.Write(v);
        }

        private void Login(byte[] d)
        {
            packetSize = Math.Max(512, BitConverter.ToInt32(d, 8));
            string database = Text(d, 68);
            if (database.Length == 0) database = "master";
            try
            {
                var cs = new MySqlConnectionStringBuilder(engine) { Database = "", AllowUserVariables = true, ConvertZeroDateTime = true, NoBackslashEscapes = true };
                using (var c = new MySqlConnection(cs.ConnectionString))
                {
                    c.Open();
                    // A missing database is created during login, whereas SQL Server refuses the
                    // login when the requested database does not exist.
                    new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + database.Replace("`", "``") + "`", c).ExecuteNonQuery();
                }
                cs.Database = database;
                db = new MySqlConnection(cs.ConnectionString);
                db.Open();
                new MySqlCommand("SET SESSION sql_mode = 'MSSQL,NO_BACKSLASH_ESCAPES,STRICT_TRANS_TABLES'", db).ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                WriteError(18456, "Login failed: " + e.Message, 14);
                WriteDone(Done, Error, CmdOther, 0);
                return;
            }
            WriteEnvChange(1, database, "master");
            WriteEnvChange(7, Column.Collation, new byte[0]);
            WriteEnvChange(4, packetSize.ToString(), packetSize.ToString());
            string name = "SQL Server stand-in on MariaDB";
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0, 0, 4 });          // TDS 7.4
            WriteB(name);
            w.Write(new byte[] { 13, 0, 0x07, 0xD0 });      // 13.0.2000
            WriteDone(Done, 0, CmdOther, 0);
        }

        private void Batch(byte[] d)
        {
            int start = BitConverter.ToInt32(d, 0);          // after ALL_HEADERS
            string sql = TSql.Rewrite(Encoding.Unicode.GetString(d, start, d.Length - start), ref fmtOnly, out bool schemaOnly, Tables());
            long? n = Execute(sql, null, Done, schemaOnly);
            WriteDone(Done, (ushort)(n == null ? Error : n >= 0 ? Count : 0), CmdOther, n ?? 0);
        }

        private void Rpc(byte[] d)
        {
            var r = new TdsReader(d, BitConverter.ToInt32(d, 0));
            int len = r.UShort();
            string proc = len == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "") : r.Chars(len);
            r.UShort();                                      // option flags
            var args = new List<Argument>();
            var outputs = new List<Argument>();
            long? n;
            int status = 0;
            try
            {
                while (r.More && r.Peek() != 0xFF && r.Peek() != 0x80) args.Add(r.Argument());
                if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    // SET options inside sp_executesql end with it. OUTPUT parameters live as MariaDB session
                    // variables of the same name while the statement runs.
                    bool scoped = fmtOnly;
                    string sql = TSql.Rewrite((string)args[0].Value, ref scoped, out bool schemaOnly, Tables());
                    var prms = new List<MySqlParameter>();
                    foreach (var a in args.Skip(2))
                    {
                        prms.Add(new MySqlParameter(a.Output ? "@out" + prms.Count : a.Name, a.Value ?? DBNull.Value));
                        if (a.Output) { sql = "SET " + a.Name + " = " + prms[prms.Count - 1].ParameterName + "; " + sql; outputs.Add(a); }
                    }
                    n = Execute(sql, prms, DoneInProc, schemaOnly);
                    if (n != null && outputs.Count > 0)
                        using (var get = new MySqlCommand("SELECT " + string.Join(", ", outputs.Select(a => a.Name)), db))
                        using (var values = get.ExecuteReader())
                        {
                            values.Read();
                            for (int i = 0; i < outputs.Count; i++) outputs[i].Value = values.GetValue(i);
                        }
                }
                else
                {
                    n = CallProcedure(TSql.ProcedureName(proc), args, out status);
                }
            }
            catch (MySqlException e)
            {
                WriteError(e);
                n = null;
            }
            if (n != null)
            {
                w.Write((byte)0x79);
                w.Write(status);
                foreach (var a in outputs)
                {
                    w.Write((byte)0xAC);
                    w.Write((ushort)args.IndexOf(a));
                    WriteB(a.Name);
                    w.Write((byte)1);
                    a.Type.WriteType(w);
                    a.Type.WriteValue(w, a.Value);
                }
            }
            WriteDone(DoneProc, (ushort)(n == null ? Error : n >= 0 ? Count : 0), CmdOther, n ?? 0);
        }

        /// <summary>
        /// A procedure call by name: MariaDB's CALL takes its arguments by position, so the given names are
        /// put in the order INFORMATION_SCHEMA.PARAMETERS declares. T-SQL's RETURN n has no counterpart in
        /// MariaDB; a procedure written for the stand-in sets the session variable @return_status instead
        /// (0 when it does not), and that goes back as the return status.
        /// </summary>
        private long? CallProcedure(string name, List<Argument> args, out int status)
        {
            status = 0;
            var declared = new List<string>();
            using (var cmd = new MySqlCommand("SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() " +
                "AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", db))
            {
                cmd.Parameters.AddWithValue("@name", name);
                using (var r = cmd.ExecuteReader()) while (r.Read()) declared.Add(r.GetString(0));
            }
            var values = new object[declared.Count];
            for (int i = 0; i < args.Count; i++)
            {
                string given = args[i].Name.TrimStart('@');
                int at = given.Length == 0 ? i : declared.FindIndex(p => p.Equals(given, StringComparison.OrdinalIgnoreCase));
                if (at < 0 || at >= declared.Count)
                {
                    WriteError(8145, (given.Length == 0 ? "An argument" : "@" + given) + " is not a parameter for procedure " + name + ".");
                    return null;
                }
                values[at] = args[i].Value;
            }
            var prms = values.Select((v, i) => new MySqlParameter("@p" + i, v ?? DBNull.Value)).ToList();
            string sql = "SET @return_status = 0; CALL `" + name.Replace("`", "``") + "`(" + string.Join(", ", prms.Select(p => p.ParameterName)) + ")";
            long? n = Execute(sql, prms, DoneInProc, fmtOnly);
            if (n != null) status = Convert.ToInt32(new MySqlCommand("SELECT IFNULL(@return_status, 0)", db).ExecuteScalar());
            return n;
        }

        private void TransactionRequest(byte[] d)
        {
            var r = new TdsReader(d, BitConverter.ToInt32(d, 0));
            int type = r.UShort();
            if (type == 5) r.Byte();                         // isolation level of a begin
            string name = r.More ? r.Chars(r.Byte() / 2) : "";  // SqlClient gives the name's length in bytes here
            try
            {
                switch (type)
                {
                    case 5:
                        Exec("START TRANSACTION");
                        WriteEnvChange(8, BitConverter.GetBytes(++transaction), new byte[0]);
                        break;
                    case 7:
                        Exec("COMMIT");
                        WriteEnvChange(9, new byte[0], BitConverter.GetBytes(transaction));
                        savepoints.Clear();
                        break;
                    case 8:
                        if (savepoints.Contains(name)) { Exec("ROLLBACK TO SAVEPOINT `" + name.Replace("`", "``") + "`"); break; }
                        Exec("ROLLBACK");
                        WriteEnvChange(10, new byte[0], BitConverter.GetBytes(transaction));
                        savepoints.Clear();
                        break;
                    case 9:
                        Exec("SAVEPOINT `" + name.Replace("`", "``") + "`");
                        savepoints.Add(name);
                        break;
                    default:
                        WriteError(50000, "Transaction request " + type + " is not supported by the stand-in");
                        WriteDone(Done, Error, CmdOther, 0);
                        return;
                }
                WriteDone(Done, 0, CmdOther, 0);
            }
            catch (MySqlException e)
            {
                WriteError(e);
                WriteDone(Done, Error, CmdOther, 0);
            }
        }

        /// <summary>A pooled connection taken up again: what it left open is rolled back, as on the server.</summary>
        private void ResetSession()
        {
            try { if (db != null) Exec("ROLLBACK"); } catch (MySqlException) { }
            savepoints.Clear();
            fmtOnly = false;
            WriteEnvChange(18, new byte[0], new byte[0]);
        }

        // ---- running on MariaDB ----

        private void Exec(string sql) => new MySqlCommand(sql, db).ExecuteNonQuery();

        private string[] Tables() => (new MySqlCommand("SELECT GROUP_CONCAT(TABLE_NAME) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE()", db).ExecuteScalar() as string ?? "").Split(',');

        /// <summary>
        /// Runs the statements, writes each result set (COLMETADATA, ROWs, DONE with its row count) and returns
        /// the rows the statements changed (-1 for none), or null after writing the error.
        /// </summary>
        private long? Execute(string sql, List<MySqlParameter> prms, byte doneToken, bool schemaOnly)
        {
            if (sql.Length == 0) return -1;
            // Under SET FMTONLY ON the server only describes the results: what the statements change is undone.
            bool nested = schemaOnly && Convert.ToInt32(new MySqlCommand("SELECT @@in_transaction", db).ExecuteScalar()) == 1;
            // Under FMTONLY the statements really run and are then rolled back, whereas SQL Server
            // does not execute them. AUTO_INCREMENT counters still advance.
            if (schemaOnly) Exec(nested ? "SAVEPOINT fmtonly" : "START TRANSACTION");
            try
            {
                using (var cmd = new MySqlCommand(sql, db))
                {
                    if (prms != null) cmd.Parameters.AddRange(prms.ToArray());
                    using (var r = cmd.ExecuteReader())
                    {
                        do
                        {
                            if (r.FieldCount == 0) continue;
                            var cols = r.GetColumnSchema().Select(c => new Column(c)).ToArray();
                            w.Write((byte)0x81);
                            w.Write((ushort)cols.Length);
                            foreach (var c in cols) c.WriteMeta(w);
                            long rows = 0;
                            var values = new object[cols.Length];
                            while (!schemaOnly && r.Read())
                            {
                                r.GetValues(values);
                                w.Write((byte)0xD1);
                                for (int i = 0; i < cols.Length; i++) cols[i].WriteValue(w, values[i]);
                                rows++;
                            }
                            WriteDone(doneToken, More | Count, CmdSelect, rows);
                        } while (r.NextResult());
                        return r.RecordsAffected;
                    }
                }
            }
            catch (MySqlException e)
            {
                WriteError(e);
                return null;
            }
            finally
            {
                if (schemaOnly) Exec(nested ? "ROLLBACK TO SAVEPOINT fmtonly" : "ROLLBACK");
            }
        }

        // ---- tokens ----

        private void WriteDone(byte token, ushort status, ushort cmd, long rows)
        {
            w.Write(token);
            w.Write(status);
            w.Write(cmd);
            w.Write(rows);
        }

        /// <summary>
        /// Only the mapped MariaDB errors get a SQL Server number. Any other error arrives as 50000
        /// plus the MariaDB number, a value SQL Server itself would not send for it.
        /// </summary>
        private void WriteError(MySqlException e) =>
            WriteError(ErrorNumbers.TryGetValue(e.Number, out int n) ? n : 50000 + e.Number, e.Message);

        private void WriteError(int number, string message, byte severity = 16)
        {
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + 1 + 4));
            w.Write(number);
            w.Write((byte)1);
            w.Write(severity);
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            // Server name and procedure name are always empty and the line is always 1, whereas
            // SQL Server fills in the real ones.
            w.Write((byte)0);                                // server name
            w.Write((byte)0);                                // procedure name
            w.Write(1);                                      // line
        }

        private void WriteEnvChange(byte type, string now, string before)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + now.Length * 2 + 1 + before.Length * 2));
            w.Write(type);
            WriteB(now);
            WriteB(before);
        }

        private void WriteEnvChange(byte type, byte[] now, byte[] before)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + now.Length + 1 + before.Length));
            w.Write(type);
            w.Write((byte)now.Length); w.Write(now);
            w.Write((byte)before.Length); w.Write(before);
        }

        private void WriteB(string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        private static string Text(byte[] d, int at) =>
            Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);

        // ---- packets ----

        private bool Read(out byte type, out byte status, out byte[] data)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = status = 0;
            do
            {
                if (!Fill(header)) { data = null; return false; }
                type = header[0];
                status = message.Length == 0 ? header[1] : (byte)(status | header[1]);
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!Fill(body)) { data = null; return false; }
                message.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            data = message.ToArray();
            return true;
        }

        private bool Fill(byte[] b)
        {
            for (int got = 0, n; got < b.Length; got += n)
                if ((n = net.Read(b, got, b.Length - got)) == 0) return false;
            return true;
        }

        private void Send()
        {
            w.Flush();
            byte[] all = output.ToArray();
            output.SetLength(0);
            int room = packetSize - 8;
            for (int at = 0; at < all.Length || at == 0; at += room)
            {
                int n = Math.Min(room, all.Length - at);
                bool last = at + n >= all.Length;
                // The SPID bytes are always 0, whereas SQL Server sends the session's id in each
                // packet header.
                net.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, ++packetId, 0 }, 0, 8);
                net.Write(all, at, n);
                if (last) break;
            }
            net.Flush();
        }
    }

    /// <summary>A result column: the TDS type chosen from the CLR type MariaDB gives, its metadata and values.</summary>
    internal sealed class Column
    {
        /// <summary>
        /// Every character column and the login report this one collation, whatever collation the
        /// MariaDB column uses.
        /// </summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };     // Latin1_General_CI_AS
        private readonly string name;
        private readonly byte type, precision, scale, fixedType;
        private readonly int length;                         // bytes; 0xFFFF for (max)
        private readonly bool nullable, identity;

        public Column(System.Data.Common.DbColumn c)
        {
            name = c.ColumnName;
            nullable = c.AllowDBNull ?? true;
            identity = c.IsAutoIncrement ?? false;
            Type t = c.DataType ?? typeof(string);
            int size = c.ColumnSize ?? -1;
            // COUNT(*) and the like are BIGINT(21) expressions in MariaDB and int in T-SQL.
            bool count = (t == typeof(long) || t == typeof(ulong)) && size == 21 && string.IsNullOrEmpty(c.BaseColumnName);
            if (t == typeof(int) || t == typeof(ushort) || count) { type = 0x26; length = 4; }
            else if (t == typeof(ulong) && size == 1) { type = 0x68; length = 1; }     // BIT(1), SQL Server's bit
            else if (t == typeof(long) || t == typeof(uint) || t == typeof(ulong)) { type = 0x26; length = 8; }
            else if (t == typeof(short) || t == typeof(sbyte)) { type = 0x26; length = 2; }
            else if (t == typeof(byte)) { type = 0x26; length = 1; }
            else if (t == typeof(bool)) { type = 0x68; length = 1; }
            else if (t == typeof(double)) { type = 0x6D; length = 8; }
            else if (t == typeof(float)) { type = 0x6D; length = 4; }
            else if (t == typeof(decimal))
            {
                type = 0x6A; length = 17;
                precision = (byte)Math.Clamp(c.NumericPrecision ?? 38, 1, 38);
                scale = (byte)Math.Min(c.NumericScale ?? 0, precision);
            }
            else if (t == typeof(DateTime)) type = c.DataTypeName?.ToUpperInvariant() == "DATE" ? (byte)0x28 : (byte)0x2A;
            else if (t == typeof(TimeSpan)) type = 0x29;
            else if (t == typeof(Guid)) { type = 0x24; length = 16; }
            else if (t == typeof(byte[])) { type = 0xA5; length = size > 0 && size <= 8000 ? size : 0xFFFF; }
            else { type = 0xE7; length = size > 0 && size <= 4000 ? size * 2 : 0xFFFF; }
            // A NOT NULL integer, bit or float column goes as the fixed-length type, its values without length.
            if (!nullable && type == 0x26) fixedType = length == 1 ? (byte)0x30 : length == 2 ? (byte)0x34 : length == 4 ? (byte)0x38 : (byte)0x7F;
            if (!nullable && type == 0x68) fixedType = 0x32;
            if (!nullable && type == 0x6D) fixedType = length == 4 ? (byte)0x3B : (byte)0x3E;
        }

        /// <summary>The type of a parameter the client sent, for giving an OUTPUT value back in it.</summary>
        public Column(byte tdsType, int length, byte precision, byte scale)
        {
            nullable = true;
            // An OUTPUT value can come back in another type than the one declared, unlike on SQL
            // Server. numeric comes back as decimal, datetime as datetime2, binary as
            // varbinary(max), and char, varchar, nchar, text and ntext as nvarchar(max). Types
            // outside the list, such as money, throw instead.
            type = tdsType == 0x6C ? (byte)0x6A : tdsType == 0x6F ? (byte)0x2A : tdsType == 0xAD ? (byte)0xA5
                : tdsType == 0xA7 || tdsType == 0xAF || tdsType == 0xEF || tdsType == 0x63 || tdsType == 0x23 ? (byte)0xE7 : tdsType;
            this.length = type == 0x6A ? 17 : type == 0xE7 || type == 0xA5 ? 0xFFFF : length;
            this.precision = precision;
            this.scale = scale;
            if (Array.IndexOf(new byte[] { 0x26, 0x68, 0x6D, 0x6A, 0x28, 0x29, 0x2A, 0x24, 0xA5, 0xE7 }, type) < 0)
                throw new NotSupportedException("TDS type 0x" + tdsType.ToString("X2") + " is not supported by the stand-in as an OUTPUT parameter");
        }

        public void WriteMeta(BinaryWriter w)
        {
            WriteType(w);
            w.Write((byte)name.Length);
            w.Write(Encoding.Unicode.GetBytes(name));
        }

        public void WriteType(BinaryWriter w)
        {
            w.Write(0);                                      // user type
            w.Write((ushort)((nullable ? 0x01 : 0) | (identity ? 0x10 : 0x04)));   // identity: not updatable
            if (fixedType != 0) { w.Write(fixedType); return; }
            w.Write(type);
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x24: w.Write((byte)length); break;
                case 0x6A: w.Write((byte)length); w.Write(precision); w.Write(scale); break;
                case 0x29: case 0x2A: w.Write((byte)7); break;
                case 0xA5: w.Write((ushort)length); break;
                case 0xE7: w.Write((ushort)length); w.Write(Collation); break;
            }
        }

        public void WriteValue(BinaryWriter w, object v)
        {
            bool isNull = v == null || v is DBNull;
            if (type == 0xE7 || type == 0xA5)
            {
                byte[] b = isNull ? null : v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                if (length != 0xFFFF) { w.Write((ushort)(b == null ? 0xFFFF : b.Length)); if (b != null) w.Write(b); return; }
                if (b == null) { w.Write(ulong.MaxValue); return; }
                w.Write((ulong)b.Length);
                if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                w.Write(0);
                return;
            }
            if (isNull) { w.Write((byte)0); return; }
            if (fixedType == 0 && (type == 0x26 || type == 0x68 || type == 0x6D)) w.Write((byte)length);
            switch (type)
            {
                case 0x26:
                    if (length == 1) w.Write(Convert.ToByte(v));
                    else if (length == 2) w.Write(Convert.ToInt16(v));
                    else if (length == 4) w.Write(Convert.ToInt32(v));
                    else w.Write(Convert.ToInt64(v));
                    break;
                case 0x68: w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); break;
                case 0x6D:
                    if (length == 4) w.Write(Convert.ToSingle(v)); else w.Write(Convert.ToDouble(v));
                    break;
                case 0x6A:
                    var d = SqlDecimal.ConvertToPrecScale(new SqlDecimal(Convert.ToDecimal(v)), precision, scale);
                    w.Write((byte)17);
                    w.Write((byte)(d.IsPositive ? 1 : 0));
                    foreach (int part in d.Data) w.Write(part);
                    break;
                case 0x28: w.Write((byte)3); WriteDays(w, (DateTime)v); break;
                case 0x29: w.Write((byte)5); WriteTime(w, ((TimeSpan)v).Ticks); break;
                // Every MariaDB date-time column other than DATE goes out as datetime2(7), whereas
                // a SQL Server datetime or smalldatetime column keeps its own type.
                case 0x2A: w.Write((byte)8); WriteTime(w, ((DateTime)v).TimeOfDay.Ticks); WriteDays(w, (DateTime)v); break;
                case 0x24: w.Write((byte)16); w.Write(((Guid)v).ToByteArray()); break;
            }
        }

        private static void WriteDays(BinaryWriter w, DateTime v)
        {
            int days = (int)(v.Date.Ticks / TimeSpan.TicksPerDay);
            w.Write((byte)days); w.Write((byte)(days >> 8)); w.Write((byte)(days >> 16));
        }

        private static void WriteTime(BinaryWriter w, long ticks)
        {
            for (int i = 0; i < 5; i++) w.Write((byte)(ticks >> (8 * i)));
        }
    }

    internal sealed class Argument
    {
        public string Name;
        public object Value;
        public bool Output;
        public Column Type;
    }

    /// <summary>Reads the parameters of an RPC request: names, TYPE_INFO and values as the client sends them.</summary>
    internal sealed class TdsReader
    {
        private readonly byte[] d;
        private int p;

        public TdsReader(byte[] data, int start) { d = data; p = start; }

        public bool More => p < d.Length;
        public byte Peek() => d[p];
        public byte Byte() => d[p++];
        public int UShort() { p += 2; return BitConverter.ToUInt16(d, p - 2); }
        public int Int() { p += 4; return BitConverter.ToInt32(d, p - 4); }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(d, p, b, 0, n); p += n; return b; }
        public string Chars(int n) { p += n * 2; return Encoding.Unicode.GetString(d, p - n * 2, n * 2); }

        /// <summary>One RPC parameter: B_VARCHAR name, status (1 = OUTPUT), TYPE_INFO, value.</summary>
        public Argument Argument()
        {
            var a = new Argument { Name = Chars(Byte()) };
            a.Output = (Byte() & 1) != 0;
            a.Value = Value(out byte t, out int length, out byte precision, out byte scale);
            if (a.Output) a.Type = new Column(t, length, precision, scale);
            return a;
        }

        private object Value(out byte t, out int length, out byte precision, out byte scale)
        {
            t = Byte();
            length = 0; precision = scale = 0;
            switch (t)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                {
                    length = Byte();
                    int n = Byte();
                    if (n == 0) return null;
                    byte[] b = Bytes(n);
                    switch (t)
                    {
                        case 0x26: return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                        case 0x68: return b[0] != 0;
                        case 0x6D: return n == 4 ? BitConverter.ToSingle(b, 0) : (object)BitConverter.ToDouble(b, 0);
                        case 0x6E: return n == 4 ? BitConverter.ToInt32(b, 0) / 10000m : ((long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m;
                        case 0x6F:
                            return n == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                                : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                        default: return new Guid(b);
                    }
                }
                case 0x6A: case 0x6C:
                {
                    length = Byte();
                    precision = Byte(); scale = Byte();
                    int n = Byte();
                    if (n == 0) return null;
                    bool positive = Byte() == 1;
                    byte[] b = Bytes(n - 1).Concat(new byte[16]).Take(16).ToArray();
                    var parts = Enumerable.Range(0, 4).Select(i => BitConverter.ToInt32(b, i * 4)).ToArray();
                    return new SqlDecimal(precision, scale, positive, parts).Value;
                }
                case 0x28: case 0x29: case 0x2A: case 0x2B:
                {
                    scale = t == 0x28 ? (byte)0 : Byte();
                    int n = Byte();
                    if (n == 0) return null;
                    byte[] b = Bytes(n);
                    int timeLength = t == 0x28 ? 0 : scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    long units = 0;
                    for (int i = timeLength - 1; i >= 0; i--) units = units << 8 | b[i];
                    long ticks = units * (long)Math.Pow(10, 7 - scale);
                    if (t == 0x29) return new TimeSpan(ticks);
                    int days = b[timeLength] | b[timeLength + 1] << 8 | b[timeLength + 2] << 16;
                    var v = new DateTime(days * TimeSpan.TicksPerDay + ticks);
                    return t == 0x2B ? v.AddMinutes(BitConverter.ToInt16(b, timeLength + 3)) : v;
                }
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                {
                    length = UShort();
                    bool text = t != 0xA5 && t != 0xAD;
                    if (text) Bytes(5);
                    byte[] b = length == 0xFFFF ? Plp() : Nullable(UShort(), 0xFFFF);
                    // Non-Unicode text is decoded as Latin1 whatever collation the client sent,
                    // whereas SQL Server uses that collation's code page.
                    return b == null ? null : t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(b) : text ? Encoding.Latin1.GetString(b) : (object)b;
                }
                case 0x63: case 0x23: case 0x22:
                {
                    length = Int();
                    if (t != 0x22) Bytes(5);
                    byte[] b = Nullable(Int(), -1);
                    return b == null ? null : t == 0x63 ? Encoding.Unicode.GetString(b) : t == 0x23 ? Encoding.Latin1.GetString(b) : (object)b;
                }
                default:
                    throw new NotSupportedException("TDS type 0x" + t.ToString("X2") + " is not supported by the stand-in as a parameter");
            }
        }

        private byte[] Nullable(int n, int nullLength) => n == nullLength ? null : Bytes(n);

        private byte[] Plp()
        {
            if (BitConverter.ToUInt64(d, p) == ulong.MaxValue) { p += 8; return null; }
            p += 8;
            var all = new MemoryStream();
            for (int n; (n = Int()) != 0;) all.Write(Bytes(n));
            return all.ToArray();
        }
    }
}
