/*
 * Builds every data table the game reads from BancoDados and its sibling components: items,
 * resources with their recipes, market offers and catches, map assets, build categories, skills
 * and both languages' texts. Preencher is the single entry point, and its order matters. D and R
 * append each row's Portuguese and English names to two static lists while the arrays are built.
 * Textos, run last, copies those lists into Languagem, so an item's row index is also its text
 * index. Recursos needs the finished item table to set recipe times.
 */
using System.Collections.Generic;
using UnityEngine;
using Tipo = BancoDados.Drops.TypeItem;

/// <summary>
/// The game's data, as the Inspector held it: the item (drops) and resource (recursos) tables with
/// their prefabs, the map's assets, the build categories, the skills, and the texts of items,
/// resources, skills and build categories (Portuguese first, English second).
/// Indices the code names keep their meaning: see the tables below.
/// </summary>
public static class Dados
{
    // Names of each table row, Portuguese and English, in row order.
    static List<string[]> nomesItens, nomesRecursos;

    public static void Preencher(BancoDados bd, GeradorMapa gm, Transform prefabs)
    {
        bd.MaterialSpriteInspector = new Material();
        bd.MaterialSpriteInspector.name = "Sprite com brilho";
        // Templates come first because Itens and Recursos hang some of them on table rows.
        bd.PlayerPrefab = Prefabs.Jogador(prefabs, Arte.Som("Som Pegar"));
        bd.DropsPrefabInspector = Prefabs.Drop(prefabs, Arte.Sprite("Item"));
        bd.TextPopUpInspector = Prefabs.TextoFlutuante(prefabs);
        bd.ButtonEffectinspector = Prefabs.EfeitoBotao(prefabs);
        // Two map-generation templates, floor then cliff, in that order.
        bd.PrefabGenerationInspector = new GameObject[] { Prefabs.Solo(prefabs), Prefabs.Penhasco(prefabs) };

        // The bomb template becomes what item 11 spawns when it is used.
        bd.drops = Itens(Prefabs.Bomba(prefabs));
        // Takes the finished item table so Tempos can look up each recipe's item type.
        bd.recursos = Recursos(prefabs, bd.drops);

        gm.Chunk = Prefabs.Chunk(prefabs);
        // Five by five cells make 25 islands in one atlas, each cell GeradorMapa.UVScale pixels on
        // a side.
        gm.Ilhas = Arte.Ilhas(5, GeradorMapa.UVScale);
        // Two biomes with TileMapTextureId 0 and 1, matching in order the two tile sets built on
        // the next line, grass then sand.
        gm.bioma = new GeradorMapa.Bioma[] { new GeradorMapa.Bioma { TileMapTextureId = 0 }, new GeradorMapa.Bioma { TileMapTextureId = 1 } };
        gm.tileMap = new GeradorMapa.TileMap[] { Tiles("Grama"), Tiles("Areia") };

        string[][] categorias;
        // Categorias returns its names through the out array so Textos can append them to each
        // Menu.
        bd.GetComponent<Hud_Craft>().craft = Categorias(out categorias);
        bd.GetComponent<SkillPlayer>().skills = Habilidades();
        // Last, because it reads the name lists Itens and Recursos filled and the categories just
        // made.
        Textos(bd.GetComponent<Languagem>(), categorias);
    }

    // ---------------------------------------------------------------- items (bd.drops)

    static BancoDados.Drops D(string pt, string en, int valor, Tipo tipo = Tipo.Item)
    {
        // The name pair is added first, and the initializer in Itens calls D in row order, so
        // nomesItens[i] belongs to item i.
        nomesItens.Add(new string[] { pt, en });
        BancoDados.Drops d = new BancoDados.Drops();
        d.nome = pt;
        // The icon is named from the Portuguese name, e.g. "Item Madeira" for row 1.
        d.icon = Arte.Sprite("Item " + pt);
        d.valor = valor;
        d.typeItem = tipo;
        d.StatusItens = new BancoDados.Drops.statusItens();
        d.acessorios = new BancoDados.Drops.Acessorios();
        // An empty nomeSave marks an ordinary item; only Melhoria sets a PlayerPrefs key.
        d.acessorios.nomeSave = string.Empty;
        return d;
    }

