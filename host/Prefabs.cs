using UnityEngine;

/// <summary>
/// Builds the prefabs under the inactive holder, each with the child objects and components its
/// scripts reach. Flat pictures lie face up (90 degrees on X) under the camera that looks down.
/// Parents are set before components are added, so nothing wakes while a prefab is built.
/// </summary>
public static class Prefabs
{
    public static GameObject Novo(string nome, Transform pai)
    {
        GameObject g = new GameObject(nome);
        g.transform.SetParent(pai, false);
        return g;
    }

    public static GameObject Imagem(string nome, Transform pai, Sprite sprite)
    {
        GameObject g = Novo(nome, pai);
        g.transform.localEulerAngles = new Vector3(90, 0, 0);
        g.AddComponent<SpriteRenderer>().sprite = sprite;
        return g;
    }

    /// <summary>A label: texts[0] carries the colour, texts[1] is copied around it as the outline.</summary>
    public static OutlineText Texto(GameObject dono, Transform pai)
    {
        GameObject[] textos = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            textos[i] = Novo(i == 0 ? "Texto" : "Contorno", pai);
            textos[i].AddComponent<TextMesh>();
            textos[i].AddComponent<MeshRenderer>();
        }
        OutlineText o = dono.AddComponent<OutlineText>();
        o.texts = textos;
        return o;
    }

    static void Colisor(GameObject g, float lado)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.center = new Vector3(0, 0.5f, 0);
        b.size = new Vector3(lado - 0.2f, 1, lado - 0.2f);
    }

    static SphereCollider Esfera(GameObject g, float raio)
    {
        SphereCollider s = g.AddComponent<SphereCollider>();
        s.center = new Vector3(0, raio, 0);
        s.radius = raio;
        return s;
    }

    /// <summary>
    /// A thing that takes hits: Resource, a box collider, a flat picture that is both HitAnimation's
    /// Pivot and PrefabSprite (its icon in the menus) and flashes when hit, a life bar, and the
    /// CursorExtends footprint when it covers more than one tile.
    /// </summary>
    public static GameObject Recurso(string nome, Transform pai, int lado = 1)
    {
        GameObject g = Novo(nome, pai);
        GameObject img = Imagem("Sprite", g.transform, Arte.Sprite(nome));
        img.transform.localScale = Vector3.one;
        img.AddComponent<SpritWhit>();
        Resource r = g.AddComponent<Resource>();
        r.SpritColor = new GameObject[] { img };
        Colisor(g, lado);
        HitAnimation h = g.AddComponent<HitAnimation>();
        h.Pivot = img;
        h.PrefabSprite = img;
        g.AddComponent<LifeBar>().enabled = false;
        if (lado > 1)
        {
            g.AddComponent<CursorExtends>().ScaleExtends = lado;
        }
        return g;
    }

    public static GameObject Pedra(string nome, Transform pai, int lado = 1)
    {
        GameObject g = Recurso(nome, pai, lado);
        RandomSprit rs = g.AddComponent<RandomSprit>();
        rs.prefab = new GameObject[] { g.GetComponent<HitAnimation>().PrefabSprite };
        rs.spritRandom = Arte.Sprites(nome, 2);
        rs.RandomDirection = true;
        return g;
    }

    /// <summary>A tree: trunk and two crowns under a swaying pivot (VegetationAnimation).</summary>
    public static GameObject Arvore(string nome, Transform pai)
    {
        GameObject g = Novo(nome, pai);
        GameObject pivo = Novo("Pivot", g.transform);
        pivo.transform.localEulerAngles = new Vector3(90, 0, 0);
        GameObject[] partes = new GameObject[3];
        string[] nomes = { "Tronco", "Copa", "Copa alta" };
        for (int i = 0; i < 3; i++)
        {
            partes[i] = Novo(nomes[i], pivo.transform);
            partes[i].AddComponent<SpriteRenderer>().sprite = Arte.Sprite(nome + " " + nomes[i].ToLower());
            partes[i].GetComponent<SpriteRenderer>().sortingOrder = i;
        }
        g.AddComponent<Resource>();
        Colisor(g, 1);
        HitAnimation h = g.AddComponent<HitAnimation>();
        h.Pivot = pivo;
        h.PrefabSprite = partes[0];
        g.AddComponent<LifeBar>().enabled = false;
        VegetationAnimation v = g.AddComponent<VegetationAnimation>();
        v.ArvorePrefab = partes;
        v.BaseNoRot = true;
        v.animationInvert = true;
        return g;
    }

    public static GameObject Arbusto(string nome, Transform pai)
    {
        GameObject g = Recurso(nome, pai);
        ResourceRestore rr = g.AddComponent<ResourceRestore>();
        rr.Delay = 20;
        rr.VidaRestore = 1;
        rr.enabled = false;
        Arbusto a = g.AddComponent<Arbusto>();
        a.PrefabPivot = g.GetComponent<HitAnimation>().Pivot;
        a.SpritObject = new Sprite[] { Arte.Sprite(nome + " sem frutos"), Arte.Sprite(nome + " com frutos 1"), Arte.Sprite(nome + " com frutos 2") };
        return g;
    }

    public static GameObject Armadilha(string nome, Transform pai, ArmadilhaPeixe.Drops[] peixes)
    {
        GameObject g = Recurso(nome, pai);
        GameObject boia = Imagem("Boia", g.transform, Arte.Sprite(nome + " boia"));
        boia.AddComponent<SpriteInWater>();
        ResourceRestore rr = g.AddComponent<ResourceRestore>();
        rr.Delay = 10;
        rr.VidaRestore = 1;
        rr.enabled = false;
        ArmadilhaPeixe a = g.AddComponent<ArmadilhaPeixe>();
        a.PrefabPivot = g.GetComponent<HitAnimation>().Pivot;
        a.drops = peixes;
        a.delayPeixe = 60;
        return g;
    }

    /// <summary>A crop: two stacked pictures that step through four growth stages.</summary>
    public static GameObject Plantacao(string nome, Transform pai)
    {
        GameObject g = Recurso(nome, pai);
        CapsuleCollider c = g.AddComponent<CapsuleCollider>();
        c.center = new Vector3(0, 0.5f, 0);
        c.radius = 0.3f;
        c.height = 1;
        GameObject img = g.GetComponent<HitAnimation>().PrefabSprite;
        GameObject topo = Imagem("Topo", g.transform, null);
        Plantacao p = g.AddComponent<Plantacao>();
        p.tempMaxPlant = 60;
        p.SpritePrefab = new GameObject[] { img, topo };
        p.SpriteStage = Arte.Sprites(nome + " fase", 4);
        p.SpriteStage_1 = Arte.Sprites(nome + " fase base", 4);
        p.SpriteStage_2 = Arte.Sprites(nome + " fase topo", 4);
        return g;
    }

    /// <summary>
    /// The progress ring over a station or bank (ProgressoCraft): Pivo holds the ring and the item
    /// picture; ContItens counts what is queued or stored.
    /// </summary>
    static ProgressoCraft Progresso(GameObject g)
    {
        GameObject pivo = Novo("Progresso", g.transform);
        pivo.transform.localPosition = new Vector3(0, 1.2f, 0.6f);
        GameObject anel = Imagem("Anel", pivo.transform, null);
        GameObject item = Imagem("Item", pivo.transform, null);
        item.transform.localScale = Vector3.one * 0.6f;
        // Under the ring, so the count hides with it when the job ends.
        GameObject cont = Novo("Contador", pivo.transform);
        cont.transform.localPosition = new Vector3(0.4f, 0.1f, -1f);
        Texto(cont, cont.transform);
        pivo.SetActive(false);
        ProgressoCraft p = g.AddComponent<ProgressoCraft>();
        p.Pivo = pivo;
        p.Progress = anel;
        p.SpriteCraft = item;
        p.ContItens = cont;
        return p;
    }

    public static GameObject Estacao(string nome, Transform pai, int lado, CraftBuild.Slots[] receitas, string habilidadeRapida)
    {
        GameObject g = Recurso(nome, pai, lado);
        if (lado == 1)
        {
            // Cursor opens only stations that have CursorExtends.
            g.AddComponent<CursorExtends>();
        }
        ProgressoCraft p = Progresso(g);
        p.speedSkillUnlock = habilidadeRapida;
        p.speedSkillUnlockValue = 1;
        p.speedSkillUnlockSpeed = 0.25f;
        CraftBuild c = g.AddComponent<CraftBuild>();
        c.IDCrafts = receitas;
        c.colorAba = new Color32(208, 135, 96, 255);
        c.SubSpriteAnimation = Imagem("Fumaca", g.transform, Arte.Sprite(nome + " fumaca"));
        return g;
    }

    public static GameObject Mercado(string nome, Transform pai, Mercado.Venda[] ofertas)
    {
        GameObject g = Recurso(nome, pai, 2);
        Mercado m = g.AddComponent<Mercado>();
        m.venda = ofertas;
        // The offers given stay until the timer first runs out.
        m.reflexTime = 300;
        return g;
    }

    public static GameObject Banco(string nome, Transform pai)
    {
        GameObject g = Recurso(nome, pai);
        // Cursor lets the player interact only with objects that have CursorExtends.
        g.AddComponent<CursorExtends>();
        // ProgressoCraft before Banking: its Start must see the bank before Banking.Start runs.
        Progresso(g);
        // Banking keeps its own delay: a coin every 5 seconds.
        g.AddComponent<Banking>();
        return g;
    }

    public static GameObject Bau(string nome, Transform pai)
    {
        GameObject g = Recurso(nome, pai);
        // Cursor opens only what has CursorExtends.
        g.AddComponent<CursorExtends>();
        g.AddComponent<Bau>();
        return g;
    }

    public static GameObject Broca(string nome, Transform pai)
    {
        GameObject g = Recurso(nome, pai);
        GameObject helice = Imagem("Helice", g.transform, Arte.Sprite(nome + " helice"));
        Rotation r = helice.AddComponent<Rotation>();
        r.velocidade = 180;
        r.eixoRodar = new Vector3(0, 0, 1);
        MiningTool m = g.AddComponent<MiningTool>();
        m.CenterPrefab = g;
        m.SphereScale = 2;
        m.timeAtack = 3;
        m.DanoHit = 2;
        return g;
    }

    /// <summary>A creature: Resource, a sphere to stand on the ground, a body and a picture.</summary>
    static GameObject Criatura(string nome, Transform pai, out GameObject pivo, out GameObject img)
    {
        GameObject g = Novo(nome, pai);
        pivo = Novo("Pivo", g.transform);
        img = Imagem("Sprite", pivo.transform, Arte.Sprite(nome));
        g.AddComponent<Resource>();
        Esfera(g, 0.25f);
        g.AddComponent<Rigidbody>();
        HitAnimation h = g.AddComponent<HitAnimation>();
        h.Pivot = img;
        h.PrefabSprite = img;
        g.AddComponent<LifeBar>().enabled = false;
        return g;
    }

    static NPCMotion Passos(GameObject g)
    {
        NPCMotion m = g.AddComponent<NPCMotion>();
        m.Velocidade = 0.9f;
        m.distanceCheck = 0.3f;
        m.FugirPlayer = true;
        return m;
    }

    static CharacterAnimation Animacao(GameObject g, GameObject pivo, GameObject img, string nome, int quadros)
    {
        CharacterAnimation a = g.AddComponent<CharacterAnimation>();
        a.CharPivo = pivo;
        a.CharSprit = img;
        a.SpritsAnimation = Arte.Sprites(nome + " quadro", quadros);
        a.AnimationSpeed = 2;
        return a;
    }

    public static GameObject Slime(string nome, Transform pai)
    {
        GameObject g = Novo(nome, pai);
        GameObject salto = Novo("PivoSprite", g.transform);
        GameObject img = Imagem("Sprite", salto.transform, Arte.Sprite(nome));
        img.AddComponent<SpritWhit>();
        Resource r = g.AddComponent<Resource>();
        r.SpritColor = new GameObject[] { img };
        Esfera(g, 0.3f);
        g.AddComponent<Rigidbody>();
        HitAnimation h = g.AddComponent<HitAnimation>();
        h.Pivot = img;
        h.PrefabSprite = img;
        g.AddComponent<LifeBar>().enabled = false;
        Slime s = g.AddComponent<Slime>();
        s.PivoSprite = salto;
        s.DelayAtack = 2;
        s.tempAtack = 0.5f;
        s.MaxFindDistance = 5;
        s.JumpMotion = new Vector2(0.5f, 1);
        s.Agressividade = 60;
        s.MovVelocidade = 1;
        s.DanoMonstro = 1;
        SpriteLayer l = g.AddComponent<SpriteLayer>();
        l.Dinamic = true;
        l.Base = img;
        return g;
    }

    public static GameObject Galinha(string nome, Transform pai)
    {
        GameObject pivo, img;
        GameObject g = Criatura(nome, pai, out pivo, out img);
        Passos(g);
        Animacao(g, pivo, img, nome, 8);
        g.AddComponent<Galinha>();
        return g;
    }

    public static GameObject Inseto(string nome, Transform pai)
    {
        GameObject pivo, img;
        GameObject g = Criatura(nome, pai, out pivo, out img);
        Passos(g);
        BugAnimation b = g.AddComponent<BugAnimation>();
        b.SpriteBase = img;
        b.SpriteImag = Arte.Sprites(nome + " asas", 2);
        b.VelocidadeAnim = 10;
        b.OcilacaoAnim = 0.1f;
        b.motionTime = new Vector2(2, 6);
        return g;
    }

    /// <summary>A character who hands out an item (NPCInteraction); a balloon shows when it is ready.</summary>
    public static GameObject Aldeao(string nome, Transform pai, int item, AudioClip som)
    {
        GameObject pivo, img;
        GameObject g = Criatura(nome, pai, out pivo, out img);
        CharacterAnimation a = Animacao(g, pivo, img, nome, 16);
        a.MultiSprit = true;
        img.AddComponent<SpritOutline>().color = Color.yellow;
        GameObject balao = Imagem("Balao", g.transform, Arte.Sprite(nome + " balao"));
        balao.transform.localPosition = new Vector3(0, 1, 0.8f);
        NPCInteraction n = g.AddComponent<NPCInteraction>();
        n.dropItemId = item;
        n.IdItemRequestInteraction = 0;
        n.DelayDropItem = new Vector2(20, 40);
        n.HitReset = true;
        n.faceEffectionPref = balao;
        n.SoundInteraction = som;
        g.AddComponent<PopUpButtonPress>().positionButton = new Vector2(0, 0.8f);
        return g;
    }

    /// <summary>
    /// The player: body and picture (CharacterAnimation), the held tool, the camera that follows
    /// it, looking straight down, and what its scripts read (CharacterController, Inventario,
    /// XPPlayer, a rigidbody and a sphere for the ground probes and the enemies' hits).
    /// </summary>
    public static GameObject Jogador(Transform pai, AudioClip pegar)
    {
        GameObject g = Novo("Player", pai);
        GameObject pivo = Novo("Pivo", g.transform);
        GameObject img = Imagem("Sprite", pivo.transform, Arte.Sprite("Jogador"));
        GameObject mao = Novo("Ferramenta", g.transform);
        GameObject ferramenta = Imagem("Sprite ferramenta", mao.transform, null);
        GameObject seta = Novo("DebugMotion", g.transform);
        GameObject cam = Novo("Camera", g.transform);
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 20, 0);
        cam.transform.localEulerAngles = new Vector3(90, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<CamAnimation>();

        SphereCollider s = g.AddComponent<SphereCollider>();
        s.radius = 0.3f;
        g.AddComponent<Rigidbody>();
        CharacterController cc = g.AddComponent<CharacterController>();
        cc.Velocidade = 3f;
        cc.DebugMotion = seta;
        cc.ToolPosition = mao;
        cc.toolSprit = ferramenta;
        CharacterAnimation a = g.AddComponent<CharacterAnimation>();
        a.CharPivo = pivo;
        a.CharSprit = img;
        a.SpritsAnimation = Arte.Sprites("Jogador quadro", 8);
        a.AnimationSpeed = 2;
        g.AddComponent<Inventario>().CatchItem = pegar;
        g.AddComponent<XPPlayer>();
        SpriteLayer l = g.AddComponent<SpriteLayer>();
        l.Dinamic = true;
        l.Base = img;
        l.SubPrefabs = new GameObject[] { ferramenta };
        return g;
    }

    /// <summary>An item on the ground: its icon, a count label and a sphere the pick-up finds.</summary>
    public static GameObject Drop(Transform pai, Sprite icone)
    {
        GameObject g = Novo("Drop", pai);
        g.tag = "Drop";
        g.AddComponent<SpriteRenderer>().sprite = icone;
        GameObject rotulo = Novo("Rotulo", g.transform);
        rotulo.transform.localPosition = new Vector3(0.3f, -0.3f, 0);
        Texto(g, rotulo.transform);
        g.AddComponent<SphereCollider>().radius = 0.3f;
        g.AddComponent<DropItem>();
        return g;
    }

    public static GameObject TextoFlutuante(Transform pai)
    {
        GameObject g = Novo("PopUpText", pai);
        GameObject basePos = Novo("Base", g.transform);
        basePos.transform.localPosition = new Vector3(0, 1, 0.5f);
        GameObject texto = Novo("Rotulo", basePos.transform);
        texto.transform.localEulerAngles = new Vector3(90, 0, 0);
        Texto(g, texto.transform);
        g.AddComponent<PopUpText>().BasePosition = basePos;
        return g;
    }

    public static GameObject EfeitoBotao(Transform pai)
    {
        GameObject g = Novo("Efeito botao", pai);
        g.AddComponent<SpriteRenderer>().sprite = Arte.Sprite("Efeito botao");
        return g;
    }

    public static GameObject Bomba(Transform pai)
    {
        GameObject g = Novo("Bomba", pai);
        GameObject circulo = Imagem("Circulo", g.transform, Arte.Sprite("Bomba area"));
        GameObject img = Imagem("Sprite", g.transform, Arte.Sprite("Bomba"));
        img.AddComponent<SpritWhit>();
        Bomba b = g.AddComponent<Bomba>();
        b.CircleFade = circulo;
        b.SpritePrefab = img;
        b.ColorFade = new Color32(255, 60, 0, 255);
        b.DelayTime = 3;
        return g;
    }

    /// <summary>
    /// Ground tile (PrefabGeneration[0]): picture on the root (GeradorSolo.setTextura), a thin box
    /// whose top is the walkable ground at y = 0, and HitAnimation squashing an empty child pivot
    /// (the box stays whole while the tile pops in).
    /// </summary>
    public static GameObject Solo(Transform pai)
    {
        GameObject g = Novo("Solo", pai);
        g.AddComponent<SpriteRenderer>();
        // The tile lies rotated 90 on X, so local z points down: the box spans y -0.2 to 0.
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = new Vector3(1, 1, 0.2f);
        b.center = new Vector3(0, 0, 0.1f);
        g.AddComponent<HitAnimation>().Pivot = Novo("Pivot", g.transform);
        return g;
    }

    /// <summary>Cliff tile (PrefabGeneration[1]): no collider, so nobody walks on it; the water at
    /// its foot is the pivot with the Animator that the water option switches off.</summary>
    public static GameObject Penhasco(Transform pai)
    {
        GameObject g = Novo("Penhasco", pai);
        g.AddComponent<SpriteRenderer>();
        GameObject agua = Novo("Agua", g.transform);
        agua.transform.localPosition = new Vector3(0, -0.5f, 0);
        agua.AddComponent<SpriteRenderer>().sprite = Arte.Sprite("Espuma");
        agua.AddComponent<Animator>();
        g.AddComponent<HitAnimation>().Pivot = agua;
        return g;
    }

    /// <summary>
    /// One chunk of the map: GeradorSolo (price label, selection background and icon),
    /// ConstructionGrid (the grid picture) and GeradorRecursos. Its box lies 15 units under the
    /// ground: out of reach of the walking probes (10 units), but the camera's ray meets it on
    /// land that has no tiles yet, which is how a chunk is picked for buying.
    /// </summary>
    public static GameObject Chunk(Transform pai)
    {
        int lado = GeradorMapa.UVScale;
        GameObject g = Novo("Chunk", pai);
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.center = new Vector3(0, -15, 0);
        b.size = new Vector3(lado, 1, lado);

        GameObject preco = Novo("Preco", g.transform);
        preco.transform.localPosition = new Vector3(0, 2, 0);
        GameObject rotulo = Novo("Rotulo", preco.transform);
        rotulo.transform.localEulerAngles = new Vector3(90, 0, 0);
        Texto(preco, rotulo.transform);
        preco.SetActive(false);

        GameObject info = Novo("SpriteInfo", g.transform);
        info.transform.localPosition = new Vector3(0, 0.5f, 0);
        GameObject fundo = Imagem("FundoColor", info.transform, Arte.Sprite("Fundo da ilha"));
        fundo.transform.localScale = Vector3.one * lado;
        GameObject icone = Imagem("IconColor", info.transform, Arte.Sprite("Icone comprar"));
        icone.transform.localPosition = new Vector3(0, 0.1f, 0);
        icone.transform.localScale = Vector3.one * 2;
        info.SetActive(false);

        GameObject grade = Novo("GridShow", g.transform);
        grade.transform.localPosition = new Vector3(0, 0.05f, 0);
        GameObject pivo = Imagem("Grade", grade.transform, null);
        grade.SetActive(false);

        GeradorSolo s = g.AddComponent<GeradorSolo>();
        s.Preco = preco;
        s.FundoColor = fundo;
        s.SpriteInfo = info;
        s.IconColor = icone;
        ConstructionGrid c = g.AddComponent<ConstructionGrid>();
        c.pivo = pivo;
        c.GridShow = grade;
        g.AddComponent<GeradorRecursos>().newRecursoDelay = 60;
        return g;
    }
}
