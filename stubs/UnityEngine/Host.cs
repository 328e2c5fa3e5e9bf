// Stand-in for the Unity engine: the host's part, outside Unity's API. The start and the tests use
// it to register assets and scene builders, load scenes, step frames and hand in input. It sends
// the life-cycle messages, runs coroutines and clones objects as the engine documents it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(Object obj, float time)> pendingDestroys = new List<(Object, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> endOfFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();
        static int suspended;
        static bool definingAssets, initialized;
        static float fixedAccumulator;
        static AsyncOperation pendingLoad;

        /// <summary>Every exception that a script threw inside a message or coroutine (Unity logs and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>The URLs that Application.OpenURL was asked to open, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>What the last OnGUI pass drew: "Button: text", "Label: text", "Texture".</summary>
        public static readonly List<string> GuiDrawn = new List<string>();
        /// <summary>The best score reported per leaderboard through Social.ReportScore.</summary>
        public static readonly Dictionary<string, long> ReportedScores = new Dictionary<string, long>();
        public static event Action<string> UrlOpened;
        public static event Action QuitRequested;
        public static bool QuitWasRequested { get; private set; }
        public static string LoadedScene { get; private set; }

        /// <summary>A new launch of the app: drops every object, asset and scene, and resets time and input.</summary>
        public static void Reset(string persistentDataPath, int seed = 0)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear(); scenes.Clear(); pendingDestroys.Clear(); coroutines.Clear(); endOfFrame.Clear(); assets.Clear();
            Errors.Clear(); OpenedUrls.Clear(); GuiDrawn.Clear(); ReportedScores.Clear();
            suspended = 0; definingAssets = false; initialized = false; fixedAccumulator = 0; pendingLoad = null;
            QuitWasRequested = false; LoadedScene = null;
            Time.Reset();
            Input.next = new Input.State();
            Input.current = new Input.State();
            Application.persistentDataPath = persistentDataPath;
            System.IO.Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Load();
            // Random is seeded with a fixed value, 0 unless one is given, so every launch draws
            // the same numbers; Unity seeds it differently on each run.
            Random.InitState(seed);
        }


        public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }

        /// <summary>Objects made inside the action are assets (prefabs): no messages, not found in the scene.</summary>
        public static void DefineAssets(Action action)
        {
            definingAssets = true;
            try { action(); } finally { definingAssets = false; }
        }

        /// <summary>Makes an asset loadable by Resources under its path, e.g. "Character/0_Nova".</summary>
        public static void AddAsset(string path, Object asset)
        {
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            assets.Add((path, asset));
        }

        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }
        public static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
        public static void LoadFirstScene() { LoadScene(0, false); }

        internal static AsyncOperation LoadAsync(string name)
        {
            pendingLoad = new AsyncOperation { sceneIndex = SceneIndex(name) };
            return pendingLoad;
        }

        static void LoadScene(int index, bool sendLoaded)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            int first = objects.Count;
            suspended++;
            try { scenes[index].build(); } finally { suspended--; }
            LoadedScene = scenes[index].name;
            foreach (var g in objects.Skip(first).Where(g => g.transform.parent == null).ToList())
                if (g.activeSelf) Wake(g);
            if (!initialized)
            {
                initialized = true;
                foreach (var m in AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine"))
                    .SelectMany(a => a.GetTypes())
                    .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
                    Invoke(() => m.Invoke(null, null));
            }
            if (sendLoaded)
                foreach (var b in Behaviours()) Send(b, "OnLevelWasLoaded", index);
        }

        // ---- frames ----

        public static bool FixedStepDue(float dt = 1f / 60f)
        {
            return fixedAccumulator + dt * Time.timeScale >= Time.fixedDeltaTime;
        }

        public static void Step(float dt = 1f / 60f)
        {
            Input.current = Input.next;
            Input.next = new Input.State();
            if (pendingLoad != null && pendingLoad.allowSceneActivation)
            {
                var op = pendingLoad;
                pendingLoad = null;
                LoadScene(op.sceneIndex, true);
                op.done = true;
            }
            Time.Advance(dt);
            foreach (var b in Behaviours().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            fixedAccumulator += Time.deltaTime;
            // As many FixedUpdate passes run as the accumulated time holds, with no limit, so a
            // one-second dt gives about fifty passes; Unity bounds this catch-up by
            // Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var b in Behaviours()) Send(b, "FixedUpdate");
                Time.deltaTime = frameDelta;
            }
            foreach (var b in Behaviours()) Send(b, "Update");
            RunCoroutines(false);
            foreach (var b in Behaviours()) Send(b, "LateUpdate");
            GUI.Begin(Input.current.guiClick);
            // OnGUI is sent once per step with at most one click; Unity calls it several times a
            // frame, once per GUI event such as layout, repaint and input.
            foreach (var b in Behaviours()) Send(b, "OnGUI");
            GuiDrawn.Clear();
            GuiDrawn.AddRange(GUI.drawn);
            RunCoroutines(true);
            foreach (var action in endOfFrame.ToList()) { endOfFrame.Remove(action); Invoke(action); }
            foreach (var d in pendingDestroys.Where(d => d.time <= Time.time).ToList())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++) Step();
        }

        // ---- input for the next frame ----

        public static void SetTouch(Touch touch) { Input.next.touches.Add(touch); }
        public static void SetKeyDown(KeyCode key) { Input.next.keysDown.Add(key); }
        public static void SetGuiClick(Vector2 point) { Input.next.guiClick = point; }

        /// <summary>The physics report that a met b: OnTriggerEnter, OnTriggerStay or OnTriggerExit on both sides.</summary>
        public static void Trigger(GameObject a, GameObject b, string message)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            foreach (var (self, other) in new[] { (a, cb), (b, ca) })
            {
                var receivers = new List<GameObject> { self };
                for (var t = self.transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) { if (t.gameObject != self) receivers.Add(t.gameObject); break; }
                foreach (var r in receivers)
                    if (r && r.activeInHierarchy) r.SendMessage(message, other);
            }
        }

        internal static void AtEndOfFrame(Action action) { endOfFrame.Add(action); }
        internal static void OpenUrl(string url) { OpenedUrls.Add(url); UrlOpened?.Invoke(url); }
        internal static void Quit() { QuitWasRequested = true; QuitRequested?.Invoke(); }

        // ---- objects and messages ----

        internal static void Register(GameObject g)
        {
            if (definingAssets) g.isAsset = true; else objects.Add(g);
        }

        static bool Dormant(GameObject g) { return g.isAsset || suspended > 0; }

        public static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().Where(g => !g.pendingDestroy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(b => !b.destroyed && !b.pendingDestroy && b.awoken && b.enabled).ToList();
        }

        internal static void ActiveChanged(GameObject g, bool wasActive)
        {
            if (Dormant(g) || g.destroyed || wasActive == g.activeInHierarchy) return;
            if (wasActive) Sleep(g); else Wake(g);
        }

        static void Wake(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!g.activeInHierarchy || b.destroyed) return;
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled && !b.enableSent && g.activeInHierarchy) { b.enableSent = true; Send(b, "OnEnable"); }
            }
            foreach (Transform child in g.transform)
                if (child.gameObject.activeSelf && g.activeInHierarchy) Wake(child.gameObject);
        }

        static void Sleep(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                StopCoroutines(b, null);
                if (b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
            }
            foreach (Transform child in g.transform)
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour && !Dormant(c.gameObject) && c.gameObject.activeInHierarchy) Wake(c.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour) || Dormant(b.gameObject) || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b.gameObject);
            else if (b.enableSent) { b.enableSent = false; Send((MonoBehaviour)b, "OnDisable"); }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            if (b.destroyed) return;
            var m = FindMethod(b.GetType(), name);
            if (m == null) return;
            Invoke(() =>
            {
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(b, routine, null);
            });
        }

        static void Invoke(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Errors.Add(inner);
                Debug.LogError(inner.ToString());
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is GameObject g && g.isAsset) return;
            if (delay <= 0f) obj.pendingDestroy = true;
            pendingDestroys.Add((obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy && !Dormant(g)) Sleep(g);
                SendDestroy(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    StopCoroutines(b, null);
                    if (b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void SendDestroy(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Send(b, "OnDestroy");
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
            foreach (Transform child in g.transform) SendDestroy(child.gameObject);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, name = name };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner && (name == null || c.name == name))) co.stopped = true;
        }

        static void Advance(Coroutine co)
        {
            bool more = false;
            Invoke(() => more = co.routine.MoveNext());
            if (!more || co.stopped) { co.done = true; coroutines.Remove(co); return; }
            object y = co.routine.Current;
            co.wait = y is IEnumerator nested ? StartCoroutine(co.owner, nested, null) : y;
            co.frame = Time.frameCount;
            if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= co.frame) return false;
            switch (co.wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= co.until;
                case Coroutine c: return c.done;
                case WWW www: return www.WaitDone();
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.stopped || co.owner.destroyed) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, (Vector3 position, Quaternion rotation)? place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            suspended++;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            }
            finally { suspended--; }
            copy.name = source.name + "(Clone)";
            if (place.HasValue) { copy.transform.position = place.Value.position; copy.transform.rotation = place.Value.rotation; }
            if (!Dormant(copy) && copy.activeInHierarchy) Wake(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeFlag = source.activeFlag };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            if (parent != null) g.transform.SetParent(parent, false);
            foreach (var c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
                }
            }
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null array, list or [Serializable] class field stays null in the copy; Unity's
                // serializer would give such a field an empty or default instance instead.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CloneValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(CloneValue(item, map));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsClass && type != typeof(string) && type.IsSerializable)
            {
                var copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
