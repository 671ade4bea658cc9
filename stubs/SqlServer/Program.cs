// Stand-in for SQL Server, which can't be had here. It is not SQL Server: a small server on
// 127.0.0.1 that speaks as much of the TDS 7.4 protocol as System.Data.SqlClient uses (PRELOGIN
// answering that encryption is not supported, LOGIN7 with any login, SQL batches, RPC
// sp_executesql, and the COLMETADATA/ROW/DONE/ERROR answers) and hands every statement to
// SQLite through Microsoft.Data.Sqlite. Each catalog named by a login's Initial Catalog is the
// file <data folder>/<catalog>.db; the other catalog files are attached under their names.
//
// T-SQL forms it rewrites before SQLite sees them:
//   - the schema part of a name: dbo.X, [dbo].[X], and Catalog.dbo.X / [Catalog].[dbo].[X]
//     become X and Catalog.X;
//   - SELECT TOP n ... becomes SELECT ... LIMIT n;
//   - GETDATE() becomes the local time as text; ISNULL( becomes IFNULL( and LEN( LENGTH(;
//   - N'...' string literals lose the N;
//   - SET NOCOUNT ON/OFF is answered without running anything.
// Datetime values are stored as text 'yyyy-MM-dd HH:mm:ss.fff', so that they compare in order.
//
// Usage: SqlServer <port> <data folder> [<schema.sql> <catalog>...]: with a schema file, each
// named catalog that has no file yet is created from it before the server listens.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

