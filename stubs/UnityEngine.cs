// Stand-in for the Unity engine (UnityEngine), which can't run here: a plain scene of objects and
// components with the members the game's scripts call, the frame loop that calls their Awake, Start,
// Update and OnDestroy, and Engine, the few calls through which the host (example/) builds scenes,
// runs frames and works the pointer. Nothing is drawn; sound and the leaderboard only print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Gives the program's own folder, unlike Unity, whose data path is the player's data
        /// folder and differs by platform.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/');
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int seed { set { random = new System.Random(value); } }
        /// <summary>The maximum is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>The "Fire1" button and mousePosition follow the pointer that the host presses, moves and releases.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, down, up;
        /// <summary>
        /// Only Fire1 is known here and any other name gives false, while Unity throws for a button
        /// not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) => name == "Fire1" && held;
        public static bool GetButtonDown(string name) => name == "Fire1" && down;
        public static bool GetButtonUp(string name) => name == "Fire1" && up;
        public static void Press(Vector3 position) { mousePosition = position; held = down = true; }
        public static void Move(Vector3 position) => mousePosition = position;
        public static void Release() { held = false; up = true; }
        internal static void EndFrame() => down = up = false;
    }

    /// <summary>Kept in a file of key=value lines between runs.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only int values are kept, and they reach the file only through Save; Unity also saves
        /// them when the application quits.
        /// </summary>
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;
        public static string path { get => file; set { file = value; values = null; } }
        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() { values = new Dictionary<string, int>(); File.Delete(file); }
        internal static void Forget() => values = null;
    }

    /// <summary>Reads a jar:file://APK!/ENTRY URL as the file ENTRY beside the build (an Android build packs it in its APK).</summary>
    public class WWW : IDisposable
    {
        /// <summary>
        /// The file is read in the constructor, so isDone is true at once, unlike Unity, where the
        /// request completes in later frames.
        /// </summary>
        public bool isDone = true;
        public string text;
        public WWW(string url)
        {
            string[] parts = url.Substring("jar:file://".Length).Split("!/");
            text = File.ReadAllText(Path.Combine(parts[0], parts[1]));
        }
        /// <summary>The file is read whole in the constructor, so nothing is left to release.</summary>
        public void Dispose() { }
    }

    /// <summary>The leaderboard service: keeps the scores reported and prints them when shown.</summary>
    public static class Social
    {
        static readonly List<string> scores = new List<string>();
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add(board + ": " + score);
            Console.WriteLine("[leaderboard] reported " + score + " to " + board);
            callback?.Invoke(true);
        }
        public static void ShowLeaderboardUI() => Console.WriteLine("[leaderboard] shown: " + string.Join(", ", scores));
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the object with its children; references into the copied hierarchy point at the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only public fields are copied below; Unity also copies private fields marked
            // SerializeField.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (var pair in copies.Where(p => p.Key is Component).ToList())
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (Engine.Copy(f.GetValue(pair.Key), f.FieldType, copies, out object value))
                        f.SetValue(pair.Value, value);
            Engine.Wake(copy);
            return (T)copies[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            (copy as GameObject ?? ((Component)(Object)copy).gameObject).transform.position = position;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object obj) => (obj as GameObject ?? ((Component)obj).gameObject).transform.root.gameObject.kept = true;

        public static Object FindObjectOfType(Type type) =>
            Engine.Scene().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, asset;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !transform.root.gameObject.asset;

        /// <summary>
        /// OnEnable and OnDisable are never called in this stub, unlike Unity, which calls them
        /// when an object is shown or hidden.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type, bool wake = true)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            if (wake) Engine.Wake(this);
            return c;
        }

        /// <summary>
        /// A tag that no object has, defined or not, gives null here and an empty array below;
        /// Unity throws for a tag not defined in its settings.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            // Position follows only the parents' offsets and scales; this stub has no rotation,
            // which Unity also applies.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Divide(value - parent.position, parent.lossyScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position, scale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (!worldPositionStays) return;
            position = world;
            localScale = newParent == null ? scale : Divide(scale, newParent.lossyScale);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera and the rectangle's scale are ignored and the result is always true.
            // Unity projects through the camera and returns false when the point misses the
            // rectangle's plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            bounds.size = new Vector3(width, height, 0);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>The sound device: prints what would sound and knows whether music is playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, while in Unity it
        /// turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; Console.WriteLine("[sound] play " + clip?.name + (loop ? " (loop)" : "")); }
        public void Stop() { if (isPlaying) Console.WriteLine("[sound] stop " + clip.name); isPlaying = false; }
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] effect " + clip.name);
    }

    /// <summary>The host's side of the engine: scenes, frames and the calls Unity makes into the scripts.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static string nextScene;
        internal static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Builds a scene by name; the host registers it.</summary>
        public static Action<string> sceneBuilder;
        public static string sceneName { get; private set; }

        /// <summary>An object kept outside the scene, to be instantiated; its children are parented to it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        /// <summary>The loaded scene and what DontDestroyOnLoad kept, active objects only.</summary>
        public static IEnumerable<GameObject> Scene() => objects.Where(g => !g.destroyed && g.inScene && g.activeInHierarchy).ToList();

        /// <summary>One frame: Start for new behaviours, Update for all, then destroys and a scene load.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // Only Start and Update are called each frame; Unity also calls LateUpdate and
            // FixedUpdate.
            foreach (MonoBehaviour b in Live())
                if (!b.started && IsLive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in Live())
                if (b.started && IsLive(b)) Call(b, "Update");
            Input.EndFrame();
            EndOfFrame();
        }

        /// <summary>Destroys everything, kept objects too, as a fresh start of the program; unsaved PlayerPrefs are lost.</summary>
        public static void Reset()
        {
            doomed.AddRange(objects);
            nextScene = null;
            EndOfFrame();
            PlayerPrefs.Forget();
            Input.Release();
            Input.EndFrame();
        }

        static List<MonoBehaviour> Live() => behaviours.Where(IsLive).ToList();
        static bool IsLive(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        static void EndOfFrame()
        {
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject g) Kill(g);
                else
                {
                    var c = (Component)o;
                    c.gameObject.components.Remove(c);
                    Finish(c);
                }
            }
            if (nextScene == null) return;
            sceneName = nextScene;
            nextScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
            loading = true;
            sceneBuilder(sceneName);
            loading = false;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Wake(g);
        }

        static void Kill(GameObject g)
        {
            foreach (Transform child in g.transform) Kill(child.gameObject);
            g.transform.parent = null;
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) Finish(c);
        }

        static void Finish(Component c)
        {
            if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            c.destroyed = true;
            behaviours.Remove(c as MonoBehaviour);
        }

        /// <summary>Awake for each behaviour not yet awoken under an active object in the scene.</summary>
        internal static void Wake(GameObject g)
        {
            if (loading || g.destroyed || !g.inScene || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (Transform child in g.transform) Wake(child.gameObject);
        }

        /// <summary>Calls a script's method by name, private ones and those of its base classes too.</summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                methods[(type, name)] = m;
            }
            if (m != null && !c.destroyed) m.Invoke(c, args);
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.SetParent(parent, false);
            copies[source] = copy;
            foreach (Component c in source.components)
                copies[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType(), false);
            foreach (Transform child in source.transform) Clone(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>What Instantiate copies of a public field: values, strings, objects and arrays of them.</summary>
        internal static bool Copy(object value, Type type, Dictionary<Object, Object> copies, out object copy)
        {
            copy = value;
            if (value is Object o) copy = copies.TryGetValue(o, out Object mapped) ? mapped : o;
            else if (value is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++)
                    if (Copy(a.GetValue(i), type.GetElementType(), copies, out object e)) b.SetValue(e, i);
                copy = b;
            }
            else return value == null || type.IsValueType || value is string;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object not kept is destroyed and the named scene is built.</summary>
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}
