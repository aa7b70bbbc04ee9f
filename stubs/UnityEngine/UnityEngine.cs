// A stand-in for the Unity engine: the members the game and its host call, and the engine's own
// part (Engine) that runs frames; SceneManager.LoadScene loads a scene. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Engine keeps the scene as a list of GameObjects and runs a frame by reflection: it sets
    /// Time.time and the keys down, calls Start once and then Update on each enabled MonoBehaviour
    /// of an active object, then removes destroyed objects whose delay has passed; Click fires
    /// onClick only while an EventSystem is live.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        public static bool hasQuit { get; internal set; }

        /// <summary>Start once before the first Update, then Update, on each running script; then the destroys due.</summary>
        public static void Frame(float time, params KeyCode[] keys)
        {
            Time.time = time;
            Input.keys = keys;
            foreach (var behaviour in Running().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Running())
            {
                Call(behaviour, "Update");
            }
            foreach (var destroy in destroys.FindAll(d => d.due <= time))
            {
                scene.Remove(destroy.obj as GameObject);
                destroys.Remove(destroy);
            }
        }

        public static void Click(Button button)
        {
            if (Object.FindObjectOfType<EventSystem>() != null)
            {
                button.onClick.Invoke();
            }
        }

        internal static IEnumerable<Component> Live()
        {
            return scene.Where(o => o.activeSelf).SelectMany(o => o.components);
        }

        static MonoBehaviour[] Running()
        {
            return Live().OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }

    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// When the delay is due, only a GameObject leaves the scene; a destroyed component stays
        /// on its object, unlike Unity, which removes it.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Engine.destroys.Add((obj, Time.time + t));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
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

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public class Animator : Behaviour
    {
    }

    public enum KeyCode
    {
        Return, Space, Escape
    }

    public static class Input
    {
        internal static KeyCode[] keys = { };

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Submit" && GetKeyDown(KeyCode.Return);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets Engine.hasQuit, which the host's input loop checks before reading another
        /// line.
        /// </summary>
        public static void Quit()
        {
            Engine.hasQuit = true;
        }
    }

    public class Random
    {
    }

    public enum RuntimeInitializeLoadType
    {
        BeforeSceneLoad
    }

    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
        {
        }
    }
}
