/*
 * Draws an in-game spawn panel for debug mode with Unity's immediate-mode GUI. Start caches names,
 * icons, values and type codes from BancoDados into parallel arrays that line up by index with its
 * recursos and drops lists, and OnGUI reads those arrays on every pass. Update toggles
 * Configuration.GodMod with F12 and the panel with F1. OnGUI then draws the tab buttons, scroll
 * arrows, filters and a three-column grid: clicking an item drops it at the player, and clicking a
 * resource or NPC entry passes its index to Hud_Craft.AplicBuild. The fields scrolls, subAba,
 * type, menu and maximoScrools keep their values between GUI passes and carry the panel's state
 * from frame to frame.
 */
using UnityEngine;

public class DeBugConsole : MonoBehaviour
{
    private float Scale;
    void Start()
    {
        subAba = -1;
        // Scale is read once here and multiplies every size and position in OnGUI, so a later
        // change to Hud.scaleGui does not reach this panel.
        Scale = Hud.scaleGui;
        //Criação do mapa do banco de dados
        BancoDados DB = BancoDados.thisPrefab.GetComponent<BancoDados>();
        // textureEstrutura and nomeEstrutura line up by index with DB.recursos, so one grid index
        // in OnGUI points into both of them.
        textureEstrutura = new Texture[DB.recursos.Length];
        nomeEstrutura = new string[DB.recursos.Length];
        for (int i = 0; i < textureEstrutura.Length; i++)
        {
            if (DB.recursos[i].Prefab)
            {
                if (DB.recursos[i].Prefab.GetComponent<HitAnimation>() && DB.recursos[i].Prefab.GetComponent<HitAnimation>().PrefabSprite && DB.recursos[i].Prefab.GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpriteRenderer>())
                {//se tiver o sprit realiza o processo para criação do icone
                    textureEstrutura[i] = Hud.SpritToTexture(DB.recursos[i].Prefab.GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpriteRenderer>().sprite);
                }

            }
            else
            {
                // An entry without a prefab borrows the icon of the first drop as its placeholder
                // picture.
                textureEstrutura[i] = Hud.SpritToTexture(DB.drops[0].icon);
            }
            nomeEstrutura[i] = DB.recursos[i].nome;
        }

        //Criação do mapa do banco de dados
        textureItens = new Texture[DB.drops.Length];
        // The four item arrays line up by index with DB.drops; typeItem stores the enum as an int
        // so the filter can compare it directly with type.
        valorItens = new int[DB.drops.Length];
        nomeItens = new string[DB.drops.Length];
        typeItem = new int[DB.drops.Length];
        for (int i = 0; i < textureItens.Length; i++)
        {
            if (DB.drops[i].icon)
            {

                textureItens[i] = DB.drops[i].icon.texture;

            }
            else
            {
                textureItens[i] = Hud.SpritToTexture(DB.drops[0].icon);
            }

            valorItens[i] = DB.drops[i].valor;
            nomeItens[i] = DB.drops[i].nome;
            typeItem[i] = (int)DB.drops[i].typeItem;
        }
    }
    private float scrolls;
    private int subAba = -1;
    private bool menu;
    private float maximoScrools;
    private bool jumpVazio = true;
    /// <summary>
    /// -1 means no type filter; 0 and above are compared against typeItem.
    /// </summary>
    private int type = -1;//pesquisa por itens especificos
    void Update()
    {
        // The keys work in the editor, or in a build once AbaGodMod is set; pressing F12 sets it,
        // so the toggle stays reachable afterwards.
        if (Application.isEditor || Configuration.AbaGodMod)
        {
            if (Input.GetKeyDown(KeyCode.F12))
            {
                Configuration.GodMod = !Configuration.GodMod;
                Configuration.AbaGodMod = true;
            }
            if (Input.GetKeyDown(KeyCode.F1) && Configuration.GodMod)
            {
                menu = !menu;
                scrolls = 0;
                subAba = -1;
            }

        }
    }
    void OnGUI()
    {
        if (BancoDados.PlayerAtual)
        {
            //ativar abas
            if (Configuration.GodMod && menu == false && Hud.menuSelection == -1)//player deve estar vivo
            {
                // With Scale 2 this button starts 78 px from the right edge and is 72 px wide and
                // 10 px tall, covering roughly the strip the three tabs use when the panel is
                // open.
                if (GUI.Button(new Rect(Screen.width - (12 * Scale * 3 + Scale * 3), Scale, 12 * Scale * 3, Scale * 5), string.Empty))
                {
                    menu = !menu;
                }
                Hud.DrawOutline(new Rect(Screen.width - (12 * Scale * 3 + Scale * 3), Scale, 12 * Scale * 3, Scale * 5), "Debug Spawn", new GUIStyle(), TextAnchor.MiddleCenter, GUI.skin.font, 2, Color.black, Color.white, 1.5f, true);
            }
            if (menu == true)
            {
                // Opening another Hud menu closes this panel from the next pass on; this pass
                // still draws it.
                if (Hud.menuSelection >= 0)
                {
                    menu = false;
                }
                float addX;
                float addY;
                float width = 12 * Scale;
                int num = 1;

                // OnGUI runs for several events in each frame; reading the wheel only on Repaint
                // adds it once per frame.
                if (Event.current.type == EventType.Repaint)
                {
                    scrolls += Input.GetAxis("Mouse ScrollWheel");//lista de Itens
                }
                // scrolls counts rows: 0 is the top, and negative values scroll down. The lower
                // bound divides by three for the three columns and leaves five rows, so 60 entries
                // give -(20 - 5) = -15. maximoScrools holds the value from the previous pass,
                // because the list below sets it.
                scrolls = Mathf.Clamp(scrolls, -(maximoScrools / 3 - 5), 0);
                //posições
                if (GUI.Button(new Rect(Screen.width - (width * 3f + Scale * 3f) - width / 1.25f, Scale, width / 1.5f, width / 1.5f), string.Empty))
                {
                    scrolls += 1;
                }
                Hud.DrawOutline(new Rect(Screen.width - (width * 3f + Scale * 3f) - width / 1.25f, Scale, width / 1.5f, width / 1.5f), "/ \\\n|", new GUIStyle(), TextAnchor.MiddleCenter, GUI.skin.font, 2, Color.black, Color.white, 1.5f, true);
                if (GUI.Button(new Rect(Screen.width - (width * 3f + Scale * 3f) - width / 1.25f, Scale + (width / 1.25f), width / 1.5f, width / 1.5f), string.Empty))
                {
                    scrolls -= 1;
                }
                Hud.DrawOutline(new Rect(Screen.width - (width * 3f + Scale * 3f) - width / 1.25f, Scale + (width / 1.25f), width / 1.5f, width / 1.5f), "|\n\\ /", new GUIStyle(), TextAnchor.MiddleCenter, GUI.skin.font, 2, Color.black, Color.white, 1.5f, true);

                if (subAba == 0)//itens
                {
                    if (GUI.Button(new Rect(Screen.width - (width * 3f + Scale * 3f) - width / 1.25f, Scale + (width / 1.25f) * 2f, width / 1.5f, width / 1.5f), string.Empty))
                    {
                        // jumpVazio decides whether the grid skips entries with blank names or
                        // entries removed by the type filter.
                        jumpVazio = !jumpVazio;
                    }
                    Hud.DrawOutline(new Rect(Screen.width - (width * 3f + Scale * 3f) - width / 1.25f, Scale + (width / 1.25f) * 2f, width / 1.5f, width / 1.5f), "Jump\n" + jumpVazio, new GUIStyle(), TextAnchor.MiddleCenter, GUI.skin.font, 2, Color.black, Color.white, 1.5f, true);
                    string[] nm = new string[]{
                        "All",
                        "Item",
                        "Toll",
                        "Arma",
                        "Food",
                        "Equip"
                    };
                    if (GUI.Button(new Rect(Screen.width - (width * 3f + Scale * 3f) - width / 1.25f, Scale + (width / 1.25f) * 3f, width / 1.5f, width / 1.5f), string.Empty))
                    {
                        type += 1;
                        // type cycles through -1, 0, 1, 2, 3 and back to -1, so the label read
                        // from nm[type + 1] runs from All to Food.
                        if (type >= nm.Length - 1)
                        {
                            type = -1;
                        }
                        scrolls = 0;
                    }
                    Hud.DrawOutline(new Rect(Screen.width - (width * 3f + Scale * 3f) - width / 1.25f, Scale + (width / 1.25f) * 3f, width / 1.5f, width / 1.5f), nm[type + 1], new GUIStyle(), TextAnchor.MiddleCenter, GUI.skin.font, 2, Color.black, Color.white, 1.5f, true);

                }
                //fim

                addX = Screen.width - (width * 3f + Scale * 3f);
                addY = Scale;
                string[] nomes = new string[]{//array nomes
                "Itens",
                "Recursos",
                "NPC"
                };
                for (int i = 0; i < 3; i++)
                {
                    Rect Rext = new Rect(addX + (width + Scale) * i, addY, width, Scale * 5);
                    if (GUI.Button(Rext, string.Empty))
                    {
                        // Clicking the tab that is already open closes the whole panel, not just
                        // that tab.
                        if (subAba != i)
                        {
                            subAba = i;
                        }
                        else
                        {

                            subAba = -1;
                            menu = false;
                        }
                        scrolls = 0;
                    }
                    Hud.DrawOutline(Rext, nomes[i], new GUIStyle(), TextAnchor.MiddleCenter, GUI.skin.font, 2, Color.black, Color.white, 1.5f, true);
                }
                //lista do sistema de spawn
                int size = 0;
                // Rows that fit the screen height, rounded to the nearest row: 720 px at Scale 2
                // gives 720 / 26 + 0.5, which truncates to 28.
                int sizey = (int)((Screen.height) / (width + Scale) + 0.5f);
                if (subAba == 0)//itens
                {
                    BancoDados DB = BancoDados.thisPrefab.GetComponent<BancoDados>();
                    // Since num starts at 1 and stays below ItemsLimit, the grid covers indexes 1
                    // through drops.Length - 2.
                    int ItemsLimit = DB.drops.Length - 1;
                    maximoScrools = ItemsLimit;
                    // y starts at scrolls, which is zero or negative, so rows that have been
                    // scrolled past are walked above the screen; the end moves by the same amount,
                    // so about sizey rows stay visible.
                    for (int y = (int)scrolls; y < sizey - scrolls && num < ItemsLimit; y++)
                    {
                        for (int x = 0; x < 3 && num < ItemsLimit; x++)
                        {
                            bool fail = true;
                            // With jumpVazio on, this skips blank names and, when type is set,
                            // items of other types, counting each skip in size. With it off the
                            // loop runs once without advancing, so those entries are shown too.
                            while (((DB.drops[num].nome == string.Empty) || (type != -1 && type != typeItem[num])) && fail == true && num < ItemsLimit)
                            {
                                fail = true && jumpVazio;
                                if (fail)//caso tera esteja vaziu
                                {
                                    num++;
                                    size++;
                                }
                            }
                            if (num < ItemsLimit)//desenho do botão
                            {
                                // num - size is this entry's visible position, counted from 1, and
                                // only entries past the scrolled-away rows are drawn. With scrolls
                                // at -2 and nothing skipped, entries 1 to 6 fill rows -2 and -1
                                // unseen, and entry 7 is the first one drawn.
                                if (num - size > -(int)scrolls * 3)
                                {
                                    Rect R = new Rect(addX + (width + Scale) * x, addY + (width + Scale) * y + Scale * 6, width, width);
                                    if (GUI.Button(R, string.Empty))
                                    {
                                        // Holding left Shift spawns 10 of the item at the player's
                                        // position instead of 1.
                                        DropItem.New(num, Input.GetKey(KeyCode.LeftShift) ? 10 : 1, BancoDados.PlayerAtual.transform.position, 0, Vector3.zero);

                                    }
                                    GUI.DrawTexture(R, textureItens[num]);
                                    // Each cell shows the index at the top left, the value in
                                    // yellow at the top right and the name along the bottom.
                                    Hud.DrawOutline(R, string.Empty + num, new GUIStyle(), TextAnchor.UpperLeft, GUI.skin.font, 3, Color.black, Color.white, 1.5f, true);
                                    Hud.DrawOutline(R, string.Empty + valorItens[num], new GUIStyle(), TextAnchor.UpperRight, GUI.skin.font, 3, Color.black, Color.yellow, 1.5f, true);
                                    Hud.DrawOutline(R, nomeItens[num], new GUIStyle(), TextAnchor.LowerCenter, GUI.skin.font, 2, Color.black, Color.white, 1.5f, true);
                                    
                                }
                                num++;
                            }
                        }
                    }

                }
                else if(subAba == 1 || subAba == 2)//recursos ou npc
                {
                    //caso selecionado outro menu segue a mesma tela
                    //Debug Recursos e NPC's
                    BancoDados DB = BancoDados.thisPrefab.GetComponent<BancoDados>();
                    int ItemsLimit = DB.recursos.Length - 1;
                    maximoScrools = ItemsLimit;
                    for (int y = (int)scrolls; y < sizey - scrolls && num < ItemsLimit; y++)
                    {
                        for (int x = 0; x < 3 && num < ItemsLimit; x++)
                        {
                            // Blank names are always skipped here, without regard to jumpVazio;
                            // subAba 1 keeps only entries whose NPC flag is false, and subAba 2
                            // keeps only those where it is true.
                            while (((DB.recursos[num].nome == string.Empty) || (subAba == 1 ? DB.recursos[num].NPC == true : DB.recursos[num].NPC == false)) && num < ItemsLimit)
                            {
                                num++;
                                size++;
                            }
                            if (num < ItemsLimit)//desenho do botão
                            {
                                if (num - size > -(int)scrolls * 3)
                                {
                                    Rect R = new Rect(addX + (width + Scale) * x, addY + (width + Scale) * y + Scale * 6, width, width);
                                    if (GUI.Button(R, string.Empty))
                                    {
                                        // num is the same index used for nomeEstrutura and
                                        // textureEstrutura, so it refers to an entry of
                                        // DB.recursos.
                                        Hud_Craft.AplicBuild(num, false);
                                    }
                                    GUI.DrawTexture(R, textureEstrutura[num], ScaleMode.ScaleToFit, true);
                                    Hud.DrawOutline(R, string.Empty + num, new GUIStyle(), TextAnchor.UpperLeft, GUI.skin.font, 3, Color.black, Color.white, 1.5f, true);
                                    Hud.DrawOutline(R, nomeEstrutura[num], new GUIStyle(), TextAnchor.LowerCenter, GUI.skin.font, 2, Color.black, Color.white, 1.5f, true);
                                    
                                }
                                num++;
                            }
                        }
                    }
                }
                else
                {
                    maximoScrools = 0;
                }
            }
        }
    }
    //Nomes e imgens da estrutura
    private string[] nomeEstrutura;
    private Texture[] textureEstrutura;
    private Texture[] textureItens;
    private int[] valorItens;
    private string[] nomeItens;
    private int[] typeItem;
}
