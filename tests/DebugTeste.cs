using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The debug console, and the way the other tests get coins through it.</summary>
public class DebugTeste : Jogo
{
    static Inventario Bolsa => BancoDados.PlayerAtual.GetComponent<Inventario>();

    [Fact]
    public void ConsoleSoltaItensEColocaRecursosSemCobrar()
    {
        Depurar.NovoJogo();
        Assert.Contains("Debug Spawn", Executar("wait"));
        // F12 turns god mode off and on again in game.
        Assert.DoesNotContain("Debug Spawn", Executar("key F12"));
        Assert.Contains("Debug Spawn", Executar("key F12"));
        string itens = Depurar.Aba("Itens");
        Assert.Contains("Madeira", itens);
        Assert.Contains("NPC", itens);
        // Ten with LeftShift: the drop lands on the player, who picks it up.
        Input.Press(KeyCode.LeftShift);
        Executar("tap Madeira");
        Input.Release(KeyCode.LeftShift);
        Executar("tap Pedra");
        Executar("wait 60");
        Assert.Equal(10, Bolsa.itens.Where(i => i.ID == 1).Sum(i => i.Quantidade));
        Assert.Equal(1, Bolsa.itens.Where(i => i.ID == 2).Sum(i => i.Quantidade));

        string npc = Depurar.Aba("NPC");
        Assert.Contains("Galinha", npc);
        Assert.DoesNotContain("Banco", npc);
        string recursos = Depurar.Aba("Recursos");
        Assert.Contains("Banco", recursos);
        Assert.DoesNotContain("Galinha", recursos);
        Executar("tap Banco");
        Assert.Equal(13, CharacterController.idBuild);
        Assert.Equal(2, Hud.menuSelection);
        // Nothing was charged: the bag still holds what it held.
        Assert.Equal(10, Bolsa.itens.Where(i => i.ID == 1).Sum(i => i.Quantidade));
    }
}

/// <summary>Drives the debug console as a player does: god mode from the start screen, F12, the
/// "Debug Spawn" button.</summary>
static class Depurar
{
    /// <summary>A new game, with god mode (twelve taps top right on the start screen) if asked. The slimes that hunt the player are removed: they would end the longer tests.</summary>
    public static void NovoJogo(bool deus = true)
    {
        for (int i = 0; deus && i < 12; i++)
        {
            Programa.Executar("click 1100 50");
        }
        Jogo.NovoJogo();
    }

    /// <summary>Opens the console if needed and then one of its tabs.</summary>
    public static string Aba(string aba)
    {
        string tela = Programa.Executar("wait");
        if (!tela.Contains("] " + aba + " @"))
        {
            Programa.Executar("tap Debug Spawn");
        }
        return Programa.Executar("tap " + aba);
    }

    /// <summary>The items tab scrolled nine rows down: items 28 to 48 (the coin, the upgrades).</summary>
    public static void ItensDoFim()
    {
        Aba("Itens");
        for (int i = 0; i < 9; i++)
        {
            Programa.Executar("tap | | \\ /");
        }
    }

    /// <summary>Drops n coins (item 36) at the player through the console and waits for the pick-up.</summary>
    public static void Moedas(int n)
    {
        ItensDoFim();
        for (int i = 0; i < n; i++)
        {
            if (n - i >= 10)
            {
                Input.Press(KeyCode.LeftShift);
                i += 9;
            }
            Programa.Executar("tap Moeda");
            Input.Release(KeyCode.LeftShift);
        }
        Programa.Executar("tap Itens");
        Programa.Executar("wait 60");
    }
}
