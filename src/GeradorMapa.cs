using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the map: MapScale x MapScale chunks, UVScale tiles on a side each, every one cut from a
/// cell of the island atlas. AreaConstruction[a, b] runs a along world +X and b along world -Z,
/// with the centre chunk (MapScale/2, MapScale/2) on this object's position.
/// </summary>
public class GeradorMapa : MonoBehaviour
{
    [System.Serializable]
    public class Bioma
    {
        public int TileMapTextureId;
    }

    [System.Serializable]
    public class TileMap
    {
        public Sprite[] Sprites;
    }

    // A constant, because field initializers size their arrays with it.
    public const int UVScale = 10;
    public static int MapScale;
    public static GameObject[,] AreaConstruction;
    public static GameObject AtualBuy;
    public static GameObject thisPrefab;

    public int MapScaleInspector;
    public GameObject Chunk;
    public Texture2D Ilhas;
    public Bioma[] bioma;
    public TileMap[] tileMap;

    [HideInInspector]
    public bool[,] ilhasCompradas;
    [HideInInspector]
    public int ilhasCompras;

    /// <summary>
    /// Called by BancoDados.Awake before anything else uses the map.
    /// </summary>
    public void OnStart()
    {
        thisPrefab = gameObject;
        MapScale = MapScaleInspector;
    }

    /// <summary>
    /// Price of a chunk: it grows with the square of its distance (in chunks) from the centre one.
    /// </summary>
    public static int GetPreco(Vector2 chunk)
    {
        int meio = MapScale / 2;
        int distancia = Mathf.Abs((int)chunk.x - meio) + Mathf.Abs((int)chunk.y - meio);
        return 25 * distancia * distancia;
    }

    /// <summary>
    /// Shows or hides the construction grid of every chunk, for the structure being placed.
    /// </summary>
    public static void gridAllShow(bool show)
    {
        bool agua = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[CharacterController.idBuild].sobreAgua;
        for (int a = 0; a < MapScale; a++)
        {
            for (int b = 0; b < MapScale; b++)
            {
                AreaConstruction[a, b].GetComponent<ConstructionGrid>().construction(agua, show);
            }
        }
    }

    /// <summary>
    /// A new game picks a random island cell of the atlas for each chunk and stores it
    /// (Chunk_{a}x{b}_x / _y); a load reads them back and regenerates the bought chunks.
    /// </summary>
    public void CreateMapa(bool newCreate)
    {
        AreaConstruction = new GameObject[MapScale, MapScale];
        ilhasCompradas = new bool[MapScale, MapScale];
        ilhasCompras = 0;
        AtualBuy = null;
        int meio = MapScale / 2;

        // Island cells of the atlas: those whose centre pixel is bright. Cell y counts from the
        // top of the image, as GeradorSolo.StartSolo reads it.
        List<Vector2> celulasIlha = new List<Vector2>();
        for (int cx = 0; cx < Ilhas.width / UVScale; cx++)
        {
            for (int cy = 0; cy < Ilhas.height / UVScale; cy++)
            {
                Color32 pixel = Ilhas.GetPixel(cx * UVScale + UVScale / 2, Ilhas.height - 1 - cy * UVScale - UVScale / 2);
                if ((pixel.r + pixel.g + pixel.b) / 3 > 127)
                {
                    celulasIlha.Add(new Vector2(cx, cy));
                }
            }
        }

        // The player exists before the chunks start: the spawn chunk places it.
        BancoDados.thisPrefab.GetComponent<BancoDados>().SpawnPlayer();

        for (int a = 0; a < MapScale; a++)
        {
            for (int b = 0; b < MapScale; b++)
            {
                GameObject chunk = Instantiate(Chunk, transform.position + new Vector3((a - meio) * UVScale, 0, (meio - b) * UVScale), Chunk.transform.rotation);
                chunk.transform.parent = transform;
                chunk.name = "Chunk_" + a + "x" + b;
                AreaConstruction[a, b] = chunk;

                string chave = SaveAndLoad.SlotSave + "Chunk_" + a + "x" + b;
                Vector2 celula;
                if (newCreate)
                {
                    celula = celulasIlha[Random.Range(0, celulasIlha.Count)];
                    PlayerPrefs.SetInt(chave + "_x", (int)celula.x);
                    PlayerPrefs.SetInt(chave + "_y", (int)celula.y);
                }
                else
                {
                    celula = new Vector2(PlayerPrefs.GetInt(chave + "_x"), PlayerPrefs.GetInt(chave + "_y"));
                }

                GeradorSolo solo = chunk.GetComponent<GeradorSolo>();
                solo.Gerar = Ilhas;
                solo.PositionBase = celula;
                solo.positionPaiMatrix = new Vector2(a, b);
                // Taken from the atlas cell, so a chunk keeps its biome from save to load.
                solo.idBioma = (int)(celula.x + celula.y) % bioma.Length;
                solo.AreaSpawn = a == meio && b == meio;

                if (newCreate ? solo.AreaSpawn : PlayerPrefs.GetInt(chave + "_Buy") == 1)
                {
                    ilhasCompradas[a, b] = true;
                    ilhasCompras++;
                }
            }
        }

        // Every chunk exists before any starts: SaveChunk reaches them through AreaConstruction.
        for (int a = 0; a < MapScale; a++)
        {
            for (int b = 0; b < MapScale; b++)
            {
                AreaConstruction[a, b].GetComponent<GeradorSolo>().StartSolo(newCreate);
            }
        }

        if (!newCreate)
        {
            // The spawn chunk was regenerated by StartSolo; the other bought ones are done here.
            for (int a = 0; a < MapScale; a++)
            {
                for (int b = 0; b < MapScale; b++)
                {
                    if (ilhasCompradas[a, b] && !AreaConstruction[a, b].GetComponent<GeradorSolo>().AreaSpawn)
                    {
                        AreaConstruction[a, b].GetComponent<GeradorSolo>().MapaGeneration(true);
                    }
                }
            }
        }
    }
}
