// Stand-in for the Unity engine (namespace UnityEngine): only the members that src/ and Player/
// call, each doing what Unity does with it. Unity itself does not run here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine types the game scripts use: objects keep plain component lists, and the
    /// scene loop reaches scripts by calling their methods by name through reflection.
    /// </summary>
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable call reaches the scripts, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Calls the method on every script of this object, as Unity's SendMessage.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Call(methodName, value);
            }
        }

        /// <summary>Finds an active object of the loaded scene by name.</summary>
        public static GameObject Find(string name)
        {
            return SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string name { get { return gameObject.name; } }
        public string tag { get { return gameObject.tag; } }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Calls the method by name after a delay in game time.</summary>
        public void Invoke(string methodName, float time)
        {
            SceneManager.invokes.Add((this, methodName, Time.time + time));
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
            {
                method.Invoke(this, args);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>Rotates by Euler angles in degrees, in local space.</summary>
        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>Rotation by Euler angles in degrees: z first, then x, then y, as in Unity.</summary>
        public static Quaternion Euler(Vector3 euler)
        {
            return Axis(0, euler.y, 0) * Axis(euler.x, 0, 0) * Axis(0, 0, euler.z);
        }

        static Quaternion Axis(float ax, float ay, float az)
        {
            double half = (ax + ay + az) * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax != 0 ? s : 0, ay != 0 ? s : 0, az != 0 ? s : 0, (float)Math.Cos(half));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, z, w);
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// A plain stored value with no physics step, so it never moves the object and gravity
        /// never changes it, unlike Unity's Rigidbody.
        /// </summary>
        public Vector3 velocity;
    }

    /// <summary>
    /// Nothing here raises OnTriggerEnter or OnTriggerExit, unlike Unity, where overlapping
    /// colliders do.
    /// </summary>
    public class Collider : Component
    {
    }

    public class Animator : Component
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        /// <summary>The key that went down this frame; the player sets it.</summary>
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool quitting;

        public static void Quit() { quitting = true; }

        /// <summary>Loads at the end of the frame; the load is ready at once, so progress reads as
        /// Unity's 0.9 (loaded, waiting for activation).</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            SceneManager.LoadScene(name);
            return new AsyncOperation { progress = 0.9f };
        }
    }

    public class AsyncOperation
    {
        public float progress;
        /// <summary>
        /// Ignored: the scene loads at the end of the frame anyway, unlike Unity, which holds the
        /// load at 0.9 until this is true.
        /// </summary>
        public bool allowSceneActivation;
    }

    /// <summary>Kept in a plain file in the working folder, so progress outlives a restart.</summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void Save()
        {
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
