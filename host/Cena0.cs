/*
 * Builds scene 0 entirely from code, in a fixed order. It creates a camera, puts every manager
 * component on one "BancoDados" object and fills their fields with blank placeholder art. It then
 * adds the map generator and the on-screen controls, and hands the data tables to Dados.Preencher.
 * Templates sit under a "Prefabs" object that is switched off, so they stay out of play. The root
 * stays inactive until the last line, so the components only start after every field and table
 * they read is set.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Scene 0, built the way Unity loads a scene: every object is made under an inactive root, the
/// data tables are filled, and only then is the root activated, so every Awake sees a finished
/// scene. Art is blank placeholders named for what they stand for.
/// </summary>
public static class Cena0
{
    public static void Construir(int cena)
    {
        // Everything is built under this root while it is inactive. Unity does not call Awake on
        // components of an inactive object until it becomes active in the hierarchy, and that
        // happens only at the final SetActive.
        GameObject raiz = new GameObject("Cena");
        raiz.SetActive(false);

        CriarCamera(raiz.transform);

        GameObject banco = Filho("BancoDados", raiz.transform);
        Languagem languagem = banco.AddComponent<Languagem>();
        // Filled at once because Dados.Preencher, further down, reads the Idioma array and each
        // language's Menu array that this call leaves, and extends them.
        Textos.Preencher(languagem);
        // The managers share this one object. Dados.Preencher reaches Hud_Craft, SkillPlayer and
        // Languagem through bd.GetComponent, so they must sit on the same GameObject as
        // BancoDados.
        BancoDados bd = banco.AddComponent<BancoDados>();
        Hud hud = banco.AddComponent<Hud>();
        Hud_Menu menu = banco.AddComponent<Hud_Menu>();
        banco.AddComponent<Hud_Equipamento>();
        banco.AddComponent<Hud_Inventario>();
        banco.AddComponent<Hud_Craft>();
        banco.AddComponent<Hud_Skills>();
        banco.AddComponent<Hud_Conquistas>();
        SaveAndLoad save = banco.AddComponent<SaveAndLoad>();
        banco.AddComponent<SkillPlayer>();
        Sounds sounds = banco.AddComponent<Sounds>();
        Cursor cursor = banco.AddComponent<Cursor>();
        banco.AddComponent<ControllerGame>();
        banco.AddComponent<DeBugConsole>();

        GameObject prefabs = Filho("Prefabs", raiz.transform);
        // Templates go under this object, which stays inactive even after the root is switched on.
        // Its children therefore stay inactive in the hierarchy and their components do not Awake.
        prefabs.SetActive(false);

        // These fill steps use the component references taken above. All of them run before
        // activation, so each Awake finds finished fields.
        PreencherHud(hud);
        PreencherMenu(menu);
        save.Slogan = Arte.Textura("Slogan");
        PreencherSons(sounds, prefabs.transform);
        PreencherCursor(cursor, banco.transform);

        bd.buttonIcon = Sprites("Botao Toque", "Botao Teclado", "Botao Mouse");
        bd.interfaceIconsInspector = Texturas("Barra Fundo", "Barra Energia", "Barra Vida Fundo", "Barra Vida", "Barra XP Equipamento");

        GameObject mapa = Filho("GeradorMapa", raiz.transform);
        GeradorMapa gm = mapa.AddComponent<GeradorMapa>();
        gm.MapScaleInspector = 5;
        // BancoDados keeps the generator's GameObject, not the GeradorMapa component.
        bd.GeradorMapa = mapa;

        bd.Controle = CriarControles(raiz.transform);

        // Passes on the inactive holder so the template builders can place what they make under
        // it.
        Dados.Preencher(bd, gm, prefabs.transform);

        raiz.SetActive(true);
    }

    static Texture[] Texturas(params string[] nomes)
    {
        // One placeholder per name, in argument order, so the array index follows the order the
        // names are written.
        Texture[] lista = new Texture[nomes.Length];
        for (int i = 0; i < nomes.Length; i++)
        {
            lista[i] = Arte.Textura(nomes[i]);
        }
        return lista;
    }

    static Sprite[] Sprites(params string[] nomes)
    {
        Sprite[] lista = new Sprite[nomes.Length];
        for (int i = 0; i < nomes.Length; i++)
        {
            lista[i] = Arte.Sprite(nomes[i]);
        }
        return lista;
    }

    static GameObject Filho(string nome, Transform pai, params Type[] componentes)
    {
        // Extra component types go to the GameObject constructor, so passing typeof(RectTransform)
        // gives the object a RectTransform from the start. The casts in CriarControles and
        // Elemento rely on that. SetParent with false keeps the local position at zero, so the
        // child starts at its parent's origin.
        GameObject obj = new GameObject(nome, componentes);
        obj.transform.SetParent(pai, false);
        return obj;
    }

    /// <summary>The menu camera looks straight down (-Y) onto the XZ plane. A new game destroys it;
    /// the player brings its own.</summary>
    static void CriarCamera(Transform raiz)
    {
        GameObject obj = Filho("Main Camera", raiz);
        obj.tag = "MainCamera";
        // Twenty units above the origin. With the 90-degree pitch on X, the camera's forward axis
        // points down -Y.
        obj.transform.position = new Vector3(0, 20, 0);
        obj.transform.rotation = Quaternion.Euler(90, 0, 0);
        Camera camera = obj.AddComponent<Camera>();
        camera.orthographicSize = 5;
    }

    static void PreencherHud(Hud hud)
    {
        hud.VidaIcon = Sprites("Coracao Cheio", "Coracao Metade", "Coracao Vazio");
        hud.BarTexture = Texturas("Barra Fundo", "Barra Energia", "Barra XP");
        // The PopUp array itself comes from Hud. This only puts a new popUp in each of its slots,
        // whatever its length.
        for (int i = 0; i < hud.PopUp.Length; i++)
        {
            hud.PopUp[i] = new Hud.popUp();
        }
        // Indices as the HUD scripts read them.
        hud.iconsHud = Texturas(
            "Slot Hotbar",              // 0
            "Canto Selecao",            // 1
            "Mochila Fechada",          // 2
            "Mochila Aberta",           // 3
            "Icone 4",                  // 4
            "Icone Equipamento",        // 5  menu tabs 0..4
            "Icone Inventario",         // 6
            "Icone Construir",          // 7
            "Icone Ilhas",              // 8
            "Icone Opcoes",             // 9
            "Icone 10",                 // 10
            "Slot Inventario",          // 11
            "Fundo Escuro",             // 12
            "Moeda Grande",             // 13
            "Icone Salvando",           // 14
            "Slot Save");               // 15
        hud.AtualFont = new Font("Fonte Pixel");
        // The skin shares the HUD font and gets blank backgrounds for boxes and buttons.
        GUISkin skin = new GUISkin();
        skin.name = "Skin";
        skin.font = hud.AtualFont;
        skin.box.normal.background = Arte.Textura("Fundo Caixa");
        skin.button.normal.background = Arte.Textura("Fundo Botao");
        hud.guiSkinInspector = skin;
        hud.CircleProgressInspector = Sprites("Progresso 0", "Progresso 1", "Progresso 2", "Progresso 3",
            "Progresso 4", "Progresso 5", "Progresso 6", "Progresso 7");
        hud.BackGround = Arte.Textura("Fundo Habilidades");
    }

    static void PreencherMenu(Hud_Menu menu)
    {
        menu.SpriteMenu = Arte.Textura("Icone Menu");
        // One icon per options tab: controls, graphics, sound, leave, debug; the start screen's
        // options button shows the second.
        menu.configIcons = Texturas("Icone Controles", "Icone Engrenagem", "Icone Som", "Icone Sair", "Icone Debug");
    }

    static void PreencherSons(Sounds sounds, Transform prefabs)
    {
        GameObject som = Filho("Som", prefabs);
        // The sound template lives under the inactive holder, and its AudioSource carries a
        // maxDistance of 30.
        som.AddComponent<AudioSource>().maxDistance = 30;
        sounds.PrefabSound = som;
        sounds.DropItemInsp = Arte.Som("Som Drop");
        sounds.masterMixerInsp = new AudioMixer();
        sounds.masterMixerInsp.name = "Mixer";
    }

    /// <summary>The tile cursor: four corner sprites (lying flat, facing the camera) and the ghost
    /// of the structure being placed. Cursor.Awake takes it out of this object.</summary>
    static void PreencherCursor(Cursor cursor, Transform banco)
    {
        GameObject mira = Filho("Cursor", banco);
        // Lifted 0.1 above the BancoDados object so the corners sit just over the ground plane.
        mira.transform.localPosition = new Vector3(0, 0.1f, 0);
        cursor.SpritCursor = mira;
        cursor.SpritsCursor = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject canto = Filho("Canto Cursor " + i, mira.transform);
            // Turned 90 degrees on X so each sprite lies flat and faces the downward camera.
            canto.transform.localEulerAngles = new Vector3(90, 0, 0);
            canto.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            canto.AddComponent<SpriteRenderer>().sprite = Arte.Sprite("Canto Cursor");
            cursor.SpritsCursor[i] = canto;
        }
        GameObject fantasma = Filho("Fantasma Construcao", mira.transform);
        fantasma.transform.localEulerAngles = new Vector3(90, 0, 0);
        fantasma.AddComponent<SpriteRenderer>();
        // The ghost starts hidden under the cursor.
        fantasma.SetActive(false);
        cursor.ghostIcon = fantasma;
    }

    /// <summary>
    /// The touch controls, as BancoDados.Controle: 0 the movement stick (also driven by WASD),
    /// 1 the cursor stick, 2 the attack button, 3 and 4 the handles of sticks 0 and 1, 5 the
    /// cursor icon beside stick 1, 6 the use button, 7 the Canvas holding them all. Positions
    /// are screen pixels (origin bottom left) of each control's centre.
    /// </summary>
    static GameObject[] CriarControles(Transform raiz)
    {
        GameObject[] controle = new GameObject[8];
        GameObject canvas = Filho("Canvas Controles", raiz, typeof(RectTransform));
        RectTransform rtCanvas = (RectTransform)canvas.transform;
        // The canvas rectangle is centred on the screen and is as large as it. For 1920 by 1080,
        // that is a centre of (960, 540) and a size of 1920 by 1080. Screen.width and
        // Screen.height are read only here, so a later resize does not move these controls.
        rtCanvas.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        rtCanvas.sizeDelta = new Vector2(Screen.width, Screen.height);
        canvas.AddComponent<Canvas>();
        controle[7] = canvas;

        // The out arguments write the handles straight into slots 3 and 4. On a screen 1920 wide:
        // movement stick at (170, 170), cursor stick at (1750, 170), attack at (1580, 90), use at
        // (1580, 230), cursor icon at (1750, 320).
        controle[0] = Stick("Joystick Movimento", canvas.transform, new Vector2(170, 170), true, out controle[3]);
        controle[1] = Stick("Joystick Cursor", canvas.transform, new Vector2(Screen.width - 170, 170), false, out controle[4]);
        controle[2] = Botao("Botao Ataque", canvas.transform, new Vector2(Screen.width - 340, 90));
        controle[5] = Elemento("Icone Cursor", canvas.transform, new Vector2(Screen.width - 170, 320), new Vector2(60, 60));
        controle[6] = Botao("Botao Usar", canvas.transform, new Vector2(Screen.width - 340, 230));
        return controle;
    }

    static GameObject Elemento(string nome, Transform pai, Vector2 centro, Vector2 tamanho)
    {
        GameObject obj = Filho(nome, pai, typeof(RectTransform));
        RectTransform rt = (RectTransform)obj.transform;
        // Sets the world position, not anchoredPosition, so the centre passed in lands where the
        // class comment treats it as a screen pixel.
        rt.position = new Vector3(centro.x, centro.y, 0);
        rt.sizeDelta = tamanho;
        obj.AddComponent<Image>();
        return obj;
    }

    static GameObject Botao(string nome, Transform pai, Vector2 centro)
    {
        GameObject obj = Elemento(nome, pai, centro, new Vector2(110, 110));
        obj.AddComponent<JoystickButton>();
        return obj;
    }

    static GameObject Stick(string nome, Transform pai, Vector2 centro, bool wasd, out GameObject alca)
    {
        GameObject obj = Elemento(nome, pai, centro, new Vector2(220, 220));
        // The handle is a child of the background but placed at the same centre, so it starts in
        // the middle of the 220-pixel pad, 90 pixels across.
        alca = Elemento("Alca " + nome, obj.transform, centro, new Vector2(90, 90));
        FixedJoystick stick = obj.AddComponent<FixedJoystick>();
        // The stick is given its own background and handle transforms. WASD is on only for the
        // stick built with wasd true, which is slot 0.
        stick.UsarWASD = wasd;
        stick.background = (RectTransform)obj.transform;
        stick.handle = (RectTransform)alca.transform;
        stick.handleLimit = 1;
        stick.joystickMode = JoystickMode.AllAxis;
        return obj;
    }
}
