// Stand-in for the Unity engine's assets, camera and sound: only the members that the game calls.
// Resources loads from the game's Resources folder, copied beside the program.
using System;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public static class Resources
    {
        private static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        // A .txt file is a TextAsset, a .png a Sprite named after its file, and a .prefab a
        // GameObject carrying the component classes that the file lists, one a line.
        public static Object Load(string path)
        {
            string file = Path.Combine(root, path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".txt"))
            {
                return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            }
            if (File.Exists(file + ".png"))
            {
                // Unlike Unity, a .png loads as a Sprite carrying only its name, never a texture
                // with pixels.
                return new Sprite { name = name };
            }
            if (!File.Exists(file + ".prefab"))
            {
                return null;
            }
            GameObject prefab = new GameObject(name);
            prefab.SetActive(false);
            Engine.objects.Remove(prefab);
            foreach (string type in File.ReadAllLines(file + ".prefab").Where(l => l.Trim() != string.Empty))
            {
                prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type.Trim())).First(t => t != null));
            }
            return prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Directory.GetFiles(Path.Combine(root, path)).Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).OfType<T>().ToArray();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Rect and pivot are ignored and no pixels are kept; the sprite takes the texture's
            // name.
            return new Sprite { name = texture.name };
        }
    }

    public enum TextureFormat
    {
        ARGB32
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        internal int width;
        internal byte[] pixels;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            pixels = new byte[width * height * 4];
        }
    }

    public class Texture2D : Object
    {
        private int width, height;
        private byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.ARGB32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
            {
                Array.Copy(rt.pixels, (((int)source.y + y) * rt.width + (int)source.x) * 4, pixels, ((destY + y) * width + destX) * 4, (int)source.width * 4);
            }
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    public class Camera : Component
    {
        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// The first active object with a Camera, with no MainCamera tag check as in Unity.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // The renderer is not rebuilt: the target texture keeps a blank frame.
        public void Render()
        {
        }
    }

    public class Animator : Component
    {
        public void Play(string stateName)
        {
            // Only logs; unlike Unity, no animator state changes.
            Debug.Log(gameObject.name + " plays animation " + stateName);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            // Logs the clip's name and plays no sound.
            Debug.Log(gameObject.name + " plays " + clip?.name);
        }

        public void Stop()
        {
            Debug.Log(gameObject.name + " stops");
        }
    }
}
