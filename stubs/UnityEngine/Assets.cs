// Stand-in for the Unity engine's assets and media (UnityEngine.Resources, TextAsset, Sprite, Texture,
// Texture2D, AudioClip, AudioSource, AudioListener, Animation, Animator, AnimationCurve): the members
// the project calls. Resources reads the Resources folder next to the build output; art and sound
// come as blank objects named after their files, a prefab from its plain file (PlainFiles.cs), and
// nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] texts = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly string[] images = { ".png", ".jpg", ".jpeg", ".psd", ".tga", ".bmp", ".gif", ".tif", ".tiff", ".exr", ".hdr" };
        static readonly string[] sounds = { ".wav", ".mp3", ".ogg", ".aif", ".aiff", ".m4a" };
        static Dictionary<string, string> files;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Resource paths (no extension, any case) to the files under <build output>/Resources.
        static Dictionary<string, string> Files
        {
            get
            {
                if (files != null) return files;
                files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string root = Path.Combine(AppContext.BaseDirectory, "Resources");
                if (Directory.Exists(root))
                    foreach (string file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                        if (!file.EndsWith(".meta"))
                            files.TryAdd(Path.ChangeExtension(Path.GetRelativePath(root, file), null).Replace('\\', '/'), file);
                return files;
            }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        static Object Load(string path, Type type)
        {
            if (!Files.TryGetValue(path.Trim('/'), out string file)) return null;
            string key = file + "|" + type.Name;
            if (loaded.TryGetValue(key, out Object asset)) return asset;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (texts.Contains(ext)) asset = new TextAsset(File.ReadAllBytes(file));
            else if (images.Contains(ext)) asset = type == typeof(Sprite) ? new Sprite() : (Object)new Texture2D();
            else if (sounds.Contains(ext)) asset = new AudioClip();
            else if (ext == ".prefab") asset = PlainFiles.ReadPrefab(file);
            else return null;
            asset.name = Path.GetFileNameWithoutExtension(file);
            if (!type.IsInstanceOfType(asset)) return null;
            return loaded[key] = asset;
        }

        // Everything of that type in the folder and below it (or the file itself).
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = path.Trim('/');
            return Files.Keys.Where(k => folder == "" || k.Equals(folder, StringComparison.OrdinalIgnoreCase) || k.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase))
                .Select(k => Load(k, typeof(T)) as T).Where(a => a != null).ToArray();
        }

        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest(Load(path)); }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        // A later load reads the file again.
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (string key in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList())
                loaded.Remove(key);
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] data) { this.data = data; }

        public byte[] bytes { get { return data; } }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;

        internal Sprite() { }

        public Texture2D texture { get { return m_Texture; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { m_Texture = texture }; }
    }

    public class Texture : Object
    {
        internal int m_Width, m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public enum TextureFormat { ARGB32, RGBA32 }

    // Pixels kept as 4 bytes each in the texture's format, the bottom row first as in the engine.
    public class Texture2D : Texture
    {
        byte[] data;
        readonly TextureFormat m_Format;

        internal Texture2D() : this(0, 0) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
            m_Format = textureFormat;
            data = new byte[width * height * 4];
        }

        public TextureFormat format { get { return m_Format; } }

        // Uploads to the graphics device; there is none.
        public void Apply() { }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                {
                    Color32 c = colors[j * blockWidth + i];
                    int at = ((y + j) * m_Width + x + i) * 4;
                    byte[] px = m_Format == TextureFormat.ARGB32 ? new[] { c.a, c.r, c.g, c.b } : new[] { c.r, c.g, c.b, c.a };
                    Array.Copy(px, 0, data, at, 4);
                }
        }

        // Nothing is drawn, so the screen read is blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int j = 0; j < (int)source.height && destY + j < m_Height; j++)
            {
                int width = Math.Min((int)source.width, m_Width - destX);
                if (width > 0) Array.Clear(data, ((destY + j) * m_Width + destX) * 4, width * 4);
            }
        }

        public byte[] EncodeToJPG()
        {
            byte[] rgba = Flip(data, m_Width, m_Height);
            if (m_Format == TextureFormat.ARGB32)
                for (int i = 0; i < rgba.Length; i += 4)
                {
                    byte a = rgba[i];
                    Array.Copy(rgba, i + 1, rgba, i, 3);
                    rgba[i + 3] = a;
                }
            using (MemoryStream jpg = new MemoryStream())
            {
                new ImageWriter().WriteJpg(rgba, m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, jpg, 75);
                return jpg.ToArray();
            }
        }

        public void LoadRawTextureData(byte[] data)
        {
            if (data.Length < this.data.Length) throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            Array.Copy(data, this.data, this.data.Length);
        }

        public byte[] GetRawTextureData() { return (byte[])data.Clone(); }

        // A downloaded PNG or JPEG; what does not decode gives an 8x8 texture, as in the engine.
        internal static Texture2D Decode(byte[] bytes)
        {
            try
            {
                ImageResult image = ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                return new Texture2D(image.Width, image.Height) { data = Flip(image.Data, image.Width, image.Height) };
            }
            catch (Exception) { return new Texture2D(8, 8); }
        }

        static byte[] Flip(byte[] pixels, int width, int height)
        {
            byte[] flipped = new byte[pixels.Length];
            for (int row = 0; row < height; row++)
                Array.Copy(pixels, row * width * 4, flipped, (height - 1 - row) * width * 4, width * 4);
            return flipped;
        }
    }

    // Blank clips: no sound, and no length.
    public class AudioClip : Object
    {
        internal AudioClip() { }
        internal float length { get { return 0f; } }
    }

    // Plays nothing; a clip counts as playing until its length has passed on the clock (or while
    // looping), and not while paused.
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop, m_PlayOnAwake = true;
        double startedAt, pausedAt;
        bool playing, paused;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Math.Clamp(value, 0f, 1f); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        public bool isPlaying
        {
            get { return playing && !paused && m_Clip != null && (m_Loop || Engine.time - startedAt <= m_Clip.length); }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startedAt = Engine.time;
        }

        public void Stop() { playing = paused = false; }

        public void Pause()
        {
            if (paused) return;
            paused = true;
            pausedAt = Engine.time;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startedAt += Engine.time - pausedAt;
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public class AnimationClip : Object
    {
        internal AnimationClip() { }
        public float length { get { return 0f; } }
    }

    public class AnimationState
    {
        public float speed { get; set; } = 1f;
    }

    // Its clips are blank: a state asked for by name exists, and a play lasts no time. The clip's
    // animation events (clipEvents, wired in a scene or prefab file) are raised on the frame after a
    // play, unless a state's speed of 0 holds the play; a disabled object stops its play. With
    // playAutomatically the clip plays when the object is enabled.
    public class Animation : Behaviour
    {
        static readonly List<Animation> playing = new List<Animation>();
        public bool playAutomatically;
        [SerializeField] Events.UnityEvent clipEvents = new Events.UnityEvent();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        double startedAt;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool Play()
        {
            startedAt = Engine.time;
            if (!playing.Contains(this)) playing.Add(this);
            if (!Engine.frameHooks.Contains(Advance)) Engine.frameHooks.Add(Advance);
            return true;
        }

        public void Rewind() { startedAt = Engine.time; }

        public bool isPlaying { get { return playing.Contains(this); } }

        static void Advance()
        {
            foreach (Animation a in playing.ToArray())
            {
                if (a.destroyed || !a.go.activeInHierarchy) playing.Remove(a);
                else if (Engine.time > a.startedAt && a.states.Values.All(s => s.speed != 0))
                {
                    playing.Remove(a);
                    a.clipEvents.Invoke();
                }
            }
        }
    }

    public struct AnimatorTransitionInfo
    {
        public float normalizedTime { get { return 0f; } }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get { return null; } }
    }

    // A blank controller: no transitions and no clips.
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
        public void SetTime(double time) { }
        public void Update(float deltaTime) { }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return default(AnimatorTransitionInfo); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
    }

    [Serializable]
    public class AnimationCurve { }
}