    // Tools and weapons: damage, reach, attack speed.
    static BancoDados.Drops Uso(BancoDados.Drops d, float dano, float alcance, float velocidade)
    {
        d.StatusItens.dano = dano;
        d.StatusItens.alcance = alcance;
        d.StatusItens.velocidade = velocidade;
        return d;
    }

    // Food: energy and life restored.
    static BancoDados.Drops Comida(BancoDados.Drops d, float energia, int vida)
    {
        d.StatusItens.fomeRestore = energia;
        d.StatusItens.vidaRestore = vida;
        return d;
    }

    // Picked up into PlayerPrefs "Player_<nomeSave>" instead of the bag.
    static BancoDados.Drops Melhoria(BancoDados.Drops d, string nomeSave)
    {
        d.acessorios.nomeSave = nomeSave;
        d.acessorios.valor = 1;
        d.DestroyPegar = true;
        return d;
    }

    static BancoDados.Drops Fixo(BancoDados.Drops d)
    {
        // Only rows 0 and 9 (nothing and the starting pickaxe) pass through here and carry NoDrop.
        d.NoDrop = true;
        return d;
    }

    static BancoDados.Drops[] Itens(GameObject bomba)
    {
        // Reset on every call, so building the tables again does not append the names twice and
        // shift the text rows.
        nomesItens = new List<string[]>();
        BancoDados.Drops[] d =
        {
            Fixo(D("Nada", "Nothing", 0)),                                      // 0 fallback icon and sound
            D("Madeira", "Wood", 1),                                            // 1
            D("Pedra", "Stone", 1),                                             // 2
            D("Minério de ferro", "Iron ore", 3),                               // 3
            D("Minério de ouro", "Gold ore", 5),                                // 4
            Comida(D("Frutinha", "Berry", 2, Tipo.Consumivel), 10, 0),          // 5
            Comida(D("Peixe", "Fish", 4, Tipo.Consumivel), 20, 1),              // 6
            D("Trigo", "Wheat", 2),                                             // 7
            Comida(D("Ovo", "Egg", 3, Tipo.Consumivel), 8, 0),                  // 8
            Fixo(Uso(D("Picareta", "Pickaxe", 0, Tipo.Ferramenta), 1, 2, 1)),   // 9 starting tool
            Uso(D("Espada", "Sword", 20, Tipo.Arma), 3, 2.5f, 1.2f),            // 10
            D("Bomba", "Bomb", 6, Tipo.Consumivel),                             // 11 placed: the bomb
            D("Barra de ferro", "Iron bar", 8),                                 // 12
            D("Barra de ouro", "Gold bar", 12),                                 // 13
            D("Tijolo", "Brick", 3),                                            // 14
            D("Tábua", "Plank", 3),                                             // 15
            D("Carvão", "Coal", 2),                                             // 16
            Comida(D("Pão", "Bread", 6, Tipo.Consumivel), 30, 1),               // 17
            Uso(D("Machado", "Axe", 10, Tipo.Ferramenta), 2, 2, 1.2f),          // 18
            D("Gosma", "Slime gel", 2),                                         // 19
            D("Fibra", "Fiber", 1),                                             // 20
            D("Pena", "Feather", 1),                                            // 21
            D("Carapaça", "Shell", 2),                                          // 22
            Comida(D("Carne", "Meat", 3, Tipo.Consumivel), 15, 0),              // 23
            Comida(D("Maçã", "Apple", 2, Tipo.Consumivel), 12, 0),              // 24
            Comida(D("Poção", "Potion", 10, Tipo.Consumivel), 5, 2),            // 25
            D("Osso", "Bone", 1),                                               // 26
            D("Areia", "Sand", 1),                                              // 27
            D("Vidro", "Glass", 4),                                             // 28
            D("Argila", "Clay", 2),                                             // 29
            D("Cristal", "Crystal", 9),                                         // 30
            D("Seda", "Silk", 5),                                               // 31
            D("Couro", "Leather", 4),                                           // 32
            D("Corda", "Rope", 3),                                              // 33
            D("Garrafa", "Bottle", 3),                                          // 34
            D("Lã", "Wool", 3),                                                 // 35
            D("Moeda", "Coin", 1),                                              // 36 goes to Inventario.Coin
            D("Gema", "Gem", 15),                                               // 37
            D("Martelo", "Hammer", 0),                                          // 38 icon of the craft button
            Uso(D("Lança", "Spear", 14, Tipo.Arma), 2, 3, 1),                   // 39
            Uso(D("Pá", "Shovel", 8, Tipo.Ferramenta), 1, 2, 1.5f),             // 40
            Uso(D("Vara de pesca", "Fishing rod", 8, Tipo.Ferramenta), 1, 3, 1), // 41
            Comida(D("Sopa", "Soup", 9, Tipo.Consumivel), 35, 2),               // 42
            Comida(D("Cogumelo", "Mushroom", 2, Tipo.Consumivel), 6, 0),        // 43
            D("Semente", "Seed", 1),                                            // 44
            D("Algodão", "Cotton", 2),                                          // 45
            D("Pérola", "Pearl", 10),                                           // 46
            Melhoria(D("Carteira", "Wallet", 0, Tipo.Equipamento), "Upgrade_Coin"), // 47
            Melhoria(D("Mochila", "Backpack", 0, Tipo.Equipamento), "Upgrade_Bag"), // 48
            D("Concha", "Seashell", 2),                                         // 49
        };
        // Extras set by row index once the table exists. Moving row 0, 10 or 11 means changing
        // these indices too.
        d[0].sound = Arte.Som("Som Golpe");
        d[10].sound = Arte.Som("Som Espada");
        d[11].PrefabSpawnConsume = bomba;
        return d;
    }

