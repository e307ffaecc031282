// A stand-in for the Unity engine: the frame loop and the host's handle on it (objects, layers, requests).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> s_objects = new List<GameObject>();
        internal static List<Object> s_pendingDestroy = new List<Object>();
        internal static bool s_loading;
        static readonly List<string> s_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static readonly List<string> s_navMeshLayers = new List<string> { "Default", "Not Walkable", "Jump" };

        public static float FixedStep = 1f / 30f;
        public static int Frame;
        /// <summary>The level asked for by Application.LoadLevel (an int or a name), or null.</summary>
        public static object RequestedLevel;
        public static bool QuitRequested;
        public static List<string> GuiDraws = new List<string>();

        public static IEnumerable<GameObject> Objects { get { return s_objects.ToArray(); } }

        /// <summary>Clears the scene before the host builds a level; Awake is held back until EndLoad.</summary>
        public static void BeginLoad()
        {
            foreach (GameObject go in s_objects) go.m_destroyed = true;
            s_objects.Clear();
            s_pendingDestroy.Clear();
            Physics.s_contacts.Clear();
            RequestedLevel = null;
            s_loading = true;
        }

        /// <summary>Takes a built object and its children out of the scene, to be registered as a prefab.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            Collect(go.transform, all);
            foreach (GameObject o in all) s_objects.Remove(o);
            return go;
        }

        public static void EndLoad()
        {
            s_loading = false;
            foreach (GameObject go in s_objects.ToArray())
                if (go.activeInHierarchy) AwakeHierarchy(go);
        }

        public static int LayerIndex(string name)
        {
            int i = s_layers.IndexOf(name);
            // An unknown name is added as a new layer and gets its index, unlike Unity, where an
            // unknown layer name gives -1.
            if (i < 0) { s_layers.Add(name); i = s_layers.Count - 1; }
            return i;
        }

        public static int NavMeshLayerIndex(string name)
        {
            int i = s_navMeshLayers.IndexOf(name);
            if (i < 0) { s_navMeshLayers.Add(name); i = s_navMeshLayers.Count - 1; }
            return i;
        }

        internal static Type FindType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in a.GetTypes())
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
            throw new ArgumentException("No component type " + name);
        }

        internal static void AwakeComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.m_awoken) return;
            b.m_awoken = true;
            Invoke(b, "Awake", null, false);
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (s_loading || !go.activeSelf) return;
            foreach (Component c in go.m_components.ToArray()) AwakeComponent(c);
            foreach (Transform child in go.transform) AwakeHierarchy(child.gameObject);
        }

        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            s_methods[key] = found;
            return found;
        }

        /// <summary>Calls the named method, with the value where it takes one; false when there is none.</summary>
        internal static bool Invoke(Component c, string name, object value, bool withValue)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_objects.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (Component c in go.m_components.ToArray())
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b != null && b && b.enabled) list.Add(b);
                    }
            return list;
        }

        static void Call(string message, object arg = null)
        {
            foreach (MonoBehaviour b in LiveBehaviours())
                if (b && b.enabled && b.gameObject.activeInHierarchy && b.m_started) Invoke(b, message, arg, arg != null);
        }

        /// <summary>One frame: Start, Update, LateUpdate, OnAnimatorIK, OnGUI, physics, then the Destroys.</summary>
        public static void Step()
        {
            // Every frame lasts FixedStep scaled by timeScale, unlike Unity, where deltaTime is
            // the measured time of the frame.
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Frame++;
            foreach (GameObject go in s_objects.ToArray())
                if (go.activeInHierarchy) AwakeHierarchy(go);
            foreach (MonoBehaviour b in LiveBehaviours())
                if (!b.m_started) { b.m_started = true; Invoke(b, "Start", null, false); }
            Call("Update");
            Call("LateUpdate");
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                Animator animator = b.GetComponent<Animator>();
                if (animator != null && animator.enabled && b.m_started) Invoke(b, "OnAnimatorIK", 0, true);
            }
            GuiDraws.Clear();
            GUI.color = Color.white;
            GUI.matrix = Matrix4x4.identity;
            Call("OnGUI");
            // Physics runs once, after the scripts and OnGUI, and no FixedUpdate is sent, unlike
            // Unity, where the physics steps and FixedUpdate come before Update.
            Physics.Simulate(Time.deltaTime);
            foreach (GameObject go in s_objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components.ToArray())
                    {
                        if (c is AudioSource) ((AudioSource)c).Advance(Time.deltaTime);
                        else if (c is Animator) ((Animator)c).Advance(Time.deltaTime);
                        else if (c is ParticleSystem) ((ParticleSystem)c).Advance(Time.deltaTime);
                    }
            DestroyPending();
            Input.EndFrame();
        }

        static void DestroyPending()
        {
            foreach (Object o in s_pendingDestroy.ToArray())
            {
                if (o is GameObject) DestroyGameObject((GameObject)o);
                else if (o is Component)
                {
                    Component c = (Component)o;
                    c.m_destroyed = true;
                    c.gameObject.m_components.Remove(c);
                }
                else o.m_destroyed = true;
            }
            s_pendingDestroy.Clear();
        }

        static void DestroyGameObject(GameObject go)
        {
            foreach (Transform child in go.transform) DestroyGameObject(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
            // Components are only marked destroyed and no OnDisable or OnDestroy is sent, unlike
            // Unity, which calls them when a game object is destroyed.
            foreach (Component c in go.m_components) c.m_destroyed = true;
            go.m_destroyed = true;
            s_objects.Remove(go);
        }

        /// <summary>Instantiate: clones a game object with its children and components, pointing references into the original at the clones.</summary>
        internal static Object Clone(Object original)
        {
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> sources = new List<GameObject>();
            Collect(root.transform, sources);
            foreach (GameObject go in sources)
            {
                GameObject copy = (GameObject)go.ShallowCopy();
                copy.m_components = new List<Component>();
                map[go] = copy;
                foreach (Component c in go.m_components)
                {
                    Component cc = (Component)c.ShallowCopy();
                    cc.m_gameObject = copy;
                    copy.m_components.Add(cc);
                    map[c] = cc;
                }
                s_objects.Add(copy);
            }
            foreach (Object copy in new List<Object>(map.Values))
            {
                if (copy is Transform)
                {
                    Transform t = (Transform)copy;
                    t.m_children = t.m_children.ConvertAll(ch => (Transform)map[ch]);
                }
                if (copy is Component) Remap(copy, map);
                if (copy is MonoBehaviour) { ((MonoBehaviour)copy).m_awoken = false; ((MonoBehaviour)copy).m_started = false; }
                if (copy is Renderer) ((Renderer)copy).m_ownMaterials = false;
            }
            GameObject rootCopy = (GameObject)map[root];
            Vector3 p = root.transform.position; Quaternion r = root.transform.rotation;
            rootCopy.transform.SetParentRaw(null);
            rootCopy.transform.position = p; rootCopy.transform.rotation = r;
            if (rootCopy.activeInHierarchy) AwakeHierarchy(rootCopy);
            return map[original];
        }

        static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObject);
            foreach (Transform c in t.m_children) Collect(c, into);
        }

        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    Object o = v as Object;
                    if (o != null && map.ContainsKey(o)) f.SetValue(copy, map[o]);
                    else if (v is Object[])
                    {
                        Object[] arr = (Object[])((Object[])v).Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr[i] != null && map.ContainsKey(arr[i])) arr[i] = map[arr[i]];
                        f.SetValue(copy, arr);
                    }
                }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        None, Return, Escape, Space, A, D, E, F, G, H, K, M, N, P, Q, S, W,
        Alpha3, Alpha7, UpArrow, DownArrow, RightArrow, LeftArrow, F12
    }

    /// <summary>The input device: the host sets what is held; "Down" is true only in the frame the press begins.</summary>
    public static class Input
    {
        static HashSet<string> s_held = new HashSet<string>();
        static HashSet<string> s_previous = new HashSet<string>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        public static string KeyName(KeyCode key)
        {
            string n = key.ToString();
            if (n.StartsWith("Alpha")) return n.Substring(5);
            if (n.EndsWith("Arrow")) return n.Substring(0, n.Length - 5).ToLowerInvariant();
            return n.ToLowerInvariant();
        }

        public static void SetHeld(IEnumerable<string> keysAndButtons, IDictionary<string, float> axes)
        {
            s_held = new HashSet<string>();
            foreach (string k in keysAndButtons) s_held.Add(k.ToLowerInvariant());
            s_axes.Clear();
            foreach (KeyValuePair<string, float> a in axes) s_axes[a.Key] = a.Value;
        }

        internal static void EndFrame() { s_previous = new HashSet<string>(s_held); }

        /// <summary>
        /// An axis the host did not set reads 0 here, unlike Unity, which throws for an axis that
        /// is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
        /// <summary>
        /// An unknown key or button name only reads as not held, unlike Unity, which throws.
        /// Buttons share the held set with keys instead of coming from input settings.
        /// </summary>
        public static bool GetKey(string name) { return s_held.Contains(name.ToLowerInvariant()); }
        public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
        public static bool GetKeyDown(string name) { string n = name.ToLowerInvariant(); return s_held.Contains(n) && !s_previous.Contains(n); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }
        public static bool GetButtonDown(string name) { return GetKeyDown(name); }
        public static bool GetButton(string name) { return GetKey(name); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static bool showCursor = true;
    }

    public static class Application
    {
        /// <summary>
        /// Only the request is recorded, and the level changes only when the host acts on
        /// RequestedLevel. Unity loads the level itself. Quit below is likewise only recorded.
        /// </summary>
        public static void LoadLevel(int index) { Engine.RequestedLevel = index; }
        public static void LoadLevel(string name) { Engine.RequestedLevel = name; }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>Load returns what the host registered under the path, or null.</summary>
    public static class Resources
    {
        public static readonly Dictionary<string, Object> Registry = new Dictionary<string, Object>();
        public static Object Load(string path) { Object o; return Registry.TryGetValue(path, out o) ? o : null; }
    }

    public static class Debug
    {
        public static bool Quiet;
        public static void Log(object message) { if (!Quiet) Console.WriteLine("[log] " + message); }
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
