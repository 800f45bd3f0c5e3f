// Stand-in for SQL Server (not the real thing): a small TDS server on 127.0.0.1 speaking the part of
// the protocol that the real System.Data.SqlClient uses for the game's SQLDbHelper: pre-login answered
// without encryption, login, SQL batches, RPC sp_executesql with nvarchar/int/null parameters, result
// sets and row counts. Every statement goes on to an in-memory SQLite database that starts from the
// schema 002_Com/DcsSchema.sql; the T-SQL the statements use is mapped: string +, STR and ISNULL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

public class SqlServer
{
    readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
    readonly TcpListener listener;
    readonly List<TcpClient> clients = new List<TcpClient>();
    /// <summary>Where each statement received is reported.</summary>
    public Action<string> Log = Console.WriteLine;
    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    /// <summary>Loads the schema and listens on 127.0.0.1:port (0: any free port).</summary>
    public SqlServer(int port, string schemaFile)
    {
        db.Open();
        using (var cmd = new SqliteCommand(File.ReadAllText(schemaFile), db)) cmd.ExecuteNonQuery();
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    var c = listener.AcceptTcpClient();
                    lock (clients) clients.Add(c);
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }   // stopped
        }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Stop();
        lock (clients) foreach (var c in clients) c.Close();
    }

    /// <summary>A statement's result: column names, rows (DBNull for NULL), rows changed.</summary>
    public class Result { public string[] Columns; public List<object[]> Rows = new List<object[]>(); public int Changed; }

    static readonly Regex TSql = new Regex(@"'(?:[^']|'')*'|\+|\bISNULL\s*\(|\bSTR\s*\(", RegexOptions.IgnoreCase);

    /// <summary>Runs one statement on SQLite. Outside string literals T-SQL's + becomes ||, ISNULL
    /// IFNULL, and STR(x) a number right-aligned in 10 characters, as SQL Server's STR gives it.</summary>
    public Result Run(string sql, IEnumerable<KeyValuePair<string, object>> args = null)
    {
        sql = TSql.Replace(sql, m => m.Value[0] == '\'' ? m.Value : m.Value == "+" ? "||"
            : char.ToUpper(m.Value[0]) == 'I' ? "IFNULL(" : "printf('%10.0f',");
        lock (db)
        {
            using var cmd = new SqliteCommand(sql, db);
            if (args != null) foreach (var a in args) cmd.Parameters.AddWithValue(a.Key, a.Value);
            using var r = cmd.ExecuteReader();
            var res = new Result { Columns = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToArray() };
            while (r.Read())
            {
                var row = new object[r.FieldCount];
                r.GetValues(row);
                res.Rows.Add(row);
            }
            res.Changed = r.RecordsAffected;
            return res;
        }
    }

    /// <summary>Adds a team waiting for operators, as the DCS does when it creates a room
    /// (SQLDbHelper.InsertIntoMultiUser_Teams); UID is the creator's "IP name". Returns its ID.</summary>
    public long AddTeam(string uid)
    {
        var args = new Dictionary<string, object> { ["@UID"] = uid, ["@TName"] = "DCS", ["@NC_Num"] = 1, ["@WC_Num"] = 5,
            ["@CTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
        return (long)Run("INSERT INTO MultiUser_Teams(UID,TeamName,TeamNC_Num,TeamWC_Num,CreateTime,TeamState,NC1) VALUES (@UID,@TName,@NC_Num,@WC_Num,@CTime,'WAITING',@UID) RETURNING ID", args).Rows[0][0];
    }

    void Serve(TcpClient c)
    {
        try
        {
            var s = c.GetStream();
            byte[] m;
            while ((m = Read(s, out int type)) != null)
            {
                var o = new Tds();
                if (type == 0x12) o.PreLogin();
                else if (type == 0x10) o.Login();
                else if (type == 0x01) Reply(o, Encoding.Unicode.GetString(m, BitConverter.ToInt32(m, 0), m.Length - BitConverter.ToInt32(m, 0)), null, false);
                else if (type == 0x03) Rpc(o, m);
                else o.Done(0xFD, 0x20, 0, 0);   // attention: acknowledged
                o.Send(s);
            }
        }
        catch (Exception e) when (!(e is IOException || e is ObjectDisposedException)) { Log("connection closed: " + e.Message); }
        catch (Exception) { }
        finally { c.Close(); }
    }

    /// <summary>One client message: its packets' bodies up to the end-of-message status bit.</summary>
    static byte[] Read(Stream s, out int type)
    {
        var m = new MemoryStream();
        var head = new byte[8];
        type = 0;
        do
        {
            if (!Fill(s, head)) return null;
            type = head[0];
            var body = new byte[(head[2] << 8 | head[3]) - 8];
            if (!Fill(s, body)) return null;
            m.Write(body);
        } while ((head[1] & 1) == 0);
        return m.ToArray();
    }

    static bool Fill(Stream s, byte[] b)
    {
        for (int n = 0, k; n < b.Length; n += k)
            if ((k = s.Read(b, n, b.Length - n)) == 0) return false;
        return true;
    }

    /// <summary>sp_executesql: after the headers, procedure id and flags come the statement, the
    /// parameter declarations and then the named values.</summary>
    void Rpc(Tds o, byte[] m)
    {
        int p = BitConverter.ToInt32(m, 0);
        int n = BitConverter.ToUInt16(m, p);
        p += 2 + (n == 0xFFFF ? 2 : n * 2) + 2;
        var values = new List<KeyValuePair<string, object>>();
        while (p < m.Length)
        {
            n = m[p++];
            string name = Encoding.Unicode.GetString(m, p, n * 2);
            p += n * 2 + 1;
            values.Add(new KeyValuePair<string, object>(name, Value(m, ref p)));
        }
        Reply(o, (string)values[0].Value, values.Skip(2), true);
    }

    /// <summary>A parameter's type and value: INTN, BITN, FLTN or (N)(VAR)CHAR.</summary>
    static object Value(byte[] m, ref int p)
    {
        byte t = m[p++];
        if (t == 0x26 || t == 0x68 || t == 0x6D)
        {
            int len = m[p + 1], at = p + 2;
            p = at + len;
            if (len == 0) return DBNull.Value;
            if (t == 0x68) return m[at] != 0;
            if (t == 0x6D) return len == 4 ? BitConverter.ToSingle(m, at) : BitConverter.ToDouble(m, at);
            return len == 1 ? m[at] : len == 2 ? BitConverter.ToInt16(m, at) : len == 4 ? BitConverter.ToInt32(m, at) : BitConverter.ToInt64(m, at);
        }
        if (t == 0xE7 || t == 0xEF || t == 0xA7 || t == 0xAF)
        {
            int len = BitConverter.ToUInt16(m, p + 7), at = p + 9;   // max length, collation, length
            p = at + (len == 0xFFFF ? 0 : len);
            if (len == 0xFFFF) return DBNull.Value;
            return (t == 0xE7 || t == 0xEF ? Encoding.Unicode : Encoding.Latin1).GetString(m, at, len);
        }
        throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
    }

    void Reply(Tds o, string sql, IEnumerable<KeyValuePair<string, object>> args, bool rpc)
    {
        Log("sql: " + sql + (args == null ? "" : string.Concat(args.Select(a => $" {a.Key}={a.Value}"))));
        try
        {
            var r = Run(sql, args);
            if (r.Columns.Length > 0) o.Rows(r);
            o.Done(rpc ? 0xFF : 0xFD, rpc ? 0x11 : 0x10, r.Columns.Length > 0 ? 0xC1 : 0xC5, r.Columns.Length > 0 ? r.Rows.Count : Math.Max(r.Changed, 0));
        }
        catch (Exception e)
        {
            Log("error: " + e.Message);
            o.Error(e.Message);
            o.Done(rpc ? 0xFF : 0xFD, rpc ? 0x03 : 0x02, 0, 0);
        }
        if (rpc)
        {
            o.ReturnStatus();
            o.Done(0xFE, 0, 0xE0, 0);
        }
    }

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string schema = "002_Com/DcsSchema.sql";
        for (var d = new DirectoryInfo(AppContext.BaseDirectory); !File.Exists(schema) && d != null; d = d.Parent)
            schema = Path.Combine(d.FullName, "002_Com", "DcsSchema.sql");
        var server = new SqlServer(args.Length > 0 && int.TryParse(args[0], out int port) ? port : 1433, schema);
        Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{server.Port}. Commands: team [UID], sql STATEMENT, quit");
        foreach (var line in args.Where(a => !int.TryParse(a, out _)).Concat(Lines()))
        {
            var cmd = line.Trim().Split(' ', 2);
            try
            {
                if (cmd[0] == "quit") return;
                if (cmd[0] == "team") Console.WriteLine("team " + server.AddTeam(cmd.Length > 1 ? cmd[1] : "127.0.0.1 dcs") + " waiting");
                else if (cmd[0] == "sql")
                {
                    var r = server.Run(cmd[1]);
                    Console.WriteLine(r.Columns.Length == 0 ? r.Changed + " row(s) changed" : string.Join(" | ", r.Columns));
                    foreach (var row in r.Rows) Console.WriteLine(string.Join(" | ", row.Select(v => v is DBNull ? "NULL" : v)));
                }
                else if (cmd[0].Length > 0) Console.WriteLine("commands: team [UID], sql STATEMENT, quit");
            }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        Thread.Sleep(Timeout.Infinite);   // input ended: go on serving
    }

    static IEnumerable<string> Lines()
    {
        string l;
        while ((l = Console.ReadLine()) != null) yield return l;
    }
}

/// <summary>A reply being built: TDS tokens in a buffer, sent as packets of type 4 (tabular result).</summary>
class Tds
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // Latin1, case-insensitive
    readonly MemoryStream b = new MemoryStream();
    void U8(int v) => b.WriteByte((byte)v);
    void U16(int v) { U8(v); U8(v >> 8); }
    void U32(long v) { U16((int)v); U16((int)(v >> 16)); }
    void Bytes(byte[] d) => b.Write(d);
    void BVar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    /// <summary>VERSION, ENCRYPTION 2 (not supported: nothing is encrypted), INSTOPT, MARS.</summary>
    public void PreLogin() => Bytes(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });

    /// <summary>Any login is accepted: database and collation changes, LOGINACK for TDS 7.4, DONE.</summary>
    public void Login()
    {
        U8(0xE3); U16(21); U8(1); BVar("DCS"); BVar("master");
        U8(0xE3); U16(8); U8(7); U8(5); Bytes(Collation); U8(0);
        U8(0xAD); U16(1 + 4 + 1 + 2 * 8 + 4); U8(1); Bytes(new byte[] { 0x74, 0, 0, 4 }); BVar("stand-in"); Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        Done(0xFD, 0, 0, 0);
    }

    public void Done(int token, int status, int cmd, long count) { U8(token); U16(status); U16(cmd); U32(count); U32(count >> 32); }

    public void ReturnStatus() { U8(0x79); U32(0); }

    public void Error(string text)
    {
        U8(0xAA); U16(4 + 1 + 1 + 2 + 2 * text.Length + 1 + 1 + 4);
        U32(50000); U8(1); U8(16); U16(text.Length); Bytes(Encoding.Unicode.GetBytes(text)); U8(0); U8(0); U32(1);
    }

    /// <summary>COLMETADATA and ROWs. A column is bigint, float or nvarchar after its first non-NULL value.</summary>
    public void Rows(SqlServer.Result r)
    {
        int n = r.Columns.Length;
        var kind = new char[n];
        for (int i = 0; i < n; i++)
        {
            var v = r.Rows.Select(x => x[i]).FirstOrDefault(x => !(x is DBNull));
            kind[i] = v is long ? 'i' : v is double ? 'f' : 's';
        }
        U8(0x81); U16(n);
        for (int i = 0; i < n; i++)
        {
            U32(0); U16(1);   // user type, flags: nullable
            if (kind[i] == 's') { U8(0xE7); U16(8000); Bytes(Collation); }
            else { U8(kind[i] == 'i' ? 0x26 : 0x6D); U8(8); }
            BVar(r.Columns[i]);
        }
        foreach (var row in r.Rows)
        {
            U8(0xD1);
            for (int i = 0; i < n; i++)
            {
                if (row[i] is DBNull) { if (kind[i] == 's') U16(0xFFFF); else U8(0); }
                else if (kind[i] == 's')
                {
                    var d = Encoding.Unicode.GetBytes(Convert.ToString(row[i], CultureInfo.InvariantCulture));
                    U16(d.Length); Bytes(d);
                }
                else { U8(8); Bytes(kind[i] == 'i' ? BitConverter.GetBytes(Convert.ToInt64(row[i])) : BitConverter.GetBytes(Convert.ToDouble(row[i]))); }
            }
        }
    }

    /// <summary>Sends the reply in packets of at most 4096 bytes, the last one marked end of message.</summary>
    public void Send(Stream s)
    {
        var d = b.ToArray();
        for (int at = 0, id = 1; ; at += 4088, id++)
        {
            int len = Math.Min(4088, d.Length - at);
            bool last = at + len >= d.Length;
            s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((len + 8) >> 8), (byte)(len + 8), 0, 0, (byte)id, 0 });
            s.Write(d, at, len);
            if (last) return;
        }
    }
}
