/*
 * Checks a new game's centre chunk against the map data: its ground against the stored island
 * image, where spawned resources may sit on the construction grid, how a destroyed resource frees
 * its cell, and how a world point becomes chunk and cell indices. Each test opens the game through
 * Centro, which waits two frames before reading the centre of AreaConstruction.
 */
using UnityEngine;
using Xunit;

/// <summary>The map, the chunks' resources and the cells they take.</summary>
public class MapaTeste : Jogo
{
    const int N = GeradorMapa.UVScale;

    static GameObject Centro()
    {
        Executar("tap Novo Jogo");
        Executar("wait 2");
        return GeradorMapa.AreaConstruction[GeradorMapa.MapScale / 2, GeradorMapa.MapScale / 2];
    }

    [Fact]
    public void TerrenoDoChunkVemDaCelulaDaIlhaGuardada()
    {
        GameObject centro = Centro();
        GeradorSolo solo = centro.GetComponent<GeradorSolo>();
        GeradorMapa mapa = GeradorMapa.thisPrefab.GetComponent<GeradorMapa>();
        // The centre chunk's place in the island image is read back from the save slot's keys.
        int x = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Chunk_2x2_x"), y = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Chunk_2x2_y");
        Assert.True(solo.QuantidadePiso > 0);
        for (int linha = 0; linha < N; linha++)
        {
            for (int coluna = 0; coluna < N; coluna++)
            {
                // Image rows count from the bottom and chunk rows from the top, so the row is
                // flipped. An average above 127 means land: (200,200,200) gives 200 and expects a
                // 1, while (128,127,127) gives 127 and expects a 0.
                Color32 c = mapa.Ilhas.GetPixel(x * N + coluna, mapa.Ilhas.height - 1 - y * N - linha);
                Assert.Equal((c.r + c.g + c.b) / 3 > 127, solo.BinaryLeitura[linha, coluna] == 1);
            }
        }
    }

    [Fact]
    public void RecursoNasceSoEmCelulaLivreQueLheServe()
    {
        GameObject centro = Centro();
        GeradorRecursos gerador = centro.GetComponent<GeradorRecursos>();
        ConstructionGrid grid = centro.GetComponent<ConstructionGrid>();
        BancoDados bd = BancoDados.thisPrefab.GetComponent<BancoDados>();
        for (int i = 0; i < 120; i++)
        {
            gerador.SpawnRecurso();
        }
        int celulas = 0;
        for (int linha = 0; linha < N; linha++)
        {
            for (int coluna = 0; coluna < N; coluna++)
            {
                GameObject item = gerador.GBItens[linha, coluna];
                if (item)
                {
                    celulas++;
                    // A resource flagged sobreAgua must sit on a cell the grid marks 0, and any
                    // other resource on a cell marked 1.
                    Assert.Equal(bd.recursos[item.GetComponent<Resource>().IDResource].sobreAgua ? 0 : 1, grid.matris[linha, coluna]);
                }
            }
        }
        int recursos = 0;
        foreach (Resource r in Object.FindObjectsOfType<Resource>())
        {
            recursos += r.baseSpawn == centro && !r.NPC ? 1 : 0;
        }
        // No resource stood on a cell another already held: each one is in the grid.
        Assert.Equal(recursos, celulas);
    }

    [Fact]
    public void CelulaOcupadaNaoConstroiESeLiberaQuandoORecursoMorre()
    {
        GameObject centro = Centro();
        GeradorRecursos gerador = centro.GetComponent<GeradorRecursos>();
        ConstructionGrid grid = centro.GetComponent<ConstructionGrid>();
        Resource alvo = null;
        // Takes the first occupied land cell, scanning row by row.
        for (int linha = 0; linha < N && !alvo; linha++)
        {
            for (int coluna = 0; coluna < N && !alvo; coluna++)
            {
                GameObject item = gerador.GBItens[linha, coluna];
                if (item && grid.matris[linha, coluna] == 1)
                {
                    alvo = item.GetComponent<Resource>();
                }
            }
        }
        Vector2 celula = alvo.positionSpawn;
        grid.construction(false, false);
        // ConstruirPod is indexed as [y, N-1-x] of positionSpawn, while GBItens below is indexed
        // as [x, y].
        Assert.False(grid.ConstruirPod[(int)celula.y, N - 1 - (int)celula.x]);

        alvo.VidaAtual = 0;
        alvo.checkVida(null);
        // The wait lets the destroy take effect before the grid is rebuilt.
        Executar("wait");
        grid.construction(false, false);
        Assert.True(grid.ConstruirPod[(int)celula.y, N - 1 - (int)celula.x]);
        Assert.Null(gerador.GBItens[(int)celula.x, (int)celula.y]);
    }

    [Fact]
    public void CheckChunkPositionDaACelulaDeUmPontoDoMundo()
    {
        Centro();
        int[,] casos = { { 0, 4, 0, 9 }, { 3, 1, 9, 0 }, { 2, 2, 5, 4 } };
        for (int i = 0; i < casos.GetLength(0); i++)
        {
            int a = casos[i, 0], b = casos[i, 1], linha = casos[i, 2], coluna = casos[i, 3];
            // Each case is chunk [a, b] and cell (linha, coluna). The point is the cell centre
            // moved 0.4 towards +x and -z, still inside the cell, so the lookup must not round it
            // into a neighbour.
            Vector3 ponto = GeradorMapa.AreaConstruction[a, b].transform.position + new Vector3(-(N / 2 - 0.5f) + coluna + 0.4f, 0, (N / 2 - 0.5f) - linha - 0.4f);
            Vector2 grade, celula;
            Hud_Craft.CheckChunkPosition(out grade, out celula, ponto);
            // The chunk comes back as (b, a), the cell as (linha, coluna).
            Assert.Equal(new Vector2(b, a), grade);
            Assert.Equal(new Vector2(linha, coluna), celula);
        }
    }
}
