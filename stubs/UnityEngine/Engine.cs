// Stand-in for the Unity player loop. Not part of Unity's API: the host program (stubs/Player) and
// the tests drive the game through it (data paths, frames, scene loads, destruction, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class SceneData
        {
            public string name;
            public int buildIndex;
        }

        sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Behaviour> playing = new List<Behaviour>();
        static readonly Dictionary<Coroutine, float> resumeAt = new Dictionary<Coroutine, float>();
        internal static SceneData activeScene = new SceneData { name = "Login" };
        internal static readonly SceneData ddolScene = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };
        static string pendingLoad;
        static AsyncOperation pendingOperation;
        static GameObject hovered;

        /// <summary>Exceptions thrown by the game's messages, logged as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        /// <summary>The object the pointer is over (the Player's `point`); rays hit its collider.</summary>
        public static GameObject Pointed;
        /// <summary>Folders searched by Resources.Load, in order.</summary>
        public static readonly List<string> ResourceFolders = new List<string>();
        /// <summary>The label of the IMGUI button the host presses; GUI(Layout).Button returns true for it in the next OnGUI.</summary>
        public static string GuiPressed;

        /// <summary>Points the data paths at a checkout: its 002_Com/StreamingAssets and the parts' Resources.</summary>
        public static void SetDataRoot(string root, string streamingAssets = null)
        {
            ResourceFolders.Clear();
            ResourceFolders.Add(Path.Combine(root, "002_Com", "Resources"));
            ResourceFolders.Add(Path.Combine(root, "003_ExamineItem", "Resources"));
            Application.dataPath = Path.Combine(root, "002_Com");
            Application.streamingAssetsPath = streamingAssets ?? Path.Combine(root, "002_Com", "StreamingAssets");
            Application.persistentDataPath = Application.streamingAssetsPath;
            Resources.cache.Clear();
        }

        /// <summary>Destroys every object and clears time, input and state (a fresh start).</summary>
        public static void Reset(string sceneName = "Login")
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); pendingStart.Clear(); pendingDestroy.Clear();
            coroutines.Clear(); invocations.Clear(); resumeAt.Clear(); Exceptions.Clear(); playing.Clear();
            activeScene = new SceneData { name = sceneName };
            pendingLoad = null; pendingOperation = null; hovered = null; Pointed = null; QuitRequested = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll();
        }

        // ---------------------------------------------------------------- frames

        /// <summary>Runs one frame: scene load, Start, FixedUpdate, mouse messages, Update, animations and
        /// videos, Invoke, coroutines, LateUpdate, OnGUI, then the frame's destruction.</summary>
        public static void Frame()
        {
            LoadPendingScene();
            Time.frameCount++;
            // Time advances a fixed 0.02 s per frame regardless of real time; Unity measures each
            // frame's real duration, scaled by timeScale.
            Time.time += Time.frameDelta;
            RunStarts();
            Time.deltaTime = Time.fixedDeltaTime;
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
            }
            Time.deltaTime = Time.frameDelta;
            MouseMessages();
            Broadcast("Update");
            foreach (var b in playing.ToArray()) if (b.destroyed || b.isActiveAndEnabled && !b.Advance(Time.deltaTime)) playing.Remove(b);
            RunInvocations();
            RunCoroutines();
            Broadcast("LateUpdate");
            // OnGUI is called once per frame here; Unity calls it once per GUI event, so at least
            // a layout and a repaint pass each frame.
            Broadcast("OnGUI");
            GuiPressed = null;
            // OnPostRender comes after OnGUI in this loop, whereas Unity renders cameras and calls
            // OnPostRender before OnGUI; here it goes to every script on an object that has a
            // Camera.
            foreach (var mb in Running().Where(b => b.GetComponent<Camera>() != null)) Call(mb, "OnPostRender");
            Flush();
            Input.EndFrame();
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        internal static void Play(Behaviour b) { if (!playing.Contains(b)) playing.Add(b); }

        static IEnumerable<MonoBehaviour> Running() => behaviours.ToArray().Where(b => !b.destroyed && b.started && b.onEnableCalled);

        static void Broadcast(string message)
        {
            foreach (var mb in Running()) if (!mb.destroyed && mb.onEnableCalled) Call(mb, message);
            Flush();
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var mb in list)
                {
                    if (mb.destroyed || mb.started || !mb.onEnableCalled) continue;
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
                }
            }
        }

        /// <summary>An active object with an enabled collider: what rays hit, and all that Unity sends OnMouse* to.</summary>
        public static bool TakesMouse(GameObject go) => go && go.activeInHierarchy && go.GetComponent<Collider>() is Collider c && c.enabled;

        static void MouseMessages()
        {
            var p = TakesMouse(Pointed) ? Pointed : null;
            if (hovered != p)
            {
                if (hovered && hovered.activeInHierarchy) SendMessage(hovered, "OnMouseExit", null);
                if (p) SendMessage(p, "OnMouseEnter", null);
                hovered = p;
            }
            if (!p) return;
            // OnMouseDrag and OnMouseUp go only to the object under the pointer now. Unity sends
            // them to the object that got OnMouseDown even after the pointer leaves it, and also
            // sends OnMouseOver each frame, which this stub never does.
            if (Input.GetMouseButtonDown(0)) SendMessage(p, "OnMouseDown", null);
            if (Input.GetMouseButton(0)) SendMessage(p, "OnMouseDrag", null);
            if (Input.GetMouseButtonUp(0)) SendMessage(p, "OnMouseUp", null);
        }

        // ---------------------------------------------------------------- messages

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
            return methodCache[key] = m;
        }

        /// <summary>Calls a message by name if the script declares it; an exception is logged, as Unity does.</summary>
        public static object Call(Component target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args?.Length ?? 0);
            if (m == null) return null;
            try { return m.Invoke(target, args != null && args.Length > 0 ? args : null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        internal static object CallMethod(MonoBehaviour target, string name, object arg)
        {
            var m = FindMethod(target.GetType(), name, arg == null ? 0 : 1) ?? FindMethod(target.GetType(), name, 0);
            if (m == null) { Debug.LogError($"Trying to Invoke method: {target.GetType().Name}.{name} couldn't be called."); return null; }
            return Call(target, name, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }

        public static void LogException(Exception e)
        {
            Exceptions.Add(e);
            // Only the first three lines of the stack trace are logged; Unity's console keeps the
            // full trace.
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(3)));
        }

        public static void SendMessage(GameObject go, string name, object value)
        {
            foreach (var mb in go.GetComponents<MonoBehaviour>().ToArray())
                if (!mb.destroyed) Call(mb, name, value == null ? null : new[] { value });
        }

        // ---------------------------------------------------------------- objects and lifecycle

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.scene = activeScene;
        }

        /// <summary>Live scene objects, each root in order and then its hierarchy depth first.</summary>
        public static IEnumerable<GameObject> LiveObjects()
        {
            foreach (var root in Roots())
                foreach (var t in Walk(root.transform)) yield return t.gameObject;
        }

        public static GameObject[] Roots() => objects.Where(g => !g.destroyed && g.transform.parent == null && g.scene != null).ToArray();

        static IEnumerable<Transform> Walk(Transform t)
        {
            yield return t;
            foreach (var c in t.children.ToArray())
                foreach (var d in Walk(c)) yield return d;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform)) MakeRect(go);
                return go.transform;
            }
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || type == typeof(Canvas)) MakeRect(go);
            var c = (Component)Activator.CreateInstance(type, true);
            go.Attach(c);
            if (c is MonoBehaviour) InitSerialized(c);
            if (c is MonoBehaviour mb && !go.isAsset)
            {
                behaviours.Add(mb);
                Sync(mb);
            }
            (c as Video.VideoPlayer)?.Sync();
            return c;
        }

        /// <summary>Unity's serializer gives a new script's empty serialized fields their values:
        /// "" for strings, empty arrays and lists.</summary>
        static void InitSerialized(object c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                var t = f.FieldType;
                if (f.GetValue(c) != null) continue;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        /// <summary>UI objects carry a RectTransform in place of their Transform.</summary>
        static void MakeRect(GameObject go)
        {
            var old = go.transform;
            if (old is RectTransform) return;
            var r = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            r.owner = go;
            r.parentTransform = old.parentTransform;
            r.children.AddRange(old.children);
            foreach (var c in r.children) c.parentTransform = r;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = r;
            go.components[go.components.IndexOf(old)] = r;
            go.transformComponent = r;
            old.destroyed = true;
        }

        /// <summary>Brings a script's Awake/OnEnable/OnDisable in line with its object's state.</summary>
        static void Sync(MonoBehaviour mb)
        {
            var go = mb.gameObject;
            if (mb.destroyed || go == null || !go.InScene) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed) return;
                active = go.activeInHierarchy;
            }
            bool want = active && mb.enabled;
            if (want && !mb.onEnableCalled)
            {
                mb.onEnableCalled = true;
                if (!mb.started) pendingStart.Add(mb);
                Call(mb, "OnEnable");
            }
            else if (!want && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
            if (!active) StopAllCoroutines(mb);
        }

        static void SyncTree(GameObject go)
        {
            foreach (var t in Walk(go.transform).ToArray())
            {
                foreach (var mb in t.gameObject.GetComponents<MonoBehaviour>()) Sync(mb);
                foreach (var v in t.gameObject.GetComponents<Video.VideoPlayer>()) v.Sync();
            }
        }

        internal static void SetActive(GameObject go, bool value, bool force = false)
        {
            if (go.activeSelfFlag == value && !force) return;
            go.activeSelfFlag = value;
            SyncTree(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb) Sync(mb);
            (b as Video.VideoPlayer)?.Sync();
        }

        internal static void SetParent(Transform t, Transform p, bool worldPositionStays)
        {
            if (p == t.parentTransform) return;
            Vector3 wp = t.position, ws = t.lossyScale;
            Quaternion wr = t.rotation;
            var oldScene = t.root.gameObject.scene;
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            t.parentTransform = p;
            if (p != null) p.children.Add(t);
            else t.gameObject.scene = t.gameObject.isAsset ? null : oldScene ?? activeScene;
            if (worldPositionStays)
            {
                t.position = wp;
                t.rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                t.localScale = new Vector3(ps.x == 0 ? 0 : ws.x / ps.x, ps.y == 0 ? 0 : ws.y / ps.y, ps.z == 0 ? 0 : ws.z / ps.z);
            }
            SyncTree(t.gameObject);
        }

        internal static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.scene = ddolScene;
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null) return;
            if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        /// <summary>Carries out the destruction asked for since the last flush (Unity: end of the frame step).</summary>
        public static void Flush()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = Walk(go.transform).ToArray();
                foreach (var t in tree)
                    foreach (var mb in t.gameObject.GetComponents<MonoBehaviour>())
                        if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
                foreach (var t in tree)
                    foreach (var mb in t.gameObject.GetComponents<MonoBehaviour>())
                        if (mb.awoken) Call(mb, "OnDestroy");
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                foreach (var t in tree)
                {
                    foreach (var c in t.gameObject.components) Forget(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.gameObject?.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopAllCoroutines(mb);
                invocations.RemoveAll(i => i.target == mb);
            }
        }

        // ---------------------------------------------------------------- instantiate

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return Clone(original);
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            copy.scene = activeScene;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
                if (worldPositionStays) { copy.transform.position = srcGo.transform.position; copy.transform.rotation = srcGo.transform.rotation; }
            }
            foreach (var pair in map.ToArray()) CopyFields(pair.Key, pair.Value, map);
            foreach (var t in Walk(copy.transform))
            {
                objects.Add(t.gameObject);
                foreach (var mb in t.gameObject.GetComponents<MonoBehaviour>()) behaviours.Add(mb);
            }
            SyncTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { activeSelfFlag = src.activeSelfFlag, layer = src.layer, tag = src.tag, isAsset = false };
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                Component n;
                if (c is Transform)
                {
                    if (c is RectTransform) MakeRect(go);
                    n = go.transform;
                }
                else
                {
                    n = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(n);
                }
                map[c] = n;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static Object Clone(Object o)
        {
            var n = (Object)Activator.CreateInstance(o.GetType(), true);
            CopyFields(o, n, new Dictionary<Object, Object>());
            n.name = o.name + "(Clone)";
            return n;
        }

        /// <summary>Unity copies serialized fields: public ones and [SerializeField] ones.</summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                // A UnityEvent field comes out as a fresh empty event, so persistent listeners are
                // lost on Instantiate; Unity copies them with the other serialized data.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(CopyValue(x, map));
                    return list;
            }
            var type = v.GetType();
            if (type.IsValueType) return v;
            if (!type.IsSerializable) return null;
            var copy = Activator.CreateInstance(type, true);
            CopyFields(v, copy, map);
            return copy;
        }

        // ---------------------------------------------------------------- find

        /// <summary>GameObject.Find: an active object by name, or by a path ("a/b", "/root/b").</summary>
        internal static GameObject Find(string name)
        {
            if (!name.Contains("/")) return LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
            bool anchored = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var g in LiveObjects())
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                var t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.gameObject.name != parts[i]) break;
                }
                if (i < 0 && (!anchored || t.parent == null)) return g;
            }
            return null;
        }

        /// <summary>An object by its path from a scene root, active or not (the host's PATH).</summary>
        public static GameObject FindPath(string path)
        {
            var parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (var root in Roots())
            {
                if (root.name != parts[0]) continue;
                var t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // ---------------------------------------------------------------- scenes

        internal static AsyncOperation RequestLoad(string name)
        {
            pendingLoad = name;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        static void LoadPendingScene()
        {
            if (pendingLoad == null) return;
            string name = pendingLoad;
            var op = pendingOperation;
            pendingLoad = null;
            foreach (var root in Roots().Where(r => r.scene != ddolScene)) DestroyNow(root);
            // Every scene but Login gets build index 1, and no objects are loaded from it; Unity
            // builds the scene's content and uses its real build index.
            activeScene = new SceneData { name = name, buildIndex = name == "Login" ? 0 : 1 };
            // The operation finishes in one step; Unity's async load reports progress over several
            // frames.
            op.done = true;
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                var e = co.stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { LogException(ex); co.done = true; return; }
                if (!moved) { co.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                if (y is WaitForSeconds w) resumeAt[co] = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case WaitForSeconds _: return Time.time + 1e-5f >= resumeAt[co];
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value, WaitForEndOfFrame included, resumes in this step before
                // LateUpdate. In Unity, WaitForEndOfFrame resumes only after rendering and OnGUI.
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) { coroutines.Remove(co); continue; }
                if (!Ready(co)) continue;
                resumeAt.Remove(co);
                Step(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == owner).ToArray()) StopCoroutine(co);
        }

        internal static void Invoke(MonoBehaviour target, string method, float time, float repeat)
            => invocations.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });

        static void RunInvocations()
        {
            foreach (var i in invocations.ToArray())
            {
                if (i.due > Time.time + 1e-5f || !invocations.Contains(i)) continue;
                if (i.repeat > 0) i.due += i.repeat; else invocations.Remove(i);
                if (!i.target.destroyed && i.target.gameObject.activeInHierarchy) CallMethod(i.target, i.method, null);
            }
        }

        // ---------------------------------------------------------------- values for the host's `set`

        /// <summary>Turns the host's text into a value of the given type: numbers, bools (on/off),
        /// enums, vectors and colours ("x,y,z"), objects by path, other assets as blank placeholders named by the text,
        /// a UnityEvent from "PATH Component.Method", arrays and lists split on ';'; a number given for an
        /// `object` is a float, Unity's number.</summary>
        public static object Parse(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(object)) return float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : (object)text;
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = text.Length == 0 ? new string[0] : text.Split(text.Contains('|') ? '|' : ';');   // '|' when items hold ';'
                var arr = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(Parse(items[i].Trim(), et), i);
                if (type.IsArray) return arr;
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in arr) list.Add(x);
                return list;
            }
            if (typeof(Events.UnityEvent).IsAssignableFrom(type))
            {
                // "PATH Component.Method": a persistent call, as the scene wires it
                var e = (Events.UnityEvent)Activator.CreateInstance(type);
                int sp = text.LastIndexOf(' '), dot = text.LastIndexOf('.');
                var target = FindPath(text.Substring(0, sp))?.GetComponent(ComponentType(text.Substring(sp + 1, dot - sp - 1))) ?? throw new ArgumentException("no component at " + text);
                e.AddListener((Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), target, text.Substring(dot + 1)));
                return e;
            }
            if (type == typeof(bool)) return text == "on" || text == "true" || text == "True" || text == "1";
            if (type.IsEnum) return Enum.Parse(type, text, true);
            var f = text.Split(',').Select(s => s.Trim()).ToArray();
            float F(int i) => float.Parse(f[i], System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(Vector3)) return new Vector3(F(0), F(1), f.Length > 2 ? F(2) : 0);
            if (type == typeof(Vector2)) return new Vector2(F(0), F(1));
            if (type == typeof(Color)) return new Color(F(0), F(1), F(2), f.Length > 3 ? F(3) : 1);
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (text == "null" || text.Length == 0) return null;
                if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) { var asset = (Object)Activator.CreateInstance(type, true); asset.name = text; return asset; }
                var go = FindPath(text) ?? throw new ArgumentException("no object at " + text);
                if (type == typeof(GameObject)) return go;
                return go.GetComponent(type) ?? throw new ArgumentException($"{text} has no {type.Name}");
            }
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

        /// <summary>Finds a component type by its name, in this engine and the loaded game and plug-in assemblies.</summary>
        public static Type ComponentType(string name)
        {
            if (componentTypes.TryGetValue(name, out var known)) return known;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var t = types.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
                if (t != null) return componentTypes[name] = t;
            }
            return null;
        }
    }
}
