// Stand-in for Unity's assets and built-in components (textures, sprites, sounds, fonts,
// renderers, particles, colliders, the camera, the audio source): they keep their state and draw
// or play nothing; a played sound goes to the engine's output.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Format and mipmap are ignored; Unity would create the texture in that format, with or
        /// without mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>There is no drawn screen: reading it leaves the texture blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        /// <summary>
        /// Unity uploads changed pixels to the graphics card here; this does nothing.
        /// </summary>
        public void Apply() { }

        /// <summary>A real PNG of this texture's size, blank (opaque black) pixels.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            var row = new byte[1 + width * 3];
            for (int y = 0; y < height; y++) raw.Write(row, 0, row.Length);
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, width); BigEndian(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        internal static Texture2D FromPNG(byte[] bytes, string name)
        {
            if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return null;
            return new Texture2D(ReadBigEndian(bytes, 16), ReadBigEndian(bytes, 20)) { name = name };
        }
        static int ReadBigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
        static void BigEndian(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        /// <summary>
        /// Always the whole texture; a Unity sprite's rect is its own area, which may be only part
        /// of the texture.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
    }

    public class AudioClip : Object { }
    public class Font : Object { }
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material instanceMaterial;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        /// <summary>
        /// The first read makes a new white material; Unity's gives a per-renderer copy of the
        /// shared material.
        /// </summary>
        public Material material { get { return instanceMaterial ?? (instanceMaterial = new Material()); } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class ParticleSystem : Component
    {
        public float emissionRate { get; set; }
        public Color startColor { get; set; } = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Null until something sets it; Unity's is read-only and finds the enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public CameraClearFlags clearFlags { get; set; }
        public Color backgroundColor { get; set; }
    }

    /// <summary>Plays nothing: starting a clip is reported as music on the engine's output.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; if (clip != null) Engine.Report("music: " + clip.name); }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }
}
