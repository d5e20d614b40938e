// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only what the scripts call, and Host, which plays frames as Unity does.
// What a player would see or hear and isn't a Text is written out with Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static List<Object> all = new List<Object>();
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal static bool Under(GameObject g, GameObject root)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
                if (t.gameObject == root)
                    return true;
            return false;
        }

        // copies the whole hierarchy and points references inside the copy at the copy
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject root = Owner(original);
            var map = all.Where(o => Under(Owner(o), root)).ToDictionary(o => o, o => (Object)o.MemberwiseClone());
            foreach (Object copy in map.Values)
            {
                for (Type t = copy.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(copy);
                        if (v is Object o && map.ContainsKey(o))
                            f.SetValue(copy, map[o]);
                        else if (v is Object[] a)
                        {
                            a = (Object[])a.Clone();
                            for (int i = 0; i < a.Length; i++)
                                if (a[i] != null && map.ContainsKey(a[i]))
                                    a[i] = map[a[i]];
                            f.SetValue(copy, a);
                        }
                    }
                if (copy is MonoBehaviour b)
                    b.started = false;
                all.Add(copy);
            }
            GameObject clone = (GameObject)map[root];
            clone.name += "(Clone)";
            clone.transform.parent = null;
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            Owner(clone).transform.position = position;
            Owner(clone).transform.rotation = rotation;
            return clone;
        }

        public static Object[] FindObjectsOfType(Type type) => all.Where(o => type.IsInstanceOfType(o) && Owner(o).activeInHierarchy).ToArray();

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        /// <summary>
        /// The whole GameObject that owns obj and everything under it is destroyed in this stub,
        /// even when obj is a single component, unlike Unity, which then removes only that
        /// component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            MonoBehaviour.Later(null, t, () =>
            {
                foreach (Object o in all.Where(o => Under(Owner(o), Owner(obj))).ToList())
                {
                    o.destroyed = true;
                    all.Remove(o);
                }
            });
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        bool active = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => all.OfType<Component>().Where(c => c.gameObject == this).OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => all.OfType<Component>().FirstOrDefault(c => c.gameObject == this && type.IsInstanceOfType(c));

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this, name = name };
            all.Add(c);
            return c;
        }

        /// <summary>
        /// Only an exact name is matched in this stub, unlike Unity, which also takes a path such
        /// as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) => all.OfType<GameObject>().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => all.OfType<GameObject>().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        // calls the method on each MonoBehaviour of the object
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in all.OfType<MonoBehaviour>().Where(c => c.gameObject == this).ToList())
            {
                MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
                received |= m != null;
            }
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
        public void SetParent(Transform p, bool worldPositionStays = true) => parent = p;
        List<Transform> children => all.OfType<Transform>().Where(t => t.parent == this).ToList();
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        static List<(MonoBehaviour owner, float due, Action act)> timed = new List<(MonoBehaviour, float, Action)>();

        internal static void Later(MonoBehaviour owner, float delay, Action act) => timed.Add((owner, Time.time + delay, act));

        // runs what is due; what a destroyed object left ends with it
        internal static void RunDue()
        {
            var due = timed.FindAll(t => t.due <= Time.time);
            timed.RemoveAll(t => t.due <= Time.time);
            foreach (var t in due)
                if (t.owner is null || t.owner)
                    t.act();
        }

        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        /// <summary>
        /// A coroutine here keeps running while its object is inactive and stops only when the
        /// object is destroyed, unlike Unity, which stops it on deactivation; a plain yield started
        /// during Update also resumes in the same frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Later(this, routine.Current is WaitForSeconds w ? w.seconds : 0, () => StartCoroutine(routine));
        }

        public void Invoke(string methodName, float time) => Later(this, time, () => Call(methodName));
    }

    // not Unity's: what a host needs to play the scene's frames
    public static class Host
    {
        public const float Step = 1f / 64;

        public static void PressKey(KeyCode key) => Input.pressed = key;

        public static void Play(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0; n--)
            {
                Input.down = Input.pressed;
                Input.pressed = KeyCode.None;
                Time.deltaTime = Step * Time.timeScale;
                Time.time += Time.deltaTime;
                var live = Object.all.OfType<MonoBehaviour>().ToList();
                bool On(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
                foreach (MonoBehaviour b in live.Where(b => On(b) && !b.started))
                {
                    b.started = true;
                    b.Call("Start");
                }
                foreach (MonoBehaviour b in live.Where(b => On(b) && b.started))
                    b.Call("Update");
                MonoBehaviour.RunDue();
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public float drag;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component { }

    public class Canvas : Component { }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool muted;
        public bool mute
        {
            get => muted;
            set { muted = value; Debug.Log(value ? "Sound muted" : "Sound on"); }
        }
        /// <summary>
        /// A null clip throws here, unlike Unity, which plays nothing; the sound lines are also
        /// logged while muted.
        /// </summary>
        public void Play() => Debug.Log("Sound: " + clip.name);
        public void PlayOneShot(AudioClip c) => Debug.Log("Sound: " + c.name);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public static class Time
    {
        public static float timeScale = 1, time, deltaTime;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode down, pressed;
        public static bool GetKeyDown(KeyCode key) => key == down;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this run, unlike Unity, which saves them to disk between
        /// sessions.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Vibrate");
    }

    public static class Application
    {
        public static string loadedLevelName = "";

        // destroys every object of the scene, whose coroutines end with it
        public static void LoadLevel(string name)
        {
            Debug.Log("Load scene " + name);
            loadedLevelName = name;
            foreach (Object o in Object.all)
                o.destroyed = true;
            Object.all.Clear();
        }

        public static void OpenURL(string url) => Debug.Log("Open " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class LayerMask
    {
        static List<string> layers = new List<string> { "Default" };
        /// <summary>
        /// An unknown name is added as a new layer here, unlike Unity, which returns -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName))
                layers.Add(layerName);
            return layers.IndexOf(layerName);
        }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }
}
