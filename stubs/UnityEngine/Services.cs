// Stands in for Unity's engine (prefs, input, log, attributes, scene loading): not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => values[key] = value;

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll() => values.Clear();
    }

    /// <summary>The host sets the axes for the frames it runs.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public class SerializeField : System.Attribute
    {
    }

    public class RequireComponent : System.Attribute
    {
        public RequireComponent(System.Type type) { }
    }

    public class AsyncOperation
    {
        public float progress;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>There are no scene files: the host registers the code that builds each scene under its name.
    /// A load happens at the end of the frame: the current scene's objects are destroyed and the named one
    /// is built.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
        static Scene active;
        static string pending;
        static AsyncOperation operation;

        public static void Register(string sceneName, System.Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            operation = new AsyncOperation();
            return operation;
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            Engine.DestroyAll();
            active.name = pending;
            pending = null;
            builders[active.name]();
            operation.progress = 1;
        }
    }
}
