// Stand-in for the rest of the Unity engine API the scripts call: Time, Application, PlayerPrefs
// (kept in a file across runs), Debug, AudioSource, Animation, Animator, Renderer, TextMesh,
// Texture2D, GUI, WWW and WWWForm (a real HTTP POST), NavMeshAgent, the Android bridge (no device
// here: it answers defaults) and Social (sign-in and leaderboards). Unity is the host and is not
// rebuilt; these are plain versions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = 0f;
            timeScale = 1f;
        }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Loads at the end of the frame: what DontDestroyOnLoad kept stays, the rest goes.</summary>
        public static void LoadLevel(string name) => Host.Load(name);
        public static void LoadLevelAsync(string name) => Host.Load(name);
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        /// <summary>Where the values are kept between runs; the host side may point it elsewhere.</summary>
        public static string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn", "PlayerPrefs.json");

        static Store Data => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        /// <summary>
        /// Each setter writes the whole store to disk at once, whereas Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Clear(key); Data.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Clear(key); Data.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Clear(key); Data.strings[key] = value; Save(); }

        static void Clear(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    public static class Debug
    {
        /// <summary>Everything logged since the last Host.Reset, for the host side to read.</summary>
        public static readonly List<string> messages = new List<string>();

        public static void Log(object message) => Write(message == null ? "Null" : message.ToString());
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception e) => Write("Exception: " + e);

        static void Write(string line)
        {
            messages.Add(line);
            Console.WriteLine(line);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Here isPlaying stays true until Stop, since no clip can run out; in Unity, a clip that
        /// does not loop ends and isPlaying turns false.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float length;
    }

    /// <summary>Named states in the order they were added; the playing one advances by its speed until an end.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationState playing;

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public bool isPlaying => playing != null;

        public void AddClip(AnimationClip clip, string newName) =>
            states.Add(new AnimationState { name = newName, length = clip.length });

        public bool Play() => states.Count > 0 && Play(states[0].name);

        public bool Play(string name)
        {
            playing = this[name];
            return playing != null;
        }

        public IEnumerator GetEnumerator() => states.GetEnumerator();

        void Update()
        {
            if (playing == null) return;
            playing.time += playing.speed * Time.deltaTime;
            if (playing.time <= 0f || playing.time >= playing.length)
            {
                playing.time = Mathf.Clamp(playing.time, 0f, playing.length);
                playing = null;
            }
        }
    }

    public class Animator : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture : Object { }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public int width { get; }
        public int height { get; }

        /// <summary>
        /// The format and mipmap arguments are ignored, so every texture is a bare array of
        /// colours.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        public void SetPixels(Color[] colors, int miplevel) => Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        /// <summary>
        /// This does nothing in the stub, whereas Unity uploads the changed pixels to the graphics
        /// card.
        /// </summary>
        public void Apply() { }
    }

    /// <summary>Draws nothing: it remembers what was drawn in this frame's OnGUI.</summary>
    public static class GUI
    {
        public static readonly List<(Rect rect, object content)> drawn = new List<(Rect, object)>();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
        public static void Box(Rect position, string text) => drawn.Add((position, text));
    }

    public sealed class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value) =>
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value));

        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    /// <summary>A real HTTP POST; a coroutine that yields it waits until it is done; Dispose releases its messages.</summary>
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool finished;
        HttpRequestMessage request;
        HttpResponseMessage response;

        public bool isDone => finished;
        public string text { get; private set; } = "";
        public string error { get; private set; }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
            foreach (DictionaryEntry h in headers)
            {
                if ((string)h.Key == "Content-Type") request.Content.Headers.TryAddWithoutValidation("Content-Type", (string)h.Value);
                else request.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
            }
            Send();
        }

        async void Send()
        {
            try
            {
                response = await client.SendAsync(request);
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            finished = true;
        }

        public void Dispose()
        {
            request.Dispose();
            response?.Dispose();
        }
    }

    /// <summary>Moves straight to its destination at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;

        void Update()
        {
            Vector3 to = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = to.magnitude <= step ? destination : transform.position + to.normalized * step;
        }
    }

    /// <summary>
    /// The Android bridge: there is no device here, so a call asked for an object answers a blank
    /// one and any other call answers its default.
    /// </summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName);

        protected static T Answer<T>(string name) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName);
    }

    /// <summary>The sign-in and leaderboard service: signed out until Authenticate, and it remembers what was reported.</summary>
    public static class Social
    {
        public sealed class LocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds at once here; in Unity, the platform's service answers
                // and may report failure.
                authenticated = true;
                callback(true);
            }
        }

        public static LocalUser localUser { get; private set; } = new LocalUser();
        public static readonly List<(string board, long score)> scores = new List<(string, long)>();
        public static readonly List<(string achievement, double progress)> progress = new List<(string, double)>();
        public static int boardsShown, achievementsShown;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated) scores.Add((board, score));
            callback(localUser.authenticated);
        }

        public static void ReportProgress(string achievement, double value, Action<bool> callback)
        {
            if (localUser.authenticated) progress.Add((achievement, value));
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI() { if (localUser.authenticated) boardsShown++; }
        public static void ShowAchievementsUI() { if (localUser.authenticated) achievementsShown++; }

        internal static void Reset()
        {
            localUser = new LocalUser();
            scores.Clear();
            progress.Clear();
            boardsShown = achievementsShown = 0;
        }
    }
}
