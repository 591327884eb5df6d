// Stand-in for the Unity engine: assets (ScriptableObject, TextAsset, Texture, Sprite, AudioClip, Material, Shader), Resources and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.ApplyDefaults(so);
            return so;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text ?? ""; }
        public string text => content;
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(content);
        public override string ToString() => content;
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        /// <summary>
        /// format and mipChain are ignored.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public static Texture2D whiteTexture => new Texture2D(1, 1) { name = "white" };
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// Nothing is decoded. The method returns true for any non-empty data and leaves the size
        /// and pixels unchanged, where Unity decodes PNG or JPG data and resizes the texture to
        /// match.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public void Apply() { }
        public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
        internal override void OnCloned() { pixels = (Color[])pixels.Clone(); }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        /// <summary>
        /// The pivot is dropped and not stored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Find never returns null here, since any name gives a new Shader. Unity returns null for
        /// a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => Animator.StringToHash(name);
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            CopyPropertiesFromMaterial(source);
            shader = source.shader;
            name = source.name;
        }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public int renderQueue { get; set; } = 2000;

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetInt(string name, int value) => ints[name] = value;
        public int GetInt(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color v) ? v : Color.white;
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out Vector4 v) ? v : Vector4.zero;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture v) ? v : null;
        /// <summary>
        /// This is true only for names already set on this material. In Unity it also covers
        /// properties the shader declares.
        /// </summary>
        public bool HasProperty(string name) => floats.ContainsKey(name) || ints.ContainsKey(name) || colors.ContainsKey(name) || vectors.ContainsKey(name) || textures.ContainsKey(name);
        public void CopyPropertiesFromMaterial(Material m)
        {
            floats = new Dictionary<string, float>(m.floats);
            ints = new Dictionary<string, int>(m.ints);
            colors = new Dictionary<string, Color>(m.colors);
            vectors = new Dictionary<string, Vector4>(m.vectors);
            textures = new Dictionary<string, Texture>(m.textures);
        }
        internal override void OnCloned() => CopyPropertiesFromMaterial(this);
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".xml", ".txt", ".json", ".bytes", ".csv" };

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            // Only text files on disk are read. Every other type is never loaded from disk, and a
            // missing asset gives a placeholder rather than null as in Unity, unless TextAsset was
            // asked for.
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(path) };
                if (type == typeof(TextAsset)) return null;
            }
            // Missing art is a blank placeholder, the same object for the same path, as an asset is.
            if (placeholders.TryGetValue((path, type), out Object known) && known != null) return known;
            Object made = Blank(path, type);
            if (made != null) placeholders[(path, type)] = made;
            return made;
        }

        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        static Object Blank(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(GameObject) || type == typeof(Object)) return EngineLoop.MakePrefab(new GameObject(name));
            if (typeof(Component).IsAssignableFrom(type)) return EngineLoop.MakePrefab(new GameObject(name)).AddComponent(type);
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var blank = (Object)Activator.CreateInstance(type);
            blank.name = name;
            return blank;
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            // At most one asset is returned, the one at the path itself. Unity loads every asset
            // in the folder.
            T one = Load<T>(path);
            return one == null ? new T[0] : new[] { one };
        }
        /// <summary>
        /// Does nothing here.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        static string FindFile(string path)
        {
            var roots = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };
            for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
            {
                roots.Add(Path.Combine(d.FullName, "Resources"));
            }
            foreach (string root in roots)
            {
                foreach (string ext in textExtensions)
                {
                    string f = Path.Combine(root, path + ext);
                    if (File.Exists(f)) return f;
                }
            }
            return null;
        }
    }

    // Kept in a JSON file: env var PLAYERPREFS_FILE, default PlayerPrefs.json in the output folder.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static readonly object gate = new object();

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string f && f.Length > 0
            ? f : Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, JsonElement>();
                try
                {
                    if (File.Exists(FilePath))
                    {
                        values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? values;
                    }
                }
                catch (Exception e) { Console.Error.WriteLine("[PlayerPrefs] " + e.Message); }
                return values;
            }
        }

        static void Set(string key, object v)
        {
            lock (gate)
            {
                Values[key] = JsonSerializer.SerializeToElement(v);
                Save();
            }
        }

        /// <summary>
        /// Each setter rewrites the whole file at once. Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue)
        {
            lock (gate) return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue)
        {
            lock (gate) return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue)
        {
            lock (gate) return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }
        public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) { Values.Remove(key); Save(); } }
        public static void DeleteAll() { lock (gate) { Values.Clear(); Save(); } }
        public static void Save()
        {
            lock (gate)
            {
                if (values == null) return;
                try { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
                catch (Exception e) { Console.Error.WriteLine("[PlayerPrefs] " + e.Message); }
            }
        }
    }
}
