// Stand-in for the Unity engine: textures, sprites, materials, property blocks and fonts (assets that only hold data).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        protected int w, h;

        public int width { get { return w; } }
        public int height { get { return h; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    /// <summary>Pixels kept as Colors, row by row from the bottom row up; a new texture is transparent.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color[width * height];
        }

        /// <summary>Coordinates outside the texture are clamped to its edge.</summary>
        public Color GetPixel(int x, int y)
        {
            return pixels[Math.Clamp(y, 0, h - 1) * w + Math.Clamp(x, 0, w - 1)];
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(pixels, (y + row) * w + x, block, row * blockWidth, blockWidth);
            }
            return block;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < w && y >= 0 && y < h)
            {
                pixels[y * w + x] = color;
            }
        }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, pixels, pixels.Length);
        }

        /// <summary>Uploads to the GPU in Unity; here the pixels are already live.</summary>
        public void Apply()
        {
        }

        /// <summary>Changes the size; the pixels become transparent until set again.</summary>
        public bool Resize(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color[width * height];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>The sprite's place in its texture; the same as rect, as sprites are not packed.</summary>
        public Rect textureRect { get { return rect; } }

        /// <summary>rect is in texture pixels from the bottom left; the pivot and the pixels per unit are not kept.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    /// <summary>Shader properties by name; there is no shader.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string property, float value)
        {
            floats[property] = value;
        }

        /// <summary>0 for a property never set.</summary>
        public float GetFloat(string property)
        {
            floats.TryGetValue(property, out float value);
            return value;
        }
    }

    /// <summary>Per-renderer overrides of shader properties.</summary>
    public class MaterialPropertyBlock
    {
        internal Dictionary<string, float> floats = new Dictionary<string, float>();
        internal Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetFloat(string property, float value)
        {
            floats[property] = value;
        }

        public void SetColor(string property, Color value)
        {
            colors[property] = value;
        }

        public float GetFloat(string property)
        {
            floats.TryGetValue(property, out float value);
            return value;
        }
    }

    /// <summary>A named placeholder: nothing is rendered.</summary>
    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }
}
