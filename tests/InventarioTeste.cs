using UnityEngine;
using Xunit;

/// <summary>Pick-ups, the hotbar, eating and the bag.</summary>
public class InventarioTeste : Jogo
{
    /// <summary>Drops the items (id, amount, ...) at the player's feet and waits for them to come in.</summary>
    static Inventario Dar(params int[] idQuant)
    {
        GameObject p = BancoDados.PlayerAtual;
        for (int i = 0; i < idQuant.Length; i += 2)
        {
            DropItem.New(idQuant[i], idQuant[i + 1], p.transform.position, 0, Vector3.zero);
        }
        Executar("wait 60");
        return p.GetComponent<Inventario>();
    }

    static int Slot(Inventario inv, int id)
    {
        return System.Array.FindIndex(inv.itens, i => i.ID == id && i.Quantidade > 0);
    }

    static int Tecla(Inventario inv, int id)
    {
        return System.Array.FindIndex(inv.HotBarUse, i => i >= 0 && inv.itens[i].ID == id);
    }

    [Fact]
    public void DropsPertoDoJogadorOuDoCursorEntramEmpilhadosComMoedasEMelhoria()
    {
        GameObject p = NovoJogo();
        Inventario inv = Dar(5, 2, 5, 3, 36, 4, 48, 1);
        Assert.Equal(5, inv.itens[Slot(inv, 5)].Quantidade);
        Assert.Equal(4, inv.Coin);
        Assert.Equal(-1, Slot(inv, 36));
        Assert.Equal(-1, Slot(inv, 48));
        Assert.Equal(1, PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Bag"));
        string hud = Executar("wait");
        Assert.Contains("[texto] Frutinha", hud);
        Assert.Contains("[texto] +5", hud);
        Assert.Contains("[texto] Moeda", hud);

        // Near the cursor, 3 tiles away, a drop comes in too.
        Vector3 longe = p.transform.position + new Vector3(3, 0, 0);
        Executar("click " + JogadorTeste.Tela(longe));
        DropItem.New(1, 2, longe, 0, Vector3.zero);
        Executar("wait 60");
        Assert.Equal(2, inv.itens[Slot(inv, 1)].Quantidade);
        // The bag upgrade has made the bag 2 slots bigger.
        Assert.Equal(18, inv.IventarioTamanho);

        // Two drops of an item lying together, far from both, become one.
        Vector3 junto = p.transform.position + new Vector3(-6, 0, 0);
        DropItem.New(2, 2, junto, 0, Vector3.zero);
        DropItem.New(2, 3, junto, 0, Vector3.zero);
        Executar("wait 90");
        DropItem[] drops = Object.FindObjectsOfType<DropItem>();
        Assert.Single(drops);
        Assert.Equal(5, drops[0].QuantidadeDrop);
    }

    [Fact]
    public void DropQueVoaParaOutroSomeQuandoOOutroEPegoAntes()
    {
        // Keyboard mode: the player picks up only while a menu is open, and the cursor is far off.
        PlayerPrefs.SetInt("Joystick", 1);
        GameObject p = NovoJogo();
        Inventario inv = p.GetComponent<Inventario>();
        Executar("mouse 100 100");
        DropItem.New(2, 2, p.transform.position, 0, Vector3.zero);
        DropItem.New(2, 3, p.transform.position + new Vector3(1.5f, 0, 0), 0, Vector3.zero);
        // The drop at the player's feet takes the other in; it is picked up while the other flies to it.
        for (int f = 0; f < 90 && !System.Array.Exists(Object.FindObjectsOfType<DropItem>(), d => d.QuantidadeDrop == 5); f++)
        {
            Executar("wait");
        }
        Executar("key Escape");
        Executar("wait 60");
        Assert.Equal(5, inv.itens[Slot(inv, 2)].Quantidade);
        Assert.Empty(Object.FindObjectsOfType<DropItem>());
    }

    [Fact]
    public void BolsaCheiaDevolveOItemAoChao()
    {
        NovoJogo();
        Inventario inv = BancoDados.PlayerAtual.GetComponent<Inventario>();
        for (int i = 1; i < inv.IventarioTamanho; i++)
        {
            inv.itens[i].ID = 2;
            inv.itens[i].Quantidade = 1;
        }
        inv.Recolheu(1, 3);
        Assert.Equal(-1, Slot(inv, 1));
        DropItem volta = Object.FindObjectsOfType<DropItem>()[0];
        Assert.Equal(1, volta.IDDrop);
        Assert.Equal(3, volta.QuantidadeDrop);
    }

    [Fact]
    public void TeclasEBotoesDaBarraEscolhemOItemEFerramentasArmasEComidaAPreenchem()
    {
        NovoJogo();
        CharacterController cc = BancoDados.PlayerAtual.GetComponent<CharacterController>();
        Inventario inv = Dar(1, 4, 10, 1, 5, 2);
        // The pickaxe, the sword and the berries take the first keys; the wood does not.
        Assert.Equal(0, inv.HotBarUse[0]);
        Assert.Equal(new[] { Slot(inv, 10), Slot(inv, 5) }, new[] { inv.HotBarUse[Tecla(inv, 10)], inv.HotBarUse[Tecla(inv, 5)] });
        Assert.Equal(3, Tecla(inv, 10) + Tecla(inv, 5));
        Assert.Equal(-1, System.Array.IndexOf(inv.HotBarUse, Slot(inv, 1)));
        int espada = Tecla(inv, 10);
        Executar("key Alpha" + (espada + 1));
        Assert.Equal(espada, inv.SelectItem);
        Assert.Equal(3, cc.toolDano);
        Assert.Equal("Item Espada", cc.toolSprit.GetComponent<SpriteRenderer>().sprite.name);
        // A click on the first slot takes the pickaxe back; the fifth, empty, leaves bare hands.
        Executar("click 500 666");
        Assert.Equal(0, inv.SelectItem);
        Assert.Equal(1, cc.toolDano);
        Executar("key Alpha5");
        Assert.Equal(0, cc.toolDano);
        Assert.Null(cc.toolSprit.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void ComerRestauraVidaEEnergiaEGastaUm()
    {
        NovoJogo();
        CharacterController cc = BancoDados.PlayerAtual.GetComponent<CharacterController>();
        Inventario inv = Dar(6, 2);
        cc.EnergiaAtual = 50;
        cc.vidaAtual = 2;
        Executar("key Alpha" + (Tecla(inv, 6) + 1));
        Executar("key Mouse1");
        Assert.Equal(70, cc.EnergiaAtual);
        Assert.Equal(3, cc.vidaAtual);
        Assert.Equal(1, inv.itens[Slot(inv, 6)].Quantidade);
        // Skill 61 adds a fifth to the energy; the last one eaten empties the slot.
        PlayerPrefs.SetInt(SaveAndLoad.SlotSave + "Skill61", 1);
        Executar("wait 10");
        Executar("key Mouse1");
        Assert.Equal(94, cc.EnergiaAtual);
        Assert.Equal(-1, Slot(inv, 6));
    }

    [Fact]
    public void BolsaMostraGradeInfoMoedasTrocaPorArrastoESoltaForaNoChao()
    {
        NovoJogo();
        Inventario inv = Dar(6, 2, 36, 7);
        Executar("tap Icone Inventario");
        Assert.Equal(1, Hud.menuSelection);
        Executar("key I");
        Executar("key Escape");
        Executar("key I");
        Assert.Equal(1, Hud.menuSelection);
        string tela = Executar("screen");
        Assert.Equal(16, tela.Split("textura Slot Inventario").Length - 1);
        Assert.Contains("texto 7 @", tela);

        // The cells: 6 a row from (150,157), 84 apart, 70 wide.
        int peixe = Slot(inv, 6);
        string celula = (185 + 84 * (peixe % 6)) + " " + (192 + 84 * (peixe / 6));
        string info = Executar("mouse " + celula);
        Assert.Contains("[texto] Peixe", info);
        Assert.Contains("[texto] [ Comida ]", info);
        Assert.Contains("[texto] Valor:    4", info);
        Assert.Contains("[texto] +20 de energia", info);

        // A slow drag (the first quarter second picks the cell) to the last cell swaps them.
        Executar("drag " + celula + " 437 360 60");
        Assert.Equal(6, inv.itens[15].ID);
        Assert.Equal(0, inv.itens[peixe].ID);
        // Dragged out of the bag, it falls to the ground; the pickaxe cannot be dropped.
        Executar("drag 437 360 1000 500 60");
        // A drag that starts off the grid picks no cell, so releasing it on one moves nothing.
        Executar("drag 1000 500 185 192 60");
        Executar("drag 185 192 1000 500 60");
        Assert.Equal(0, inv.itens[15].Quantidade);
        Assert.Equal(9, inv.itens[0].ID);
        DropItem chao = Object.FindObjectsOfType<DropItem>()[0];
        Assert.Equal(6, chao.IDDrop);
        Assert.Equal(2, chao.QuantidadeDrop);
    }
}
