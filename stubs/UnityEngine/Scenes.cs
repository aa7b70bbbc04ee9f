// A stand-in for the Unity engine's UI, events, event system and scene loading. Not Unity itself.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class StandaloneInputModule : MonoBehaviour
    {
        public bool forceModuleActive;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static bool initialized;

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The first time, runs the game's BeforeSceneLoad methods; then replaces the scene with build's.</summary>
        public static void LoadScene(Assembly game, Action build)
        {
            if (!initialized)
            {
                initialized = true;
                var methods = game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
                foreach (var method in methods.Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
                {
                    method.Invoke(null, null);
                }
            }
            // This stub clears, rebuilds and raises sceneLoaded within the call. Unity finishes a
            // load on the next frame.
            Engine.scene.Clear();
            build();
            sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single);
        }
    }
}
