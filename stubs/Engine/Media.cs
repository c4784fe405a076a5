// Stand-in for UnityEngine's media and device types: Sprite, Texture2D (pixels, bilinear, PNG through BigGustave),
// AudioSource/AudioClip (printing what plays), Camera, Renderer, SpriteRenderer, Animator, CanvasGroup,
// GUI/GUILayout/GUIText/GUITexture (no renderer), AndroidJavaClass/AndroidJavaObject, AssetBundle and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;
using StandIn;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        internal Sprite(string name) { this.name = name; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite(texture.name) { texture = texture, rect = rect, pivot = pivot };
        }
    }

    public enum TextureFormat { ARGB32, RGBA32, RGB24 }

    public class Texture2D : Object
    {
        Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }
        /// <summary>
        /// Always reports RGBA32 and ignores the format given to the constructor, whereas Unity's
        /// format property returns the format the texture was created with.
        /// </summary>
        public TextureFormat format { get { return TextureFormat.RGBA32; } }

        public Texture2D(int width, int height) { Resize(width, height); }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0) return Color.clear;
            // Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
            // according to the texture's wrap mode.
            return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        }

        public void SetPixel(int x, int y, Color c)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c;
        }

        // u, v in 0..1, interpolated between the four nearest pixels.
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            var bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            var top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(bottom, top, fy);
        }

        /// <summary>
        /// Does nothing, since GetPixel reads the same array that SetPixel writes; in Unity, pixel
        /// changes reach the GPU only through Apply.
        /// </summary>
        public void Apply() { }

        // Unity's rows go up from the bottom; PNG rows go down from the top.
        public bool LoadImage(byte[] data)
        {
            var png = Png.Open(data);
            Resize(png.Width, png.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var p = png.GetPixel(x, height - 1 - y);
                    pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var builder = PngBuilder.Create(Math.Max(width, 1), Math.Max(height, 1), true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var c = pixels[y * width + x];
                    builder.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, height - 1 - y);
                }
            using (var stream = new MemoryStream())
            {
                builder.Save(stream);
                return stream.ToArray();
            }
        }

        static byte Byte(float f) { return (byte)Math.Clamp((int)Math.Round(f * 255), 0, 255); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only logs and sets isPlaying, which then stays true until Pause or Stop and no sound is
        /// produced; in Unity it turns false when a non-looping clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Debug.Log("[Audio] play " + (clip == null ? "(no clip)" : clip.name));
        }

        public void Pause()
        {
            isPlaying = false;
            Debug.Log("[Audio] pause " + (clip == null ? "(no clip)" : clip.name));
        }

        public void Stop()
        {
            if (isPlaying) Debug.Log("[Audio] stop " + clip?.name);
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("[Audio] play " + (clip == null ? "(no clip)" : clip.name) + " once");
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);

        // The first active camera tagged MainCamera.
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public string state = string.Empty;
        public void Play(string stateName) { state = stateName; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    // No renderer: OnGUI is never called, these only keep what they are given.
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect area) { }
        public static void EndArea() { }
        public static void Label(string text) { }
        public static float HorizontalSlider(float value, float left, float right) { return Math.Clamp(value, left, right); }
    }

    public class GUIText : Behaviour
    {
        public int fontSize;
        public string text = string.Empty;
    }

    public class GUITexture : Behaviour
    {
        public Texture2D texture;
        public Rect pixelInset;
    }

    // The Java bridge: answers as an Android phone would for the calls the game makes, printing each call.
    public class AndroidJavaObject
    {
        static Dictionary<string, object> answers = new Dictionary<string, object>
        {
            { "MANUFACTURER", "Google" }, { "getPackageName", "com.Zenrotro.Nora" }, { "versionName", "1.0" }, { "GET_ACTIVITIES", 1 },
        };

        readonly string className;

        /// <summary>
        /// The constructor arguments are ignored and no Java object is created, whereas Unity
        /// passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        protected T Answer<T>(string call, string member, object[] args)
        {
            Debug.Log("[Android] " + call + " " + className + "." + member + "(" + string.Join(", ", args) + ")");
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
            return answers.TryGetValue(member, out var value) ? (T)value : default(T);
        }

        public T Get<T>(string field) { return Answer<T>("get", field, new object[0]); }
        public T GetStatic<T>(string field) { return Answer<T>("get static", field, new object[0]); }
        public T Call<T>(string method, params object[] args) { return Answer<T>("call", method, args); }
        public void Call(string method, params object[] args) { Answer<object>("call", method, args); }
        public void CallStatic(string method, params object[] args) { Answer<object>("call static", method, args); }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // A bundle from the content server: a text file listing the asset names inside.
    public class AssetBundle : Object
    {
        internal string[] assets = new string[0];

        public T LoadAsset<T>(string assetName) where T : Object
        {
            if (!assets.Contains(assetName)) return null;
            return Resources.Load<T>(assetName);
        }

        /// <summary>
        /// The argument is ignored and only the bundle is marked destroyed, whereas Unity with true
        /// also destroys the assets loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    // file:// from disk; http(s) from the content-server stand-in: the folder WWW_ROOT (default: the server folder
    // copied beside the build from stubs/server), file <host>/<path>, query dropped. A missing file gives error.
    public class WWW : IDisposable
    {
        readonly string url;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        /// <summary>
        /// Always true because the constructor reads the whole file synchronously, whereas Unity's
        /// WWW downloads in the background and isDone starts false.
        /// </summary>
        public bool isDone { get { return true; } }
        public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }

        public WWW(string url)
        {
            this.url = url;
            var path = FilePath(url);
            if (path != null && File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "404 Not Found: " + url;
        }

        static string FilePath(string url)
        {
            if (url.StartsWith("file://")) return url.Substring("file://".Length);
            var uri = new Uri(url.Split('?')[0]);
            var root = Environment.GetEnvironmentVariable("WWW_ROOT");
            if (string.IsNullOrEmpty(root)) root = Path.Combine(AppContext.BaseDirectory, "server");
            return Path.Combine(root, uri.Host + uri.AbsolutePath);
        }

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(0, 0) { name = url };
                if (bytes != null) LoadImageIntoTexture(tex);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

        public AssetBundle assetBundle
        {
            get { return error != null ? null : new AssetBundle { name = url, assets = text.Split('\n').Select(l => l.Trim()).ToArray() }; }
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so each call reads the file again, unlike
        /// Unity's versioned cache.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public void Dispose() { }
    }
}
