/*
 * Tests resources, sounds and animations on a live island by placing prefabs beside the player and
 * acting through the mouse, key, drag and wait commands that Programa.Executar runs. Jogar stores
 * the control mode and then opens the game, Por spawns a prefab through the centre chunk and moves
 * it next to the player, Golpear aims and holds the button, and Figura reads the sprite name that
 * shows a resource's state. Waits count frames, so the expected moments are bracketed by pairs of
 * waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The island on its own: growth, sounds, animations, the joystick examples.</summary>
public class MundoTeste : Jogo
{
    GameObject jogador;

    // A new game; keyboard mode (options, control mode 1) lets the mouse aim.
    void Jogar(bool teclado = true)
    {
        // This is stored before NovoJogo so the new game reads it: 1 for keyboard, 0 for the
        // on-screen stick.
        PlayerPrefs.SetInt("Joystick", teclado ? 1 : 0);
        jogador = NovoJogo();
    }

    static GeradorRecursos Centro()
    {
        return GeradorMapa.AreaConstruction[GeradorMapa.MapScale / 2, GeradorMapa.MapScale / 2].GetComponent<GeradorRecursos>();
    }

    // Puts resource id on the island as the game does (the centre chunk's SpawnPrefab), beside the player.
    GameObject Por(int id, float x, float z)
    {
        // SpawnPrefab builds the object, and its position is then overwritten at height 0, offset
        // in x and z from the player.
        GameObject obj = Centro().SpawnPrefab(id, -1);
        obj.transform.position = new Vector3(jogador.transform.position.x + x, 0, jogador.transform.position.z + z);
        return obj;
    }

    // Aims the mouse at obj and holds the button for n frames.
    static void Golpear(GameObject obj, int n = 1)
    {
        Vector3 tela = Camera.main.WorldToScreenPoint(obj.transform.position);
        // Screen points count y from the bottom and the mouse command counts it from the top,
        // hence the flip: y 100 on a 720-pixel-high screen becomes 620.
        Executar("mouse " + (int)tela.x + " " + (Screen.height - (int)tela.y));
        Executar("key Mouse0 " + n);
    }

    static string Figura(GameObject obj)
    {
        // The sprite name carries the resource's stage, such as with or without fruit, or the
        // growth phase as its last character.
        return obj.GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpriteRenderer>().sprite.name;
    }

    [Fact]
    public void ArbustoMostraFrutosSoComVidaCheiaERecuperaDepoisDoGolpe()
    {
        Jogar();
        GameObject arbusto = Por(4, 1, 0);
        Executar("wait");
        // At full life the fruit shows; one hit takes one life and the fruit with it.
        Assert.StartsWith("Arbusto com frutos", Figura(arbusto));
        Golpear(arbusto);
        Resource r = arbusto.GetComponent<Resource>();
        Assert.Equal(r.Vida - 1, r.VidaAtual);
        Assert.Equal("Arbusto sem frutos", Figura(arbusto));
        // After 280 frames the fruit is still gone, and 30 frames later life is full and the fruit
        // is back, so the recovery falls between the two checks.
        Executar("wait 280");
        Assert.Equal("Arbusto sem frutos", Figura(arbusto));
        Executar("wait 30");
        Assert.Equal(r.Vida, r.VidaAtual);
        Assert.StartsWith("Arbusto com frutos", Figura(arbusto));
    }

    [Fact]
    public void ArmadilhaSoDaPeixeDepoisDeCheiaPeloTempo()
    {
        Jogar();
        GameObject armadilha = Por(7, 1, 0);
        armadilha.GetComponent<ArmadilhaPeixe>().delayPeixe = 2;
        Executar("wait");
        Golpear(armadilha);
        // The first hit comes before the trap has filled, so neither drop id may appear.
        Assert.DoesNotContain(Object.FindObjectsOfType<DropItem>(), d => d.IDDrop == 6 || d.IDDrop == 46);
        // Back to full life after 5 s, then 2 s to fill.
        Executar("wait 140");
        Assert.False(armadilha.GetComponent<ArmadilhaPeixe>().Peixe);
        Executar("wait 70");
        Golpear(armadilha);
        Assert.Contains(Object.FindObjectsOfType<DropItem>(), d => d.IDDrop == 6 || d.IDDrop == 46);
    }

    [Fact]
    public void PlantacaoCresceEmFasesESoSeColheCrescida()
    {
        Jogar();
        GameObject plantacao = Por(8, 1, 0);
        // Growth time is shortened so that the phases below step every 30 frames.
        plantacao.GetComponent<Plantacao>().tempMaxPlant = 3;
        Executar("wait");
        Golpear(plantacao);
        Assert.Equal(2, plantacao.GetComponent<Resource>().VidaAtual);
        string fases = "";
        for (int i = 0; i < 4; i++)
        {
            // The last character of the sprite name, read every 30 frames, must run 0, 1, 2, 3.
            fases += Figura(plantacao).Last();
            Executar("wait 30");
        }
        Assert.Equal("0123", fases);
        // Holding the button 30 frames finishes the grown plant. The wait lets Destroy take
        // effect, so the object then tests false.
        Golpear(plantacao, 30);
        Executar("wait");
        Assert.False(plantacao);
        Assert.Contains(Object.FindObjectsOfType<DropItem>(), d => d.IDDrop == 7);
    }

    [Fact]
    public void BrocaGolpeiaSoRecursoNaturalPerto()
    {
        Jogar();
        // The island's resources go, so the rock is the only natural one in reach.
        foreach (Resource r in Object.FindObjectsOfType<Resource>())
        {
            Object.Destroy(r.gameObject);
        }
        Executar("wait");
        Por(15, 0, 1);
        // Made before the rock: the drill looks through what is near in that order.
        Resource bau = Por(14, 0, 2).GetComponent<Resource>(), slime = Por(1, -1, 1).GetComponent<Resource>(), pedra = Por(2, 1, 1).GetComponent<Resource>();
        // The slime is left in reach as a creature the drill must not strike, with its
        // Agressividade set to zero.
        slime.GetComponent<Slime>().Agressividade = 0;
        Executar("wait 40");
        // A third of its life (6), at most the drill's damage (2); creatures and buildings are left alone.
        Assert.Equal(4, pedra.VidaAtual);
        Assert.Equal((slime.Vida, bau.Vida), (slime.VidaAtual, bau.VidaAtual));
        // 120 frames later the drill has struck again for 2 more.
        Executar("wait 120");
        Assert.Equal(2, pedra.VidaAtual);
    }

    [Fact]
    public void SoChunkCompradoGanhaRecursoNaturalComOTempo()
    {
        Jogar();
        GeradorRecursos centro = Centro(), vizinho = GeradorMapa.AreaConstruction[0, 0].GetComponent<GeradorRecursos>();
        GameObject[] antes = centro.GBItens.Cast<GameObject>().Where(g => g).ToArray();
        // The timer is set 0.5 short of newRecursoDelay, so one new resource is due within the
        // 30-frame wait.
        centro.contDelay = centro.newRecursoDelay - 0.5f;
        Executar("wait 30");
        // Exactly one object must be new compared with the snapshot, and it must be neither an NPC
        // nor a building.
        Resource novo = Assert.Single(centro.GBItens.Cast<GameObject>().Where(g => g).Except(antes)).GetComponent<Resource>();
        Assert.False(novo.NPC || novo.building);
        // The corner chunk [0,0] is not bought in a new game, so its timer must stay at 0.
        Assert.Equal(0, vizinho.contDelay);
    }

    [Fact]
    public void GolpeQuedaECapturaTocamSonsPertoDoJogador()
    {
        Jogar();
        GameObject arvore = Por(3, 1, 0);
        Executar("wait");
        AudioSource.Played.Clear();
        Golpear(arvore);
        // The tree's own sound, then the pickaxe's (the fallback drops[0].sound).
        Assert.Contains("Som Madeira", AudioSource.Played);
        Assert.Equal("Som Golpe", AudioSource.Played.Last());
        // Held for 150 frames, the tree falls and its drop sounds; the 60-frame wait lets the
        // player pick the drop up.
        Golpear(arvore, 150);
        Executar("wait 60");
        Assert.Contains("Som Drop", AudioSource.Played);
        Assert.Contains("Som Pegar", AudioSource.Played);
    }

    [Fact]
    public void SomLongeNaoTocaEVolumesSalvosValemAoAbrir()
    {
        Jogar();
        AudioSource.Played.Clear();
        // One drop lands 40 units away and one 3 units away: only a single drop sound may be
        // heard.
        DropItem.New(2, 1, jogador.transform.position + new Vector3(40, 0, 0), 0, Vector3.zero);
        DropItem.New(2, 1, jogador.transform.position + new Vector3(3, 0, 0), 0, Vector3.zero);
        Executar("wait 10");
        Assert.Equal(new[] { "Som Drop" }, AudioSource.Played);

        PlayerPrefs.SetInt("VolumeP", 1);
        // With VolumeP set to 1, a second start must give effects -80 and music 0, the same as the
        // first sound toggle in the options.
        Programa.Iniciar();
        Sounds.masterMixer.GetFloat("game", out float efeitos);
        Sounds.masterMixer.GetFloat("music", out float musica);
        Assert.Equal((-80f, 0f), (efeitos, musica));
    }

    [Fact]
    public void AnimacoesDoMundoCorrem()
    {
        Jogar();
        GameObject arvore = Por(3, 1, 0), aldeao = Por(18, 0, -2);
        Por(7, -1, 0);
        GameObject copa = arvore.GetComponent<VegetationAnimation>().ArvorePrefab[1];
        Transform boia = Object.FindObjectsOfType<SpriteInWater>().Single().transform;
        Vector3 angulo = copa.transform.localEulerAngles, posicao = boia.localPosition;
        // Holding S for 10 frames gives the tree top and the water sprite time to move before
        // their values are compared.
        Executar("key S 10");
        Assert.NotEqual(angulo, copa.transform.localEulerAngles);
        Assert.NotEqual(posicao, boia.localPosition);
        // Nearer the bottom of the screen, drawn over: the order follows -z.
        foreach (SpriteLayer camada in Object.FindObjectsOfType<SpriteLayer>())
        {
            // The cast truncates rather than floors: z 3 gives -(2.85) and order -2, while z -3
            // gives 3.15 and order 3.
            Assert.Equal((int)-(camada.Base.transform.position.z - 0.15f), camada.Base.GetComponent<SpriteRenderer>().sortingOrder);
        }

        // The hit flashes the tree white and shakes the camera; death gives the rising "+2XP".
        Transform camera = Camera.main.transform;
        Quaternion parada = camera.localRotation;
        Golpear(arvore);
        Assert.True(copa.GetComponent<SpriteRenderer>().material.GetFloat("_Intensity") > 0);
        Executar("wait 10");
        Assert.Equal(0, copa.GetComponent<SpriteRenderer>().material.GetFloat("_Intensity"));
        bool tremeu = false;
        Input.Press(KeyCode.Mouse0);
        // The button stays down until the tree is gone, for at most 120 frames; any frame whose
        // camera rotation differs from the start counts as a shake.
        for (int i = 0; i < 120 && arvore; i++)
        {
            Executar("wait");
            tremeu |= !parada.Equals(camera.localRotation);
        }
        Input.Release(KeyCode.Mouse0);
        Assert.True(tremeu);
        Assert.False(arvore);
        string mundo = Executar("world");
        Assert.Contains("texto \"+ 2 X P\"", mundo);
        // The NPC is outlined.
        MaterialPropertyBlock bloco = new MaterialPropertyBlock();
        aldeao.GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpriteRenderer>().GetPropertyBlock(bloco);
        Assert.Equal(1, bloco.GetFloat("_Outline"));
        PopUpText texto = Object.FindObjectsOfType<PopUpText>().First(t => t.GetComponent<OutlineText>().texts[0].GetComponent<TextMesh>().text == "+ 2 X P ");
        float z = texto.BasePosition.transform.position.z;
        Executar("wait 50");
        // After 50 frames the popup has moved to a larger z and the shake has ended; 40 frames
        // later the popup is destroyed.
        Assert.True(texto.BasePosition.transform.position.z > z);
        Assert.Equal(parada, camera.localRotation);
        Executar("wait 40");
        Assert.False(texto);
    }

    [Fact]
    public void ExemplosDeJoystickMovemSeuObjeto()
    {
        Jogar(false);
        Joystick bastao = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[0].GetComponent<Joystick>();
        Transform exemplo2D = new GameObject("Exemplo 2D").AddComponent<Player2DExample>().transform;
        Transform exemplo3D = new GameObject("Exemplo 3D").AddComponent<Player3DExample>().transform;
        exemplo2D.GetComponent<Player2DExample>().joystick = exemplo3D.GetComponent<Player3DExample>().joystick = bastao;
        Executar("wait");
        Assert.Equal(Vector3.zero, exemplo2D.position);

        // The movement stick, dragged right and up from its centre.
        Vector3 centro = bastao.background.position;
        // The drag command also counts y from the top, so going to y - 60 drags upwards on screen.
        float x = centro.x, y = Screen.height - centro.y;
        Executar("drag " + x + " " + y + " " + (x + 60) + " " + (y - 60) + " 10");
        Assert.True(exemplo2D.position.x > 0 && exemplo2D.position.y > 0 && exemplo2D.position.z == 0);
        Assert.True(exemplo3D.position.x > 0 && exemplo3D.position.y == 0 && exemplo3D.position.z > 0);
        // Each faces its way: the 2D one turns its up, the 3D one its forward.
        Assert.True(Vector3.Distance(exemplo2D.up, new Vector3(1, 1, 0).normalized) < 0.02f);
        Assert.True(Vector3.Distance(exemplo3D.forward, new Vector3(1, 0, 1).normalized) < 0.02f);
        // Five frames after the drag ends, the 3D example must not move, because the stick is back
        // at rest.
        Vector3 parado = exemplo3D.position;
        Executar("wait 5");
        Assert.Equal(parado, exemplo3D.position);
    }
}
