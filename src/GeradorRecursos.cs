using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What stands on each cell of a chunk. Cells are (row, column) as in GeradorSolo.BinaryLeitura;
/// a multi-cell object is kept on its first cell and covers ScaleExtends rows and columns from
/// there. ConstructionGrid.matris keeps the terrain and matrisTerreno shows it for free cells.
/// </summary>
public class GeradorRecursos : MonoBehaviour
{
    // matrisTerreno value of an occupied cell: neither ground, cliff nor water, so nothing builds.
    const int Ocupado = 3;

    [HideInInspector]
    public GameObject[,] GBItens = new GameObject[GeradorMapa.UVScale, GeradorMapa.UVScale];
    [TextArea]
    public string BinarioCode;
    [HideInInspector]
    public float contDelay;
    // Seconds between natural resources on a bought chunk (saved with PlayerPrefs.SetInt).
    public int newRecursoDelay;

    void Update()
    {
        Vector2 pai = GetComponent<GeradorSolo>().positionPaiMatrix;
        if (newRecursoDelay > 0 && GeradorMapa.thisPrefab.GetComponent<GeradorMapa>().ilhasCompradas[(int)pai.x, (int)pai.y])
        {
            contDelay += Time.deltaTime;
            if (contDelay >= newRecursoDelay)
            {
                contDelay = 0;
                SpawnRecurso();
            }
        }
    }

    /// <summary>
    /// A random natural resource (not a building, not an NPC, with a prefab, its spawn condition
    /// met) on a free cell that suits it. Nothing happens when no cell suits it.
    /// </summary>
    public void SpawnRecurso()
    {
        BancoDados.Recursos[] recursos = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos;
        List<int> naturais = new List<int>();
        for (int i = 0; i < recursos.Length; i++)
        {
            BancoDados.Recursos r = recursos[i];
            bool condicao = r.CondicaoSpawn == string.Empty || r.CondicaoSpawn == " " || PlayerPrefs.GetInt(SaveAndLoad.SlotSave + r.CondicaoSpawn) == r.CondicaoSpawnValor;
            if (r.Prefab && !r.building && !r.NPC && condicao)
            {
                naturais.Add(i);
            }
        }
        if (naturais.Count == 0)
        {
            return;
        }
        int id = naturais[Random.Range(0, naturais.Count)];
        Vector2 cell;
        if (CelulaLivre(id, Escala(recursos[id].Prefab), out cell))
        {
            SetPrefabInMatrix(cell, id, SpawnPrefab(id, -1));
        }
    }

    /// <summary>
    /// Instantiates recursos[id].Prefab on this chunk; vida -1 is full life. Null without prefab.
    /// </summary>
    public GameObject SpawnPrefab(int id, float vida)
    {
        GameObject prefab = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[id].Prefab;
        if (!prefab)
        {
            return null;
        }
        GameObject obj = Instantiate(prefab, transform.position, prefab.transform.rotation);
        Resource recurso = obj.GetComponent<Resource>();
        recurso.IDResource = id;
        recurso.baseSpawn = gameObject;
        recurso.StartResource(vida);
        return obj;
    }

    /// <summary>
    /// Stands obj on a random free cell that suits recursos[id] (it stays where it is when there
    /// is none), or on the cell given when random is false.
    /// </summary>
    public void randomSpawn(GameObject obj, int id, bool random, Vector2 cell)
    {
        if (!obj || (random && !CelulaLivre(id, Escala(obj), out cell)))
        {
            return;
        }
        SetPrefabInMatrix(cell, id, obj);
    }

    /// <summary>
    /// Stands obj on the cell. A resource that does not walk is recorded in GBItens and occupies
    /// its square; the player and NPCs only take the position.
    /// </summary>
    public void SetPrefabInMatrix(Vector2 cell, int id, GameObject obj)
    {
        if (!obj)
        {
            return;
        }
        int linha = (int)cell.x, coluna = (int)cell.y;
        obj.transform.position = PosicaoCelula(linha, coluna);
        Resource recurso = obj.GetComponent<Resource>();
        if (!recurso || recurso.NPC)
        {
            return;
        }
        recurso.positionSpawn = cell;
        GBItens[linha, coluna] = obj;
        int escala = Escala(obj);
        for (int x = 0; x < escala; x++)
        {
            for (int y = 0; y < escala; y++)
            {
                updateMatrix(false, cell + new Vector2(x, y));
            }
        }
    }

    /// <summary>
    /// Frees or occupies one cell; a freed cell forgets its object.
    /// </summary>
    public void updateMatrix(bool free, Vector2 cell)
    {
        Terreno();
        ConstructionGrid grid = GetComponent<ConstructionGrid>();
        int linha = (int)cell.x, coluna = (int)cell.y;
        grid.matrisTerreno[linha, coluna] = free ? grid.matris[linha, coluna] : Ocupado;
        if (free)
        {
            GBItens[linha, coluna] = null;
        }
    }

    /// <summary>
    /// Rewrites BinarioCode from GBItens: each cell's resource id (0 when empty), columns split
    /// by commas and rows by new lines.
    /// </summary>
    public void updateStringCode()
    {
        // MapaGeneration always ends here, so the grid takes the chunk's terrain here too.
        Terreno();
        BinarioCode = string.Empty;
        for (int linha = 0; linha < GeradorMapa.UVScale; linha++)
        {
            for (int coluna = 0; coluna < GeradorMapa.UVScale; coluna++)
            {
                GameObject item = GBItens[linha, coluna];
                BinarioCode += (item ? item.GetComponent<Resource>().IDResource : 0) + (coluna < GeradorMapa.UVScale - 1 ? "," : string.Empty);
            }
            BinarioCode += linha < GeradorMapa.UVScale - 1 ? "\n" : string.Empty;
        }
    }

