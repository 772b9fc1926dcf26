/*
 * Exercises the start screen and the save slots through the same text-command driver. The tests
 * either seed PlayerPrefs and restart the program, or tap through a new game and then leave
 * through the options. SalvarESair is the shared route back to the start screen. Estado flattens
 * the player, resources, structures and drops into one string so that a save and load can be
 * checked by plain equality. Slot keys are read back from PlayerPrefs to confirm what was written
 * or cleared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start screen: its slots, a new game, loading, clearing a slot, the hidden god mode.</summary>
public class InicioTeste : Jogo
{
    static GameObject Jogador => BancoDados.PlayerAtual;

    static GameObject Centro => GeradorMapa.AreaConstruction[GeradorMapa.MapScale / 2, GeradorMapa.MapScale / 2];

    // Leaves through the options: menu 0, H to the options, the leave tab, "save and leave".
    static string SalvarESair()
    {
        Executar("key Escape");
        Executar("key H");
        Executar("tap Sair");
        Executar("wait");
        // The leave tab must be open and drawn before its "save and leave" button can be tapped,
        // hence the wait above.
        Executar("tap Salvar e Sair");
        return Executar("wait");
    }

    [Fact]
    public void TelaInicialMostraSlotsUsadosUmVazioDepoisAteTresESairFecha()
    {
        PlayerPrefs.SetInt("Save1_MapSize", 5);
        // 3725 seconds is 3600 + 120 + 5, shown as 1:02:05. The 65 seconds for slot 2 below show
        // as 01:05, without the hour.
        PlayerPrefs.SetFloat("Save1_Time", 3725);
        PlayerPrefs.SetInt("Save1_Player_LVL", 4);
        PlayerPrefs.SetInt("Save1_Player_Coin", 37);
        Programa.Iniciar();
        string tela = Executar("wait");
        // Slot 0 is empty, slot 1 used, then one empty slot.
        Assert.Equal(new[] { "Novo Jogo", "1:02:05 | Nível 4 | 37", "Novo Jogo" },
            tela.Split('\n').Where(l => l.Contains("{Slot Save}")).Select(l => l.Substring(8, l.IndexOf(" {") - 8)).ToArray());
        Assert.Contains("[botao] Apagar", tela);

        PlayerPrefs.SetInt("Save2_MapSize", 5);
        PlayerPrefs.SetFloat("Save2_Time", 65);
        Programa.Iniciar();
        tela = Executar("wait");
        Assert.Contains("01:05 | Nível 0 | 0", tela);
        // With slots 1 and 2 in use, exactly three slot buttons appear: empty slot 0, the two
        // saves, and no further empty slot.
        Assert.Equal(3, tela.Split('\n').Count(l => l.Contains("{Slot Save}")));

        Executar("tap Sair");
        Assert.True(EngineLoop.Quit);
    }

    [Fact]
    public void NovoJogoPoeJogadorNaIlhaCentralComItem9SlimesESalvaOSlot()
    {
        Executar("tap Novo Jogo");
        Executar("wait 2");
        Vector2 chunk, celula;
        // CheckChunkPosition gives the chunk index and the cell within it. The player must be in
        // chunk (2,2) on a cell that the ground map reads as 1.
        Hud_Craft.CheckChunkPosition(out chunk, out celula, Jogador.transform.position);
        Assert.Equal(new Vector2(2, 2), chunk);
        Assert.Equal(1, Centro.GetComponent<GeradorSolo>().BinaryLeitura[(int)celula.x, (int)celula.y]);
        Inventario.Itens primeiro = Jogador.GetComponent<Inventario>().itens[0];
        Assert.Equal((9, 1), (primeiro.ID, primeiro.Quantidade));
        Assert.InRange(Object.FindObjectsOfType<Slime>().Length, 2, 3);
        Assert.Equal(5, PlayerPrefs.GetInt("Save0_MapSize"));
        Assert.Contains("NÍVEL 1", Executar("wait"));
        string mundo = Executar("world");
        Assert.Contains("Player/Sprite", mundo);
        Assert.Contains("Slime", mundo);
        // Besides the slimes, at least one other spawned clone must exist on the island.
        Assert.Contains(mundo.Split('\n'), linha => linha.Contains("(Clone)") && !linha.Contains("Slime"));
    }

    // What a load must bring back: the player, the resources and structures with their state, the drops.
    static string Estado()
    {
        CharacterController c = Jogador.GetComponent<CharacterController>();
        Inventario inv = Jogador.GetComponent<Inventario>();
        XPPlayer xp = Jogador.GetComponent<XPPlayer>();
        string s = Jogador.transform.position + " vida " + c.vida + "/" + c.vidaAtual + " energia " + c.EnergiaAtual + " xp " + xp.xpAtual + " nivel " + xp.LevelAtual
            + " moedas " + inv.Coin + " pontos " + c.SkillPoints + " bolsa " + string.Join(",", inv.itens.Take(20).Select(i => i.ID + "x" + i.Quantidade)) + "\n";
        // Ordering puts non-NPC resources first and then sorts by position, so both snapshots list
        // objects alike. NPCs print no position because they walk between the snapshot and the
        // load.
        foreach (Resource r in Object.FindObjectsOfType<Resource>().OrderBy(r => r.NPC).ThenBy(r => r.transform.position.x).ThenBy(r => r.transform.position.z))
        {
            ProgressoCraft p = r.GetComponent<ProgressoCraft>();
            s += r.name + (r.NPC ? "" : " " + r.transform.position) + " " + r.VidaAtual + (p ? " faz " + p.quantidadeBuild : "") + "\n";
        }
        // Drops print only id and amount because their positions shift on load; positions are
        // compared with a tolerance further down.
        foreach (DropItem d in Drops())
        {
            s += "drop " + d.IDDrop + "x" + d.QuantidadeDrop + "\n";
        }
        return s;
    }

    static DropItem[] Drops() => Object.FindObjectsOfType<DropItem>().OrderBy(d => d.IDDrop).ToArray();

    [Fact]
    public void CarregarRestauraIlhaEstruturasDropsNpcsEJogador()
    {
        Executar("tap Novo Jogo");
        Executar("wait 40");
        // The slimes keep still, so they do not hurt the player meanwhile.
        foreach (Slime slime in Object.FindObjectsOfType<Slime>())
        {
            slime.enabled = false;
        }
        Executar("key D 4");
        // Wood dropped where the player stands is picked up; a stone is left on the ground.
        DropItem.New(1, 12, Jogador.transform.position, 0, Vector3.zero);
        Executar("wait 40");
        DropItem.New(2, 3, Jogador.transform.position + new Vector3(0, 0, 3), 0, Vector3.zero);
        // A furnace is built and set to work.
        GeradorRecursos gerador = Centro.GetComponent<GeradorRecursos>();
        GameObject fornalha = gerador.SpawnPrefab(11, -1);
        // The furnace must be placed on the chunk before crafting starts, since the snapshot
        // records its position and its quantity in progress.
        gerador.randomSpawn(fornalha, 11, true, Vector2.zero);
        fornalha.GetComponent<CraftBuild>().crafting(0, 5, 0.5f);
        CharacterController c = Jogador.GetComponent<CharacterController>();
        c.vidaAtual = 2;
        c.EnergiaAtual = 61;
        c.SkillPoints = 2;
        Jogador.GetComponent<Inventario>().Coin = 23;
        Jogador.GetComponent<XPPlayer>().xpAtual = 30;
        Jogador.GetComponent<XPPlayer>().LevelAtual = 3;
        Executar("wait 30");
        Executar("key Escape");
        Executar("key H");
        Executar("tap Sair");
        Executar("wait");
        // The snapshot is taken right before the save tap, so the save and the comparison see the
        // same values.
        string antes = Estado();
        Vector3[] drops = Drops().Select(d => d.transform.position).ToArray();
        Executar("tap Salvar e Sair");
        Assert.Contains("Nível 3 | 23", Executar("wait"));

        Executar("tap Nível 3");
        Executar("wait");
        Assert.Equal(antes, Estado());
        // A loaded drop pops out again, up to half a tile from where it lay.
        Assert.All(Drops().Zip(drops), par => Assert.True(Vector3.Distance(par.First.transform.position, par.Second) < 0.75f));
    }

    [Fact]
    public void ApagarEsvaziaOSlotQueVoltaANovoJogo()
    {
        Executar("tap Novo Jogo");
        Executar("wait 40");
        SalvarESair();
        Executar("tap Apagar");
        string tela = Executar("wait");
        Assert.DoesNotContain("Nível 1", tela);
        Assert.DoesNotContain("Apagar", tela);
        Assert.Equal(0, PlayerPrefs.GetInt("Save0_MapSize"));
        // Clearing also removes the centre chunk's bought flag, not just the map size.
        Assert.Equal(0, PlayerPrefs.GetInt("Save0_Chunk_2x2_Buy"));
    }

    [Fact]
    public void NovoJogoDepoisDeOutroComecaOTempoDoZero()
    {
        Executar("tap Novo Jogo");
        Executar("wait 40");
        ControllerGame.timeInGame += 600;
        // The 600 seconds added to the game timer, plus the second played, show as 10:01. A second
        // new game must show 00:01, proving the timer is reset rather than carried over.
        Assert.Contains("10:01 | Nível 1", SalvarESair());
        Executar("tap Novo Jogo");
        Executar("wait 40");
        Assert.Contains("00:01 | Nível 1", SalvarESair());
    }

    [Fact]
    public void DozeToquesNoCantoLiberamAbaDebugEZerarMemoriaApagaTudo()
    {
        PlayerPrefs.SetInt("Save0_MapSize", 5);
        string tela = "";
        for (int i = 0; i < 12; i++)
        {
            // Checked before each click, so it fails if the reset button shows up after eleven
            // clicks or fewer.
            Assert.DoesNotContain("Zerar Memoria", tela);
            tela = Executar("click 1200 50");
        }
        Assert.Contains("!!! GodMod Ativo !!!", tela);
        Executar("tap Icone Engrenagem");
        Assert.Contains("[botao] Debug", Executar("wait"));
        Executar("tap Icone Engrenagem");

        Executar("tap Zerar Memoria");
        // Resetting clears the seeded slot, and the start screen then offers no delete button.
        Assert.Equal(0, PlayerPrefs.GetInt("Save0_MapSize"));
        Assert.DoesNotContain("Apagar", Executar("wait"));
    }
}
