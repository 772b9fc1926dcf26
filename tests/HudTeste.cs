/*
 * Drives the game by text commands through Executar and checks the HUD, the menus, the saves and
 * death by reading the returned screen text and the game's static state. Jogador and Controle look
 * up BancoDados.PlayerAtual on each use, so they always see the current player. Comecar starts a
 * new game, waits for it and stills the slimes, and most tests begin with it. Saves are read back
 * from PlayerPrefs under the Save0_ slot prefix.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The HUD in game, the saves along the way, and death.</summary>
public class HudTeste : Jogo
{
    /// <summary>
    /// This is read on each use, so it follows the current player; after death
    /// BancoDados.PlayerAtual is null, as the death test asserts.
    /// </summary>
    static GameObject Jogador => BancoDados.PlayerAtual;

    static CharacterController Controle => Jogador.GetComponent<CharacterController>();

    static string Comecar()
    {
        Executar("tap Novo Jogo");
        // The forty frames let the new game load before the slimes are looked up; the screen text
        // of the last frame is returned so a caller can check the first HUD.
        string tela = Executar("wait 40");
        // The slimes keep still, so they do not hurt the player meanwhile.
        foreach (Slime slime in Object.FindObjectsOfType<Slime>())
        {
            slime.enabled = false;
        }
        return tela;
    }

    static int Menu(string tecla)
    {
        Executar("key " + tecla);
        // The selection is read right after the press, so mapping a key list through Select gives
        // the menu reached after each key in order.
        return Hud.menuSelection;
    }

    [Fact]
    public void HudMostraVidaEnergiaHotbarAbasEXpEAsTeclasTrocamOMenu()
    {
        Comecar();
        Controle.EnergiaAtual = 50;
        Executar("wait");
        string tela = Executar("screen");
        Assert.Equal(3, Regex.Matches(tela, @"textura \(sem nome\) @ \(\d+,\d+,56,56\)").Count);
        Assert.Contains("textura Barra Energia @ (10,66,56,14)", tela);
        Assert.Equal(5, Regex.Matches(tela, @"botao \{Slot Hotbar\}").Count);
        Assert.Contains("textura Item Picareta", tela);
        foreach (string aba in new[] { "Equipamento", "Inventario", "Construir", "Ilhas", "Opcoes" })
        {
            Assert.Contains("botao {Icone " + aba + "}", tela);
        }
        Assert.Contains("NÍVEL 1 [0/80]", tela);

        // Escape opens menu 0; each menu's key switches to it and, pressed again, closes it; Q goes back.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 3, 2, 0, 1, -1 }, new[] { "Escape", "I", "C", "M", "H", "Q", "Q", "E", "I", "I" }.Select(Menu).ToArray());
        // A tab clicked opens its menu and shows its name; clicked again it closes.
        Executar("click 570 10");
        Assert.Contains("INVENTÁRIO", Executar("wait"));
        Executar("click 570 10");
        Assert.Equal(-1, Hud.menuSelection);

        Executar("key Escape");
        Executar("key M");
        Executar("wait 60");
        // Menu 3 widens the camera over sixty frames, and a second M press narrows it back to the
        // play range.
        Assert.InRange(Camera.main.orthographicSize, 12, 15);
        Executar("key M");
        Executar("wait 60");
        Assert.InRange(Camera.main.orthographicSize, 5, 8);
    }

    [Fact]
    public void SubirDeNivelMostraONivelEOsPontosDeHabilidade()
    {
        Assert.DoesNotContain("Pontos de habilidade", Comecar());
        XPPlayer.GetXP(100);
        string tela = Executar("wait");
        // At level 1, 100 XP pays the 80 needed: 20 carry over, and level 2 asks 96, which is 1.2
        // times 80.
        Assert.Contains("NÍVEL 2 [20/96]", tela);
        Assert.Contains("Pontos de habilidade: 1", tela);
    }

    [Fact]
    public void SalvaUmSegundoDepoisDeComecarAoAbrirMenuApos60sEAoComprarIlha()
    {
        Executar("tap Novo Jogo");
        Executar("wait 2");
        Jogador.GetComponent<Inventario>().Coin = 5;
        Executar("wait 20");
        // Twenty-two frames after the start nothing is saved yet; by thirty-two the coin is, so
        // the first save falls between them.
        Assert.Equal(0, PlayerPrefs.GetInt("Save0_Player_Coin"));
        Executar("wait 10");
        Assert.Equal(5, PlayerPrefs.GetInt("Save0_Player_Coin"));
        Assert.Contains("Icone Salvando", Executar("screen"));

        // A menu opened before a minute of play does not save; after it, it does.
        Jogador.GetComponent<Inventario>().Coin = 500;
        Executar("key Escape");
        Executar("key Escape");
        Executar("key Escape");
        Assert.Equal(5, PlayerPrefs.GetInt("Save0_Player_Coin"));
        // Adding 61 seconds to the play time passes the one-minute mark without running frames.
        ControllerGame.timeInGame += 61;
        Executar("key Escape");
        Assert.Equal(500, PlayerPrefs.GetInt("Save0_Player_Coin"));

        // Menu 3: a tap selects the island to the east, a second buys it.
        Executar("key M");
        Executar("wait 90");
        GameObject ilha = GeradorMapa.AreaConstruction[3, 2];
        Vector3 p = Camera.main.WorldToScreenPoint(ilha.transform.position);
        // Screen y is flipped because clicks take GUI coordinates with the origin at the top left.
        Executar("click " + p.x + " " + (Screen.height - p.y));
        Executar("click " + p.x + " " + (Screen.height - p.y));
        Assert.Equal(1, PlayerPrefs.GetInt("Save0_Chunk_3x2_Buy"));
        // The save made on purchase holds the coins left after the price.
        Assert.Equal(Jogador.GetComponent<Inventario>().Coin, PlayerPrefs.GetInt("Save0_Player_Coin"));
        Assert.True(Jogador.GetComponent<Inventario>().Coin < 500);
    }

    [Fact]
    public void OSlimeTiraOUltimoCoracaoEAMorteVoltaAoInicio()
    {
        Comecar();
        Controle.vidaAtual = 1;
        Slime slime = Object.FindObjectsOfType<Slime>()[0];
        // With one heart left, the slime is set on the player and its Damage is called at once, so
        // no waiting for a jump is needed.
        slime.transform.position = Jogador.transform.position;
        slime.Damage();
        string tela = Executar("wait 40");
        Assert.Null(BancoDados.PlayerAtual);
        Assert.Contains("VOCÊ MORREU", tela);
        Executar("tap SAIR");
        tela = Executar("wait");
        Assert.Contains("Nível 1", tela);
        Assert.Contains("Novo Jogo", tela);
    }

    [Fact]
    public void EnergiaAbaixoDeZeroCustaUmCoracaoEVoltaA25()
    {
        Comecar();
        Controle.EnergiaAtual = -1;
        Executar("wait");
        // The tuple compares both values in one assert: one heart lost and the energy reset to 25.
        Assert.Equal((2, 25f), (Controle.vidaAtual, Controle.EnergiaAtual));
        // Within the second of immunity a second fall costs nothing; the last heart lost kills.
        Controle.EnergiaAtual = -1;
        Executar("wait");
        Assert.Equal(2, Controle.vidaAtual);
        Controle.vidaAtual = 1;
        // Thirty frames outlast the immunity, so the next fall below zero takes the last heart and
        // the death screen shows within two frames.
        Executar("wait 30");
        Controle.EnergiaAtual = -1;
        Assert.Contains("VOCÊ MORREU", Executar("wait 2"));
    }
}
