// Stand-in for the engine's runtime services: Time, Input, Application (scene loads), Resources,
// Debug, SystemInfo, yield instructions and the blank components that prefabs and scenes carried.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Engine.time; } }
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        public static float realtimeSinceStartup { get { return Engine.time; } }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        static Vector3? tap, nextTap;

        /// <summary>A screen tap: reported by GetMouseButtonDown(0) and mousePosition for one frame.</summary>
        public static void Tap(float x, float y) { nextTap = new Vector3(x, y, 0); }

        internal static void BeginFrame()
        {
            tap = nextTap;
            nextTap = null;
            if (tap.HasValue) mousePosition = tap.Value;
        }

        /// <summary>
        /// Only button 0 ever reports a press here, and only in the frame that took a queued Tap;
        /// Unity reads the real mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && tap.HasValue; }
        public static Vector3 mousePosition { get; private set; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// Progress starts at 0.9 here, while Unity's climbs from 0 as the scene loads.
        /// </summary>
        internal AsyncOperation() { progress = 0.9f; }
        internal void Finish() { isDone = true; progress = 1f; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>The load happens at the end of the frame, as in the engine.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.pendingScene = name;
            Engine.pendingAsync = op;
            return op;
        }

        /// <summary>
        /// Only logs the address, where Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "device-" + Environment.MachineName; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A yield that waits while Waiting is true (a request in flight).</summary>
    public abstract class CustomYield : YieldInstruction
    {
        internal abstract bool Waiting { get; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root()
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        /// <summary>Xml/...: the file under Resources/. Anything else: a blank placeholder named after the path.</summary>
        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue(path, out Object found)) return found;
            Object asset;
            string file = Path.Combine(Root(), path + ".xml");
            if (path.StartsWith("Xml/"))
            {
                if (!File.Exists(file)) return null;
                asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            else if (type != null && typeof(Object).IsAssignableFrom(type) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = path.Split('/').Last();
            }
            else
            {
                // Unlike Unity, which gives null for a path with no asset, any path outside Xml/
                // gives a blank placeholder here, cached like a real asset.
                GameObject prefab = new GameObject(path.Split('/').Last(), false) { asset = true };
                Engine.PrefabBuilder?.Invoke(path, prefab);
                asset = prefab;
                if (type != null && typeof(Component).IsAssignableFrom(type)) asset = ((GameObject)asset).AddComponent(type);
            }
            loaded[path] = asset;
            return asset;
        }

        /// <summary>
        /// Does nothing here; Unity unloads the assets nothing references and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    // Blank components that the missing scenes and prefabs carried.
    public class Collider : Component { }
    public class BoxCollider : Collider { public Vector3 size; }
}
