// Stand-in for the DCS instructor station (not the real thing): answers every endpoint WcfClass calls
// at http://127.0.0.1:8081/WindowsService/WCF/WcfEndpoint/<Method>, in the JSON shapes WcfClass parses
// ({"<Method>Result":...}), from state kept in memory: hand-valve openings, auto data, client
// operations, messages per user number, single-select rows, the work mode, the start-button and trend
// flags and the operators that joined. Its console changes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class DcsStation
{
    readonly HttpListener http = new HttpListener();
    /// <summary>Hand valves and switches: name (any letter case) to opening ("NAME;VALUE" rows of GetHandDatas).</summary>
    public readonly OrderedDictionary<string, string> Hands = new OrderedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    public List<string> Auto = new List<string>();
    /// <summary>What clients wrote (WriteListFromClient), until ReadClientOperations takes it.</summary>
    public readonly List<string> Operations = new List<string>();
    /// <summary>Single-select rows per number (ReadSingleSelect), fields separated by tabs.</summary>
    public readonly Dictionary<int, List<string>> Selects = new Dictionary<int, List<string>>();
    public readonly List<string> Joined = new List<string>();
    public string WorkMode = "正常工况";
    public bool StartClicked, Trend;
    /// <summary>Messages to a user number (0: everyone); each user reads only what is new to it.</summary>
    readonly List<KeyValuePair<int, string>> messages = new List<KeyValuePair<int, string>>();
    readonly Dictionary<int, int> read = new Dictionary<int, int>();

    public DcsStation(int port = 8081)
    {
        http.Prefixes.Add($"http://127.0.0.1:{port}/WindowsService/WCF/WcfEndpoint/");
        http.Start();
        new Thread(() =>
        {
            try { while (true) Answer(http.GetContext()); }
            catch (Exception) { }   // stopped
        }) { IsBackground = true }.Start();
    }

    public void Stop() => http.Close();

    void Answer(HttpListenerContext c)
    {
        var q = c.Request.QueryString;
        string method = c.Request.Url.Segments.Last();
        object result = true;
        lock (this)
            switch (method)
            {
                case "GetHandDatas": result = Hands.Select(h => h.Key + ";" + h.Value).ToArray(); break;
                case "GetAutoDatas": result = Auto.ToArray(); break;
                case "ReadClientOperations": result = Operations.ToArray(); Operations.Clear(); break;
                case "ReadInfo": result = Read(int.Parse(q["iNC"])); break;
                case "ReadSingleSelect": result = Selects.GetValueOrDefault(int.Parse(q["iNum"]), new List<string>()).ToArray(); break;
                case "ReadServerWorkMode": result = WorkMode; break;
                case "CheckStartBtnClicked": result = StartClicked; break;
                case "ReadSetTrend": result = Trend; break;
                case "init": Auto = Enumerable.Repeat("0", int.Parse(q["iautoCount"])).ToList(); break;
                case "SetAutoDatas": Auto = q["str"].Split('_').ToList(); break;
                case "SetHandDatas": foreach (var h in q["str"].Split('_')) SetHand(h); break;
                case "WriteListFromClient": SetHand(q["json"]); Operations.Add(q["json"]); break;
                case "WriteListInfoMulti": Say(0, q["str"]); break;
                case "WriteListInfoSingle": Say(int.Parse(q["iUserID_Shou"]), q["str"]); break;
                case "ReadUidAndJoin": Joined.Add(q["strWCIP"]); break;
                default: result = null; break;
            }
        c.Response.StatusCode = result == null ? 404 : 200;
        var body = Encoding.UTF8.GetBytes(result == null ? "" : "{\"" + method + "Result\":" + Json(result) + "}");
        c.Response.ContentType = "application/json; charset=utf-8";
        c.Response.OutputStream.Write(body);
        c.Response.Close();
    }

    static string Json(object v) => v is bool b ? (b ? "true" : "false") : v is string s ? Str(s) : "[" + string.Join(",", ((string[])v).Select(Str)) + "]";

    /// <summary>A JSON string; control characters as \u00XX, which the game turns back (\u000a, \u0009).</summary>
    static string Str(string s) => "\"" + string.Concat(s.Select(c => c == '"' || c == '\\' ? "\\" + c : c < ' ' ? $"\\u{(int)c:x4}" : c.ToString())) + "\"";

    /// <summary>"NAME;VALUE": a number sets the opening; a click (MainClick, SpareClick, Click) switches 0 and 1.</summary>
    public void SetHand(string row)
    {
        var p = row.Split(';');
        if (p.Length < 2) return;
        lock (this)
            Hands[p[0]] = double.TryParse(p[1], out _) ? p[1]
                : Hands.TryGetValue(p[0], out var v) && double.TryParse(v, out double d) && d > 0 ? "0" : "1";
    }

    public void Say(int to, string text)
    {
        lock (this) messages.Add(new KeyValuePair<int, string>(to, text));
    }

    string[] Read(int user)
    {
        var list = messages.Skip(read.GetValueOrDefault(user)).Where(m => m.Key == 0 || m.Key == user).Select(m => m.Value).ToArray();
        read[user] = messages.Count;
        return list;
    }

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        var s = new DcsStation();
        const string help = "commands: hand NAME VALUE, mode TEXT, start on|off, trend on|off, say USER|0 TEXT, select N FIELD|FIELD..., show, quit";
        Console.WriteLine("DCS instructor station stand-in on http://127.0.0.1:8081/WindowsService/WCF/WcfEndpoint/. " + help);
        foreach (var line in args.Concat(Lines()))
        {
            var a = line.Trim().Split(' ', 3);
            try
            {
                lock (s)
                    switch (a[0])
                    {
                        case "quit": return;
                        case "hand": s.SetHand(a[1] + ";" + a[2]); break;
                        case "mode": s.WorkMode = line.Trim().Substring(5); break;
                        case "start": s.StartClicked = a[1] == "on"; break;
                        case "trend": s.Trend = a[1] == "on"; break;
                        case "say": s.Say(int.Parse(a[1]), a[2]); break;
                        case "select": (s.Selects.TryGetValue(int.Parse(a[1]), out var rows) ? rows : s.Selects[int.Parse(a[1])] = new List<string>()).Add(a[2].Replace('|', '\t')); break;
                        case "show":
                            Console.WriteLine($"mode {s.WorkMode}, start {(s.StartClicked ? "on" : "off")}, trend {(s.Trend ? "on" : "off")}, joined {string.Join(" ", s.Joined)}");
                            Console.WriteLine("hands " + string.Join(", ", s.Hands.Select(h => h.Key + ";" + h.Value)) + "; operations " + string.Join(", ", s.Operations));
                            break;
                        case "": break;
                        default: Console.WriteLine(help); break;
                    }
            }
            catch (Exception) { Console.WriteLine(help); }
        }
        Thread.Sleep(Timeout.Infinite);   // input ended: go on serving
    }

    static IEnumerable<string> Lines()
    {
        string l;
        while ((l = Console.ReadLine()) != null) yield return l;
    }
}
