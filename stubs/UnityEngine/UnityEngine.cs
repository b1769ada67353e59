// A plain stand-in for the Unity engine: it renders nothing. It keeps the state that the scripts
// read and write (objects, positions, texts, colours, cameras, stored preferences and the device's
// values) so that they run as in the player; example/ plays the engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 operator *(Vector3 v, float f)
        {
            return new Vector3(v.x * f, v.y * f, v.z * f);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r, g, b;
    }

    public class Object
    {
        // Takes the object out of its scene at once, so that GameObject.Find no longer finds it.
        public static void Destroy(Object obj)
        {
            GameObject.live.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        public readonly string name;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public static GameObject Find(string name)
        {
            return live.FirstOrDefault(o => o.name == name);
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public GUIText guiText
        {
            get { return GetComponent<GUIText>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string method)
        {
            SendMessage(method, null);
        }

        // Calls the public method on each component that has it; a value that comes as text, as
        // the phone app's messages do, is converted to the method's parameter type.
        public void SendMessage(string method, object value)
        {
            foreach (Component component in components)
            {
                var target = component.GetType().GetMethod(method);
                if (target == null)
                    continue;
                var parameters = target.GetParameters();
                object[] arguments = parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) };
                target.Invoke(component, arguments);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public GUIText guiText
        {
            get { return gameObject.guiText; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public void Translate(Vector3 translation)
        {
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360f, (eulerAngles.y + yAngle) % 360f, (eulerAngles.z + zAngle) % 360f);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Material
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Material material = new Material();
    }

    // Keeps its keys in PlayerPrefs.txt in the working directory, a line each, so that they
    // outlive a restart as on the phone.
    public static class PlayerPrefs
    {
        private const string path = "PlayerPrefs.txt";
        private static readonly Dictionary<string, string> keys = File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return keys.TryGetValue(key, out string value) ? value : "";
        }

        public static bool HasKey(string key)
        {
            return keys.ContainsKey(key);
        }

        public static void SetString(string key, string value)
        {
            keys[key] = value;
            Save();
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void DeleteAll()
        {
            keys.Clear();
            Save();
        }

        private static void Save()
        {
            File.WriteAllLines(path, keys.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        // Records the level asked for; example/ builds it at the end of the frame.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }
    }

    // The device's values, which example/ and the tests set.
    public static class Screen
    {
        public static int width, height;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        public static Vector3 acceleration;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
