/*
 * Drives the options screens through the UI's text printout: each screen is read, buttons are
 * found by label and clicked, and the stored PlayerPrefs and live settings are checked. Clicar and
 * Aba each end with a one-frame wait and return the new printout, so every later lookup reads the
 * screen as it stands after the click.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The options: from the start screen and in game (menu 4), kept in PlayerPrefs.</summary>
public class OpcoesTeste : Jogo
{
    // Clicks the centre of the n-th button (0 first) that the printout shows with this text.
    static string Clicar(string tela, string texto, int n = 0)
    {
        // A printout line reads "[botao] label @ (x,y,w,h)". The n-th match is taken, and a
        // missing match fails the test on the index.
        Match m = Regex.Matches(tela, @"\[botao\] " + Regex.Escape(texto) + @" @ \((-?\d+),(-?\d+),(\d+),(\d+)\)")[n];
        // Clicks the centre of the box: (100,200,80,40) clicks at 140, 220.
        float x = float.Parse(m.Groups[1].Value) + float.Parse(m.Groups[3].Value) / 2, y = float.Parse(m.Groups[2].Value) + float.Parse(m.Groups[4].Value) / 2;
        Executar("click " + x + " " + y);
        return Executar("wait");
    }

    static string Aba(string aba)
    {
        Executar("tap " + aba);
        return Executar("wait");
    }

    [Fact]
    public void OpcoesDaTelaInicialGuardamControleAnimacoesVolumesEIdioma()
    {
        Aba("Icone Engrenagem");
        string tela = Aba("Controles");
        Assert.Contains("Modo de controle :", tela);
        tela = Clicar(tela, "Teclado");
        // Teclado stores 1 both in PlayerPrefs and in Configuration.ModoControle; Mouse then
        // stores 2.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Joystick"), Configuration.ModoControle));
        Clicar(tela, "Mouse");
        Assert.Equal(2, PlayerPrefs.GetInt("Joystick"));

        tela = Aba("Gráficos");
        Assert.Equal(3, Regex.Matches(tela, @"\[botao\] Ligado").Count);
        for (int i = 0; i < 3; i++)
        {
            // Each click turns the first "Ligado" row off, so the next click reaches the next row
            // down.
            tela = Clicar(tela, "Ligado");
        }
        Assert.Equal(3, Regex.Matches(tela, @"\[botao\] Desligado").Count);
        // With all three switched, each key reads 1; turning the third back on then stores 0 for
        // DropAll.
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("VegAni"), PlayerPrefs.GetInt("AguaAni"), PlayerPrefs.GetInt("DropAll")));
        tela = Clicar(tela, "Desligado", 2);
        Assert.Equal(0, PlayerPrefs.GetInt("DropAll"));

        tela = Aba("Som");
        // The first sound toggle mutes the game group only; the second, first again on the
        // reprinted screen, mutes the music.
        tela = Clicar(tela, "Ligado", 0);
        Sounds.masterMixer.GetFloat("game", out float efeitos);
        Sounds.masterMixer.GetFloat("music", out float musica);
        Assert.Equal((-80f, 0f), (efeitos, musica));
        Clicar(tela, "Ligado");
        Sounds.masterMixer.GetFloat("music", out musica);
        Assert.Equal(-80f, musica);

        Executar("tap Bandeira Inglaterra");
        Executar("tap Aplicar");
        tela = Executar("wait");
        // After the English flag and Aplicar, the start screen and then the game's level label
        // read in English.
        Assert.Contains("New Game", tela);
        Assert.Contains("[botao] Quit", tela);
        Executar("tap New Game");
        Assert.Contains("LEVEL 1", Executar("wait 2"));
    }

    [Fact]
    public void OpcoesNoJogoPelaAbaOuHSalvamEVoltamOuFecham()
    {
        Executar("tap Novo Jogo");
        Executar("wait 40");
        // The options tab at the top, half out of the screen while no menu is open.
        Executar("click 780 10");
        string tela = Aba("Gráficos");
        Assert.Equal(4, Hud.menuSelection);
        Assert.Contains("Só no menu inicial", tela);
        Assert.DoesNotContain("Aplicar", tela);
        Executar("click 780 10");
        Assert.Equal(-1, Hud.menuSelection);

        Executar("key Escape");
        Executar("key H");
        Assert.Equal(4, Hud.menuSelection);
        tela = Aba("Sair");
        Assert.Contains("Voce realmente deseja sair ?", tela);
        // Coins set just before closing must reach the first save slot's key.
        BancoDados.PlayerAtual.GetComponent<Inventario>().Coin = 9;
        Executar("tap Salvar e Fechar");
        Assert.True(EngineLoop.Quit);
        Assert.Equal(9, PlayerPrefs.GetInt("Save0_Player_Coin"));
    }

    [Fact]
    public void AbaDebugGuardaOsInterruptoresQueValemAoReabrir()
    {
        for (int i = 0; i < 12; i++)
        {
            Executar("click 1200 50");
        }
        // The god mode just turned on stays on while no toggle is stored.
        Assert.Contains("GodMod Ativo", Executar("wait"));
        Aba("Icone Engrenagem");
        string tela = Aba("Debug");
        Assert.Equal(5, Regex.Matches(tela, @"\[botao\] Desligado").Count);
        // The fourth row, "Andar sobre agua", is the third that reads "Desligado".
        Clicar(tela, "Desligado", 2);
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("Mod_God"), PlayerPrefs.GetInt("Mod_AndaAgua"), PlayerPrefs.GetInt("Mod_Free")));
        Assert.True(Configuration.AndarSobreAgua);

        // The statics are cleared and the game started again, so both switches must come back from
        // PlayerPrefs alone.
        Configuration.GodMod = false;
        Configuration.AndarSobreAgua = false;
        Programa.Iniciar();
        Assert.Contains("!!! GodMod Ativo !!!", Executar("wait 3"));
        Assert.True(Configuration.AndarSobreAgua);
    }
}