static class Program
{
    internal static string DataFolder;

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        DataFolder = Path.GetFullPath(args[1]);
        Directory.CreateDirectory(DataFolder);
        for (int i = 3; i < args.Length; i++)
        {
            string file = Path.Combine(DataFolder, args[i] + ".db");
            if (File.Exists(file)) continue;
            using var db = new SqliteConnection("Data Source=" + file);
            db.Open();
            foreach (string statement in Translator.Split(File.ReadAllText(args[2])))
                using (var cmd = new SqliteCommand(Translator.Rewrite(statement), db)) cmd.ExecuteNonQuery();
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>Turns the T-SQL forms that the program sends into SQLite's.</summary>
static class Translator
{
    static readonly Regex ThreePart = new Regex(@"(\[?\w+\]?)\.\[?dbo\]?\.", RegexOptions.IgnoreCase);
    static readonly Regex Schema = new Regex(@"(?<![\w\].])\[?dbo\]?\.", RegexOptions.IgnoreCase);
    static readonly Regex Top = new Regex(@"^\s*SELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
    static readonly Regex NString = new Regex(@"(?<![\w'])N'", RegexOptions.IgnoreCase);

    internal static string Rewrite(string sql)
    {
        sql = ThreePart.Replace(sql, "$1.");
        sql = Schema.Replace(sql, "");
        sql = NString.Replace(sql, "'");
        sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%f','now','localtime')", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
        // Only a TOP at the very start of the statement is rewritten. A TOP inside a subquery
        // reaches SQLite unchanged, and SQLite rejects it, where SQL Server runs it.
        Match top = Top.Match(sql);
        if (top.Success)
            sql = "SELECT " + top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
        return sql;
    }

    /// <summary>Splits a batch at the semicolons that stand outside strings and brackets, and
    /// drops its -- comments.</summary>
    internal static List<string> Split(string batch)
    {
        var list = new List<string>();
        var current = new StringBuilder();
        char quote = '\0';
        for (int i = 0; i < batch.Length; i++)
        {
            char c = batch[i];
            if (quote == '\0' && c == '-' && i + 1 < batch.Length && batch[i + 1] == '-')
            {
                while (i < batch.Length && batch[i] != '\n') i++;
                continue;
            }
            if (quote != '\0') { if (c == quote) quote = '\0'; }
            else if (c == '\'' || c == '"') quote = c;
            else if (c == '[') quote = ']';
            else if (c == ';') { Add(list, current); continue; }
            current.Append(c);
        }
        Add(list, current);
        return list;
    }

    static void Add(List<string> list, StringBuilder current)
    {
        string s = current.ToString().Trim();
        if (s.Length > 0) list.Add(s);
        current.Clear();
    }
}

/// <summary>One client connection: reads its TDS messages and answers them.</summary>
class Session
{
    const byte ColMetadata = 0x81, Row = 0xD1, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF, Error = 0xAA,
        EnvChange = 0xE3, LoginAck = 0xAD, ReturnStatus = 0x79;
    const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DateTimeN = 0x6F, NVarChar = 0xE7, VarBinary = 0xA5;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    // A text value in the form the stand-in stores datetimes in: a column without a declared
    // type, such as MAX(TimeStamp), is answered as datetime when its values have this form.
    static readonly Regex StoredDateTime = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d+)?$");

    readonly NetworkStream stream;
    int packetSize = 4096;
    SqliteConnection db;

    internal Session(TcpClient client) { stream = client.GetStream(); }

    internal void Run()
    {
        try
        {
            while (true)
            {
                byte type;
                byte[] payload = ReadMessage(out type);
                if (payload == null) return;
                var answer = new MemoryStream();
                switch (type)
                {
                    case 0x12: PreLogin(answer); break;
                    case 0x10: Login(payload, answer); break;
                    case 0x01: Batch(Encoding.Unicode.GetString(payload, SkipHeaders(payload), payload.Length - SkipHeaders(payload)), answer); break;
                    case 0x03: Rpc(payload, answer); break;
                    // Any other message type, such as an attention or a transaction manager
                    // request, gets a bare DONE here and is not carried out, where SQL Server acts
                    // on it.
                    default: WriteDone(answer, Done, 0, 0, 0); break;
                }
                Send(answer.ToArray());
            }
        }
        catch (IOException) { }
        finally { db?.Dispose(); stream.Dispose(); }
    }

    byte[] ReadMessage(out byte type)
    {
        var message = new MemoryStream();
        type = 0;
        byte[] header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header)) return null;
            type = header[0];
            byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadExactly(body)) return null;
            message.Write(body);
            if ((header[1] & 1) != 0) return message.ToArray();
        }
    }

    bool ReadExactly(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    void Send(byte[] data)
    {
        int offset = 0, id = 1;
        do
        {
            int n = Math.Min(packetSize - 8, data.Length - offset);
            byte[] packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + n >= data.Length ? 1 : 0);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[6] = (byte)id++;
            Array.Copy(data, offset, packet, 8, n);
            stream.Write(packet);
            offset += n;
        } while (offset < data.Length);
    }

    static int SkipHeaders(byte[] payload) => BitConverter.ToInt32(payload, 0);

    void PreLogin(MemoryStream answer)
    {
        // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS, terminator.
        byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            answer.WriteByte((byte)i);
            answer.WriteByte((byte)(offset >> 8)); answer.WriteByte((byte)offset);
            answer.WriteByte(0); answer.WriteByte((byte)options[i].Length);
            offset += options[i].Length;
        }
        answer.WriteByte(0xFF);
        foreach (byte[] o in options) answer.Write(o);
    }

    /// <summary>
    /// Any user name and password are accepted here, unlike SQL Server, which checks them and
    /// refuses a login that fails.
    /// </summary>
    void Login(byte[] payload, MemoryStream answer)
    {
        packetSize = BitConverter.ToInt32(payload, 8);
        string catalog = Encoding.Unicode.GetString(payload, BitConverter.ToUInt16(payload, 68), BitConverter.ToUInt16(payload, 70) * 2);
        if (catalog.Length == 0) catalog = "master";
        // Unpooled, so that a connection holds only the catalogs that this login attaches.
        db = new SqliteConnection("Data Source=" + Path.Combine(Program.DataFolder, catalog + ".db") + ";Pooling=False");
        // Opening a catalog that has no file creates an empty one, because Microsoft.Data.Sqlite
        // opens read-write-create by default; SQL Server refuses a login to a catalog it does not
        // have.
        db.Open();
        foreach (string file in Directory.GetFiles(Program.DataFolder, "*.db"))
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (!name.Equals(catalog, StringComparison.OrdinalIgnoreCase))
                using (var cmd = new SqliteCommand("ATTACH DATABASE @f AS [" + name + "]", db))
                {
                    cmd.Parameters.AddWithValue("@f", file);
                    cmd.ExecuteNonQuery();
                }
        }
        using (var cmd = new SqliteCommand("PRAGMA busy_timeout = 5000", db)) cmd.ExecuteNonQuery();
        WriteEnvChange(answer, 1, catalog, "master");
        var collation = new MemoryStream();
        collation.WriteByte(7); collation.WriteByte(5); collation.Write(Collation); collation.WriteByte(0);
        answer.WriteByte(EnvChange); WriteUInt16(answer, (int)collation.Length); collation.WriteTo(answer);
        WriteEnvChange(answer, 4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
        var ack = new MemoryStream();
        ack.WriteByte(1);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        WriteBVarChar(ack, "SQL Server stand-in");
        ack.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        answer.WriteByte(LoginAck); WriteUInt16(answer, (int)ack.Length); ack.WriteTo(answer);
        WriteDone(answer, Done, 0, 0, 0);
    }

    void WriteEnvChange(MemoryStream answer, byte type, string newValue, string oldValue)
    {
        var body = new MemoryStream();
        body.WriteByte(type); WriteBVarChar(body, newValue); WriteBVarChar(body, oldValue);
        answer.WriteByte(EnvChange); WriteUInt16(answer, (int)body.Length); body.WriteTo(answer);
    }

    void Batch(string sql, MemoryStream answer)
    {
        Execute(sql, new List<SqliteParameter>(), answer, Done);
        WriteDone(answer, Done, 0, 0, 0);
    }

    void Rpc(byte[] payload, MemoryStream answer)
    {
        var reader = new BinaryReader(new MemoryStream(payload));
        reader.BaseStream.Position = SkipHeaders(payload);
        int nameLength = reader.ReadUInt16();
        string procedure = nameLength == 0xFFFF ? "#" + reader.ReadUInt16() : Encoding.Unicode.GetString(reader.ReadBytes(nameLength * 2));
        reader.ReadUInt16();
        var values = new List<KeyValuePair<string, object>>();
        while (reader.BaseStream.Position < reader.BaseStream.Length)
        {
            string name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
            reader.ReadByte();
            values.Add(new KeyValuePair<string, object>(name, ReadValue(reader)));
        }
        if ((procedure == "#10" || procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) && values.Count > 0)
        {
            var parameters = values.Skip(2).Select(v => new SqliteParameter(v.Key, v.Value ?? DBNull.Value)).ToList();
            Execute((string)values[0].Value, parameters, answer, DoneInProc);
        }
        else
            WriteError(answer, 2812, "Could not find stored procedure '" + procedure + "'.");
        answer.WriteByte(ReturnStatus); answer.Write(BitConverter.GetBytes(0));
        WriteDone(answer, DoneProc, 0, 0, 0);
    }

    /// <summary>Reads one RPC parameter's TYPE_INFO and value as the SQLite value it stands for.</summary>
    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x1F: return null;
            case 0x30: return (long)r.ReadByte();
            case 0x32: return (long)r.ReadByte();
            case 0x34: return (long)r.ReadInt16();
            case 0x38: return (long)r.ReadInt32();
            case 0x7F: return r.ReadInt64();
            case 0x3E: return r.ReadDouble();
            case 0x3B: return (double)r.ReadSingle();
            case 0x3D: return DateTimeText(r.ReadBytes(8));
            case IntN: case BitN: case FltN: case DateTimeN: case 0x6E: case 0x24:
            {
                r.ReadByte();
                int length = r.ReadByte();
                if (length == 0) return null;
                byte[] b = r.ReadBytes(length);
                switch (type)
                {
                    case FltN: return length == 8 ? BitConverter.ToDouble(b) : BitConverter.ToSingle(b);
                    case DateTimeN: return DateTimeText(b);
                    case 0x6E: return (length == 8 ? ((long)BitConverter.ToInt32(b) << 32 | BitConverter.ToUInt32(b, 4)) : BitConverter.ToInt32(b)) / 10000.0;
                    case 0x24: return new Guid(b).ToString();
                    default:
                        long v = 0;
                        for (int i = length - 1; i >= 0; i--) v = (v << 8) | b[i];
                        return length == 4 ? (int)v : length == 2 ? (short)v : v;
                }
            }
            case 0x6A: case 0x6C:
            {
                r.ReadByte(); r.ReadByte(); int scale = r.ReadByte();
                int length = r.ReadByte();
                if (length == 0) return null;
                bool positive = r.ReadByte() == 1;
                byte[] b = r.ReadBytes(length - 1);
                var magnitude = new System.Numerics.BigInteger(b.Concat(new byte[] { 0 }).ToArray());
                // Decimal, numeric and money parameters become doubles here, so digits past double
                // precision are lost, unlike SQL Server, which keeps the exact decimal value.
                double value = (double)magnitude / Math.Pow(10, scale);
                return positive ? value : -value;
            }
            case 0x28:
            {
                int length = r.ReadByte();
                if (length == 0) return null;
                byte[] b = r.ReadBytes(3);
                return new DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }
            case 0x2A:
            {
                int scale = r.ReadByte();
                int length = r.ReadByte();
                if (length == 0) return null;
                byte[] b = r.ReadBytes(length);
                long time = 0;
                for (int i = length - 4; i >= 0; i--) time = (time << 8) | b[i];
                int days = b[length - 3] | b[length - 2] << 8 | b[length - 1] << 16;
                return new DateTime(1, 1, 1).AddDays(days).AddTicks(time * (long)Math.Pow(10, 7 - scale)).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }
            case NVarChar: case 0xEF: case 0xA7: case 0xAF: case VarBinary: case 0xAD:
            {
                int max = r.ReadUInt16();
                bool text = type != VarBinary && type != 0xAD;
                if (text) r.ReadBytes(5);
                byte[] b;
                if (max == 0xFFFF) b = ReadPlp(r);
                else
                {
                    int length = r.ReadUInt16();
                    b = length == 0xFFFF ? null : r.ReadBytes(length);
                }
                if (b == null) return null;
                if (!text) return b;
                return type == NVarChar || type == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
            }
            case 0x63: case 0x23: case 0x22:
            {
                r.ReadInt32();
                if (type != 0x22) r.ReadBytes(5);
                int length = r.ReadInt32();
                if (length == -1) return null;
                byte[] b = r.ReadBytes(length);
                return type == 0x63 ? Encoding.Unicode.GetString(b) : type == 0x23 ? Encoding.Latin1.GetString(b) : b;
            }
            default: throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }
    }

    static byte[] ReadPlp(BinaryReader r)
    {
        ulong total = r.ReadUInt64();
        if (total == ulong.MaxValue) return null;
        var data = new MemoryStream();
        for (int chunk = r.ReadInt32(); chunk != 0; chunk = r.ReadInt32()) data.Write(r.ReadBytes(chunk));
        return data.ToArray();
    }

    static string DateTimeText(byte[] b)
    {
        DateTime value = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
        return value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }

    void Execute(string sql, List<SqliteParameter> parameters, MemoryStream answer, byte doneToken)
    {
        foreach (string statement in Translator.Split(sql))
        {
            if (Regex.IsMatch(statement, @"^SET\s+NOCOUNT\b", RegexOptions.IgnoreCase))
            {
                // After SET NOCOUNT ON, later DONE tokens here still carry row counts, where SQL
                // Server stops reporting them.
                WriteDone(answer, doneToken, 0x01, 0, 0);
                continue;
            }
            string verb = Regex.Match(statement, @"^\w+").Value.ToUpperInvariant();
            ushort command = verb switch { "SELECT" => 0xC1, "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
            try
            {
                using var cmd = new SqliteCommand(Translator.Rewrite(statement), db);
                foreach (SqliteParameter p in parameters)
                {
                    // SQL Server matches parameter names without case, SQLite with it.
                    var name = new Regex(Regex.Escape(p.ParameterName) + @"\b", RegexOptions.IgnoreCase);
                    if (!name.IsMatch(cmd.CommandText)) continue;
                    cmd.CommandText = name.Replace(cmd.CommandText, p.ParameterName);
                    cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
                }
                using SqliteDataReader reader = cmd.ExecuteReader();
                if (reader.FieldCount > 0)
                {
                    int rows = WriteResult(reader, answer);
                    WriteDone(answer, doneToken, 0x11, command, rows);
                }
                else
                    WriteDone(answer, doneToken, 0x11, command, Math.Max(reader.RecordsAffected, 0));
            }
            catch (Exception ex)
            {
                // Every failure is reported here as error 50000 with severity 16 and SQLite's own
                // message, not the number SQL Server would give. The statements after it in the
                // batch are not run.
                WriteError(answer, 50000, ex.Message);
                WriteDone(answer, doneToken, 0x03, command, 0);
                return;
            }
        }
    }

    /// <summary>Writes COLMETADATA and the ROWs of one result, typed from each column's declared
    /// type, or from its values where it has none.</summary>
    int WriteResult(SqliteDataReader reader, MemoryStream answer)
    {
        int count = reader.FieldCount;
        var rows = new List<object[]>();
        string[] declared = new string[count];
        for (int i = 0; i < count; i++)
            try { declared[i] = reader.GetDataTypeName(i).ToLowerInvariant(); } catch (InvalidOperationException) { declared[i] = ""; }
        while (reader.Read())
        {
            if (rows.Count == 0)
                for (int i = 0; i < count; i++) declared[i] = reader.GetDataTypeName(i).ToLowerInvariant();
            object[] row = new object[count];
            reader.GetValues(row);
            rows.Add(row);
        }
        byte[] types = new byte[count];
        int[] sizes = new int[count];
        answer.WriteByte(ColMetadata);
        WriteUInt16(answer, count);
        // Column types are chosen from SQLite's declared type names or sample values, unlike SQL
        // Server, which answers each column's own type. Decimal, numeric and money columns
        // therefore come back as float, and text holding stored datetimes comes back as datetime.
        for (int i = 0; i < count; i++)
        {
            object sample = rows.Select(r => r[i]).FirstOrDefault(v => v != DBNull.Value);
            if (declared[i].Contains("bit") || declared[i].Contains("bool")) { types[i] = BitN; sizes[i] = 1; }
            else if (declared[i].Contains("date") || declared[i].Contains("time")
                || (declared[i] == "text" && sample is string text && StoredDateTime.IsMatch(text))) { types[i] = DateTimeN; sizes[i] = 8; }
            else if (declared[i].Contains("bigint")) { types[i] = IntN; sizes[i] = 8; }
            else if (declared[i].Contains("tinyint")) { types[i] = IntN; sizes[i] = 1; }
            else if (declared[i].Contains("smallint")) { types[i] = IntN; sizes[i] = 2; }
            else if (declared[i].Contains("int")) { types[i] = IntN; sizes[i] = sample is long l && (l > int.MaxValue || l < int.MinValue) ? 8 : 4; }
            else if (declared[i].Contains("float") || declared[i].Contains("real") || declared[i].Contains("double")
                || declared[i].Contains("decimal") || declared[i].Contains("numeric") || declared[i].Contains("money")) { types[i] = FltN; sizes[i] = 8; }
            else if (declared[i].Contains("blob") || declared[i].Contains("binary") || declared[i].Contains("image")
                || sample is byte[]) types[i] = VarBinary;
            else types[i] = NVarChar;
            if (types[i] == NVarChar || types[i] == VarBinary)
            {
                int longest = rows.Select(r => r[i] is byte[] b ? b.Length : Text(r[i])?.Length * 2 ?? 0).DefaultIfEmpty(0).Max();
                sizes[i] = longest > 8000 ? 0xFFFF : 8000;
            }
            answer.Write(BitConverter.GetBytes(0));
            WriteUInt16(answer, 0x0001);
            answer.WriteByte(types[i]);
            if (types[i] == NVarChar || types[i] == VarBinary) WriteUInt16(answer, sizes[i]); else answer.WriteByte((byte)sizes[i]);
            if (types[i] == NVarChar) answer.Write(Collation);
            WriteBVarChar(answer, reader.GetName(i));
        }
        foreach (object[] row in rows)
        {
            answer.WriteByte(Row);
            for (int i = 0; i < count; i++) WriteValue(answer, types[i], sizes[i], row[i]);
        }
        return rows.Count;
    }

    static string Text(object value) => value == DBNull.Value || value == null ? null
        : value is double d ? d.ToString(CultureInfo.InvariantCulture) : value is byte[] b ? Convert.ToBase64String(b) : value.ToString();

    static void WriteValue(MemoryStream answer, byte type, int size, object value)
    {
        string text = Text(value);
        switch (type)
        {
            case IntN:
            case BitN:
            {
                if (text == null) { answer.WriteByte(0); return; }
                long v = value is long l ? l : value is double d ? (long)d
                    : bool.TryParse(text, out bool flag) ? (flag ? 1 : 0) : long.TryParse(text, out long parsed) ? parsed : 0;
                if (type == BitN) v = v != 0 ? 1 : 0;
                answer.WriteByte((byte)size);
                answer.Write(BitConverter.GetBytes(v), 0, size);
                return;
            }
            case FltN:
                if (text == null || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double f)) { answer.WriteByte(0); return; }
                answer.WriteByte(8); answer.Write(BitConverter.GetBytes(f));
                return;
            case DateTimeN:
                if (text == null || !DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t)) { answer.WriteByte(0); return; }
                TimeSpan since = t - new DateTime(1900, 1, 1);
                answer.WriteByte(8);
                answer.Write(BitConverter.GetBytes((int)Math.Floor(since.TotalDays)));
                answer.Write(BitConverter.GetBytes((uint)Math.Round((since - TimeSpan.FromDays(Math.Floor(since.TotalDays))).TotalMilliseconds * 0.3)));
                return;
            default:
            {
                byte[] b = text == null ? null : value is byte[] raw ? raw : Encoding.Unicode.GetBytes(text);
                if (size == 0xFFFF)
                {
                    if (b == null) { answer.Write(BitConverter.GetBytes(ulong.MaxValue)); return; }
                    answer.Write(BitConverter.GetBytes((ulong)b.Length));
                    if (b.Length > 0) { answer.Write(BitConverter.GetBytes(b.Length)); answer.Write(b); }
                    answer.Write(BitConverter.GetBytes(0));
                    return;
                }
                if (b == null) { WriteUInt16(answer, 0xFFFF); return; }
                WriteUInt16(answer, b.Length); answer.Write(b);
                return;
            }
        }
    }

    static void WriteError(MemoryStream answer, int number, string message)
    {
        var body = new MemoryStream();
        body.Write(BitConverter.GetBytes(number));
        body.WriteByte(1); body.WriteByte(16);
        WriteUInt16(body, message.Length); body.Write(Encoding.Unicode.GetBytes(message));
        WriteBVarChar(body, "127.0.0.1");
        WriteBVarChar(body, "");
        body.Write(BitConverter.GetBytes(1));
        answer.WriteByte(Error); WriteUInt16(answer, (int)body.Length); body.WriteTo(answer);
    }

    static void WriteDone(MemoryStream answer, byte token, int status, ushort command, long rows)
    {
        answer.WriteByte(token);
        WriteUInt16(answer, status); WriteUInt16(answer, command);
        answer.Write(BitConverter.GetBytes(rows));
    }

    static void WriteUInt16(Stream s, int value) { s.WriteByte((byte)value); s.WriteByte((byte)(value >> 8)); }

    static void WriteBVarChar(Stream s, string value)
    {
        s.WriteByte((byte)value.Length);
        s.Write(Encoding.Unicode.GetBytes(value));
    }
}
