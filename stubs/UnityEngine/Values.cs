// Stand-in for Unity's value types and static services: vectors, colours, time, the screen,
// PlayerPrefs, the log, resources, touches, web requests and the movie player. The host sets the
// screen, the touches and the data folder through Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        /// <summary>
        /// Euler keeps the three angles as given, so eulerAngles can read back negative or above
        /// 360; Unity's Quaternion stores the rotation, and its eulerAngles come back between 0 and
        /// 360.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0, 0, 0);
    }

    public struct Rect
    {
        /// <summary>
        /// The constructor ignores all four arguments and the struct keeps no fields, unlike
        /// Unity's Rect, which stores its position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Time
    {
        public static float fixedTime => Engine.frame * 0.02f;
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        static ScreenOrientation current;

        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }

        /// <summary>
        /// Turning the device swaps the sides when the new orientation does not fit the screen.
        /// </summary>
        public static ScreenOrientation orientation
        {
            get => current;
            set
            {
                current = value;
                if ((value == ScreenOrientation.LandscapeLeft) == (width < height)) (width, height) = (height, width);
            }
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;

        // Each value is kept as its type's letter, a colon and its text.
        internal static void Load()
        {
            var saved = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
            values = saved.ToDictionary(p => p.Key, p => p.Value[0] == 'i' ? int.Parse(p.Value.Substring(2)) : p.Value[0] == 'f' ? float.Parse(p.Value.Substring(2), CultureInfo.InvariantCulture) : (object)p.Value.Substring(2));
        }

        internal static void Save()
        {
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values.ToDictionary(p => p.Key, p => (p.Value is int ? "i:" : p.Value is float ? "f:" : "s:") + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = "data";
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Resources
    {
        /// <summary>
        /// The requested type is ignored here; Unity's overload returns only an asset of that type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => Engine.Load(path);
    }

    public class WaitForEndOfFrame { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static int touchCount => Engine.touches.Length;
        public static Touch GetTouch(int index) => Engine.touches[index];
    }

    /// <summary>
    /// Downloads its URL in the background. A failed request ends done with an empty body and an
    /// error.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;
        volatile int received;
        byte[] body = new byte[0];
        string failure;

        public WWW(string url) => Task.Run(() => Fetch(url));

        async Task Fetch(string url)
        {
            try
            {
                using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
                response.EnsureSuccessStatusCode();
                using var stream = await response.Content.ReadAsStreamAsync();
                var all = new MemoryStream();
                var buffer = new byte[65536];
                for (int n; (n = await stream.ReadAsync(buffer)) > 0; received += n) all.Write(buffer, 0, n);
                body = all.ToArray();
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            done = true;
        }

        public bool isDone => done;
        public int bytesDownloaded => received;
        public byte[] bytes => done ? body : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public string error => done ? failure : null;
        /// <summary>
        /// texture is always a new 0 by 0 Texture2D and never decodes the body, unlike Unity's WWW,
        /// which builds the texture from the downloaded image.
        /// </summary>
        public Texture2D texture => new Texture2D(0, 0);
    }

    public enum FullScreenMovieControlMode { Full, CancelOnInput }

    public enum FullScreenMovieScalingMode { AspectFit }

    /// <summary>
    /// There is no video device: playing a movie logs its address.
    /// </summary>
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) =>
            Console.WriteLine("PlayFullScreenMovie " + path);

        /// <summary>
        /// The colour and the scaling mode are dropped here, where Unity applies both to the movie
        /// player.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) =>
            PlayFullScreenMovie(path, bgColor, controlMode);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };

        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = new Color(0.2f, 0.2f, 0.2f);
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1);
        public Sprite sprite { get; set; }
    }
}
