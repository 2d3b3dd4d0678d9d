// Stand-in for Unity's rendering objects: renderers, meshes, materials, lights, sprites, textures; they keep settings and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Rendering components and assets store what the game sets and draw nothing.
    /// </summary>
    public class Renderer : Component
    {
        Material instance;
        public bool enabled = true;
        // The renderer's own material instance (a blank one; no art is loaded).
        public Material material { get => instance ??= new Material(); set => instance = value; }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        Mesh mesh;
        /// <summary>
        /// Gives a blank Mesh where Unity gives null for a filter with no mesh.
        /// </summary>
        public Mesh sharedMesh { get => mesh ??= new Mesh(); set => mesh = value; }
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> properties = new Dictionary<int, object>();
        public void SetFloat(int nameID, float value) => properties[nameID] = value;
        public void SetVector(int nameID, Vector4 value) => properties[nameID] = value;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            // Ids count up from 1 by first request; Unity's values differ but stay fixed for a
            // run.
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Light : Behaviour { }

    public class Sprite : Object { }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Rendering.AmbientMode ambientMode { get; set; }
        public static Color ambientLight { get; set; }
        public static Color ambientSkyColor { get; set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        internal int w, h;
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { w = width; h = height; }
    }

    public class Texture2D : Texture
    {
        readonly int channels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = width; h = height;
            // Any format other than RGB24 is taken as four channels; mipChain is ignored.
            channels = textureFormat == TextureFormat.RGB24 ? 3 : 4;
        }

        // Nothing was drawn into the active render texture: the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        // A valid PNG of the texture's size with all pixels zero (black, or transparent with alpha).
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)w);
            BigEndian(header, 4, (uint)h);
            header[8] = 8;
            header[9] = (byte)(channels == 3 ? 2 : 6);
            Chunk(png, "IHDR", header);
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + w * channels]; // filter type 0, then the pixels
                for (int y = 0; y < h; y++) z.Write(row);
            }
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] body)
        {
            var b = new byte[12 + body.Length];
            BigEndian(b, 0, (uint)body.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            Array.Copy(body, 0, b, 8, body.Length);
            BigEndian(b, 8 + body.Length, Crc32(b, 4, 4 + body.Length));
            s.Write(b);
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static uint Crc32(byte[] b, int start, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox = 0, Flat = 3 }
}
