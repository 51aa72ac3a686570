// A stand-in for the Unity engine that renders and plays nothing: it holds the loaded scene's
// objects, calls the scripts' Awake, Start, Update and OnDestroy (at a scene's unload), and loads
// scenes built in code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames of the loaded scene.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> Objects = new List<GameObject>();
        /// <summary>
        /// The script execution order: scripts with a higher number run later; the others are 0.
        /// </summary>
        public static Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

        public static void Frame(float deltaTime)
        {
            if (SceneManager.requested != null)
            {
                foreach (Component component in Objects.SelectMany(o => o.components))
                {
                    Call(component, "OnDestroy");
                }
                Objects.Clear();
                SceneManager.loaded = SceneManager.requested;
                SceneManager.requested = null;
                SceneManager.scenes[SceneManager.loaded]();
            }
            Time.deltaTime = deltaTime;
            List<Component> components = Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OrderBy(c => ExecutionOrder.GetValueOrDefault(c.GetType())).ToList();
            foreach (Component component in components.Where(c => !c.started))
            {
                component.started = true;
                Call(component, "Start");
            }
            foreach (Component component in components)
            {
                if (component.gameObject.activeSelf && Objects.Contains(component.gameObject))
                {
                    Call(component, "Update");
                }
            }
        }

        internal static void Call(Component component, string method)
        {
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Object
    {
        public static void Destroy(GameObject obj)
        {
            // Removes the object at once and calls no OnDestroy, unlike Unity, which destroys it
            // after the current update loop and calls OnDestroy; here OnDestroy runs only when a
            // scene is unloaded.
            Engine.Objects.Remove(obj);
        }

        /// <summary>
        /// parent is ignored, unlike Unity, which makes the clone its child.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                // A shallow copy: fields that point at the original's own components still point
                // there, whereas Unity remaps them to the clone's.
                copy.Attach((Component)component.MemberwiseClone());
            }
            return copy;
        }

        public static T FindObjectOfType<T>()
        {
            return Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag;
        public bool activeSelf = true;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            component.started = false;
            components.Add(component);
            if (activeSelf)
            {
                Engine.Call(component, "Awake");
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only sets the flag: a component added while inactive never gets Awake, while Unity
            // calls it on the first activation.
            activeSelf = value;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Writes to Unity's log, here standard error, not to the screen.
        /// </summary>
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public enum Space
    {
        World
    }

    public struct Quaternion
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    public class AudioSource : Component
    {
        public int plays;

        public void Play()
        {
            // Only counts calls, unlike Unity, which plays the clip.
            plays++;
        }
    }

    public class AudioListener : Component
    {
        public static float volume = 1;
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build settings: each scene that can be loaded, by name, with the code that builds it.
        /// </summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string loaded;
        internal static string requested;

        /// <summary>
        /// The scene is built at the start of the next frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            requested = name;
        }
    }
}
