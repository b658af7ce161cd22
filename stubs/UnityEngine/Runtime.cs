// Stand-in for Unity's runtime services (Time, Input, Application, Screen, GUI, Debug, yield
// instructions, inspector attributes). The host sets what the engine would: input, the loaded
// level, the screen size; Engine.Step advances the clocks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)now; } }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        // Set by the host for a frame.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static bool mouseButtonDown;

        public static float GetAxis(string axisName) { float value; return axes.TryGetValue(axisName, out value) ? value : 0f; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
    }

    public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        // The build index of the level the host built.
        public static int loadedLevel { get; set; }
        // The host's scene loader: handed the level's index, or the scene name of a finished async load.
        public static Action<string> loader;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            if (loader != null) loader(index.ToString());
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation operation = new AsyncOperation(levelName);
            Engine.operations.Add(operation);
            return operation;
        }
    }

    // Progress rises a tenth each frame; when done the scene goes to the host's loader.
    public class AsyncOperation
    {
        readonly string sceneName;
        int frames;
        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }
        public float progress { get { return Math.Min(1f, frames / 10f); } }
        public bool isDone { get { return frames >= 10; } }

        internal void Tick()
        {
            if (isDone) return;
            frames++;
            if (isDone && Application.loader != null) Application.loader(sceneName);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        // What OnGUI drew this frame, for the host to read.
        public static List<KeyValuePair<Rect, Texture2D>> drawn = new List<KeyValuePair<Rect, Texture2D>>();
        public static void DrawTexture(Rect position, Texture2D image) { drawn.Add(new KeyValuePair<Rect, Texture2D>(position, image)); }
    }

    public static class Debug
    {
        // The console, for the host to read.
        public static List<string> logs = new List<string>();
        public static void Log(object message) { logs.Add(Convert.ToString(message)); }
        public static void LogError(object message) { logs.Add("Error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