    // ---------------------------------------------------------------- resources (bd.recursos)

    static BancoDados.Recursos.Drops Q(int id, float min, float max, float chance = 100)
    {
        BancoDados.Recursos.Drops q = new BancoDados.Recursos.Drops();
        q.ID = id;
        // The range is stored as x = min, y = max, and the chance defaults to 100. Q(36, 1, 3, 60)
        // on the slime gives coins with range 1 to 3 and porcDrop 60.
        q.Quantidade = new Vector2(min, max);
        q.porcDrop = chance;
        return q;
    }

    // Another resource that appears where this one dies (Recurso drop).
    static BancoDados.Recursos.Drops Surge(int id, float chance)
    {
        // Here id is a resource row, not an item. Surge(16, 15) on the tree names resource 16, the
        // chicken, at chance 15, with a fixed count of one.
        BancoDados.Recursos.Drops q = Q(id, 1, 1, chance);
        q.Recurso = true;
        return q;
    }

    static BancoDados.Recursos R(string pt, string en, int vida, int xp, GameObject prefab, params BancoDados.Recursos.Drops[] drops)
    {
        // Same rule as D: names go in row order, so nomesRecursos[i] is resource i.
        nomesRecursos.Add(new string[] { pt, en });
        BancoDados.Recursos r = new BancoDados.Recursos();
        r.nome = pt;
        r.vida = vida;
        r.xp = xp;
        r.Prefab = prefab;
        // Each row gets its own Resistencia, so the immunity set at the end touches the miner
        // alone.
        r.resistencia = new BancoDados.Recursos.Resistencia();
        r.drops = drops;
        return r;
    }

    // A building: placed from the build menu; its drops are what it costs (Quantidade.y) and what
    // it gives back when broken.
    static BancoDados.Recursos Construcao(BancoDados.Recursos r, bool agua = false)
    {
        r.building = true;
        r.sobreAgua = agua;
        return r;
    }

    static BancoDados.Recursos Npc(BancoDados.Recursos r, bool agressivo = false)
    {
        r.NPC = true;
        r.AgressivoNPC = agressivo;
        return r;
    }

