/*
 * Drives the game through Executar commands (keys, taps, waits) and checks the returned menu text
 * against saved PlayerPrefs and player components. Arvore starts a fresh game on the skill tree,
 * with or without a skill point. The first two tests hold the mouse on a skill with and without a
 * point, and the third checks the equipment panel and closes the achievements panel.
 */
using UnityEngine;
using Xunit;

/// <summary>Menu 0: the skill tree, the equipment panel and the achievements placeholder.</summary>
public class SkillsTeste : Jogo
{
    /// <summary>
    /// Looked up on every access, so it reads the player of the game most recently started.
    /// </summary>
    static CharacterController Personagem => BancoDados.PlayerAtual.GetComponent<CharacterController>();

    /// <summary>A new game whose player reached level 2 (one skill point) if asked, on the skill tree.</summary>
    static string Arvore(bool ponto)
    {
        Depurar.NovoJogo(false);
        if (ponto)
        {
            // As a resource's death gives it.
            XPPlayer.GetXP(80);
        }
        // Escape opens the menu so its Habilidades tab can be tapped.
        Executar("key Escape");
        return Executar("tap Habilidades");
    }

    [Fact]
    public void SegurarCompraHabilidadeEMostraVizinhas()
    {
        string arvore = Arvore(true);
        Assert.Contains("{Habilidade Herança}", arvore);
        Assert.DoesNotContain("Cunhagem", arvore);
        string detalhe = Executar("tap Herança");
        Assert.Contains("[texto] Herança", detalhe);
        Assert.Contains("Recebe 40 moedas.", detalhe);
        // 40 units at 5 a second: 8 seconds held.
        Executar("key Mouse0 250");
        // After the hold, the detail panel (with Voltar) has closed and the neighbouring Cunhagem
        // appears.
        arvore = Executar("wait");
        Assert.Contains("{Habilidade Cunhagem}", arvore);
        Assert.DoesNotContain("Voltar", arvore);
        Assert.Equal(0, Personagem.SkillPoints);
        Assert.Equal(40, BancoDados.PlayerAtual.GetComponent<Inventario>().Coin);
        // Both values are saved under the current slot prefix, not just held in memory.
        Assert.Equal(1, PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Skill1"));
        Assert.Equal(40, PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Coin"));

        Executar("tap Cunhagem");
        Executar("tap Voltar");
        Assert.DoesNotContain("Voltar", Executar("wait"));
    }

    [Fact]
    public void SemPontoSegurarNaoCompra()
    {
        Arvore(false);
        Executar("tap Herança");
        // Without a point the hold leaves the detail panel open, and no flag, save or coins
        // change.
        Assert.Contains("Voltar", Executar("key Mouse0 300"));
        Assert.False(SkillPlayer.SkillsAdquiridas[3, 4]);
        Assert.Equal(0, PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Skill1"));
        Assert.Equal(0, BancoDados.PlayerAtual.GetComponent<Inventario>().Coin);
    }

    [Fact]
    public void EquipamentoMostraMelhoriaEConquistasFecham()
    {
        Depurar.NovoJogo();
        Depurar.ItensDoFim();
        // The wallet upgrade, picked up.
        Executar("tap Carteira");
        Executar("tap Itens");
        Executar("wait 60");
        string menu = Executar("key Escape");
        Assert.Contains("? x5", menu);
        Assert.Contains("textura Item Carteira", Executar("screen"));

        string conquistas = Executar("tap Conquistas");
        Assert.Contains("!!! Not implementation !!!", conquistas);
        Executar("tap X");
        // Closing with X returns to the menu showing the Habilidades tab.
        Assert.Contains("Habilidades", Executar("wait"));
    }
}
