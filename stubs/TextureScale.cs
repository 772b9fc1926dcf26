// Stand-in for the community script TextureScale: resizes a texture in place.
using UnityEngine;

public class TextureScale
{
    /// <summary>Nearest-neighbour resize: each new pixel takes the old pixel under its centre.</summary>
    public static void Point(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] old = tex.GetPixels();
        int oldWidth = tex.width, oldHeight = tex.height;
        Color[] result = new Color[newWidth * newHeight];
        for (int y = 0; y < newHeight; y++)
        {
            int sourceY = (int)((y + 0.5f) * oldHeight / newHeight);
            for (int x = 0; x < newWidth; x++)
            {
                int sourceX = (int)((x + 0.5f) * oldWidth / newWidth);
                result[y * newWidth + x] = old[sourceY * oldWidth + sourceX];
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(result);
        tex.Apply();
    }
}