    static CraftBuild.Slots Receita(int id, int quantidade, params int[] idEQuantidade)
    {
        CraftBuild.Slots s = new CraftBuild.Slots();
        s.Id = id;
        s.quantidade = quantidade;
        s.conditionUnlock = string.Empty;
        // The arguments after quantidade are pairs of item id and count; integer division drops a
        // trailing odd value. Receita(10, 1, 12, 2, 15, 2) makes one sword from two iron bars (12)
        // and two planks (15).
        s.resources = new CraftBuild.Slots.Resources[idEQuantidade.Length / 2];
        for (int i = 0; i < s.resources.Length; i++)
        {
            s.resources[i] = new CraftBuild.Slots.Resources();
            s.resources[i].Id = idEQuantidade[2 * i];
            s.resources[i].Quantidade = idEQuantidade[2 * i + 1];
        }
        return s;
    }

    static CraftBuild.Slots Trancada(CraftBuild.Slots s, string condicao)
    {
        s.conditionUnlock = condicao;
        // The lock asks for value 1 of the named condition, e.g. "Skill3" for the bomb.
        s.conditionUnlockValue = 1;
        // Shown as "?" while locked, rather than hidden.
        s.dontJump = true;
        return s;
    }

    static Mercado.Venda Oferta(int id)
    {
        Mercado.Venda v = new Mercado.Venda();
        v.id = id;
        return v;
    }

    static ArmadilhaPeixe.Drops Pesca(int id, float min, float max, int chance)
    {
        ArmadilhaPeixe.Drops p = new ArmadilhaPeixe.Drops();
        p.ID = id;
        // Same shape as Q, for the fish trap's catches: Pesca(6, 1, 3, 80) is fish, range 1 to 3,
        // chance 80.
        p.Quantidade = new Vector2(min, max);
        p.porcDrop = chance;
        return p;
    }

    // A recipe's time as CraftBuild.Start would fill a 0: 8 s for items and food (made several at
    // a time), 16 s for the rest. Set here because a job restored on load starts before Start.
    static void Tempos(CraftBuild.Slots[] receitas, BancoDados.Drops[] itens)
    {
        foreach (CraftBuild.Slots r in receitas)
        {
            // Every recipe id must be an item row, or the lookup throws. The bomb (11, Consumivel)
            // and the plank (15, Item) get 8 s; the sword (10, Arma) and the backpack (48,
            // Equipamento) get 16 s.
            Tipo t = itens[r.Id].typeItem;
            r.tempoCraft = t == Tipo.Item || t == Tipo.Consumivel ? 8 : 16;
        }
    }

