// Stand-in for the Unity engine: Resources, TextAsset, PlayerPrefs, Application, Screen, SystemInfo, Debug, JsonUtility, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
        public byte[] bytes { get { return m_bytes; } }
    }

    /// <summary>a TextAsset is read from &lt;ResourcesRoot&gt;/**/Resources/&lt;path&gt;.txt (.bytes, .json, .csv); anything else is a blank placeholder asset</summary>
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static readonly string[] textExts = { ".txt", ".bytes", ".json", ".csv" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (cache.TryGetValue((path, systemTypeInstance), out Object o) && o != null) return o;
            if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
            {
                string file = FindFile(path);
                if (file != null) return cache[(path, systemTypeInstance)] = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                if (systemTypeInstance == typeof(TextAsset)) return null;
            }
            // Unity returns null for a path with no asset. This stub returns null only when a
            // TextAsset is asked for. Any other type, and a plain Object with no text file, gets a
            // blank placeholder, and a plain Object is made as a GameObject.
            return Placeholder(path, systemTypeInstance);
        }
        /// <summary>a blank placeholder asset named after the path's last part, kept per path and type</summary>
        internal static Object Placeholder(string path, Type type)
        {
            if (type == typeof(Object)) type = typeof(GameObject);
            if (cache.TryGetValue((path, type), out Object o) && o != null) return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject))
            {
                GameObject go = new GameObject(name, true) { placeholder = true };
                foreach (Type script in EngineLoop.PrefabScripts.TryGetValue(path, out Type[] scripts) ? scripts : Type.EmptyTypes) go.GetComponent(script);
                o = go;
            }
            else if (typeof(Component).IsAssignableFrom(type)) o = new GameObject(name, true) { placeholder = true }.GetComponent(type);
            else if (!type.IsAbstract) { o = (Object)Activator.CreateInstance(type, true); o.name = name; }
            return cache[(path, type)] = o;
        }

        /// <summary>the Resources folders under ResourcesRoot, found once</summary>
        internal static List<string> folders;
        static string FindFile(string path)
        {
            string root = EngineLoop.ResourcesRoot;
            if (folders == null)
                folders = root != null && Directory.Exists(root)
                    ? Directory.EnumerateDirectories(root, "Resources", SearchOption.AllDirectories).OrderBy(d => d, StringComparer.Ordinal).ToList()
                    : new List<string>();
            foreach (string dir in folders)
                foreach (string ext in textExts)
                {
                    string f = Path.Combine(dir, path + ext);
                    if (File.Exists(f)) return f;
                }
            return null;
        }
    }

    /// <summary>bundle files are not here: a bundle holds the one asset it is made with (Unity makes them from files)</summary>
    public class AssetBundle : Object
    {
        public AssetBundle(Object mainAsset) { this.mainAsset = mainAsset; }
        public Object mainAsset { get; private set; }
        /// <summary>
        /// Unload(false) does nothing in this stub, and Unload(true) only marks the one main asset
        /// destroyed. Unity frees the bundle's data in both cases.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { if (unloadAllLoadedObjects && mainAsset != null) mainAsset.destroyed = true; }
    }

    /// <summary>kept in &lt;persistentDataPath&gt;/PlayerPrefs.json, loaded on first use, written on each Set and Save</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> prefs;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, JsonElement> Prefs
        {
            get
            {
                if (prefs == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    prefs = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, JsonElement>();
                }
                return prefs;
            }
        }
        /// <summary>
        /// Each Set writes the whole file at once in this stub. Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Prefs[key] = JsonSerializer.SerializeToElement(value); Save(); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string persistent;
        /// <summary>
        /// platform, isEditor and internetReachability are plain settable values with fixed
        /// defaults in this stub. In Unity they are read-only and report the running device.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor { get; set; }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>a setting; default &lt;local app data or /tmp&gt;/unity-standin</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    persistent = Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, "unity-standin");
                }
                return persistent;
            }
            set { persistent = value; }
        }
        public static string dataPath { get { return EngineLoop.ResourcesRoot; } }
        public static string streamingAssetsPath { get { return Path.Combine(EngineLoop.ResourcesRoot ?? ".", "StreamingAssets"); } }
        /// <summary>the level last loaded (LoadLevel, or an async load once it activates)</summary>
        public static string loadedLevelName { get; private set; } = "";

        /// <summary>records the name and raises EngineLoop.LevelLoaded (there are no scenes to load)</summary>
        public static void LoadLevel(string name) { loadedLevelName = name; EngineLoop.OnLevelLoaded(name); }
        /// <summary>progress 0.9 until allowSceneActivation; then the level loads at the next frame</summary>
        public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.Pending(new AsyncOperation { isDone = false, onDone = () => LoadLevel(name) }); }
        /// <summary>
        /// The URL is only logged in this stub, unlike Unity, which hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>sets quitRequested; the start ends its loop on it</summary>
        public static void Quit() { quitRequested = true; }
        public static bool quitRequested;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is a settable fixed value in this stub. Unity's Screen.width and height are
        /// read-only and give the current resolution.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class SystemInfo
    {
        /// <summary>stable for a machine: derived from its name</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
        /// <summary>
        /// This stub always returns this fixed text, where Unity reports the actual device model.
        /// </summary>
        public static string deviceModel { get { return "Stand-in Device"; } }
    }

    /// <summary>everything to standard error (standard output is the screen the start prints); EngineLoop.ShowLog silences Log</summary>
    public static class Debug
    {
        public static void Log(object message) { if (EngineLoop.ShowLog) Console.Error.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
        /// <summary>
        /// The body is empty, so nothing is drawn, unlike Unity, which draws the line in the Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    /// <summary>System.Text.Json with fields included</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// With these options, public properties and public fields are serialized, and private
        /// fields marked SerializeField are left out. Unity's JsonUtility does the opposite for
        /// both: it serializes public and SerializeField fields and ignores properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>a real HTTP GET (or POST of a form) on a background task; yield it to wait</summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] m_bytes = new byte[0];

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    m_bytes = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception ex) { error = ex.Message; }
            });
        }
        public bool isDone { get { return task.IsCompleted; } }
        public string error { get; private set; }
        public string text { get { return isDone ? Encoding.UTF8.GetString(m_bytes) : ""; } }
        public override bool keepWaiting { get { return !isDone; } }
    }
}
