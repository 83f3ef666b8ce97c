// A plain stand-in for the Unity engine: resources, scenes, input, application paths and JSON, as
// the game's scripts call them. Members marked stand-in only are for a host that runs the scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance) =>
            assets.TryGetValue(path, out var a) && systemTypeInstance.IsInstanceOfType(a) ? a : null;

        /// <summary>Stand-in only: stores an asset; a GameObject becomes a prefab, kept out of the scene.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject g) Loop.MakePrefab(g);
            assets[path] = asset;
        }

        internal static void Clear() => assets.Clear();
    }

    public class AsyncOperation
    {
        internal int buildIndex;
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        static string path;

        /// <summary>A folder under the user's local application data, created when missing; the setter is stand-in only.</summary>
        public static string persistentDataPath
        {
            get
            {
                var p = path ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(p);
                return p;
            }
            set => path = value;
        }

        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>Stand-in only: holds or releases a button; Down or Up is true in the next frame.</summary>
        public static void SetButton(string buttonName, bool pressed)
        {
            if (pressed ? held.Add(buttonName) : held.Remove(buttonName)) (pressed ? down : up).Add(buttonName);
        }

        /// <summary>Stand-in only.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Stand-in only.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) keys.Add(key);
            else keys.Remove(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            keys.Clear();
            axes.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>Raised at the end of the frame after a load, once the old scene's objects are gone.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Loop.load = new AsyncOperation { buildIndex = sceneBuildIndex };

        public static Scene GetActiveScene() => active;

        internal static void Loaded(int buildIndex)
        {
            active = new Scene { buildIndex = buildIndex };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            sceneLoaded = null;
            active = default;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