    static BancoDados.Recursos[] Recursos(Transform p, BancoDados.Drops[] itens)
    {
        nomesRecursos = new List<string[]>();
        // Workbench (10) and furnace (11) recipes; the bomb waits for skill 3, and skill 8 adds 4
        // coins to the furnace's coin recipe (CraftBuild.Build).
        CraftBuild.Slots[] bancada =
        {
            Receita(15, 1, 1, 2),
            Receita(10, 1, 12, 2, 15, 2),
            Receita(18, 1, 1, 3, 2, 3),
            Receita(17, 1, 7, 3),
            Receita(48, 1, 20, 5, 1, 5),
            Trancada(Receita(11, 1, 2, 2, 16, 1), "Skill3"),
        };
        // Ores become bars. Receita(36, 5, 4, 1) turns one gold ore into 5 coins, or 9 once skill
        // 8 adds its 4.
        CraftBuild.Slots[] fornalha =
        {
            Receita(12, 1, 3, 2),
            Receita(13, 1, 4, 2),
            Receita(36, 5, 4, 1),
            Receita(16, 1, 1, 2),
            Receita(14, 1, 2, 2),
            Receita(47, 1, 13, 1),
        };
        // Run before the arrays reach Prefabs.Estacao below, which takes them as they are.
        Tempos(bancada, itens);
        Tempos(fornalha, itens);
        AudioClip voz = Arte.Som("Som Aldeao");

        // Row order is the resource id used by Surge, the build slots, the "gives gold ore" note
        // and the fixes below, so appending keeps old ids. For buildings, each drop's Quantidade.y
        // is its cost: Q(1, 5, 5) on the fish trap means five wood. The market offers berry, plank
        // and bread (items 5, 15, 17).
        BancoDados.Recursos[] r =
        {
            R("Vazio", "Empty", 0, 0, null),                                                                    // 0 default sound
            Npc(R("Slime", "Slime", 5, 4, Prefabs.Slime("Slime", p), Q(19, 1, 3), Q(36, 1, 3, 60)), true),    // 1 spawned on new games
            R("Pedra", "Rock", 6, 2, Prefabs.Pedra("Pedra", p), Q(2, 2, 4)),                                    // 2
            R("Árvore", "Tree", 5, 2, Prefabs.Arvore("Árvore", p), Q(1, 2, 5), Q(24, 1, 2, 30), Surge(16, 15)), // 3
            R("Arbusto", "Bush", 3, 1, Prefabs.Arbusto("Arbusto", p), Q(5, 1, 3), Q(20, 1, 3), Q(7, 1, 2, 40), Surge(17, 20)), // 4
            R("Rocha de ferro", "Iron rock", 10, 4, Prefabs.Pedra("Rocha de ferro", p), Q(2, 1, 3), Q(3, 1, 3)), // 5
            R("Rocha de ouro", "Gold rock", 14, 6, Prefabs.Pedra("Rocha de ouro", p), Q(2, 1, 2), Q(4, 1, 3)),   // 6
            Construcao(R("Armadilha de peixe", "Fish trap", 6, 0, Prefabs.Armadilha("Armadilha de peixe", p, new ArmadilhaPeixe.Drops[] { Pesca(6, 1, 3, 80), Pesca(46, 1, 2, 20) }), Q(1, 5, 5)), true), // 7
            Construcao(R("Plantação", "Crop", 2, 1, Prefabs.Plantacao("Plantação", p), Q(7, 1, 3))),            // 8
            R("Pedregulho", "Boulder", 20, 8, Prefabs.Pedra("Pedregulho", p, 2), Q(2, 3, 6), Q(3, 1, 3), Q(4, 1, 2, 50), Surge(18, 25)), // 9
            Construcao(R("Bancada", "Workbench", 8, 0, Prefabs.Estacao("Bancada", p, 1, bancada, "Skill2"), Q(1, 10, 10))), // 10
            Construcao(R("Fornalha", "Furnace", 10, 0, Prefabs.Estacao("Fornalha", p, 2, fornalha, string.Empty), Q(2, 10, 10))), // 11
            Construcao(R("Mercado", "Market", 15, 0, Prefabs.Mercado("Mercado", p, new Mercado.Venda[] { Oferta(5), Oferta(15), Oferta(17) }), Q(1, 15, 15), Q(2, 10, 10))), // 12
            Construcao(R("Banco", "Bank", 15, 0, Prefabs.Banco("Banco", p), Q(13, 3, 3), Q(2, 10, 10))),       // 13
            Construcao(R("Baú", "Chest", 5, 0, Prefabs.Bau("Baú", p), Q(1, 8, 8))),                             // 14
            Construcao(R("Broca", "Mining drill", 10, 0, Prefabs.Broca("Broca", p), Q(12, 3, 3), Q(2, 5, 5))),  // 15
            Npc(R("Galinha", "Chicken", 3, 2, Prefabs.Galinha("Galinha", p), Q(23, 1, 2), Q(21, 1, 3), Q(8, 1, 2, 30))), // 16
            Npc(R("Besouro", "Beetle", 2, 1, Prefabs.Inseto("Besouro", p), Q(22, 1, 2))),                      // 17
            Npc(R("Mineiro", "Miner", 10, 0, Prefabs.Aldeao("Mineiro", p, 4, voz))),                            // 18 gives gold ore
            R("Cogumelos", "Mushrooms", 2, 1, Prefabs.Recurso("Cogumelos", p), Q(43, 1, 3)),                   // 19
            R("Flores", "Flowers", 1, 1, Prefabs.Recurso("Flores", p), Q(20, 1, 2), Q(44, 1, 2, 50)),          // 20
        };
        r[0].sound = Arte.Som("Som Impacto");
        // One clip object is shared by rows 2, 5, 6 and 9, the rock rows.
        r[2].sound = r[5].sound = r[6].sound = r[9].sound = Arte.Som("Som Pedra");
        r[3].sound = Arte.Som("Som Madeira");
        r[18].resistencia.ImunidadeTotal = true;
        return r;
    }

