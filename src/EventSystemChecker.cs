using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class EventSystemChecker : MonoBehaviour
{
    /// see https://forum.unity.com/threads/event-system-current-selected-gameobject-is-null-after-scene-reload.851338/#post-5672485

    public static EventSystem menuEventSystem;


    // this function will be called before the scene loads
    [UnityEngine.RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void InitSceneCallback()
    {
        // subscribe to the new scene load event
        SceneManager.sceneLoaded += SceneWasLoaded;
    }
    /// static callback for when the scene is loaded
    public static void SceneWasLoaded(Scene scene, LoadSceneMode mode)
    {
        // Runs after every scene load, so a scene without its own EventSystem still gets one and
        // UI input keeps working.
        menuEventSystem = FindObjectOfType<EventSystem>();
        if (menuEventSystem == null)
        {
            //create the EventSystem object
            var obj = new GameObject("EventSystem");
            menuEventSystem = obj.AddComponent<EventSystem>();
            var sip = obj.AddComponent<StandaloneInputModule>();
            // Keeps the module active even when it would not report itself ready, so input still
            // reaches the UI.
            sip.forceModuleActive = true;
            
        }
    }
}
