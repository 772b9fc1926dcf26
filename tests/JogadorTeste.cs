using UnityEngine;
using Xunit;

/// <summary>Playing on the island: moving, the cursor, harvesting and the bomb.</summary>
public class JogadorTeste : Jogo
{
    /// <summary>Control mode 1 (keyboard and mouse), chosen in the options as a player does.</summary>
    internal static void ModoTeclado()
    {
        Executar("tap Icone Opcoes");
        Executar("tap Controles");
        Executar("wait 30");
        Executar("tap Teclado");
        Executar("key H");
    }

    /// <summary>The GUI point "x y" (origin top left) where a world point shows.</summary>
    internal static string Tela(Vector3 w)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(w);
        return (int)s.x + " " + (int)(Screen.height - s.y);
    }

    /// <summary>True where the cell under a world point is ground with nothing standing on it.</summary>
    internal static bool Livre(Vector3 w)
    {
        Vector2 grade, celula;
        Hud_Craft.CheckChunkPosition(out grade, out celula, w);
        GameObject chunk = GeradorMapa.AreaConstruction[(int)grade.y, (int)grade.x];
        return chunk.GetComponent<ConstructionGrid>().matrisTerreno[(int)celula.x, (int)celula.y] == 1;
    }

    /// <summary>Resource id stood, as a chunk stands its own, on free ground 0.9 to 2 from the player.</summary>
    internal static Resource AoLado(int id)
    {
        GeradorRecursos g = GeradorMapa.AreaConstruction[GeradorMapa.MapScale / 2, GeradorMapa.MapScale / 2].GetComponent<GeradorRecursos>();
        Vector3 p = BancoDados.PlayerAtual.transform.position;
        for (int i = 0; i < 100; i++)
        {
            Vector3 w = g.transform.position + new Vector3(i % 10 - 4.5f, 0, 4.5f - i / 10);
            float d = Vector3.Distance(w, new Vector3(p.x, 0, p.z));
            if (d > 0.9f && d <= 2 && Livre(w))
            {
                GameObject obj = g.SpawnPrefab(id, -1);
                g.SetPrefabInMatrix(new Vector2(i / 10, i % 10), id, obj);
                return obj.GetComponent<Resource>();
            }
        }
        return null;
    }

    static float Avanco(Vector3 de, Vector3 para, Vector3 dir)
    {
        return (para.x - de.x) * dir.x + (para.z - de.z) * dir.z;
    }

    static string Tecla(Vector3 dir)
    {
        return dir.x > 0 ? "D" : dir.x < 0 ? "A" : dir.z > 0 ? "W" : "S";
    }

    [Fact]
    public void BastaoETecladoMovemOJogadorQueParaNaAguaPenhascoOuRecurso()
    {
        GameObject p = NovoJogo();
        Vector3 dir = Vector3.right;
        foreach (Vector3 d in new[] { Vector3.left, Vector3.forward, -Vector3.forward, Vector3.right })
        {
            dir = Livre(p.transform.position + d) ? d : dir;
        }
        // Touch mode: the movement stick dragged that way.
        Vector3 antes = p.transform.position;
        Executar("drag 170 550 " + (170 + 100 * dir.x) + " " + (550 - 100 * dir.z) + " 15");
        Assert.True(Avanco(antes, p.transform.position, dir) > 0.3f);

        // W/A/S/D move the same stick: held, the player stops at the edge of the free ground...
        Executar("key " + Tecla(dir) + " 150");
        Executar("wait 10");
        Vector3 parado = p.transform.position;
        Assert.True(Livre(parado - dir * 0.1f));
        Assert.False(Livre(parado + dir * 0.3f));
        // ...and a tap the other way moves it a little, then it stands.
        Executar("key " + Tecla(-dir) + " 6");
        Executar("wait 10");
        parado = p.transform.position;
        Executar("wait 10");
        Assert.Equal(parado, p.transform.position);

        // Keyboard mode: the keys move the player back.
        ModoTeclado();
        Assert.DoesNotContain("Joystick Movimento", Executar("screen"));
        Executar("key " + Tecla(-dir) + " 10");
        Assert.True(Avanco(parado, p.transform.position, -dir) > 0.3f);
    }

    [Fact]
    public void AndarGastaUmDeEnergiaACadaMaisDe25Passos()
    {
        GameObject p = NovoJogo();
        CharacterController cc = p.GetComponent<CharacterController>();
        // The debug option to walk on water leaves the way free.
        Configuration.AndarSobreAgua = true;
        Executar("key D 200");
        Assert.Equal(100, cc.EnergiaAtual);
        Executar("key A 120");
        Assert.Equal(99, cc.EnergiaAtual);
    }

    [Fact]
    public void CursorSegueToqueEMiraEncaixaNoLadrilhoCobreObjetoGrandeEPrendeNoNPC()
    {
        GameObject p = NovoJogo();
        Cursor cursor = Cursor.thisPrefab.GetComponent<Cursor>();
        Transform c = cursor.SpritCursor.transform;
        // A tap on the ground: the cursor takes the centre of the tile tapped.
        Vector3 alvo = p.transform.position + new Vector3(1.3f, 0, -0.8f);
        Executar("click " + Tela(alvo));
        Assert.Equal(0.5f, Mathf.Abs(c.position.x % 1));
        Assert.Equal(0.5f, Mathf.Abs(c.position.z % 1));
        Assert.True(Mathf.Abs(c.position.x - alvo.x) <= 0.5f && Mathf.Abs(c.position.z - alvo.z) <= 0.5f);

        // The aiming stick pushed left aims left of the player.
        Executar("drag 1110 550 1000 550 10");
        Assert.True(c.position.x < p.transform.position.x - 0.5f);

        // A creature (an NPC) tapped holds the cursor while it walks.
        GameObject galinha = AoLado(16).gameObject;
        Executar("click " + Tela(galinha.transform.position));
        Assert.Equal(galinha, cursor.Selection);
        Executar("wait 60");
        Assert.Equal(galinha.transform.position, c.position);

        // Keyboard mode: the cursor follows the mouse, and over a 2x2 boulder takes its size.
        ModoTeclado();
        Resource pedregulho = AoLado(9);
        Executar("wait");
        Executar("mouse " + Tela(pedregulho.transform.position));
        // (the creature stays held for half a second)
        Executar("wait 20");
        Assert.Equal(pedregulho.transform.position, c.position);
        Assert.True(cursor.SpritsCursor[0].transform.localPosition.x >= 0.75f);
    }

    /// <summary>Taps the tile of a world point (the cursor goes there), then holds the attack button.</summary>
    static void Bater(Vector3 alvo, int frames)
    {
        Executar("click " + Tela(alvo));
        Executar("drag 940 630 940 630 " + frames);
    }

    [Fact]
    public void FerramentaDerrubaArvoreQueDaMadeiraXPNivelEPonto()
    {
        GameObject p = NovoJogo();
        CharacterController cc = p.GetComponent<CharacterController>();
        XPPlayer xp = p.GetComponent<XPPlayer>();
        Resource arvore = AoLado(3);
        Executar("wait 30");
        // One swing: a hit, its life bar, the hit animation, half a point of energy.
        Bater(arvore.transform.position, 1);
        Assert.Equal(4, arvore.VidaAtual);
        Assert.True(arvore.GetComponent<LifeBar>().enabled && arvore.GetComponent<HitAnimation>().treehit > 0.5f);
        Assert.Contains("Barra Vida", Executar("screen"));
        Assert.Equal(99.5f, cc.EnergiaAtual);

        // Held until it falls, one XP short of level 2: wood on the ground, +2XP, level 2, a point.
        xp.xpAtual = 79;
        Executar("drag 940 630 940 630 60");
        Assert.False(arvore);
        string mundo = Executar("world");
        Assert.Contains("Madeira", mundo);
        Assert.Contains("\"+ 2 X P\"", mundo);
        Assert.Contains("N i v e l   2", mundo);
        Assert.Equal(2, xp.LevelAtual);
        Assert.Equal(1, xp.xpAtual);
        Assert.Equal(1, cc.SkillPoints);
        Assert.Contains("Pontos de habilidade: 1", Executar("wait"));
        // Each level asks 1.2 times the XP of the one before: 96 for level 3, then 115.
        xp.xpAtual = 96;
        Assert.Contains("NÍVEL 3 [0/115]", Executar("wait 2"));
    }

    [Fact]
    public void DropsSeguemAChanceEOsBonusDasHabilidades4E17()
    {
        NovoJogo();
        // A tree that drops 2 wood always and an apple never; a rock that drops 5 stone.
        BancoDados.Recursos[] r = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos;
        r[3].drops = new[] { r[3].drops[0], r[3].drops[1] };
        r[3].drops[0].Quantidade = new Vector2(2, 2);
        r[3].drops[1].porcDrop = 0;
        r[2].drops[0].Quantidade = new Vector2(5, 5);
        PlayerPrefs.SetInt(SaveAndLoad.SlotSave + "Skill4", 1);
        PlayerPrefs.SetInt(SaveAndLoad.SlotSave + "Skill17", 1);
        foreach (int id in new[] { 3, 2 })
        {
            Resource morto = AoLado(id);
            morto.VidaAtual = 0;
            morto.checkVida(null);
        }
        int madeira = 0, pedra = 0, maca = 0;
        foreach (DropItem d in Object.FindObjectsOfType<DropItem>())
        {
            madeira += d.IDDrop == 1 ? d.QuantidadeDrop : 0;
            pedra += d.IDDrop == 2 ? d.QuantidadeDrop : 0;
            maca += d.IDDrop == 24 ? 1 : 0;
        }
        Assert.Equal(3, madeira);
        Assert.Equal(7, pedra);
        Assert.Equal(0, maca);
    }

    [Fact]
    public void BombaColocadaIncha_ExplodeEFereRecursoPelaDistanciaEOJogador()
    {
        GameObject p = NovoJogo();
        CharacterController cc = p.GetComponent<CharacterController>();
        Inventario inv = p.GetComponent<Inventario>();
        DropItem.New(11, 2, p.transform.position, 0, Vector3.zero);
        Executar("wait 60");
        int slot = System.Array.FindIndex(inv.HotBarUse, i => i >= 0 && inv.itens[i].ID == 11);
        Executar("key Alpha" + (slot + 1));
        Resource pedra = AoLado(2);
        pedra.Vida = 100;
        pedra.VidaAtual = 100;
        // The bomb goes where the player stands, and one leaves the bag.
        Bater(p.transform.position, 1);
        Bomba bomba = Object.FindObjectsOfType<Bomba>()[0];
        Assert.Equal(1, inv.itens[inv.HotBarUse[slot]].Quantidade);
        Executar("wait 30");
        Assert.NotEqual(Vector3.one, bomba.SpritePrefab.transform.localScale);
        float distancia = Vector3.Distance(pedra.transform.position, bomba.transform.position);
        Executar("wait 70");
        Assert.False(bomba);
        Assert.Equal(100 - (int)(45 - distancia * 45 / 2.5f), pedra.VidaAtual);
        Assert.Equal(1, cc.vidaAtual);
    }
}
