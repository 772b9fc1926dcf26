/*
 * Drives the game through Executar commands and checks the live objects afterwards. Erguer stands
 * a structure by the player, Abrir clicks it and presses E, and the tests read the menu text, the
 * bag, the drops on the ground and the structure's components. Each test starts from NovoJogo with
 * id and quantity pairs, so counts such as 10 of id 1 come from there. Several asserts add Tem and
 * Largados together because a product may land in the bag or on the ground.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Crafting at a station, the market.</summary>
public class ComercioTeste : Jogo
{
    /// <summary>
    /// Width of a chunk in cells. Erguer scans only N - 1 rows and columns because each candidate
    /// square also takes the next row and column.
    /// </summary>
    const int N = GeradorMapa.UVScale;

    /// <summary>
    /// Integer division picks the middle chunk; with a MapScale of 5 it is [2, 2].
    /// </summary>
    static GameObject Centro => GeradorMapa.AreaConstruction[GeradorMapa.MapScale / 2, GeradorMapa.MapScale / 2];

    static Inventario Bolsa => BancoDados.PlayerAtual.GetComponent<Inventario>();

    /// <summary>
    /// Adds every stack with the id, so items split over several slots are counted in total; gives
    /// 0 when none is held.
    /// </summary>
    static int Tem(int id) => Bolsa.itens.Where(i => i.ID == id).Sum(i => i.Quantidade);

    /// <summary>
    /// One entry per drop object, so Length counts drops and Sum counts items.
    /// </summary>
    static int[] Largados(int id) => Object.FindObjectsOfType<DropItem>().Where(d => d.IDDrop == id).Select(d => d.QuantidadeDrop).ToArray();

    // Stands structure id, as the game does, on the free 2 x 2 ground nearest the player.
    static GameObject Erguer(int id)
    {
        GeradorRecursos gerador = Centro.GetComponent<GeradorRecursos>();
        ConstructionGrid grid = Centro.GetComponent<ConstructionGrid>();
        grid.construction(false, false);
        Vector3 p = BancoDados.PlayerAtual.transform.position;
        Vector2 melhor = Vector2.zero;
        // If no square passes the test, melhor stays at (0, 0) and the structure goes there.
        float dist = 99;
        for (int l = 0; l < N - 1; l++)
        {
            for (int c = 0; c < N - 1; c++)
            {
                // ConstruirPod is indexed [column, flipped row]: row l is N - 1 - l and the row
                // below it is N - 2 - l. So the square covers rows l and l + 1 and columns c and c
                // + 1, and all four cells must be free.
                bool livre = grid.ConstruirPod[c, N - 1 - l] && grid.ConstruirPod[c + 1, N - 1 - l] && grid.ConstruirPod[c, N - 2 - l] && grid.ConstruirPod[c + 1, N - 2 - l];
                // Measured from cell (l, c) itself, offset c - 4.5 across and 4.5 - l up; for l =
                // 0, c = 0 that is (-4.5, 0, 4.5) from the centre.
                float d = Vector3.Distance(Centro.transform.position + new Vector3(c - 4.5f, 0, 4.5f - l), p);
                // Staying more than 1.2 away keeps the structure off the player; the nearest such
                // square wins.
                if (livre && d > 1.2f && d < dist)
                {
                    dist = d;
                    // Stored as (row, column), the order SetPrefabInMatrix receives.
                    melhor = new Vector2(l, c);
                }
            }
        }
        GameObject obj = gerador.SpawnPrefab(id, -1);
        gerador.SetPrefabInMatrix(melhor, id, obj);
        // Lets the game run before the new object is used.
        Executar("wait 2");
        return obj;
    }

    // Puts the cursor on the structure and presses E.
    static string Abrir(GameObject obj)
    {
        // Screen y counts from the bottom while the click command counts from the top, hence
        // Screen.height - y.
        Vector3 s = Camera.main.WorldToScreenPoint(obj.transform.position);
        Executar("click " + (int)s.x + " " + (Screen.height - (int)s.y));
        Executar("key E");
        // The text after the wait is what the tests search for buttons and labels.
        return Executar("wait 30");
    }

    [Fact]
    public void EstacaoMostraReceitasQuantidadeEFazOProdutoPorUnidade()
    {
        NovoJogo(1, 10);
        GameObject bancada = Erguer(10);
        string receitas = Abrir(bancada);
        // Ten of item 1 allow the plank; a locked recipe shows as "? @", and the bomb is not
        // listed at all.
        Assert.Contains("[botao] Tábua {Item Tábua}", receitas);
        Assert.Contains("[botao] ? @", receitas);
        Assert.DoesNotContain("Bomba", receitas);
        Executar("tap Tábua");
        // Held versus needed: 10 held and 2 per unit, so after > two units need 4.
        Assert.Contains("[10/2]", Executar("wait 30"));
        Executar("tap >");
        Assert.Contains("[10/4]", Executar("wait"));
        Executar("tap Fazer");
        // Making takes all 4 at once, leaving 6, and queues two units.
        Assert.Equal(6, Tem(1));
        ProgressoCraft progresso = bancada.GetComponent<ProgressoCraft>();
        Assert.Equal(2, progresso.quantidadeBuild);
        Executar("wait");
        string mundo = Executar("world");
        Assert.Contains("Bancada(Clone)/Anel", mundo);
        // While the job runs, the bench shows a ring and a text child with the units left, here 2.
        Assert.Contains(mundo.Split('\n'), l => l.StartsWith("Bancada(Clone)/Texto") && l.EndsWith("texto \"2\""));
        // Opened again while the job runs, it shows the job; once the job ends, the recipes again.
        Assert.Contains("[botao] Cancelar", Abrir(bancada));
        Executar("wait 250");
        Assert.Equal(1, progresso.quantidadeBuild);
        // After the first unit's time one product exists, dropped or in the bag; Length counts
        // drop objects, not amounts.
        Assert.Equal(1, Largados(15).Length + Tem(15));
        Executar("wait 250");
        Assert.Equal(2, Largados(15).Sum() + Tem(15));
        // Sprite and Fumaca are removed from the listing, so any other child path still there,
        // such as the ring or the text, fails the test.
        Assert.DoesNotContain("Bancada(Clone)/", Executar("world").Replace("Bancada(Clone)/Sprite", "").Replace("Bancada(Clone)/Fumaca", ""));
        Executar("tap Tábua");
        Executar("wait 30");
        Executar("tap Fazer");
        // A new job of one unit costs 2 more of item 1, leaving 4.
        Assert.Equal(1, progresso.quantidadeBuild);
        Assert.Equal(4, Tem(1));
    }

    [Fact]
    public void NovoTrabalhoSubstituiOQueCorreSemDevolver()
    {
        NovoJogo(1, 10, 7, 3);
        CraftBuild bancada = Erguer(10).GetComponent<CraftBuild>();
        bancada.crafting(0, 3);
        bancada.crafting(3, 1);
        Executar("wait 2");
        // 10 - 4 = 6, so the first job took 2 per unit for 3 units and the second took all 3 of
        // item 7. The first job's items are not dropped back.
        Assert.Equal(4, Tem(1));
        Assert.Equal(0, Tem(7));
        Assert.Equal(3, bancada.buildIdAtual);
        Assert.Equal(1, bancada.GetComponent<ProgressoCraft>().quantidadeBuild);
        Assert.Empty(Largados(1));
    }

    [Fact]
    public void Habilidade8DaQuatroMoedasAMaisNaFornalha()
    {
        NovoJogo(4, 2);
        CraftBuild fornalha = Erguer(11).GetComponent<CraftBuild>();
        fornalha.crafting(2, 1);
        Executar("wait 250");
        // Without the skill, the furnace gives one drop of 5 coins.
        Assert.Equal(new[] { 5 }, Largados(36));
        // Turns on skill 8 for the current save slot, under the key the game reads.
        PlayerPrefs.SetInt(SaveAndLoad.SlotSave + "Skill8", 1);
        fornalha.crafting(2, 1);
        Executar("wait 250");
        // Contains rather than Equal, since the first 5 coins may still lie on the ground; 9 is 5
        // plus 4.
        Assert.Contains(9, Largados(36));
    }

    [Fact]
    public void MercadoAoLadoDaBolsaCompraEVendeArrastando()
    {
        NovoJogo(36, 30, 2, 7);
        string mercado = Abrir(Erguer(12));
        // The market opens as menu 1 and lists the 7 of item 2 and three offers priced 8, 12 and
        // 24.
        Assert.Equal(1, Hud.menuSelection);
        Assert.Contains("[texto] x7", mercado);
        Assert.Contains("[botao] 8 {Slot Inventario}", mercado);
        Assert.Contains("[botao] 12 {Slot Inventario}", mercado);
        Assert.Contains("[botao] 24 {Slot Inventario}", mercado);
        Executar("tap 8");
        Assert.Contains("Comprar | Frutinha", Executar("wait"));
        Executar("tap Comprar");
        // 30 coins minus the price of 8; the fruit is dropped on the ground, not put in the bag.
        Assert.Equal(22, Bolsa.Coin);
        Assert.Equal(new[] { 1 }, Largados(5));
        // Bag slot 1 (stone) held still, then dragged slowly onto the sell box.
        Executar("drag 269 192 800 300 150");
        // Selling all 7 stones adds 7 coins and leaves none.
        Assert.Equal(29, Bolsa.Coin);
        Assert.Equal(0, Tem(2));
    }

    [Fact]
    public void ItemNoDropNaoSeVendeEArrastoCurtoNaoVende()
    {
        NovoJogo(2, 7);
        Abrir(Erguer(12));
        // The first drag starts 84 pixels left of slot 1. The second drags slot 1 again but with
        // 20 instead of 150 as its last argument, and the test expects neither to sell.
        Executar("drag 185 192 800 300 150");
        Executar("drag 269 192 800 300 20");
        // Nothing changed: no coins, and the single item 9 and all 7 of item 2 are still held.
        Assert.Equal(0, Bolsa.Coin);
        Assert.Equal(1, Tem(9));
        Assert.Equal(7, Tem(2));
    }

    [Fact]
    public void AsTresOfertasSeRenovamACada300Segundos()
    {
        NovoJogo();
        Mercado mercado = Erguer(12).GetComponent<Mercado>();
        int[] antes = mercado.venda.Select(v => v.id).ToArray();
        // A near-zero timer makes the offers renew on the next wait instead of after 300 seconds.
        mercado.reflexTime = 0.01f;
        Executar("wait");
        // Each of the three slots gets a different id than before.
        Assert.All(Enumerable.Range(0, 3), i => Assert.NotEqual(antes[i], mercado.venda[i].id));
        // Each price is four times the drop's valor in the database.
        Assert.All(mercado.venda, v => Assert.Equal(BancoDados.thisPrefab.GetComponent<BancoDados>().drops[v.id].valor * 4, v.preco));
        // The timer is set back to 300 and has run for at most one second since.
        Assert.InRange(mercado.reflexTime, 299, 300);
    }
}
