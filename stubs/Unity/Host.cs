// Stand-in for the Unity engine: the host side (frame loop, scenes, destroy queue, cloning and the player's commands).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> _roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static bool _building;
        internal static GameObject _pointer;
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> _doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Tuple<AsyncOperation, string, LoadSceneMode>> _loads = new List<Tuple<AsyncOperation, string, LoadSceneMode>>();
        static readonly List<Action> _events = new List<Action>();
        static readonly Queue<string> _picks = new Queue<string>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly FrameContext _context = new FrameContext();
        static double _next;
        static float _lastClick;
        static GameObject _lastPress;
        static int _clicks;

        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) => _scenes[name] = build;

        public static void Boot(string firstScene)
        {
            Quit();
            _doomed.Clear();
            _loads.Clear();
            _picks.Clear();
            _pointer = null;
            SynchronizationContext.SetSynchronizationContext(_context);
            Load(firstScene, LoadSceneMode.Single);
        }

        public static void Quit()
        {
            foreach (var go in _roots.ToArray()) DestroyNow(go);
            _coroutines.Clear();
            QuitRequested = false;
        }

        public static void Run(float seconds)
        {
            double end = Time.Now + seconds;
            do Tick(); while (Time.Now < end && !QuitRequested);
        }

        static void Tick(Action atEvents = null)
        {
            if (atEvents != null) _events.Add(atEvents);
            Frame();
            double now = Time.Now, step = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            _next = Math.Max(_next + step, now);
            if (_next > now) Thread.Sleep(TimeSpan.FromSeconds(_next - now));
        }

        public static void Frame()
        {
            if (SynchronizationContext.Current != _context) SynchronizationContext.SetSynchronizationContext(_context);
            Time.Advance();
            // Unlike Unity, where progress follows the real load, only the first queued load
            // advances, at a fixed pace: each frame adds 0.3 up to 0.9. The scene is built on the
            // frame after progress reaches 0.9, which then sets progress to 1 and isDone. Starting
            // from 0, that is three frames of waiting and then the build.
            if (_loads.Count > 0)
            {
                var (op, name, mode) = _loads[0];
                if (op.progress >= 0.9f)
                {
                    _loads.RemoveAt(0);
                    Load(name, mode);
                    op.progress = 1;
                    op.isDone = true;
                }
                else op.progress = Math.Min(0.9f, op.progress + 0.3f);
            }
            foreach (var b in _behaviours.ToArray())
            {
                if (!b._on || b._started || b._dead) continue;
                b._started = true;
                if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            var events = _events.ToArray();
            _events.Clear();
            foreach (var e in events)
            {
                try
                {
                    e();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
            // Only Start and Update are sent by this frame loop; Unity also calls FixedUpdate and
            // LateUpdate, which are never called here.
            foreach (var b in _behaviours.ToArray())
                if (b._on && b._started && !b._dead) Call(b, "Update");
            _context.Run();
            Resume(false);
            foreach (var d in _doomed.Where(d => d.Value <= Time.time).ToArray())
            {
                _doomed.Remove(d);
                DestroyNow(d.Key);
            }
            Resume(true);
            Screen.Apply();
            Input.EndFrame();
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in _coroutines.ToArray())
                if (!c._done && c.Ready(endOfFrame)) c.Step();
            _coroutines.RemoveAll(c => c._done);
        }

        internal static object Call(MonoBehaviour b, string name)
        {
            var t = b.GetType();
            if (!_methods.TryGetValue(t, out var byName)) _methods[t] = byName = new Dictionary<string, MethodInfo>();
            if (!byName.TryGetValue(name, out var m))
            {
                for (var x = t; m == null && x != typeof(MonoBehaviour); x = x.BaseType)
                    m = x.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                byName[name] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Sync(GameObject go)
        {
            foreach (var c in go._comps.ToArray()) (c as MonoBehaviour)?.Sync();
            foreach (var t in go.transform._children.ToArray()) Sync(t._go);
        }

        internal static void StopAll(MonoBehaviour b)
        {
            foreach (var c in _coroutines)
                if (c._owner == b) c._done = true;
        }

        internal static bool MadeOnLookup(Type t) =>
            t.Assembly == typeof(Host).Assembly && !t.IsAbstract && typeof(Component).IsAssignableFrom(t);

        internal static bool IsUi(GameObject go) => go._comps.Any(c => c is Graphic || c is Selectable);

        internal static AsyncOperation LoadAsync(string name, LoadSceneMode mode)
        {
            if (!_scenes.ContainsKey(name))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation();
            _loads.Add(Tuple.Create(op, name, mode));
            return op;
        }

        static void Load(string name, LoadSceneMode mode)
        {
            // Every root not marked by KeepOnLoad is destroyed whatever the mode, so
            // LoadSceneMode.Additive also replaces the scene here, unlike Unity, where additive
            // loading keeps the scenes already loaded.
            foreach (var go in _roots.ToArray())
                if (!go._keep) DestroyNow(go);
            _building = true;
            try
            {
                _scenes[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                _building = false;
            }
            foreach (var go in _roots.ToArray()) Sync(go);
            SceneManager.Loaded(new Scene { name = name }, mode);
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target)._go;
            if (go.transform._parent is object)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go._keep = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is object) _doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var t in go.transform._children) Collect(t._go, all);
        }

        static void DestroyNow(Object o)
        {
            if (o is null || o._dead) return;
            var all = new List<GameObject>();
            // Destroying a Transform silently does nothing in this stub; Unity refuses it with an
            // error.
            if (o is GameObject go) Collect(go, all);
            else if (o is Transform) return;
            var comps = o is Component one ? new List<Component> { one } : all.SelectMany(g => g._comps).ToList();
            foreach (var b in comps.OfType<MonoBehaviour>())
            {
                StopAll(b);
                if (!b._on) continue;
                b._on = false;
                Call(b, "OnDisable");
            }
            foreach (var b in comps.OfType<MonoBehaviour>())
                if (b._awoken) Call(b, "OnDestroy");
            if (o is GameObject g0)
            {
                var t = g0.transform;
                if (t._parent is null) _roots.Remove(g0);
                else t._parent._children.Remove(t);
                t._parent = null;
            }
            else if (o is Component c) c._go._comps.Remove(c);
            foreach (var x in all) x._dead = true;
            foreach (var x in comps) x._dead = true;
            o._dead = true;
            _behaviours.RemoveAll(b => b._dead);
        }

        internal static T Clone<T>(T original) where T : Object
        {
            var src = original as GameObject ?? ((Component)(Object)original)._go;
            var map = new Dictionary<Object, Object>();
            var go = Copy(src, map);
            go.name = src.name + "(Clone)";
            _roots.Add(go);
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            Sync(go);
            return (T)map[original];
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
        {
            var n = new GameObject(g.name, false) { _self = g._self, layer = g.layer, tag = g.tag, hideFlags = g.hideFlags };
            ((RectTransform)n.transform).CopyFrom((RectTransform)g.transform);
            map[g] = n;
            map[g.transform] = n.transform;
            foreach (var k in g._comps.Where(k => !(k is Transform)))
            {
                // The copy is made without running a constructor and receives every instance field
                // of the original by plain assignment, private and non-serialized fields included;
                // Unity's Instantiate copies only serialized fields.
                var c = (Component)FormatterServices.GetUninitializedObject(k.GetType());
                foreach (var f in Fields(k.GetType()))
                {
                    var v = f.GetValue(k);
                    f.SetValue(c, v is UnityEventBase ? Activator.CreateInstance(v.GetType()) : v);
                }
                if (c is Behaviour b) b._off = ((Behaviour)k)._off;
                c._go = n;
                n._comps.Add(c);
                map[k] = c;
            }
            foreach (var t in g.transform._children)
            {
                var ch = Copy(t._go, map).transform;
                ch._parent = n.transform;
                n.transform._children.Add(ch);
            }
            return n;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
            {
                var v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                else if (v is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                {
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out var en) ? en : e);
                    f.SetValue(c, copy);
                }
            }
        }

        internal static GameObject Lookup(string path, bool make)
        {
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var go = _roots.FirstOrDefault(r => r.name == parts[0] && r._self) ?? _roots.FirstOrDefault(r => r.name == parts[0]);
            if (go is null)
            {
                if (!make) return null;
                go = new GameObject(parts[0]);
            }
            var t = go.transform;
            for (int i = 1; i < parts.Length && t is object; i++) t = Step(t, parts[i], make);
            return t?._go;
        }

        // "name#N" is the N-th child of that name (from 1), as the clones of a list row share one name.
        static Transform Step(Transform t, string part, bool make)
        {
            int k = part.LastIndexOf('#');
            if (k < 0 || !int.TryParse(part.Substring(k + 1), out int n)) return make ? t.Find(part) : t.Child(part);
            return t._children.Where(c => c._go.name == part.Substring(0, k)).ElementAtOrDefault(n - 1);
        }

        internal static string[] Pick() => _picks.Count > 0 ? new[] { _picks.Dequeue() } : new string[0];

        public static string Execute(string commandLine)
        {
            var s = commandLine.Trim();
            if (s.Length == 0 || s[0] == '#') return "";
            int sp = s.IndexOf(' ');
            string cmd = sp < 0 ? s : s.Substring(0, sp), rest = sp < 0 ? "" : s.Substring(sp + 1).Trim();
            var a = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (cmd)
                {
                    case "click": return Pointed(rest, Click);
                    case "hover": return Pointed(rest, go => Hover(go, true));
                    case "unhover": return Pointed(rest, go => Hover(go, false));
                    case "set": return Set(rest);
                    case "pick": _picks.Enqueue(Unquote(rest)); return "";
                    case "wait": Run(F(a[0])); return "";
                    case "show": return Show(Unquote(rest));
                    case "quit": Application.Quit(); return "";
                    case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), a[0], true), F(a[1])); return "";
                    case "scroll":
                        _pointer = null;
                        Input._wheel = F(a[0]);
                        Tick();
                        return "";
                    case "drag": Drag(MouseButton(a[0]), F(a[1]), F(a[2])); return "";
                    case "touch": TouchMove(int.Parse(a[0]), F(a[1]), F(a[2])); return "";
                    default: return $"unknown command: {cmd}\n";
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
            {
                return $"bad arguments: {s}\n";
            }
        }

        static float F(string v) => float.Parse(v, CultureInfo.InvariantCulture);
        static string Unquote(string v) => v.Length > 1 && v[0] == '"' && v[v.Length - 1] == '"' ? v.Substring(1, v.Length - 2) : v;

        static int MouseButton(string b)
        {
            int i = Array.IndexOf(new[] { "left", "right", "middle" }, b.ToLowerInvariant());
            return i >= 0 ? i : int.Parse(b);
        }

        static string Pointed(string path, Action<GameObject> act)
        {
            path = Unquote(path);
            var go = Lookup(path, true);
            if (go is null) return $"not found: {path}\n";
            var result = go.activeInHierarchy ? "" : $"inactive: {path}\n";
            act(go);
            return result;
        }

        static PointerEventData Pointer(GameObject go) => new PointerEventData(EventSystem.current)
            { position = Input.mousePosition, pointerEnter = go, clickCount = 1 };

        static void Click(GameObject go)
        {
            _pointer = go;
            var data = Pointer(go);
            GameObject press = null;
            Input.Press(0, true);
            Tick(() =>
            {
                if (!go.activeInHierarchy) return;
                press = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown((PointerEventData)d))
                        ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            });
            Input.Press(0, false);
            Tick(() =>
            {
                if (press is null) return;
                ExecuteEvents.Execute<IPointerUpHandler>(press, data, (h, d) => h.OnPointerUp((PointerEventData)d));
                if (!go.activeInHierarchy || press != ExecuteEvents.GetEventHandler<IPointerClickHandler>(go)) return;
                data.clickCount = _clicks = press == _lastPress && Time.realtimeSinceStartup - _lastClick < 0.3f ? _clicks + 1 : 1;
                _lastPress = press;
                _lastClick = Time.realtimeSinceStartup;
                ExecuteEvents.Execute(press, data, ExecuteEvents.pointerClickHandler);
            });
        }

        static void Hover(GameObject go, bool enter)
        {
            Tick(() =>
            {
                if (enter && _pointer is object && _pointer != go) Hover(_pointer, Pointer(_pointer), false);
                Hover(go, Pointer(go), enter);
                _pointer = enter ? go : _pointer == go ? null : _pointer;
            });
        }

        static void Hover(GameObject go, PointerEventData data, bool enter)
        {
            for (var t = go.transform; t is object; t = t._parent)
            {
                if (enter) ExecuteEvents.Execute<IPointerEnterHandler>(t._go, data, (h, d) => h.OnPointerEnter((PointerEventData)d));
                else ExecuteEvents.Execute<IPointerExitHandler>(t._go, data, (h, d) => h.OnPointerExit((PointerEventData)d));
            }
        }

        static string Set(string rest)
        {
            string path, value;
            if (rest.StartsWith("\""))
            {
                int q = rest.IndexOf('"', 1);
                path = rest.Substring(1, q - 1);
                value = Unquote(rest.Substring(q + 1).Trim());
            }
            else
            {
                int k = rest.LastIndexOf(' ');
                path = rest.Substring(0, k);
                value = rest.Substring(k + 1);
            }
            var go = Lookup(path, true);
            string result = $"set: no control at {path}\n";
            Tick(() =>
            {
                var control = go._comps.OfType<Selectable>().FirstOrDefault(c => c is Toggle || c is Slider || c is TMP_Dropdown || c is TMP_InputField);
                if (control is null) return;
                result = $"set: {path} is not interactable\n";
                if (!control.IsActive() || !control.IsInteractable()) return;
                result = $"set: bad value {value}\n";
                switch (control)
                {
                    case Toggle t:
                        int on = Array.IndexOf(new[] { "false", "off", "0", "true", "on", "1" }, value.ToLowerInvariant());
                        if (on < 0) return;
                        t.isOn = on > 2;
                        break;
                    case Slider sl:
                        if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return;
                        sl.value = f;
                        break;
                    case TMP_Dropdown dd:
                        int i = dd.options.FindIndex(o => o.text == value);
                        if (i < 0 && !int.TryParse(value, out i)) return;
                        dd.value = i;
                        break;
                    case TMP_InputField input:
                        input.text = value;
                        input.onEndEdit.Invoke(value);
                        break;
                }
                result = "";
            });
            return result;
        }

        static void Key(KeyCode key, float seconds)
        {
            Input._keys.Add(key);
            Run(seconds);
            Input._keys.Remove(key);
        }

        static void Drag(int button, float dx, float dy)
        {
            _pointer = null;
            Input.Press(button, true);
            Tick();
            for (int i = 0; i < 5; i++)
            {
                Input.Move(dx / 5, dy / 5);
                Tick();
            }
            Input.Press(button, false);
            Tick();
        }

        static void TouchMove(int fingers, float dx, float dy)
        {
            _pointer = null;
            var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            var touches = Enumerable.Range(0, fingers).Select(i => new Touch { fingerId = i, position = start + new Vector2(i * 100, 0) }).ToArray();
            Input._touches = touches;
            Tick();
            for (int step = 0; step <= 5; step++)
            {
                for (int i = 0; i < fingers; i++)
                {
                    var d = step == 5 ? Vector2.zero : new Vector2(dx, dy) * ((i == 0 ? 1 : -1) / 5f);
                    touches[i].phase = step == 5 ? TouchPhase.Ended : TouchPhase.Moved;
                    touches[i].deltaPosition = d;
                    touches[i].position += d;
                }
                Tick();
            }
            Input._touches = new Touch[0];
        }

        static string Show(string path)
        {
            var sb = new StringBuilder();
            if (path.Length == 0)
            {
                foreach (var r in _roots.ToArray()) Print(r, 0, sb);
                return sb.ToString();
            }
            var go = Lookup(path, false);
            if (go is null) return $"not found: {path}\n";
            if (!go.activeInHierarchy) return $"inactive: {path}\n";
            Print(go, 0, sb);
            return sb.ToString();
        }

        static void Print(GameObject go, int depth, StringBuilder sb)
        {
            if (!go._self || (go.hideFlags & HideFlags.HideInHierarchy) != 0) return;
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (var c in go._comps) sb.Append(Describe(c));
            sb.Append('\n');
            foreach (var t in go.transform._children) Print(t._go, depth + 1, sb);
        }

        static string Describe(Component c)
        {
            string Q(string v) => "\"" + (v ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";
            string Off(Selectable s) => s.enabled && s.IsInteractable() ? "" : " disabled";
            switch (c)
            {
                case TMP_InputField f: return $" [Input {Q(f.text)}{Off(f)}]";
                case TMP_Dropdown d: return $" [Dropdown {d.value} {Q(d.value < d.options.Count ? d.options[d.value].text : "")}{Off(d)}]";
                case Toggle t: return $" [Toggle {(t.isOn ? "on" : "off")}{Off(t)}]";
                case Slider s: return $" [Slider {s.value.ToString("0.###", CultureInfo.InvariantCulture)}{Off(s)}]";
                case Button b: return $" [Button{Off(b)}]";
                case TMP_Text x: return $" [Text {Q(x.text)}{(x.enabled ? "" : " hidden")}]";
                case Graphic g when !g.enabled: return $" [{g.GetType().Name} hidden]";
                case MeshFilter m when m.mesh != null: return $" [Mesh {m.mesh.vertexCount}]";
                case Renderer r when r.sharedMaterial != null: return $" [Material{string.Concat(r.sharedMaterial._values.Select(p => $" {p.Key} {N(p.Value)}"))}]";
                case Camera k: return k.orthographic ? $" [Camera orthographic {N(k.orthographicSize)}]" : $" [Camera perspective {N(k.fieldOfView)}]";
                case Transform t:
                    return (t._lp.sqrMagnitude > 1e-8f ? $" [at {N(t._lp)}]" : "") + (Math.Abs(t._lr.w) < 0.999999f ? $" [turned {N(Euler(t._lr))}]" : "")
                           + ((t._ls - Vector3.one).sqrMagnitude > 1e-8f ? $" [scaled {N(t._ls)}]" : "");
                default: return "";
            }
        }

        // A number, vector or colour as show prints it.
        static string N(object v)
        {
            string F(float f) => f.ToString("0.###", CultureInfo.InvariantCulture);
            switch (v)
            {
                case float f: return F(f);
                case Vector3 p: return $"({F(p.x)}, {F(p.y)}, {F(p.z)})";
                case Color k: return $"({F(k.r)}, {F(k.g)}, {F(k.b)}, {F(k.a)})";
                default: return v.ToString();
            }
        }

        // Euler angles in degrees (-180, 180], in the order Quaternion.Euler applies them.
        static Vector3 Euler(Quaternion q)
        {
            float D(double r)
            {
                double d = Math.Round(r * Mathf.Rad2Deg, 3);
                return (float)(d <= -180 ? d + 360 : d);
            }

            return new Vector3(D(Math.Asin(Math.Max(-1, Math.Min(1, 2 * (q.w * q.x - q.y * q.z))))),
                D(Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y))),
                D(Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z))));
        }

        sealed class FrameContext : SynchronizationContext
        {
            readonly Queue<KeyValuePair<SendOrPostCallback, object>> _queue = new Queue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (_queue) _queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            public override SynchronizationContext CreateCopy() => this;

            internal void Run()
            {
                int n;
                lock (_queue) n = _queue.Count;
                while (n-- > 0)
                {
                    KeyValuePair<SendOrPostCallback, object> p;
                    lock (_queue) p = _queue.Dequeue();
                    try
                    {
                        p.Key(p.Value);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
