// Stand-in for the Unity engine: time, input, screen, raycasts, GUI buttons, saved preferences,
// the application and its build, web requests and coroutine waits. Not Unity's code: written from the scripts'
// calls. The device's side (touches, tilt, axes, screen size, network) is set by Host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static readonly List<Touch> nextTouches = new();
        internal static readonly Dictionary<string, float> axes = new();
        public static Vector3 acceleration;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest shown collider whose box the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (var gameObject in Host.objects)
            {
                if (!gameObject.activeInHierarchy) continue;
                foreach (var component in gameObject.components)
                {
                    if (component is not Collider collider) continue;
                    float distance = collider.bounds.Enter(ray);
                    if (distance >= 0 && distance <= nearest)
                    {
                        nearest = distance;
                        hitInfo.collider = collider;
                    }
                }
            }
            return hitInfo.collider;
        }
    }

    public static class GUI
    {
        /// <summary>True in the frame where a touch began inside the rect, counted from the top-left.</summary>
        public static bool Button(Rect position, Texture image, string tooltip) =>
            Array.Exists(Input.touches, touch => touch.phase == TouchPhase.Began
                && position.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)));
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> values = new();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() { }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    /// <summary>Opens and quits nothing: the host reads what was asked in Host.Log. It runs as the host sets platform.</summary>
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static void OpenURL(string url) => Host.Log.Add("url " + url);
        public static void Quit() => Host.Log.Add("quit");
    }

    /// <summary>A development build unless the host says otherwise.</summary>
    public static class Debug
    {
        public static bool isDebugBuild = true;
    }

    /// <summary>Makes no request: it fails while the host has set the network down.</summary>
    public class WWW
    {
        public WWW(string url) => error = Host.Online ? null : "Cannot resolve destination host: " + url;
        public string error { get; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
