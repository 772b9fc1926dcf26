using UnityEngine;
using Xunit;

/// <summary>Creatures on the island: the slime, the chicken and the bug, fleeing, the NPC that gives.</summary>
public class CriaturasTeste : Jogo
{
    GameObject jogador;

    // A new game in keyboard mode (options, control mode 1): the cursor follows the mouse.
    void Jogar()
    {
        PlayerPrefs.SetInt("Joystick", 1);
        jogador = NovoJogo();
    }

    // Puts resource id on the island as the game does (the centre chunk's SpawnPrefab), beside the player.
    GameObject Por(int id, float x, float z)
    {
        GameObject obj = GeradorMapa.AreaConstruction[GeradorMapa.MapScale / 2, GeradorMapa.MapScale / 2].GetComponent<GeradorRecursos>().SpawnPrefab(id, -1);
        obj.transform.position = new Vector3(jogador.transform.position.x + x, 0, jogador.transform.position.z + z);
        return obj;
    }

    static void Mirar(Vector3 ponto)
    {
        Vector3 tela = Camera.main.WorldToScreenPoint(ponto);
        Executar("mouse " + (int)tela.x + " " + (Screen.height - (int)tela.y));
    }

    static float Distancia(GameObject a, GameObject b)
    {
        return Vector3.Distance(new Vector3(a.transform.position.x, 0, a.transform.position.z), new Vector3(b.transform.position.x, 0, b.transform.position.z));
    }

    // A side of the player with ground for three units (chunk tiles under it), so a creature there can walk away.
    Vector3 LadoComChao()
    {
        foreach (Vector3 lado in new[] { Vector3.right, Vector3.left, Vector3.forward, -Vector3.forward })
        {
            bool chao = true;
            for (int i = 1; i <= 4; i++)
            {
                chao &= Physics.Raycast(jogador.transform.position + lado * i + Vector3.up, -Vector3.up, 10);
            }
            if (chao)
            {
                return lado;
            }
        }
        return Vector3.right;
    }

    [Fact]
    public void AldeaoDaSeuItemAoInteragirDepoisDaEspera()
    {
        Jogar();
        GameObject aldeao = Por(18, 1.5f, 0);
        Executar("wait 5");
        Mirar(aldeao.transform.position);
        Executar("key E");
        Assert.Empty(Object.FindObjectsOfType<DropItem>());

        aldeao.GetComponent<NPCInteraction>().delaySpawn = 41;
        Executar("key E");
        Assert.Single(Object.FindObjectsOfType<DropItem>());
        Executar("wait 60");
        Assert.Contains(jogador.GetComponent<Inventario>().itens, i => i.ID == 4 && i.Quantidade == 1);
        // The wait starts again.
        Executar("key E");
        Assert.Empty(Object.FindObjectsOfType<DropItem>());
    }

    [Fact]
    public void SlimePertoPulaNoJogadorETiraUmCoracaoOLongeNao()
    {
        Jogar();
        GameObject perto = Por(1, 1.5f, 0), longe = Por(1, -6, 0);
        perto.GetComponent<Slime>().Agressividade = longe.GetComponent<Slime>().Agressividade = 100;
        Vector3 antes = longe.transform.position;
        CharacterController cc = jogador.GetComponent<CharacterController>();
        Executar("wait 150");
        Assert.Equal(cc.vida - 1, cc.vidaAtual);
        Assert.True(Distancia(perto, jogador) < 0.1f);
        Assert.Equal(antes, longe.transform.position);
    }

    [Fact]
    public void GalinhaEBesouroAndamSozinhosSemSairDoChao()
    {
        Jogar();
        Vector3 lado = LadoComChao();
        GameObject galinha = Por(16, lado.x * 2, lado.z * 2), besouro = Por(17, lado.x * 3, lado.z * 3);
        Vector3 g0 = galinha.transform.position, b0 = besouro.transform.position;
        Executar("wait 900");
        Assert.NotEqual(g0, galinha.transform.position);
        Assert.NotEqual(b0, besouro.transform.position);
        foreach (GameObject bicho in new[] { galinha, besouro })
        {
            Assert.True(Physics.Raycast(bicho.transform.position + Vector3.up, -Vector3.up, 10));
        }
    }

    [Fact]
    public void CriaturaFogeDeJogadorQueGolpeiaPerto()
    {
        Jogar();
        // Nothing on the island to stand in the chicken's way.
        foreach (Resource r in Object.FindObjectsOfType<Resource>())
        {
            Object.Destroy(r.gameObject);
        }
        Executar("wait");
        Vector3 lado = LadoComChao();
        GameObject perto = Por(16, lado.x, lado.z), longe = Por(16, -lado.x * 4, -lado.z * 4);
        Vector3 antes = longe.transform.position;
        float distancia = Distancia(perto, jogador);
        // Swings at the empty side, away from both.
        Mirar(jogador.transform.position - new Vector3(lado.z, 0, lado.x));
        Executar("key Mouse0");
        Executar("wait 20");
        Assert.True(Distancia(perto, jogador) > distancia + 0.3f);
        Assert.Equal(antes, longe.transform.position);

        // While the player swings on, the near one runs with no stop until 3 units away.
        Executar("hold Mouse0");
        while (Distancia(perto, jogador) < 3f)
        {
            Vector3 passo = perto.transform.position;
            Executar("wait");
            Assert.NotEqual(passo, perto.transform.position);
        }
        Executar("release Mouse0");
    }
}
