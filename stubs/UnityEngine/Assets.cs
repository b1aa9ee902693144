// Stand-in for UnityEngine's assets (textures, sprites, materials, shaders, text) and Resources, which hands out blank placeholders for the missing art.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureFormat
    {
        ARGB32 = 5,
        RGBA32 = 4
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public sealed class Texture2D : Texture
    {
        private Color[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        /// <summary>
        /// The format, mip chain and linear flags are ignored and every texture is a bare colour
        /// array, unlike Unity, which builds the texture in the requested format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height) { }

        public void SetPixel(int x, int y, Color color) => _pixels[y * width + x] = color;

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where Apply uploads the pixels set since the
        /// last call to the graphics card.
        /// </summary>
        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot is dropped and the sprite keeps only its texture and rect, unlike Unity, where
        /// the pivot is stored and sets the sprite's origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, name = texture?.name };
    }

    public sealed class Shader : Object { }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var pair in source._textures) _textures[pair.Key] = pair.Value;
        }

        public Shader shader { get; set; }

        public void SetTexture(string name, Texture value) => _textures[name] = value;
    }

    public sealed class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    /// <summary>
    /// Loads from the Resources folders. This build carries no art, so each asked-for asset is a blank placeholder
    /// (the same one per path), except text assets, which are absent. A path loaded without a type is an audio clip
    /// under "Music/" or "Effects/", else a prefab.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> _loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path)
        {
            var audio = path.StartsWith("Music/", StringComparison.Ordinal) || path.StartsWith("Effects/", StringComparison.Ordinal);
            return Load(path, audio ? typeof(AudioClip) : typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (_loaded.TryGetValue((path, type), out var cached) && cached != null) return cached;
            var asset = Placeholders.Create(type, path);
            _loaded[(path, type)] = asset;
            return asset;
        }

        /// <summary>A folder holds one placeholder.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
            => Load(path, typeof(T)) is T asset ? new[] { asset } : new T[0];

        public static void UnloadAsset(Object assetToUnload)
        {
            // Any cached placeholder is dropped, prefabs and components included, so the next Load
            // makes a new one; Unity refuses GameObjects and components in UnloadAsset.
            foreach (var key in _loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToArray()) _loaded.Remove(key);
        }

        internal static void Reset() => _loaded.Clear();
    }

    /// <summary>Blank stand-ins for art that is not in this build.</summary>
    internal static class Placeholders
    {
        /// <summary>Seconds a placeholder audio clip lasts.</summary>
        public const float ClipLength = 1f;

        public static Object Create(Type type, string name)
        {
            var shortName = name.Substring(name.LastIndexOf('/') + 1);
            Object asset;
            if (type == typeof(TextAsset)) return null;
            if (type == typeof(Sprite)) asset = Sprite.Create(new Texture2D(4, 4) { name = shortName }, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(4, 4);
            else if (type == typeof(AudioClip)) asset = new AudioClip { length = ClipLength };
            else if (type == typeof(Shader)) asset = new Shader();
            else if (type == typeof(Material)) asset = new Material(new Shader());
            else if (type == typeof(GameObject)) asset = new GameObject(shortName, true) { _addsMissingComponents = true };
            else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return new GameObject(shortName, true) { _addsMissingComponents = true }.AddComponent(type);
            else return null;
            asset.name = shortName;
            return asset;
        }
    }

    /// <summary>A download started at construction; a coroutine yielding it resumes when it has finished.</summary>
    public sealed class WWW : CustomYieldInstruction
    {
        private static readonly System.Net.Http.HttpClient _client = new System.Net.Http.HttpClient();
        private readonly System.Threading.Tasks.Task<byte[]> _download;
        private Texture2D _texture;

        public WWW(string url)
        {
            this.url = url;
            _download = _client.GetByteArrayAsync(url);
        }

        public string url { get; }

        public bool isDone => _download.IsCompleted;

        public override bool keepWaiting => !isDone;

        public byte[] bytes => _download.IsCompletedSuccessfully ? _download.Result : new byte[0];

        /// <summary>The downloaded image as a blank texture, or null when the bytes are not a PNG, JPEG or GIF.</summary>
        public Texture2D texture
        {
            get
            {
                if (_texture != null) return _texture;
                var b = bytes;
                var isImage = b.Length >= 3 && ((b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N')
                                                || (b[0] == 0xFF && b[1] == 0xD8) || (b[0] == (byte)'G' && b[1] == (byte)'I' && b[2] == (byte)'F'));
                return isImage ? _texture = new Texture2D(4, 4) { name = url } : null;
            }
        }
    }

    /// <summary>Form fields sent url-encoded in a POST body.</summary>
    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => _fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));

        public Dictionary<string, string> headers
            => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

        public byte[] data
            => System.Text.Encoding.UTF8.GetBytes(string.Join("&", _fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }
}
