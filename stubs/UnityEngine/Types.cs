// Stand-in for the Unity engine, not Unity itself: values, time, input, picking, resources, media
// and the platform, with only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelStart); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        private static string dataPath = Path.Combine(Environment.CurrentDirectory, "save");
        internal static readonly List<string> openedURLs = new List<string>();

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            internal set { dataPath = value; }
        }
        public static RuntimePlatform platform { get; internal set; }
        /// <summary>
        /// Stored only; unlike Unity, it changes no frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; }

        /// <summary>Remembers and prints the address.</summary>
        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Stored only; nothing here reads it.
        /// </summary>
        public static int vSyncCount { get; set; }
    }

    /// <summary>Editor drawing: nothing in a player.</summary>
    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Linear between keys, held at the ends.</summary>
    public class AnimationCurve
    {
        private readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time > keys[i].time) continue;
                Keyframe a = keys[i - 1], b = keys[i];
                // Unity interpolates with the keys' tangents, so values between keys can differ
                // from this straight line.
                return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
            }
            return keys[keys.Length - 1].value;
        }
    }

    public static class Input
    {
        internal static bool down, up;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// The button number is ignored and every button reads the one shared pressed state, unlike
        /// Unity, which tracks each button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Camera : Behaviour
    {
        internal int order;

        /// <summary>Starts at the camera's position plus (x, y) and runs along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Ignores the camera's rotation, projection and screen size, all of which Unity's ray
            // depends on.
            return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>The nearest active BoxCollider (a box of size around its position) that the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
            {
                Vector3 min = box.transform.position - box.size * 0.5f, max = box.transform.position + box.size * 0.5f;
                float near = 0, far = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = ray.origin[axis], direction = ray.direction[axis];
                    if (direction == 0)
                    {
                        if (origin < min[axis] || origin > max[axis]) far = -1;
                        continue;
                    }
                    float t1 = (min[axis] - origin) / direction, t2 = (max[axis] - origin) / direction;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A ray that starts inside a box hits it here at distance 0, while Unity's Raycast
                // does not report colliders the ray starts inside.
                if (near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public enum TextureFormat { RGB24 }

    /// <summary>Pixels bottom row first, as Unity keeps them; PNG reading and JPEG writing through the Stb packages.</summary>
    public class Texture2D : Object
    {
        private Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        internal static Texture2D FromPng(byte[] png)
        {
            var image = StbImageSharp.ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            var texture = new Texture2D(image.Width, image.Height, TextureFormat.RGB24, false);
            for (int i = 0; i < texture.pixels.Length; i++)
            {
                int source = ((image.Height - 1 - i / image.Width) * image.Width + i % image.Width) * 4;
                texture.pixels[i] = new Color(image.Data[source] / 255f, image.Data[source + 1] / 255f, image.Data[source + 2] / 255f, image.Data[source + 3] / 255f);
            }
            return texture;
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }

        public byte[] EncodeToJPG()
        {
            byte[] data = new byte[width * height * 3];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color color = pixels[(height - 1 - i / width) * width + i % width];
                data[i * 3] = (byte)(Math.Clamp(color.r, 0f, 1f) * 255);
                data[i * 3 + 1] = (byte)(Math.Clamp(color.g, 0f, 1f) * 255);
                data[i * 3 + 2] = (byte)(Math.Clamp(color.b, 0f, 1f) * 255);
            }
            var stream = new MemoryStream();
            // Quality is fixed at 90, unlike Unity's EncodeToJPG, whose default quality is 75.
            new StbImageWriteSharp.ImageWriter().WriteJpg(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, 90);
            return stream.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>A TextAsset from Resources/path.csv, a Texture2D or Sprite from Resources/path.png, else what the host registered; null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset))
                return File.Exists(file + ".csv") ? new TextAsset(File.ReadAllText(file + ".csv")) { name = path } as T : null;
            if (typeof(T) == typeof(Texture2D) || typeof(T) == typeof(Sprite))
            {
                if (!File.Exists(file + ".png")) return null;
                // Each call decodes the file anew and returns a new object, whereas Unity hands
                // back the same loaded asset for the same path.
                Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(file + ".png"));
                texture.name = path;
                return typeof(T) == typeof(Sprite) ? new Sprite { texture = texture, name = path } as T : texture as T;
            }
            return assets.TryGetValue(path, out Object asset) ? asset as T : null;
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    /// <summary>Remembers the triggers it was given.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Only recorded: no state changes and no animation events follow, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class AudioClip : Object { }

    /// <summary>Remembers what it played.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public void Play() { played.Add(clip); }
    }

    /// <summary>Raises progress over frames to 0.9, and loads the scene once allowSceneActivation is true.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
