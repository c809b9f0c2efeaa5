// Stand-in for the Unity engine (not Unity's code): coroutines, Instantiate's copy, input, logging,
// PlayerPrefs and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Runs coroutines after Update; each one ends with its object.</summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> all = new List<Coroutine>();

        internal static void Clear() => all.Clear();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            all.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || co.done)
            {
                Finish(co);
                return;
            }
            object y = co.routine.Current;
            co.waitFrame = Time.frameCount;
            if (y is WaitForSeconds w)
                co.waitUntil = Time.time + w.seconds;
            else if (y is IEnumerator nested)
                y = Start(co.owner, nested);
            co.waitFor = y;
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            all.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.waitFrame)
                return false;
            switch (co.waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= co.waitUntil - 1e-5f;
                case Coroutine nested:
                    return nested.done;
                default:
                    // Any other yielded value only waits one frame in this stub; in Unity,
                    // WaitForEndOfFrame and WaitForFixedUpdate resume at their own points in the
                    // frame.
                    return true;
            }
        }

        internal static void Tick()
        {
            foreach (Coroutine co in all.ToList())
            {
                if (co.done)
                    continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    Finish(co);
                    continue;
                }
                if (Ready(co))
                    Advance(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co)
        {
            if (co != null)
                Finish(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in all.Where(c => c.owner == (object)owner).ToList())
                Finish(co);
        }
    }

    /// <summary>
    /// Instantiate: copies the whole hierarchy with its components. Serialized fields are copied,
    /// and references into the copied hierarchy (also inside arrays, lists and serializable classes)
    /// point at the copies; the rest keep their initial values.
    /// </summary>
    internal static class Cloner
    {
        /// <summary>Under the parent with the original's local pose, else at pos and rot (or the
        /// original's world pose).</summary>
        internal static Object Instantiate(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;

            var map = new Dictionary<Object, Object>();
            GameObject clone;
            using (Engine.Suppress())
            {
                clone = CloneTree(src, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component)pair.Value, map);
                clone.name = src.name + "(Clone)";
                // Given a parent, this stub ignores pos and rot, so the clone keeps the original's
                // local pose. Unity's Instantiate with a position, rotation and parent places the
                // clone at that world pose instead.
                if (parent != null)
                {
                    clone.transform.SetParent(parent, false);
                }
                else
                {
                    clone.transform.localPosition = pos ?? src.transform.position;
                    clone.transform.localRotation = rot ?? src.transform.rotation;
                }
            }
            if (clone.activeInHierarchy)
                Engine.Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, src.transform.GetType());
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfFlag = src.activeSelfFlag;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPos = src.transform.localPos;
            dst.transform.localRot = src.transform.localRot;
            dst.transform.localScl = src.transform.localScl;
            foreach (Component c in src.components.Skip(1))
            {
                if (c.destroyed)
                    continue;
                Component copy = dst.AddComponentInternal(c.GetType(), false);
                if (c is Behaviour b)
                    ((Behaviour)copy).enabledFlag = b.enabledFlag;
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.destroyed)
                    continue;
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentRef = dst.transform;
                dst.transform.children.Add(childCopy.transform);
            }
            return dst;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool builtIn = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Attribute.IsDefined(f, typeof(NonSerializedAttribute)) || f.IsInitOnly)
                        continue;
                    bool copy = builtIn || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
                    if (copy && (builtIn || Serializable(f.FieldType)))
                        f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
            }
        }

        /// <summary>The kinds of value that Unity's serializer keeps in a prefab.</summary>
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract)
                return false;
            return t.IsValueType || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null string, array, list or serializable object stays null in the copy here.
            // Unity's serializer keeps no null for these, so a Unity copy holds an empty string,
            // an empty array or list, or a new instance.
            if (v == null || depth > 8)
                return v;
            if (v is Object o)
                return map.TryGetValue(o, out Object m) ? m : o;
            if (v is ICopyOnInstantiate c)
                return c.CopyFor(x => map.TryGetValue(x, out Object m) ? m : x);
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || typeof(Delegate).IsAssignableFrom(t))
                return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                    list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (t.IsValueType || t.GetCustomAttribute<SerializableAttribute>() != null)
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                // Inside a serializable class or struct, this stub copies every instance field,
                // including private and NonSerialized ones. Unity copies only the fields it would
                // serialize there, which are public or marked SerializeField.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }
    }

    /// <summary>Engine values that make their own copy when a hierarchy is instantiated.</summary>
    internal interface ICopyOnInstantiate
    {
        object CopyFor(Func<Object, Object> remap);
    }

    public enum KeyCode
    {
        Space = 32
    }

    /// <summary>
    /// Mouse buttons and keys as the start sets them: a change shows as Down or Up for exactly one
    /// frame, starting with the next frame.
    /// </summary>
    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] wanted = new bool[3];
        static readonly bool[] down = new bool[3];
        static readonly bool[] up = new bool[3];
        static readonly HashSet<KeyCode> keysWanted = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Host: press or release a mouse button from the next frame on.</summary>
        public static void SetMouseButton(int button, bool pressed) => wanted[button] = pressed;

        /// <summary>Host: press or release a key from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
                keysWanted.Add(key);
            else
                keysWanted.Remove(key);
        }

        internal static void Reset()
        {
            Array.Clear(held, 0, 3);
            Array.Clear(wanted, 0, 3);
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysWanted.Clear();
            keysHeld.Clear();
            keysDown.Clear();
        }

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                down[i] = wanted[i] && !held[i];
                up[i] = !wanted[i] && held[i];
                held[i] = wanted[i];
            }
            keysDown.Clear();
            foreach (KeyCode k in keysWanted)
                if (!keysHeld.Contains(k))
                    keysDown.Add(k);
            keysHeld.Clear();
            keysHeld.UnionWith(keysWanted);
        }

        internal static void EndFrame()
        {
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysDown.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed defaults that the host may set. In Unity, width and height are read-only
        /// and come from the actual display or window.
        /// </summary>
        public static int width { get; set; } = 750;
        public static int height { get; set; } = 1334;
    }

    public enum LogType { Error = 0, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Every log line, as it comes; the start prints them.</summary>
        public static event LogCallback logMessageReceived;

        public static bool isPlaying { get; internal set; }
        /// <summary>
        /// Settable here so a host can point it elsewhere; Unity's persistentDataPath is read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin");

        /// <summary>
        /// The stack trace passed on is always empty in this stub; Unity usually supplies one.
        /// </summary>
        internal static void Log(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString() ?? "Null", LogType.Log);
        public static void LogError(object message) => Application.Log(message?.ToString() ?? "Null", LogType.Error);
        public static void LogException(Exception e) => Application.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace, LogType.Exception);
    }

    /// <summary>Kept in a file in Application.persistentDataPath, written by Save and on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                // Changing persistentDataPath makes the next access drop unsaved values and read
                // that path's file instead. Unity keeps one store per application.
                if (loadedFrom != FilePath)
                    Reload();
                return values;
            }
        }

        /// <summary>Reads the file of the current persistentDataPath (a new launch).</summary>
        internal static void Reload()
        {
            values = new Dictionary<string, object>();
            loadedFrom = FilePath;
            if (!File.Exists(loadedFrom))
                return;
            foreach (string line in File.ReadAllLines(loadedFrom))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Uri.UnescapeDataString(parts[1]);
                string raw = Uri.UnescapeDataString(parts[2]);
                switch (parts[0])
                {
                    case "i": values[key] = int.Parse(raw, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "f": values[key] = float.Parse(raw, System.Globalization.CultureInfo.InvariantCulture); break;
                    default: values[key] = raw; break;
                }
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = Values.Select(kv =>
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string raw = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture);
                return kind + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(raw);
            });
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Resources
    {
        /// <summary>An asset that the start registered under the path, or a text file under a
        /// Resources folder; a component type gives that component of a registered prefab.</summary>
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (Engine.resources.TryGetValue(path, out Object asset))
            {
                if (type.IsInstanceOfType(asset))
                    return asset;
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
                    return go.GetComponent(type);
                return null;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string folder in Engine.ResourceFolders)
                {
                    string dir = Path.GetDirectoryName(Path.Combine(folder, path));
                    if (!Directory.Exists(dir))
                        continue;
                    // Any file named after the path's last part plus a dot counts, whatever its
                    // extension, and is read as text. Unity makes TextAssets only from its
                    // recognised text file types.
                    string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
                    if (file != null)
                        return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string name) => Engine.layers.TryGetValue(name, out int l) ? l : -1;
    }
}
