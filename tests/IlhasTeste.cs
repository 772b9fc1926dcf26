/*
 * Checks the bank structure and buying neighbouring chunks by driving the game through text
 * commands and reading back the screen and world dumps. Each test starts a god-mode game through
 * Depurar, which opens the debug console used to place the bank or drop the coins. CelulaLivre
 * turns the centre chunk's grids into a screen point to click, and Precos pulls each chunk's price
 * label out of the "world" dump with a regular expression. Coin counts are read straight from the
 * player's Inventario, and purchases from the per-slot PlayerPrefs keys.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The bank and buying land.</summary>
public class IlhasTeste : Jogo
{
    static GameObject Centro => GeradorMapa.AreaConstruction[GeradorMapa.MapScale / 2, GeradorMapa.MapScale / 2];

    static int Moedas => BancoDados.PlayerAtual.GetComponent<Inventario>().Coin;

    /// <summary>"X Y" on screen of the free ground cell of the centre chunk nearest the player.</summary>
    static string CelulaLivre()
    {
        // Cell centres sit half a tile in from the chunk edge: with N of 10, column 0 is 4.5 left
        // of the chunk centre and column 9 is 4.5 right, while row 0 is 4.5 toward +z.
        const int N = GeradorMapa.UVScale;
        ConstructionGrid grid = Centro.GetComponent<ConstructionGrid>();
        GeradorRecursos rec = Centro.GetComponent<GeradorRecursos>();
        Vector3 jogador = BancoDados.PlayerAtual.transform.position, melhor = Vector3.zero;
        float dist = float.MaxValue;
        for (int linha = 0; linha < N; linha++)
        {
            for (int coluna = 0; coluna < N; coluna++)
            {
                Vector3 p = Centro.transform.position + new Vector3(-(N / 2 - 0.5f) + coluna, 0, (N / 2 - 0.5f) - linha);
                float d = Vector3.Distance(p, jogador);
                // A cell counts only if the construction grid marks it 1 and no resource stands on
                // it. The 0.9 minimum keeps the cell out from under the player. If nothing
                // qualifies, melhor stays at the world origin.
                if (grid.matris[linha, coluna] == 1 && !rec.GBItens[linha, coluna] && d > 0.9f && d < dist)
                {
                    dist = d;
                    melhor = p;
                }
            }
        }
        Vector3 s = Camera.main.WorldToScreenPoint(melhor);
        // Screen y is flipped because the click command takes a top-left origin.
        return (int)s.x + " " + (int)(Screen.height - s.y);
    }

    [Fact]
    public void BancoJuntaMoedasEEntregaAoInteragir()
    {
        Depurar.NovoJogo();
        Depurar.Aba("Recursos");
        Executar("tap Banco");
        string celula = CelulaLivre();
        // Aims the placement at the chosen free cell.
        Executar("click " + celula);
        Executar("key Joystick1Button0");
        Executar("key C");
        Assert.Contains("Banco(Clone)/Texto", Executar("world"));
        // A coin every 5 seconds.
        Executar("wait 160");
        Assert.Matches("Banco\\(Clone\\)/Texto .* texto \"1\"", Executar("world"));
        Executar("click " + celula);
        Executar("key E");
        // Interacting empties the bank's counter at once, but the coin reaches the bag only after
        // the wait that follows.
        Assert.Matches("Banco\\(Clone\\)/Texto .* texto \"0\"", Executar("world"));
        Executar("wait 90");
        Assert.Equal(1, Moedas);
    }

    /// <summary>The price labels over the chunks at world x (a pattern): (screen "X Y", price).</summary>
    static (string tela, int preco)[] Precos(string mundo, string posicao)
    {
        // Group 1 matches the chunk x given as a pattern, groups 2 and 3 are the label's screen
        // point, and group 4 is the number ending the label text, parsed as the price.
        return Regex.Matches(mundo, "Cena/Texto @ \\((" + posicao + "),2\\.0,-?[\\d.]+\\) tela \\((-?\\d+),(-?\\d+)\\) texto \"[^\"]* (\\d+)\"")
            .Select(m => (m.Groups[2].Value + " " + m.Groups[3].Value, int.Parse(m.Groups[4].Value))).ToArray();
    }

    [Fact]
    public void IlhaVizinhaMostraPrecoSelecionaECompra()
    {
        Depurar.NovoJogo();
        // Thirty coins cover one 25-coin chunk, leaving 5, which is too few for the 100-coin chunk
        // checked next.
        Depurar.Moedas(30);
        Executar("key Escape");
        Executar("key M");
        Executar("wait 150");
        // The M key must zoom out far enough for all four price labels to be on screen before the
        // dump is read.
        Assert.True(Camera.main.orthographicSize > 14);
        string mundo = Executar("world");
        Assert.Equal(new[] { 25, 25, 25, 25 }, Precos(mundo, "-?[\\d.]+").Select(p => p.preco));

        GeradorSolo leste = GeradorMapa.AreaConstruction[3, 2].GetComponent<GeradorSolo>();
        string tela = Precos(mundo, "10\\.0").Single().tela;
        // The first click only selects the chunk and tints it green. Only the second click on the
        // same label buys it.
        Executar("click " + tela);
        Assert.True(leste.Active);
        Assert.Equal(new Color32(0, 255, 0, 100), (Color32)leste.FundoColor.GetComponent<SpriteRenderer>().color);
        Executar("click " + tela);
        Assert.Equal(5, Moedas);
        Assert.Equal(1, PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Chunk_3x2_Buy"));
        // The cursor spans the bought chunk, its corners a third of its 10 tiles.
        Assert.Equal(0.5f * 10 / 3f, Object.FindObjectsOfType<Cursor>()[0].SpritsCursor[0].transform.localScale.x, 3);
        Assert.Contains(Object.FindObjectsOfType<Resource>(), r => r.baseSpawn == leste.gameObject);
        Executar("wait 30");
        mundo = Executar("world");
        Assert.Contains("Chunk_3x2 (10.0,0.0): Solo", mundo);
        // Once the chunk at x 10 is bought, the one beyond it at x 20 is offered at 100.
        Assert.Equal(100, Precos(mundo, "20\\.0").Single().preco);

        // Too few coins: red, and the second click shakes the price instead of buying.
        GeradorSolo longe = GeradorMapa.AreaConstruction[4, 2].GetComponent<GeradorSolo>();
        tela = Precos(mundo, "20\\.0").Single().tela;
        Executar("click " + tela);
        Assert.Equal(new Color32(255, 0, 0, 100), (Color32)longe.FundoColor.GetComponent<SpriteRenderer>().color);
        Executar("click " + tela);
        // A click without enough coins starts the error shake and turns the label, and nothing is
        // charged or saved.
        Assert.True(longe.ErrorAnimation > 0);
        Assert.NotEqual(0f, longe.Preco.transform.localEulerAngles.y);
        Assert.Equal(5, Moedas);
        Assert.Equal(0, PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Chunk_4x2_Buy"));
    }
}
