using UnityEngine;

/// <summary>
/// Placeholder art: blank white textures, sprites and silent clips, each named for what it stands
/// for so the printouts tell them apart; and the island atlas, the one generated picture.
/// </summary>
public static class Arte
{
    public static Texture2D Textura(string nome)
    {
        Texture2D t = new Texture2D(4, 4);
        Color[] branco = new Color[16];
        for (int i = 0; i < branco.Length; i++)
        {
            branco[i] = Color.white;
        }
        t.SetPixels(branco);
        t.Apply();
        t.name = nome;
        return t;
    }

    public static Sprite Sprite(string nome)
    {
        Sprite s = UnityEngine.Sprite.Create(Textura(nome), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 4);
        s.name = nome;
        return s;
    }

    /// <summary>n sprites named "nome 0" .. "nome n-1".</summary>
    public static Sprite[] Sprites(string nome, int n)
    {
        Sprite[] s = new Sprite[n];
        for (int i = 0; i < n; i++)
        {
            s[i] = Sprite(nome + " " + i);
        }
        return s;
    }

    public static AudioClip Som(string nome)
    {
        AudioClip a = new AudioClip();
        a.name = nome;
        return a;
    }

    /// <summary>
    /// The island atlas: lado x lado cells of celula pixels, each with one bright island blob in
    /// dark water (at least one water pixel on every border, so every island has a shore). The
    /// shapes come from a fixed seed, so the atlas is the same on every run.
    /// </summary>
    public static Texture2D Ilhas(int lado, int celula)
    {
        Texture2D t = new Texture2D(lado * celula, lado * celula);
        Color agua = new Color(0.1f, 0.2f, 0.5f, 1);
        Color terra = new Color(0.9f, 0.9f, 0.8f, 1);
        uint semente = 12345;
        for (int cy = 0; cy < lado; cy++)
        {
            for (int cx = 0; cx < lado; cx++)
            {
                float meio = (celula - 1) / 2f;
                float px = meio + (Proximo(ref semente) - 0.5f);
                float py = meio + (Proximo(ref semente) - 0.5f);
                float rx = celula * (0.30f + 0.12f * Proximo(ref semente));
                float ry = celula * (0.28f + 0.12f * Proximo(ref semente));
                // A bump on one side breaks the ellipse so islands differ in shape.
                float bx = px + (Proximo(ref semente) - 0.5f) * rx * 1.2f;
                float by = py + (Proximo(ref semente) - 0.5f) * ry * 1.2f;
                float br = celula * 0.18f;
                for (int y = 0; y < celula; y++)
                {
                    for (int x = 0; x < celula; x++)
                    {
                        float ex = (x - px) / rx, ey = (y - py) / ry;
                        bool dentro = ex * ex + ey * ey <= 1 || (x - bx) * (x - bx) + (y - by) * (y - by) <= br * br;
                        bool borda = x == 0 || y == 0 || x == celula - 1 || y == celula - 1;
                        t.SetPixel(cx * celula + x, cy * celula + y, dentro && !borda ? terra : agua);
                    }
                }
            }
        }
        t.Apply();
        t.filterMode = FilterMode.Point;
        t.name = "Atlas das ilhas";
        return t;
    }

    /// <summary>A number in [0, 1) from a small fixed generator (the game's Random is left alone).</summary>
    static float Proximo(ref uint semente)
    {
        semente = semente * 1664525 + 1013904223;
        return (semente >> 8) / 16777216f;
    }
}
