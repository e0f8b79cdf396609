// Plain stand-in for the engine's textures, sprites and sprite renderers. Not the engine: nothing is
// drawn, but pixels, rects and bounds are real.
using System;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

    // Pixels are kept in a real Color[] (row by row from the bottom), allocated on first use.
    public class Texture2D : Object
    {
        readonly int w, h;
        Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture2D: negative size");
            w = width; h = height;
        }

        public int width { get { return w; } }
        public int height { get { return h; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        Color[] Pixels { get { return pixels ?? (pixels = new Color[w * h]); } }

        /// <summary>
        /// Does nothing here, as nothing is drawn; the engine uploads the changed pixels to the
        /// graphics card.
        /// </summary>
        public void Apply() { }

        public void SetPixel(int x, int y, Color c)
        {
            if (x < 0 || y < 0 || x >= w || y >= h) return;
            Pixels[y * w + x] = c;
        }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            Color[] res = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(Pixels, (y + row) * w + x, res, row * blockWidth, blockWidth);
            return res;
        }
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length < w * h) throw new ArgumentException("SetPixels: array has " + (colors == null ? 0 : colors.Length) + " colors, texture needs " + (w * h));
            Array.Copy(colors, Pixels, w * h);
        }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors == null || colors.Length < blockWidth * blockHeight) throw new ArgumentException("SetPixels: array too small for the block");
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(colors, row * blockWidth, Pixels, (y + row) * w + x, blockWidth);
        }
        void CheckBlock(int x, int y, int bw, int bh)
        {
            if (x < 0 || y < 0 || bw < 0 || bh < 0 || x + bw > w || y + bh > h)
                throw new ArgumentException("Texture rectangle is out of bounds (" + x + "," + y + "," + bw + "," + bh + ") for " + w + "x" + h);
        }
    }

    public class Sprite : Object
    {
        Vector2 pivot;          // in pixels, from the rect's bottom-left

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
                Vector3 center = new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }

        // pivot is normalised (0..1 of the rect), as in the engine.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null) throw new ArgumentNullException("texture");
            if (pixelsPerUnit <= 0) pixelsPerUnit = 1f;
            return new Sprite
            {
                texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
            };
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader carrying the asked name, never null; the engine returns null
        /// when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader == null ? "" : shader.name; }
        internal Material(Material source) { color = source.color; name = source.name; }
        internal Material() { name = "Sprites-Default"; }
        public Color color { get; set; } = Color.white;
    }

    public class SpriteRenderer : Component
    {
        static Material shared;
        Material own;
        Sprite mSprite;
        Vector2 mSize;

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        // Each renderer gets its own instance on first read, as the engine does.
        public Material material { get { return own ?? (own = new Material(sharedMaterial)); } set { own = value; } }
        public Material sharedMaterial { get { return own ?? shared ?? (shared = new Material()); } set { own = value; } }
        public Color color { get; set; } = Color.white;
        public Sprite sprite
        {
            get { return mSprite; }
            set { mSprite = value; if (value != null) { Vector3 s = value.bounds.size; mSize = new Vector2(s.x, s.y); } }
        }
        // Follows the sprite's size when a sprite is set; can be set apart.
        public Vector2 size { get { return mSize; } set { mSize = value; } }

        // World box of the sprite: sprite bounds scaled by the lossy scale, at the transform position.
        public Bounds bounds
        {
            get
            {
                Vector3 pos = transform.position;
                if (mSprite == null) return new Bounds(pos, new Vector3(0f, 0f, 0f));
                Bounds b = mSprite.bounds;
                Vector3 sc = transform.lossyScale;
                Vector3 s = Vector3.Scale(b.size, sc);
                return new Bounds(pos + Vector3.Scale(b.center, sc), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }
}