    /// <summary>
    /// Restores what SaveAndLoad.SaveChunk wrote for this chunk: the cells listed in its _Item
    /// code, with their life, a station's job, a market's timer and offers, a crop's time and a
    /// bank's coins and progress.
    /// </summary>
    public void LoadRecursos()
    {
        Terreno();
        Vector2 pai = GetComponent<GeradorSolo>().positionPaiMatrix;
        string chave = SaveAndLoad.SlotSave + "Chunk_" + (int)pai.x + "x" + (int)pai.y;
        string[] linhas = PlayerPrefs.GetString(chave + "_Item").Split('\n');
        for (int x = 0; x < linhas.Length && x < GeradorMapa.UVScale; x++)
        {
            string[] celulas = linhas[x].Split(',');
            for (int y = 0; y < celulas.Length && y < GeradorMapa.UVScale; y++)
            {
                int id;
                if (!int.TryParse(celulas[y], out id) || id <= 0)
                {
                    continue;
                }
                string item = chave + "_Item_" + x + "x" + y;
                GameObject obj = SpawnPrefab(id, PlayerPrefs.GetFloat(item + "_Vida"));
                if (!obj)
                {
                    continue;
                }
                SetPrefabInMatrix(new Vector2(x, y), id, obj);

                // Runs before the player's inventory loads, so the materials crafting() takes
                // are read back from the save afterwards.
                if (obj.GetComponent<CraftBuild>() && PlayerPrefs.GetInt(item + "_Build_Quant") > 0)
                {
                    obj.GetComponent<CraftBuild>().crafting(PlayerPrefs.GetInt(item + "_Build"), PlayerPrefs.GetInt(item + "_Build_Quant"), PlayerPrefs.GetFloat(item + "_Progress"));
                }
                if (obj.GetComponent<Mercado>())
                {
                    obj.GetComponent<Mercado>().reflexTime = PlayerPrefs.GetInt(item + "_Shop");
                    for (int i = 0; i < 3; i++)
                    {
                        obj.GetComponent<Mercado>().venda[i].id = PlayerPrefs.GetInt(item + "_Shop_Item" + i);
                    }
                }
                if (obj.GetComponent<Plantacao>())
                {
                    obj.GetComponent<Plantacao>().atualContTime = PlayerPrefs.GetInt(item + "_Plant");
                }
                if (obj.GetComponent<Banking>())
                {
                    obj.GetComponent<Banking>().startContage = PlayerPrefs.GetInt(item + "_Banking");
                    obj.GetComponent<Banking>().startProgress = PlayerPrefs.GetFloat(item + "_Progress");
                }
            }
        }
        contDelay = PlayerPrefs.GetInt(chave + "_SpawnAtual");
    }

    /// <summary>
    /// Copies the chunk's terrain into ConstructionGrid; occupied cells stay occupied.
    /// </summary>
    void Terreno()
    {
        int[,] solo = GetComponent<GeradorSolo>().BinaryLeitura;
        ConstructionGrid grid = GetComponent<ConstructionGrid>();
        for (int linha = 0; linha < GeradorMapa.UVScale; linha++)
        {
            for (int coluna = 0; coluna < GeradorMapa.UVScale; coluna++)
            {
                grid.matris[linha, coluna] = solo[linha, coluna];
                if (grid.matrisTerreno[linha, coluna] != Ocupado)
                {
                    grid.matrisTerreno[linha, coluna] = solo[linha, coluna];
                }
            }
        }
    }

    /// <summary>
    /// Picks a random cell whose square of side escala fits in the chunk, is free, is ground (or
    /// water for a resource that stands on water) and is not where the player stands.
    /// </summary>
    bool CelulaLivre(int id, int escala, out Vector2 cell)
    {
        Terreno();
        ConstructionGrid grid = GetComponent<ConstructionGrid>();
        int terreno = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[id].sobreAgua ? 0 : 1;
        GameObject player = BancoDados.PlayerAtual;
        List<Vector2> livres = new List<Vector2>();
        for (int linha = 0; linha + escala <= GeradorMapa.UVScale; linha++)
        {
            for (int coluna = 0; coluna + escala <= GeradorMapa.UVScale; coluna++)
            {
                bool serve = true;
                for (int x = 0; x < escala && serve; x++)
                {
                    for (int y = 0; y < escala && serve; y++)
                    {
                        Vector3 distancia = player ? PosicaoCelula(linha + x, coluna + y) - player.transform.position : Vector3.one;
                        serve = grid.matrisTerreno[linha + x, coluna + y] == terreno
                            && (Mathf.Abs(distancia.x) >= 1 || Mathf.Abs(distancia.z) >= 1);
                    }
                }
                if (serve)
                {
                    livres.Add(new Vector2(linha, coluna));
                }
            }
        }
        cell = livres.Count > 0 ? livres[Random.Range(0, livres.Count)] : Vector2.zero;
        return livres.Count > 0;
    }

    // World position of a cell: rows run toward -Z and columns toward +X, centred on the chunk.
    Vector3 PosicaoCelula(int linha, int coluna)
    {
        return transform.position + new Vector3(-(GeradorMapa.UVScale / 2 - 0.5f) + coluna, 0, (GeradorMapa.UVScale / 2 - 0.5f) - linha);
    }

    static int Escala(GameObject obj)
    {
        CursorExtends extends = obj ? obj.GetComponent<CursorExtends>() : null;
        return extends && extends.ScaleExtends > 1 ? extends.ScaleExtends : 1;
    }
}
