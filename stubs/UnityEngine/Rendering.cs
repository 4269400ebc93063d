// Stand-in for Unity's camera, sprites and textures (part of the engine stand-in; nothing is drawn):
// only what the scripts call. Textures hold real pixels, rows from the bottom up as in Unity.
using System;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 3.6f;
        float fixedAspect;

        /// <summary>Width over height; the screen's unless set.</summary>
        public float aspect { get => fixedAspect > 0 ? fixedAspect : (float)Screen.width / Screen.height; set => fixedAspect = value; }

        public static Camera main =>
            Host.objects.Where(o => o.inScene && o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is not null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = 2 * orthographicSize, w = h * aspect;
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float h = 2 * orthographicSize, w = h * aspect;
            var c = transform.position;
            return new Vector3(((p.x - c.x) / w + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
        }
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>The pivot is a fraction of the rect, (0.5, 0.5) at its centre.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name };
    }

    public enum TextureFormat { ARGB32, RGBA32 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        Color[] shown;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        /// <summary>A block, row by row from the bottom; a block outside the texture fails, as in Unity.</summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
            return block;
        }

        public void SetPixels(Color[] colors) => SetPixels(0, 0, width, height, colors);

        /// <summary>A block outside the texture fails, as in Unity.</summary>
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
        }

        /// <summary>Coordinates are clamped to the edge.</summary>
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];

        public void SetPixel(int x, int y, Color color) { if (Inside(x, y)) pixels[y * width + x] = color; }

        /// <summary>Sends the pixels to the screen; until then it shows those of the last Apply.</summary>
        public void Apply() => shown = (Color[])pixels.Clone();

        /// <summary>Host part: a pixel as the screen shows it (clear before the first Apply).</summary>
        public Color ShownPixel(int x, int y) => shown is null ? default : shown[y * width + x];

        bool Inside(int x, int y) => x >= 0 && y >= 0 && x < width && y < height;

        void CheckBlock(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
                throw new ArgumentException("Texture rectangle is out of bounds");
        }
    }

    /// <summary>Loads the PNG at Resources/&lt;path&gt;.png beside the program; null where there is none.</summary>
    public static class Resources
    {
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(folder, path + ".png");
            if (!File.Exists(file)) return null;
            var image = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
            var texture = new Texture2D(image.Width, image.Height) { name = path };
            var colors = new Color[image.Width * image.Height];
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    var d = image.Data;
                    colors[y * image.Width + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
                }
            texture.SetPixels(colors);
            texture.Apply();
            if (typeof(T) == typeof(Sprite)) return Sprite.Create(texture, new Rect(0, 0, image.Width, image.Height), new Vector2(0.5f, 0.5f)) as T;
            return texture as T;
        }
    }
}
