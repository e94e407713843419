// Stand-in for the Unity engine's static services (Time, Screen, Input, GUI, Physics, Debug,
// Application, Random, Resources), with only the members that the game's scripts call, plus the
// setters that the host needs to play the engine's part. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// The host's finger: a new phase for the first touch, seen by the scripts in the next
        /// frame. Began and Moved become Stationary after that frame, and Ended lifts the finger.
        /// </summary>
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            Touch touch = new Touch();
            touch.phase = phase;
            touch.position = position;
            touches.Clear();
            touches.Add(touch);
        }

        internal static void EndFrame()
        {
            if (touches.Count == 0)
            {
                return;
            }
            Touch touch = touches[0];
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                touches.Clear();
                return;
            }
            touch.phase = TouchPhase.Stationary;
            touches[0] = touch;
        }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        /// <summary>
        /// What OnGUI drew in the last frame, in order.
        /// </summary>
        public static readonly List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            DrawTexture(position, image);
        }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider collider in Engine.Colliders())
            {
                if (Vector3.Distance(collider.transform.position, position) <= radius + collider.overlapRadius)
                {
                    found.Add(collider);
                }
            }
            return found.ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "Saves");

        /// <summary>
        /// There are no scenes to load: the request is printed.
        /// </summary>
        public static void LoadLevel(string name) { Debug.Log("LoadLevel " + name); }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// The host's prefab for a path: it leaves the scene and is only copied by Instantiate.
        /// </summary>
        public static GameObject Register(string path, GameObject prefab)
        {
            prefab.asset = true;
            prefabs[path] = prefab;
            return prefab;
        }

        /// <summary>
        /// A path that the host did not register is missing art: a blank object named after it.
        /// </summary>
        public static Object Load(string path)
        {
            GameObject prefab;
            if (!prefabs.TryGetValue(path, out prefab) || prefab == null)
            {
                prefab = Register(path, new GameObject(path));
            }
            return prefab;
        }

        public static void UnloadUnusedAssets()
        {
        }

        internal static void Clear() { prefabs.Clear(); }
    }
}
