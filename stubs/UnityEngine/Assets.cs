// Stand-in for the Unity engine (UnityEngine): assets (Resources, TextAsset, ScriptableObject, textures, sprites, fonts, audio), PlayerPrefs, Animator and Rigidbody.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    // Assets come from the Resources folder beside the assemblies: a file whose name, less its
    // extension, is the path's last part. A loaded asset stays the same instance while it is in use.
    public static class Resources
    {
        static readonly Dictionary<(string, Type), WeakReference<Object>> loaded = new Dictionary<(string, Type), WeakReference<Object>>();
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        public static T Load<T>(string path) where T : Object
        {
            var key = (path, typeof(T));
            if (loaded.TryGetValue(key, out var weak) && weak.TryGetTarget(out Object cached) && cached != null) return (T)cached;
            string file = Find(path, typeof(ScriptableObject).IsAssignableFrom(typeof(T)) ? ".json" : null);
            Object asset = file == null ? null : Create(typeof(T), file);
            if (asset == null) return null;
            asset.name = Path.GetFileNameWithoutExtension(file);
            loaded[key] = new WeakReference<Object>(asset);
            return (T)asset;
        }

        // Player.Reset starts the next run with nothing loaded.
        internal static void Reset() { loaded.Clear(); }

        /// <summary>
        /// Unity's version returns an AsyncOperation; this one runs at once, forcing a garbage
        /// collection and dropping cache entries whose asset has been collected.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
            GC.Collect();
            foreach (var entry in new List<KeyValuePair<(string, Type), WeakReference<Object>>>(loaded))
                if (!entry.Value.TryGetTarget(out _)) loaded.Remove(entry.Key);
        }

        static string Find(string path, string extension)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path) && (extension == null || Path.GetExtension(f) == extension)) return f;
            return null;
        }

        static Object Create(Type type, string file)
        {
            if (type == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file));
            // The audio file is never read, so the clip holds no audio.
            if (type == typeof(AudioClip)) return new AudioClip();
            if (type == typeof(Font)) return new Font();
            if (type == typeof(Sprite))
            {
                var texture = new Texture2D(0, 0);
                texture.LoadImage(File.ReadAllBytes(file));
                return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
            }
            // Other types, such as GameObject, load as null here, where Unity loads them.
            if (!typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var asset = (Object)Activator.CreateInstance(type);
            // Only public fields are set from the JSON; Unity also fills private fields marked
            // [SerializeField].
            JsonObject values = JsonNode.Parse(File.ReadAllText(file)).AsObject();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (values.TryGetPropertyValue(field.Name, out JsonNode value))
                    field.SetValue(asset, value.Deserialize(field.FieldType, json));
            return asset;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public enum TextureFormat { DXT5 }

    public enum FilterMode { Bilinear }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public int anisoLevel { get; set; } = 1;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format, mipmap and linear arguments are ignored.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height) { }

        // No pixels are decoded: a PNG only gives the texture its size, read from the IHDR chunk.
        public bool LoadImage(byte[] data)
        {
            byte[] header = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 };
            // Unity's LoadImage also reads JPG; here anything but a PNG header returns false and
            // leaves the size unchanged.
            if (data == null || data.Length < 24 || !data.AsSpan(0, 16).SequenceEqual(header)) return false;
            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }
    }

    public class Sprite : Object
    {
        Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot and pixelsPerUnit are ignored, while Unity keeps both on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, rect = rect };
    }

    public class Font : Object { }

    public class AudioClip : Object { }

    // Plays nothing aloud; it keeps the state a script can read.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float m_Volume = 1f;
        [NonSerialized] bool playing, paused;
        [NonSerialized] int oneShotFrame = -1;

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool isPlaying => playing || oneShotFrame == Engine.frame;

        public void Play() { playing = clip != null; paused = false; }
        public void Pause() { paused = playing; playing = false; }
        public void UnPause() { playing |= paused; paused = false; }
        public void Stop() { playing = paused = false; }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) Debug.LogError("PlayOneShot: no clip given.");
            else oneShotFrame = Engine.frame; // the clips are empty: a one-shot plays out with its frame
        }
    }

    // No animation is played here.
    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public class Rigidbody : Component
    {
        [NonSerialized] bool sleeping;

        public void WakeUp() { sleeping = false; }
        public void Sleep() { sleeping = true; }
        public bool IsSleeping() => sleeping;
    }

    // Kept as one JSON object of int values in a file under Application.persistentDataPath; each
    // call reads it there, so another path or a removed file is seen at once.
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Read() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            // The file is rewritten on every SetInt; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static void DeleteAll() { File.Delete(FilePath); }
    }
}
