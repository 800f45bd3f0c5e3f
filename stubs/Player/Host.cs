// The host program's engine side: sets the data paths, builds the first scene ("Login") as the
// game's Unity scene holds it, and carries out the typed commands (README lists them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>The checkout: the first folder upwards that holds 002_Com and 003_ExamineItem.</summary>
    public static string FindRoot()
    {
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "002_Com")) && Directory.Exists(Path.Combine(d.FullName, "003_ExamineItem")))
                    return d.FullName;
        throw new DirectoryNotFoundException("002_Com not found above " + Directory.GetCurrentDirectory());
    }

    /// <summary>Builds the scene "Login": the Canvas (kept across scene loads, as UIMgr keeps it), then
    /// GameInit, QXTimer and BDebug with logging on.</summary>
    public static void StartGame()
    {
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        UnityEngine.Object.DontDestroyOnLoad(canvas);
        new GameObject("GameInit").AddComponent<GameInit>();
        new GameObject("QXTimer").AddComponent<QXTimer>();
        var debug = new GameObject("BDebug");
        debug.SetActive(false);
        debug.AddComponent<BDebug>().IsLog = true;
        debug.SetActive(true);
    }

    public static GameObject Find(string path) => Engine.FindPath(path) ?? throw new ArgumentException("no object at " + path);

    static Component Comp(GameObject go, string type)
    {
        if (type == "GameObject") return null;
        var t = Engine.ComponentType(type) ?? throw new ArgumentException("no component type " + type);
        return go.GetComponent(t) ?? throw new ArgumentException($"{go.name} has no {type}");
    }

    static T Control<T>(string path) where T : Selectable
    {
        var go = Find(path);
        var c = go.GetComponent<T>() ?? throw new ArgumentException($"{path} has no {typeof(T).Name}");
        if (!go.activeInHierarchy || !c.interactable || !c.enabled) throw new InvalidOperationException(path + " is not active");
        return c;
    }

    /// <summary>Runs one command line; returns false on quit.</summary>
    public static bool Run(string line)
    {
        var a = Prefab.Tokens(line);
        if (a.Count == 0 || a[0].StartsWith("#")) return true;
        string Rest(int i) => string.Join(" ", a.Skip(i));
        switch (a[0])
        {
            case "frame": Engine.Frames(a.Count > 1 ? int.Parse(a[1]) : 1); break;
            // A click here only invokes the button's onClick listeners. In Unity a pointer click
            // goes through the EventSystem, which calls OnPointerClick on every handler on the
            // object and drives the button's pressed state; none of that happens here.
            case "click": Control<Button>(a[1]).onClick.Invoke(); break;
            case "type":
                var input = Control<InputField>(a[1]);
                input.text = Rest(2);
                input.onEndEdit.Invoke(input.text);
                break;
            case "choose": Control<Dropdown>(a[1]).value = int.Parse(a[2]); break;
            case "toggle": Control<Toggle>(a[1]).isOn = a[2] == "on"; break;
            case "slide": Control<Slider>(a[1]).value = float.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture); break;
            case "send": Send(Find(a[1]), a[2], a.Count > 3 ? Find(a[3]) : null); break;
            case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), a[2] == "down"); break;
            case "button": Input.SetKey(KeyCode.Mouse0 + int.Parse(a[1]), a[2] == "down"); break;
            case "axis": Input.SetAxis(a[1], float.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "mouse": Input.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0); break;
            case "point": Engine.Pointed = a.Count > 1 ? Find(a[1]) : null; break;
            case "add": Add(a[1], a[2]); break;
            case "set": Set(a[1] == "-" ? null : Find(a[1]), a[2], Rest(3)); break;
            case "get": Console.WriteLine(Get(a[1] == "-" ? null : Find(a[1]), a[2])); break;
            case "gui": Engine.GuiPressed = Rest(1); break;
            case "call": Call(a[1] == "-" ? null : Find(a[1]), a[2], a.Skip(3).ToArray()); break;
            case "active": Find(a[1]).SetActive(a[2] == "on"); break;
            case "tree": Tree(a.Count > 1 ? new[] { Find(a[1]) } : Engine.Roots()); break;
            case "load": UnityEngine.SceneManagement.SceneManager.LoadScene(a[1]); break;
            case "scene": Console.WriteLine(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name); break;
            case "run": foreach (var l in File.ReadAllLines(a[1])) if (!Echo(l)) return false; break;
            case "quit": return false;
            default: throw new ArgumentException("unknown command " + a[0]);
        }
        Engine.Flush();
        return !Engine.QuitRequested;
    }

    /// <summary>Echoes a command, runs it and prints its error, if any; returns false on quit. An exception
    /// thrown in the game's code is logged as Unity logs it, and the game goes on.</summary>
    public static bool Echo(string line)
    {
        if (line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
        try { return Run(line); }
        catch (Exception e) when (FromGame(e is TargetInvocationException t ? t.InnerException : e) is Exception g)
        {
            Engine.LogException(g);
            return true;
        }
        catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException
                                  || e is IOException || e is ArgumentOutOfRangeException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("! " + e.Message);
            return true;
        }
    }

    /// <summary>The exception if the game's code threw it (a frame of the game's assembly is on its stack), else null.</summary>
    static Exception FromGame(Exception e) => new System.Diagnostics.StackTrace(e).GetFrames().Any(f => f.GetMethod()?.DeclaringType?.Assembly == typeof(GameInit).Assembly) ? e : null;

    static void Add(string path, string type)
    {
        var parts = path.Trim('/').Split('/');
        var go = Engine.Roots().FirstOrDefault(r => r.name == parts[0]) ?? new GameObject(parts[0]);
        foreach (var p in parts.Skip(1))
        {
            var t = go.transform.Find(p);
            if (t == null)
            {
                t = new GameObject(p).transform;
                t.SetParent(go.transform, false);
            }
            go = t.gameObject;
        }
        if (type != "GameObject") go.AddComponent(Engine.ComponentType(type) ?? throw new ArgumentException("no component type " + type));
    }

    static MemberInfo Member(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            var m = t.GetMember(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x is FieldInfo || x is PropertyInfo);
            if (m != null) return m;
        }
        throw new ArgumentException($"no member {name}");
    }

    /// <summary>Sets a component's (or, with no object, a type's static) field or property.</summary>
    static void Set(GameObject go, string target, string value)
    {
        var dot = target.LastIndexOf('.');
        object obj = go ? (object)Comp(go, target.Substring(0, dot)) ?? go : Reach(target.Substring(0, dot));
        var m = Member(obj as Type ?? obj.GetType(), target.Substring(dot + 1));
        if (obj is Type) obj = null;
        if (m is FieldInfo f) f.SetValue(f.IsStatic ? null : obj, Engine.Parse(value, f.FieldType));
        else if (m is PropertyInfo p) p.SetValue(obj, Engine.Parse(value, p.PropertyType));
    }

    /// <summary>A field or property (a.b for a member's member; with no object, from a type's statics):
    /// objects by name, lists joined with ';'.</summary>
    static object Get(GameObject go, string target)
    {
        var names = target.Split('.');
        return Show(Follow(go ? (object)Comp(go, names[0]) ?? go : Reach(names[0]), names.Skip(1)));
    }

    /// <summary>Follows a chain of fields and properties from an object, or from a type's statics.</summary>
    static object Follow(object v, IEnumerable<string> names)
    {
        foreach (var n in names)
        {
            if (v == null) throw new ArgumentException(n + ": on null");
            var m = Member(v as Type ?? v.GetType(), n);
            object on = v is Type ? null : v;
            v = m is FieldInfo f ? f.GetValue(on) : ((PropertyInfo)m).GetValue(on);
        }
        return v;
    }

    /// <summary>Objects by name, lists joined with ';' (a list in a list, e.g. a row, with ','), a DataSet's rows.</summary>
    static string Show(object x, string sep = ";") => x is UnityEngine.Object o ? (o ? o.name : "null")
        : x is System.Data.DataSet d ? Show(d.Tables.Cast<System.Data.DataTable>().SelectMany(t => t.Rows.Cast<System.Data.DataRow>()).Select(r => r.ItemArray))
        : x is System.Collections.IEnumerable e && !(x is string) && !(x is Component) ? string.Join(sep, e.Cast<object>().Select(y => Show(y, ",")))
        : x?.ToString() ?? "null";

    /// <summary>"TYPE.MEMBER...": the game's type (for its statics) or the object its static members lead to.</summary>
    static object Reach(string chain)
    {
        var names = chain.Split('.');
        var type = typeof(GameInit).Assembly.GetTypes().FirstOrDefault(t => t.Name == names[0]) ?? throw new ArgumentException("no type " + names[0]);
        return Follow(type, names.Skip(1)) ?? throw new ArgumentException(chain + " is null");
    }

    /// <summary>A public method of a component, or with no object ("-") of what Reach finds; prints what it returns.</summary>
    static void Call(GameObject go, string target, string[] args)
    {
        var dot = target.LastIndexOf('.');
        object c = go ? Comp(go, target.Substring(0, dot)) : Reach(target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        MethodInfo m = null;
        for (var t = c as Type ?? c.GetType(); m == null && t != null; t = t.BaseType)
            m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
        if (m == null) throw new ArgumentException($"no method {name} with {args.Length} arguments");
        var ps = m.GetParameters();
        var values = ps.Select((p, i) => Engine.Parse(args[i], p.ParameterType)).ToArray();
        try
        {
            var r = m.Invoke(c is Type ? null : c, values);
            if (m.ReturnType != typeof(void)) Console.WriteLine(Show(r));
        }
        catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
    }

    static void Send(GameObject go, string message, GameObject arg)
    {
        if (message.StartsWith("OnTrigger"))
        {
            Engine.SendMessage(go, message, arg.GetComponent<Collider>());
            return;
        }
        if (message.StartsWith("OnMouse") || message.StartsWith("OnApplication") || message == "Reset")
        {
            if (message.StartsWith("OnMouse") && !Engine.TakesMouse(go)) throw new InvalidOperationException(go.name + " takes no mouse messages: inactive, or no enabled collider");
            Engine.SendMessage(go, message, message.StartsWith("OnApplication") ? (object)true : null);
            return;
        }
        var data = new PointerEventData(EventSystem.current)
        {
            position = Input.mousePosition,
            pointerEnter = go,
            pointerPress = go,
            pressEventCamera = Camera.main,
        };
        data.pointerCurrentRaycast = data.pointerPressRaycast = new RaycastResult { gameObject = arg ?? go, worldPosition = (arg ?? go).transform.position };
        // Every MonoBehaviour on the object whose interfaces declare the named method is called,
        // whether it is enabled or not. Unity's ExecuteEvents skips handlers whose Behaviour is
        // not active and enabled.
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            var m = c.GetType().GetInterfaces().SelectMany(i => i.GetMethods()).FirstOrDefault(x => x.Name == message);
            if (m == null) continue;
            try { m.Invoke(c, new object[] { data }); }
            catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
        }
    }

    static void Tree(IEnumerable<GameObject> roots)
    {
        void Print(GameObject go, int depth)
        {
            if (!go.activeInHierarchy) return;
            string value = "";
            if (go.GetComponent<InputField>() is InputField i) value = $" \"{i.text}\"";
            else if (go.GetComponent<Text>() is Text t) value = $" \"{t.text}\"";
            else if (go.GetComponent<Dropdown>() is Dropdown d) value = " <" + string.Join("|", d.options.Select((o, n) => n == d.value ? "*" + o.text : o.text)) + ">";
            else if (go.GetComponent<Toggle>() is Toggle tg) value = tg.isOn ? " [on]" : " [off]";
            else if (go.GetComponent<Slider>() is Slider s) value = " = " + s.value;
            Console.WriteLine(new string(' ', depth * 2) + go.name + value);
            foreach (Transform c in go.transform) Print(c.gameObject, depth + 1);
        }
        foreach (var r in roots) Print(r, 0);
    }
}