    // ---------------------------------------------------------------- build categories (Hud_Craft)

    static Hud_Craft.Craft.Slots Slot(int idRecurso, string condicao = "")
    {
        Hud_Craft.Craft.Slots s = new Hud_Craft.Craft.Slots();
        s.Id = idRecurso;
        s.conditionUnlock = condicao;
        s.conditionUnlockValue = 1;
        // No resources are listed here. As Construcao says, a building's cost is its own drops.
        s.resources = new Hud_Craft.Craft.Slots.Resources[0];
        return s;
    }

    static Hud_Craft.Craft Categoria(Color32 cor, params Hud_Craft.Craft.Slots[] slots)
    {
        Hud_Craft.Craft c = new Hud_Craft.Craft();
        // The name stays empty; what shows is Menu[35 + i], appended by Textos.
        c.Nome = string.Empty;
        c.color = cor;
        c.slots = slots;
        return c;
    }

    static Hud_Craft.Craft[] Categorias(out string[][] nomes)
    {
        // Menu[35 + i] names category i.
        nomes = new string[][]
        {
            new string[] { "Indústria", "Industry" },
            new string[] { "Agricultura", "Farming" },
            new string[] { "Economia", "Economy" },
        };
        // Slot ids are resource rows: 10, 11 and 15 are workbench, furnace and drill; 8 and 7 are
        // crop and fish trap; 12, 13 and 14 are market, bank and chest. Category i here must match
        // nomes[i] above.
        return new Hud_Craft.Craft[]
        {
            Categoria(new Color32(243, 92, 39, 255), Slot(10), Slot(11), Slot(15)),
            Categoria(new Color32(7, 237, 14, 255), Slot(8), Slot(7)),
            // The bank waits for skill 0.
            Categoria(new Color32(255, 208, 14, 255), Slot(12), Slot(13, "Skill0"), Slot(14)),
        };
    }

    // ---------------------------------------------------------------- skills (SkillPlayer, 8 x 8)

    // Skills with a name: 0 to 3 are the four centre cells; the others are those the code reads.
    static readonly Dictionary<int, string[]> habilidades = new Dictionary<int, string[]>
    {
        { 0, new string[] { "Arquitetura", "Libera o banco no menu Construir.", "Architecture", "Unlocks the bank in the Build menu." } },
        { 1, new string[] { "Herança", "Recebe 40 moedas.", "Inheritance", "Receive 40 coins." } },
        { 2, new string[] { "Artesão", "A bancada trabalha 25% mais rápido.", "Artisan", "The workbench works 25% faster." } },
        { 3, new string[] { "Explosivos", "Libera a receita da bomba na bancada.", "Explosives", "Unlocks the bomb recipe at the workbench." } },
        { 4, new string[] { "Lenhador", "Árvores dão 50% mais madeira.", "Lumberjack", "Trees give 50% more wood." } },
        { 8, new string[] { "Cunhagem", "A fornalha faz 4 moedas a mais.", "Minting", "The furnace makes 4 more coins." } },
        { 11, new string[] { "Sabedoria", "Ganha 11% mais experiência.", "Wisdom", "Gain 11% more experience." } },
        { 17, new string[] { "Minerador", "Rochas dão 40% mais pedra e minério.", "Miner", "Rocks give 40% more stone and ore." } },
        { 61, new string[] { "Gourmet", "Comida restaura 20% mais energia.", "Gourmet", "Food restores 20% more energy." } },
    };

