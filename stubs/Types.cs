// Stand-in for the Unity engine (UnityEngine): its value types, the components the scripts use
// (colliders, renderers, camera, sound, textures) and its services (screen, input, time, application,
// PlayerPrefs, Resources, Debug, Random, GUI). Only what the scripts and the host call.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        /// <summary>
        /// Prints only x and y, to at most one decimal with no trailing zero. Unity prints all
        /// three components with fixed decimals.
        /// </summary>
        public override string ToString() { return "(" + x.ToString("0.#") + ", " + y.ToString("0.#") + ")"; }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Keeps the angles as given, so -90 stays -90. Unity's eulerAngles reads back in 0 to 360,
        /// which gives 270.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 min => center - size / 2;

        public Vector3 max => center + size / 2;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size, center;

        /// <summary>
        /// Ignores the object's scale and rotation, which Unity's world-space bounds include.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    /// <summary>Draws nothing: its bounds come from a size that the scene gives.</summary>
    public class Renderer : Component
    {
        public Vector3 size;

        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class Camera : Behaviour
    {
        public int pixelWidth => Screen.width;

        public int pixelHeight => Screen.height;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: Play prints the clip it would play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public void Play() { Console.WriteLine("sound: " + clip?.name + (loop ? " (loop)" : "") + ", volume " + volume); }

        public void Stop() { }
    }

    public class Texture2D : Object
    {
        readonly int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>A real PNG of a blank (transparent) image of this size.</summary>
        public byte[] EncodeToPNG()
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                for (int row = 0; row < height; row++) z.Write(new byte[1 + width * 4]);
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 6;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var word = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(word, data.Length);
            png.Write(word);
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(body);
            uint crc = ~0u;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BinaryPrimitives.WriteUInt32BigEndian(word, ~crc);
            png.Write(word);
        }
    }

    public enum KeyCode { Escape }

    public static class Screen
    {
        public static int width = 640, height = 960;
    }

    public static class Input
    {
        /// <summary>
        /// Ignores which button is asked for, while Unity answers per button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return Engine.mouseDown; }

        public static bool GetKey(KeyCode key) { return Engine.key == key; }
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
    }

    public static class Application
    {
        /// <summary>The project's Assets folder; the host sets it.</summary>
        public static string dataPath;

        public static void Quit() { Engine.Quit(); }
    }

    /// <summary>Ints in memory; the host loads them from a file and Save writes them back.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void Load(string path)
        {
            ints.Clear();
            file = path;
            if (File.Exists(path ?? ""))
                foreach (var pair in File.ReadAllLines(path).Select(line => line.Split('=')))
                    ints[pair[0]] = int.Parse(pair[1]);
        }

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>An AudioClip where a file of that name lies under Assets/Resources, else null.</summary>
        public static Object Load(string path)
        {
            var dir = Path.Combine(Application.dataPath, "Resources");
            return Directory.Exists(dir) && Directory.GetFiles(dir, path + ".*").Length > 0 ? new AudioClip { name = path } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }

        /// <summary>
        /// Never returns max, while Unity's float Range can.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class GUI
    {
        /// <summary>True when this frame's click (top-left origin) falls in the rect.</summary>
        public static bool Button(Rect rect, string text)
        {
            return Engine.click is Vector3 p && p.x >= rect.x && p.x < rect.x + rect.width && p.y >= rect.y && p.y < rect.y + rect.height;
        }
    }
}
