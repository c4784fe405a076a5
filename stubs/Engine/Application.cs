// Stand-in for UnityEngine's Application, Time, Input, Screen, Debug, PlayerPrefs, SystemInfo, Caching, Resources,
// TextAsset, the attributes and SceneManagement.SceneManager, on this machine instead of a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        // UNITY_PERSISTENT_DATA_PATH, or a folder in the user's local data.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Nora");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Always Android in this stub, so SocialSend uses its Android URL; Unity reports the
        /// platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate;
        public static string loadedLevelName { get { return Engine.loadedScene; } }

        public static void LoadLevel(string name) { Engine.RequestScene(name); }

        /// <summary>
        /// Only logs here; Unity opens the URL in the browser or store app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }

        public static void Quit()
        {
            Engine.QuitRequested = true;
            Debug.Log("[Application] quit");
        }

        // No renderer: a blank PNG of the screen's size.
        public static void CaptureScreenshot(string fileName)
        {
            // Writes a blank PNG before returning, so the file exists at once; Unity writes the
            // capture later, after the frame renders.
            var path = Path.IsPathRooted(fileName) ? fileName : Path.Combine(persistentDataPath, fileName);
            File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
            Debug.Log("[Screenshot] " + path);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    // Nothing sets these: the host passes touches in as messages, so the position stays (0,0) and no button is down.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 1136;
        public static bool fullScreen;

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        public static void LogException(Exception e) { Console.WriteLine("[Exception] " + e); }
    }

    // Kept in a JSON file in persistentDataPath.
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }
    }

    public static class SystemInfo
    {
        // The device's id: this machine and user, so it stays the same for a data path and for a new install.
        public static string deviceUniqueIdentifier
        {
            get { return StringHash(Environment.MachineName + "/" + Environment.UserName); }
        }

        static string StringHash(string s)
        {
            var hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(s));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }

    public static class Caching
    {
        public static bool CleanCache()
        {
            Debug.Log("[Caching] cache cleaned");
            return true;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Resources: TextAssets from the .txt files, prefabs from the .prefab files under Resources/ beside the build;
    // no art ships, so sprites, textures and audio clips are blank placeholders named after their path.
    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            var key = type.Name + ":" + path;
            if (loaded.TryGetValue(key, out var cached)) return cached;
            Object found = null;
            var file = Path.Combine(Root, path);
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab"))
                found = Prefab.Load(File.ReadAllText(file + ".prefab"));
            else if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
                found = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            else if (type == typeof(Sprite)) found = new Sprite(path);
            else if (type == typeof(Texture2D)) found = new Texture2D(1, 1) { name = path };
            else if (type == typeof(AudioClip)) found = new AudioClip { name = path };
            return loaded[key] = found;
        }

        // A sliced sprite sheet: blank slices named <path>_0.. (no art ships, so four of them).
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Enumerable.Range(0, 4).Select(i => Load<T>(path + "_" + i)).ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame.
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