    static SkillPlayer.Skills[] Habilidades()
    {
        // Sixty-four cells, each looking itself up in habilidades by index. Named cells get the
        // Portuguese texts t[0] and t[1] and an icon such as "Habilidade Cunhagem" for cell 8.
        // Others, such as cell 5, get empty text, an icon named "Habilidade vazia" and
        // NotImprementation set.
        SkillPlayer.Skills[] s = new SkillPlayer.Skills[64];
        for (int i = 0; i < s.Length; i++)
        {
            s[i] = new SkillPlayer.Skills();
            string[] t;
            bool tem = habilidades.TryGetValue(i, out t);
            s[i].Nome = tem ? t[0] : string.Empty;
            s[i].Descricao = tem ? t[1] : string.Empty;
            s[i].Icon = Arte.Textura(tem ? "Habilidade " + t[0] : "Habilidade vazia");
            s[i].NotImprementation = !tem;
        }
        return s;
    }

    // ---------------------------------------------------------------- map assets

    static readonly string[] nomesTiles =
    {
        "canto interno", "borda interna", "canto interno 2", "lado interno", "canto",
        "centro cruz", "borda interna 2", "borda interna 3", "ilhota", "lado interno 3",
        "cheio", "borda interna 4", "borda interna 5", "lado interno 2", "lado interno 4",
        "reserva 15", "solto 3 lados", "solto 2 lados", "solto 1 lado", "reserva 19",
        "penhasco esquerda", "penhasco meio", "penhasco direita", "penhasco sozinho", "padrao",
    };

    static GeradorMapa.TileMap Tiles(string bioma)
    {
        GeradorMapa.TileMap t = new GeradorMapa.TileMap();
        // Sprite i of each biome carries name i of nomesTiles, e.g. "Areia penhasco meio" at 21;
        // both biomes get 25.
        t.Sprites = new Sprite[nomesTiles.Length];
        for (int i = 0; i < nomesTiles.Length; i++)
        {
            t.Sprites[i] = Arte.Sprite(bioma + " " + nomesTiles[i]);
        }
        return t;
    }

    // ---------------------------------------------------------------- texts (Languagem)

    static void Textos(Languagem l, string[][] categorias)
    {
        // Only the first two languages are filled, since every table holds just Portuguese and
        // English; k picks the column. Any further Idioma entries keep what they had.
        for (int k = 0; k < l.Idioma.Length && k < 2; k++)
        {
            Languagem.idioma idioma = l.Idioma[k];
            idioma.Itens = Coluna(nomesItens, k);
            idioma.Estrutura = Coluna(nomesRecursos, k);
            idioma.skill = new Languagem.idioma.Skill[64];
            for (int i = 0; i < idioma.skill.Length; i++)
            {
                string[] t;
                bool tem = habilidades.TryGetValue(i, out t);
                idioma.skill[i] = new Languagem.idioma.Skill();
                // Each dictionary row reads pt name, pt text, en name, en text, so k = 1 takes
                // t[2] and t[3].
                idioma.skill[i].nome = tem ? t[2 * k] : string.Empty;
                idioma.skill[i].descricao = tem ? t[2 * k + 1] : string.Empty;
            }
            // Menu 0 to 34 come from Textos; the build categories follow from 35.
            List<string> menu = new List<string>(idioma.Menu);
            // Pad to 35, then cut to 35. A short Menu gets empty entries, and a long one loses
            // everything past index 34, including categories appended by an earlier run. With
            // three categories the result has 38 entries, and Menu[35] is "Indústria" or
            // "Industry".
            while (menu.Count < 35)
            {
                menu.Add(string.Empty);
            }
            menu.RemoveRange(35, menu.Count - 35);
            for (int i = 0; i < categorias.Length; i++)
            {
                menu.Add(categorias[i][k]);
            }
            idioma.Menu = menu.ToArray();
        }
    }

    static string[] Coluna(List<string[]> nomes, int k)
    {
        // Column k of the name list. Its length is the number of rows built, so it matches the
        // table row for row.
        string[] c = new string[nomes.Count];
        for (int i = 0; i < c.Length; i++)
        {
            c[i] = nomes[i][k];
        }
        return c;
    }
}
