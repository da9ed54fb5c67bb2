// Stand-in for Unity's assets (TextAsset, Texture, Texture2D, Sprite, AudioClip) and Resources.Load: data files come from the Resources folder next to the program; missing art is a blank placeholder.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are private here, while Unity's Texture2D exposes them as public
        /// properties.
        /// </summary>
        readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>A real PNG of the blank (transparent) image.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 4]); // filter byte + RGBA row
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)width); BigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8; ihdr[9] = 6; // 8 bits, RGBA
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte[] part in new[] { Encoding.ASCII.GetBytes(type), data })
                foreach (byte b in part)
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            var tail = new byte[4];
            BigEndian(tail, 0, ~crc);
            s.Write(tail);
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        static readonly System.Collections.Generic.Dictionary<string, Object> placeholders = new System.Collections.Generic.Dictionary<string, Object>();
        internal static void Forget() => placeholders.Clear();

        /// <summary>A data file -> TextAsset; a registered prefab -> that prefab; else a blank placeholder of the asked type
        /// (untyped: a GameObject asset under Prefabs/, else a Texture2D, an image's main asset in Unity).</summary>
        public static Object Load(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // Any file whose name without extension matches is read as text, whatever its
            // extension, while Unity imports only certain text extensions as TextAsset.
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
                if (Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir, name + ".*"))
                        if (Path.GetFileNameWithoutExtension(file) == name) return new TextAsset(name, File.ReadAllText(file).TrimStart('\uFEFF'));
            }
            if (type.IsAssignableFrom(typeof(GameObject)) && Engine.prefabs.TryGetValue(path, out GameObject prefab) && prefab) return prefab;
            if (type == typeof(Object)) type = path.StartsWith("Prefabs/") ? typeof(GameObject) : typeof(Texture2D);
            // Unity's Resources.Load gives null for a path with no asset, but here every such path
            // gives a blank of the asked type, made once per type and path and then reused, so a
            // caller's null check never fires.
            if (placeholders.TryGetValue(type.Name + ":" + path, out Object done) && done) return done;
            Object blank = type == typeof(GameObject) ? Engine.NewPrefab(name)
                : type == typeof(Texture2D) || type == typeof(Texture) ? new Texture2D(1, 1)
                : (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return placeholders[type.Name + ":" + path] = blank;
        }
    }
}
