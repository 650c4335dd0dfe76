// Stand-in for the rest of the Unity engine that the game's scripts call: Time, PlayerPrefs (kept
// in memory for the process), Application, QualitySettings, Debug (to the console), Input (set by
// the host), Camera, RectTransformUtility, audio, animation and rendering components. There is no
// renderer, sound or animation here: these only keep the state that the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        /// <summary>Every saved key with its value, for the host to show.</summary>
        public static IEnumerable<KeyValuePair<string, int>> All => values;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static event Action quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>The host sets the mouse, the button press of this frame and the axes.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>The stand-in lays the on-screen controls out in screen units, one a pixel.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation = null) => true;
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Behaviour
    {
        Material ownMaterial;

        public Material material => ownMaterial ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }
}
