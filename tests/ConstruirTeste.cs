/*
 * Tests the build menu through Executar commands. Abrir starts a game with the given items and
 * opens a structure under Indústria, Celula finds a cell whose buildable flag matches the request,
 * and Clicar turns a cell into a screen click. The tests check the menu text, the colour of the
 * cursor's ghost, where the structure lands in the centre chunk, and how materials come back when
 * placing fails or is abandoned. Two tests call Hud_Craft.PodeConstruir and the skill lock
 * directly, without clicks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The build menu, placing a structure, and the refunds.</summary>
public class ConstruirTeste : Jogo
{
    /// <summary>
    /// Width of a chunk in cells, used to centre cells in Mundo and to flip rows into
    /// ConstruirPod's layout.
    /// </summary>
    const int N = GeradorMapa.UVScale;

    static GameObject Centro => GeradorMapa.AreaConstruction[GeradorMapa.MapScale / 2, GeradorMapa.MapScale / 2];

    /// <summary>
    /// Sums all stacks of the id in the player's bag; gives 0 when there are none.
    /// </summary>
    static int Tem(int id) => BancoDados.PlayerAtual.GetComponent<Inventario>().itens.Where(i => i.ID == id).Sum(i => i.Quantidade);

    /// <summary>
    /// The cursor's ghost sprite, which the tests expect red over a blocked cell and white over a
    /// free one.
    /// </summary>
    static SpriteRenderer Fantasma => Cursor.thisPrefab.GetComponent<Cursor>().ghostIcon.GetComponent<SpriteRenderer>();

    // A new game with the given items picked up, the build menu open on a structure of the first category.
    static string Abrir(string estrutura, params int[] idEQuantidade)
    {
        NovoJogo(idEQuantidade);
        Executar("key Escape");
        Executar("key C");
        Executar("wait 30");
        Executar("tap Indústria");
        Executar("wait 30");
        Executar("tap " + estrutura);
        // Returns the menu text with the structure selected, including its requirement counts and
        // buttons.
        return Executar("wait 30");
    }

    // Clicks the cell (row, column) of the centre chunk on the screen.
    static void Clicar(Vector2 celula)
    {
        // Flips y because the click command counts from the top of the screen.
        Vector3 s = Camera.main.WorldToScreenPoint(Mundo(celula));
        Executar("click " + (int)s.x + " " + (Screen.height - (int)s.y));
    }

    /// <summary>
    /// Columns run along x and rows against z, centred on the chunk. For a chunk 10 cells wide,
    /// cell (0, 0) is at (-4.5, 0, 4.5) from its centre and (9, 9) is at (4.5, 0, -4.5).
    /// </summary>
    static Vector3 Mundo(Vector2 celula) => Centro.transform.position + new Vector3(-(N / 2 - 0.5f) + celula.y, 0, (N / 2 - 0.5f) - celula.x);

    // A cell of the centre chunk where building is allowed (or water), on the screen where a
    // click reaches it, away from the player.
    static Vector2 Celula(bool livre)
    {
        ConstructionGrid grid = Centro.GetComponent<ConstructionGrid>();
        for (int linha = 0; linha < N; linha++)
        {
            for (int coluna = 0; coluna < N; coluna++)
            {
                Vector2 c = new Vector2(linha, coluna);
                Vector3 s = Camera.main.WorldToScreenPoint(Mundo(c));
                bool longe = Vector3.Distance(BancoDados.PlayerAtual.transform.position, Mundo(c)) > 1.5f;
                // Water is ground value 0 in matris with no object in GBItens, so the blocked cell
                // asked for is water rather than one taken by a placed object.
                bool agua = grid.matris[linha, coluna] == 0 && !Centro.GetComponent<GeradorRecursos>().GBItens[linha, coluna];
                // ConstruirPod is indexed [column, N - 1 - row]. A free cell needs only the flag,
                // while a blocked one must also be water; both must lie more than 1.5 from the
                // player and on the clickable part of the screen.
                if (grid.ConstruirPod[coluna, N - 1 - linha] == livre && (livre || agua) && longe && Livre(s.x, Screen.height - s.y))
                {
                    return c;
                }
            }
        }
        // If no cell matches, the test fails here instead of clicking a wrong spot.
        throw new System.Exception("nenhuma celula");
    }

    // Off the bars and touch controls, where a click moves the cursor.
    static bool Livre(float x, float y) => (y > 90 && y < 425 && x > 20 && x < 1260) || (y > 90 && y < 615 && x > 290 && x < 875);

    [Fact]
    public void MenuMostraRequisitosConstroiEPosicionaNoChunk()
    {
        string bancada = Abrir("Bancada", 1, 10);
        // The player holds 10 of the 10 of item 1 the bench needs, so Construir appears; the
        // furnace shows 0 of 10 and has no Construir button.
        Assert.Contains("[10/10]", bancada);
        Assert.Contains("[botao] Construir", bancada);
        string fornalha = Executar("tap Fornalha") + Executar("wait 30");
        Assert.Contains("[0/10]", fornalha);
        Assert.DoesNotContain("[botao] Construir", Executar("wait"));
        Executar("tap Indústria");
        Executar("wait 30");
        string economia = Executar("tap Economia") + Executar("wait 30");
        // The locked Economia category hides its structures behind "? @" and question marks.
        Assert.Contains("[botao] ? @", economia);
        Assert.Contains("???????????", economia);
        Assert.DoesNotContain("Bancada", economia);

        Executar("tap Indústria");
        Executar("wait 30");
        Executar("tap Bancada");
        Executar("wait 30");
        Executar("tap Construir");
        // Pressing Construir enters placing mode with structure 10 and takes all 10 items at once.
        Assert.Equal(10, CharacterController.idBuild);
        Assert.Equal(0, Tem(1));
        Clicar(Celula(false));
        // The ghost turns red over the blocked cell and white over the free one; the joystick
        // button then places the structure.
        Assert.Equal(Color.red, Fantasma.color);
        Vector2 livre = Celula(true);
        Clicar(livre);
        Assert.Equal(Color.white, Fantasma.color);
        Executar("key Joystick1Button0");
        // GBItens is indexed [row, column], unlike ConstruirPod.
        GameObject posto = Centro.GetComponent<GeradorRecursos>().GBItens[(int)livre.x, (int)livre.y];
        Assert.Equal(10, posto.GetComponent<Resource>().IDResource);
        // Equal to two decimal places.
        Assert.Equal(Mundo(livre).x, posto.transform.position.x, 2);
        // Placing ends the mode, and the menu comes back with the bench button.
        Assert.Equal(0, CharacterController.idBuild);
        Assert.Contains("[botao] Bancada", Executar("wait 30"));
    }

    /// <summary>
    /// One entry per drop object on the ground with the id, holding its quantity.
    /// </summary>
    static int[] Largados(int id) => Object.FindObjectsOfType<DropItem>().Where(d => d.IDDrop == id).Select(d => d.QuantidadeDrop).ToArray();

    [Fact]
    public void ColocarOndeNaoPodeDevolveOsMateriaisNoCursor()
    {
        Abrir("Bancada", 1, 10);
        Executar("tap Construir");
        Vector2 bloqueada = Celula(false);
        Clicar(bloqueada);
        // The use button (touch control 6).
        Executar("click 940 490");
        // A failed placement ends the mode, builds nothing and drops all 10 of item 1 as a single
        // drop near the blocked cell.
        Assert.Equal(0, CharacterController.idBuild);
        Assert.DoesNotContain(Object.FindObjectsOfType<Resource>(), r => r.IDResource == 10);
        Assert.Equal(new[] { 10 }, Largados(1));
        DropItem d = Object.FindObjectsOfType<DropItem>().First(x => x.IDDrop == 1);
        Assert.True(Vector3.Distance(d.transform.position, Mundo(bloqueada)) < 1.5f);
    }

    [Fact]
    public void SairDoMenuAoColocarDevolveOsMateriaisNoJogador()
    {
        Abrir("Bancada", 1, 10);
        Executar("tap Construir");
        Executar("key C");
        // Pressing C while placing closes the menu (-1) and cancels; the 10 items come back to the
        // bag or the ground.
        Assert.Equal(-1, Hud.menuSelection);
        Assert.Equal(0, CharacterController.idBuild);
        Assert.Equal(10, Largados(1).Sum() + Tem(1));
    }

    [Fact]
    public void EstruturaGrandeCabeInteiraNoChunkELivreEmTodasAsCelulas()
    {
        Abrir("Bancada");
        // A 2 x 2 structure on the corner chunk, whose terrain is cleared first so only the
        // chunk's edges limit it.
        CharacterController.BuildScale = 2;
        ConstructionGrid grid = GeradorMapa.AreaConstruction[0, 0].GetComponent<ConstructionGrid>();
        grid.matrisTerreno = new int[N, N];
        grid.construction(true, false);
        // From (N - 2, N - 2) the square reaches exactly the last row and column; from (0, N - 1)
        // or (N - 1, 0) it would cross the chunk's edge.
        Assert.True(Hud_Craft.PodeConstruir(grid.gameObject, new Vector2(N - 2, N - 2)));
        Assert.False(Hud_Craft.PodeConstruir(grid.gameObject, new Vector2(0, N - 1)));
        Assert.False(Hud_Craft.PodeConstruir(grid.gameObject, new Vector2(N - 1, 0)));
        // One cell of the square taken (the value GeradorRecursos.updateMatrix writes).
        grid.matrisTerreno[N - 1, N - 1] = 3;
        // Rebuilt so the changed terrain reaches PodeConstruir.
        grid.construction(true, false);
        // One taken cell inside the square makes the whole square fail.
        Assert.False(Hud_Craft.PodeConstruir(grid.gameObject, new Vector2(N - 2, N - 2)));
    }

    [Fact]
    public void CondicaoCumpridaLiberaEstruturaTrancada()
    {
        Abrir("Bancada");
        // Skill 0 on the current save slot unlocks the bank in Economia.
        PlayerPrefs.SetInt(SaveAndLoad.SlotSave + "Skill0", 1);
        // The locks are read again when the menu opens.
        Executar("key C");
        Executar("key Escape");
        Executar("key C");
        Executar("wait 30");
        string economia = Executar("tap Economia") + Executar("wait 30");
        Assert.Contains("[botao] Banco", economia);
        // With the lock gone, the question marks are gone too.
        Assert.DoesNotContain("???????????", economia);
    }
}
