/*
 * Runs the title screen's save slots and keeps game state in PlayerPrefs under keys prefixed by
 * the static SlotSave, such as "Save1_Player_XP". Start counts the used slots, OnGUI draws one
 * button per slot, and SlotCheck points SlotSave at the chosen slot. LoadSave then sets the map
 * size, calls CreateMapa(false) and respawns drops and NPCs, or CreateSave writes default player
 * keys. SavePlayer, SaveMap and SaveChunk write the live scene back under the same prefix, so
 * SlotSave must be set before any of them runs. A slot counts as used only while its MapSize key
 * is above zero, and ClearSave sets it back to zero.
 */
using UnityEngine;
using System.Linq.Expressions;
using UnityEngine.SceneManagement;

public class SaveAndLoad : MonoBehaviour
{
    /// <summary>
    /// Key prefix for the active slot, set to "Save" + index + "_" by SlotCheck and ClearSave;
    /// every save and load method reads it.
    /// </summary>
    public static string SlotSave = "";
    /// <summary>
    /// Number of slot buttons OnGUI draws; Start sets it between 1 and 3.
    /// </summary>
    private int MaxSlotSave = 1;
    /// <summary>
    /// Set by LoadSave and CreateSave; while it is true OnGUI draws nothing.
    /// </summary>
    static public bool Load = false;
    private string textTop = "Direitos reservados a RaltaLia Ent.\nCopyright © DravaNo\nForager Android - Demo 1.0v";
    private float scaleGUI;
    private GUISkin skinBase;
    private Font font;
    private Texture[] icons;
    /// <summary>
    /// Toggled by the bottom-right button; while true the slot buttons are hidden and the slogan
    /// moves to the left half of the screen.
    /// </summary>
    static public bool Menu = false;
    private Color32[] ColorPaleta;
    public Texture Slogan;
    /// <summary>
    /// Counts presses on the hidden top-right button in OnGUI.
    /// </summary>
    float godPressCont = 0;
    /// <summary>
    /// Filled by ReplaceLinguagem with the "menu" and "interface" texts; OnGUI indexes both, so
    /// they must be filled before the menu draws.
    /// </summary>
    string[] textosString = null, textosStringInt = null;
	
	// Use this for initialization
	void Start ()
	{
	    icons = GetComponent<Hud>().iconsHud;

        Load = Menu = false;

        this.scaleGUI = Hud.scaleGui;

        skinBase = Hud.guiSkin;

	    font = Hud.font;

	    Hud.ControllerStatus();

        ColorPaleta = Hud.PaletaCores;

	    // Becomes the highest used slot among 0 to 2 plus one, so an empty slot below a used one
	    // is still shown.
	    MaxSlotSave = 0;
	    for (int i = 0; i < 3; i++)
	    {
	        if (PlayerPrefs.GetInt("Save"+i+"_MapSize") > 0)
	        {
	            MaxSlotSave = i+1;
	        }
	    }

	    // Adds one button for a new game and caps the total at three. If slots 0 and 1 are used, 2
	    // becomes 3. If no slot is used, 0 becomes 1. If only slot 2 is used, 3 becomes 4 and is
	    // capped to 3.
	    MaxSlotSave++;
	    MaxSlotSave = MaxSlotSave < 3 ? MaxSlotSave : 3;
	}

    /// <summary>
    /// Copies the current player's XP, level, coins, selected item, position, play time, skill
    /// points, life, stamina and bag under the slot prefix. Callers must make sure
    /// BancoDados.PlayerAtual exists, as SaveAll does.
    /// </summary>
    static public void SavePlayer()
    {
        Hud.saveAnim = 5;
        PlayerPrefs.SetInt(SlotSave + "Player_XP", BancoDados.PlayerAtual.GetComponent<XPPlayer>().xpAtual);
        PlayerPrefs.SetInt(SlotSave + "Player_LVL", BancoDados.PlayerAtual.GetComponent<XPPlayer>().LevelAtual);
        PlayerPrefs.SetInt(SlotSave + "Player_Coin", BancoDados.PlayerAtual.GetComponent<Inventario>().Coin);
        PlayerPrefs.SetInt(SlotSave + "Player_SelectItem", BancoDados.PlayerAtual.GetComponent<Inventario>().SelectItem);
        PlayerPrefs.SetFloat(SlotSave + "Player_Pos_x", BancoDados.PlayerAtual.transform.position.x);
        PlayerPrefs.SetFloat(SlotSave + "Player_Pos_y", BancoDados.PlayerAtual.transform.position.y);
        PlayerPrefs.SetFloat(SlotSave + "Player_Pos_z", BancoDados.PlayerAtual.transform.position.z);
        PlayerPrefs.SetFloat(SlotSave + "Time", ControllerGame.timeInGame);
        PlayerPrefs.SetInt(SlotSave + "Player_Skill", BancoDados.PlayerAtual.GetComponent<CharacterController>().SkillPoints);

        Inventario.Itens[] itns = BancoDados.PlayerAtual.GetComponent<Inventario>().itens;
        // Always writes 20 bag entries (ID and quantity) whatever the bag size, so the item array
        // needs at least 20 elements; the bag size itself goes under Player_Bag.
        for (int i = 0; i < 20; i++)
        {
            PlayerPrefs.SetInt(SlotSave + "Player_Bag" + i, itns[i].ID);
            PlayerPrefs.SetInt(SlotSave + "Player_Bag" + i + "_Quant", itns[i].Quantidade);
        }
        PlayerPrefs.SetInt(SlotSave + "Player_Bag", BancoDados.PlayerAtual.GetComponent<Inventario>().IventarioTamanho);
        PlayerPrefs.SetInt(SlotSave + "Player_Vida", BancoDados.PlayerAtual.GetComponent<CharacterController>().vida);
        PlayerPrefs.SetInt(SlotSave + "Player_VidaAtual", BancoDados.PlayerAtual.GetComponent<CharacterController>().vidaAtual);
        PlayerPrefs.SetFloat(SlotSave + "Player_Estamina", BancoDados.PlayerAtual.GetComponent<CharacterController>().EnergiaAtual);
    }

    /// <summary>
    /// Saves the player and then the map only when a player object exists, so calling it before a
    /// game is running writes nothing.
    /// </summary>
    static public void SaveAll()
    {
        if (BancoDados.PlayerAtual)
        {
            Hud.saveAnim = 5;
            SavePlayer();
            SaveMap();
        }
    }

    static public void SaveMap()
    {
        Hud.saveAnim = 5;
        // Chunks are visited over a MapSize by MapSize grid read back from the slot, and only
        // those whose _Buy flag is 1 are saved.
        for (int x = 0; x < PlayerPrefs.GetInt(SlotSave + "MapSize"); x++)
        {
            for (int y = 0; y < PlayerPrefs.GetInt(SlotSave + "MapSize"); y++)
            {
                if (PlayerPrefs.GetInt(SlotSave + "Chunk_" + x + "x" + y + "_Buy") == 1)
                {
                    SaveChunk(x, y);
                }
            }
        }

        // Drops are written as a numbered list with the count last; LoadSave reads only that many,
        // so higher-numbered entries left from an earlier, larger save are ignored.
        GameObject[] dps = GameObject.FindGameObjectsWithTag("Drop");
        for (int i = 0; i < dps.Length; i++)
        {
            PlayerPrefs.SetInt(SlotSave + "Drop" + i, dps[i].GetComponent<DropItem>().IDDrop);
            PlayerPrefs.SetInt(SlotSave + "Drop" + i + "_Quant", dps[i].GetComponent<DropItem>().QuantidadeDrop);
            PlayerPrefs.SetFloat(SlotSave + "Drop" + i + "_PosX", dps[i].transform.position.x);
            PlayerPrefs.SetFloat(SlotSave + "Drop" + i + "_PosZ", dps[i].transform.position.z);
        }
        PlayerPrefs.SetInt(SlotSave + "Drop", dps.Length);

        // NPC-tagged objects store their Resource ID, life and X/Z position; height is not kept,
        // and LoadSave puts them back at Y 0.
        GameObject[] npsc = GameObject.FindGameObjectsWithTag("NPC");
        for (int i = 0; i < npsc.Length; i++)
        {
            PlayerPrefs.SetInt(SlotSave + "Npc" + i, npsc[i].GetComponent<Resource>().IDResource);
            PlayerPrefs.SetFloat(SlotSave + "Npc" + i + "_Vida", npsc[i].GetComponent<Resource>().VidaAtual);
            PlayerPrefs.SetFloat(SlotSave + "Npc" + i + "_PosX", npsc[i].transform.position.x);
            PlayerPrefs.SetFloat(SlotSave + "Npc" + i + "_PosZ", npsc[i].transform.position.z);
        }
        PlayerPrefs.SetInt(SlotSave + "Npc", npsc.Length);
    }

    /// <summary>
    /// Writes one chunk: the generator's BinarioCode string, then for each cell of the UVScale by
    /// UVScale grid the object's resource, build, shop, plant, banking and progress state, then the
    /// chunk's spawn timers. A chunk with no object in AreaConstruction writes nothing.
    /// </summary>
    static public void SaveChunk(int contX, int contY)
    {
        Hud.saveAnim = 5;
        if (GeradorMapa.AreaConstruction[contX, contY])
        {
            GameObject[,] Itemsp = GeradorMapa.AreaConstruction[contX, contY].GetComponent<GeradorRecursos>().GBItens;
            // updateStringCode runs first so that the BinarioCode stored next matches the current
            // cells.
            GeradorMapa.AreaConstruction[contX, contY].GetComponent<GeradorRecursos>().updateStringCode();
            PlayerPrefs.SetString(SlotSave + "Chunk_" + contX + "x" + contY + "_Item", GeradorMapa.AreaConstruction[contX, contY].GetComponent<GeradorRecursos>().BinarioCode);
            for (int x = 0; x < GeradorMapa.UVScale; x++)
            {
                for (int y = 0; y < GeradorMapa.UVScale; y++)
                {
                    GameObject itemAtual = Itemsp[x, y];
                    if (itemAtual)
                    {
                        // The item key is zeroed first and overwritten only when the cell object
                        // has a Resource, so other objects save as ID 0.
                        PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y, 0);
                        if (itemAtual)
                        {
                            if (itemAtual.GetComponent<Resource>())
                            {
                                PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y, itemAtual.GetComponent<Resource>().IDResource);
                                PlayerPrefs.SetFloat(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y + "_Vida", itemAtual.GetComponent<Resource>().VidaAtual);
                            }
                            if (itemAtual.GetComponent<CraftBuild>())
                            {
                                // The build ID is stored as 0 when the build quantity is 0 or
                                // less, so an empty queue keeps no recipe; this reads
                                // ProgressoCraft from the same object as CraftBuild.
                                PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y + "_Build", itemAtual.GetComponent<ProgressoCraft>().quantidadeBuild <= 0 ? 0 : itemAtual.GetComponent<CraftBuild>().buildIdAtual);
                                PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y + "_Build_Quant", itemAtual.GetComponent<ProgressoCraft>().quantidadeBuild);
                            }
                            if (itemAtual.GetComponent<Mercado>())
                            {
                                // The restock time is truncated to an int, and three sale IDs are
                                // stored.
                                PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y + "_Shop", (int)itemAtual.GetComponent<Mercado>().reflexTime);
                                for (int i = 0; i < 3; i++)
                                {
                                    PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y + "_Shop_Item"+i, itemAtual.GetComponent<Mercado>().venda[i].id);
                                }
                            }
                            if (itemAtual.GetComponent<Plantacao>())
                            {
                                // The plant timer is truncated to an int, so any fraction is lost.
                                PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y + "_Plant", (int)itemAtual.GetComponent<Plantacao>().atualContTime);
                            }
                            if (itemAtual.GetComponent<Banking>())
                            {
                                // Banking objects keep their ProgressoCraft build quantity under
                                // their own key.
                                PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y + "_Banking", itemAtual.GetComponent<ProgressoCraft>().quantidadeBuild);
                            }
                            if (itemAtual.GetComponent<ProgressoCraft>())
                            {
                                // Progress is saved as 0 whenever the Pivo object is inactive, and
                                // as the current atualTime otherwise.
                                PlayerPrefs.SetFloat(SlotSave + "Chunk_" + contX + "x" + contY + "_Item_" + x + "x" + y + "_Progress", !itemAtual.GetComponent<ProgressoCraft>().Pivo.activeSelf ? 0 : itemAtual.GetComponent<ProgressoCraft>().atualTime);
                            }
                        }
                    }
                }
            }
            // The spawn countdown is truncated to an int and stored next to the spawn delay.
            PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_SpawnAtual", (int)GeradorMapa.AreaConstruction[contX, contY].GetComponent<GeradorRecursos>().contDelay);
            PlayerPrefs.SetInt(SlotSave + "Chunk_" + contX + "x" + contY + "_Spawn", GeradorMapa.AreaConstruction[contX, contY].GetComponent<GeradorRecursos>().newRecursoDelay);
        }
    }
    /// <summary>
    /// Fills both text arrays that OnGUI indexes; until it runs they are null.
    /// </summary>
    public void ReplaceLinguagem()
    {
        textosString = Languagem.FindTexts("menu");
        textosStringInt = Languagem.FindTexts("interface");
    }

    /// <summary>
    /// Restores the slot whose prefix is already in SlotSave. Setting Load stops the menu drawing;
    /// then the map is sized and built with CreateMapa(false), play time is restored, and drops and
    /// NPCs are respawned.
    /// </summary>
    static public void LoadSave()
    {
        BancoDados.thisPrefab.GetComponent<BancoDados>().ReplaceLinguagem();
        Menu = false;
        Load = true;
        GeradorMapa[] generatorsMap = GeradorMapa.thisPrefab.GetComponents<GeradorMapa>();
        
        // MapScale must be set before CreateMapa, and the NPC step below also indexes
        // AreaConstruction with it.
        GeradorMapa.MapScale = PlayerPrefs.GetInt(SlotSave + "MapSize");

        GeradorMapa.thisPrefab.GetComponent<GeradorMapa>().CreateMapa(false);
        

        ControllerGame.timeInGame = PlayerPrefs.GetFloat(SlotSave + "Time");

        //  DROP LOAD
        int cDrop = PlayerPrefs.GetInt(SlotSave + "Drop");
        for (int i = 0; i < cDrop; i++)
        {
            // Drops saved with a quantity of zero or less are skipped.
            if (PlayerPrefs.GetInt(SlotSave + "Drop" + i + "_Quant") > 0)
            {
                GameObject dpTemp = DropItem.New(PlayerPrefs.GetInt(SlotSave + "Drop" + i), PlayerPrefs.GetInt(SlotSave + "Drop" + i + "_Quant"), new Vector3(PlayerPrefs.GetFloat(SlotSave + "Drop" + i + "_PosX"), 0, PlayerPrefs.GetFloat(SlotSave + "Drop" + i + "_PosZ")), 5, Vector3.zero);
                // The position is set again with Y at 0, since only X and Z were saved.
                dpTemp.transform.position = new Vector3(PlayerPrefs.GetFloat(SlotSave + "Drop" + i + "_PosX"), 0, PlayerPrefs.GetFloat(SlotSave + "Drop" + i + "_PosZ"));
            }
        }

        //  NPC LOAD
        int cNpc = PlayerPrefs.GetInt(SlotSave + "Npc");
        for (int i = 0; i < cNpc; i++)
        {
            // Each NPC is spawned through the centre chunk's generator with its saved ID and life.
            // In (int)(MapScale / 2 + 0.5f) the integer division comes first, so MapScale 5 gives
            // 2 + 0.5, truncated to 2, and MapScale 4 also gives 2.
            GameObject ns = GeradorMapa.AreaConstruction[(int)(GeradorMapa.MapScale / 2 + 0.5f), (int)(GeradorMapa.MapScale / 2 + 0.5f)].GetComponent<GeradorRecursos>().SpawnPrefab(PlayerPrefs.GetInt(SlotSave + "Npc" + i), PlayerPrefs.GetFloat(SlotSave + "Npc" + i + "_Vida"));
            // If SpawnPrefab returns nothing, that entry is skipped and the loop goes on.
            if (ns)
            {
                ns.transform.position = new Vector3(PlayerPrefs.GetFloat(SlotSave + "Npc" + i + "_PosX"), 0, PlayerPrefs.GetFloat(SlotSave + "Npc" + i + "_PosZ"));
            }
        }
    }

    /// <summary>
    /// Starts a new game in the current slot: it sets Load, builds the map with CreateMapa(true),
    /// and writes default player, upgrade, skill and bag keys.
    /// </summary>
    static public void CreateSave()
    {
        BancoDados.thisPrefab.GetComponent<BancoDados>().ReplaceLinguagem();
        Menu = false;
        Load = true;

        // MapSize is written first; once it is above zero, Start, OnGUI and SlotCheck treat this
        // slot as used.
        PlayerPrefs.SetInt(SlotSave+"MapSize", GeradorMapa.MapScale);
        GeradorMapa.thisPrefab.GetComponent<GeradorMapa>().CreateMapa(true);

        PlayerPrefs.SetFloat(SlotSave + "Time", 0);
        ControllerGame.timeInGame = 0;

        // Starting bag: slot 0 holds item 9 with quantity 1, slots 1 to 19 are emptied below, and
        // the bag size is 16.
        PlayerPrefs.SetInt(SlotSave + "Player_Bag0", 9);
        PlayerPrefs.SetInt(SlotSave + "Player_Bag0_Quant", 1);
        PlayerPrefs.SetInt(SlotSave + "Player_XP", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_LVL", 1);
        PlayerPrefs.SetInt(SlotSave + "Player_Coin", 0);
        // Maximum and current life both start at 3, and stamina starts at
        // Configuration.EnergiaScale.
        PlayerPrefs.SetInt(SlotSave + "Player_Vida", 3);
        PlayerPrefs.SetInt(SlotSave + "Player_VidaAtual", 3);
        PlayerPrefs.SetFloat(SlotSave + "Player_Estamina", Configuration.EnergiaScale);
        PlayerPrefs.SetInt(SlotSave + "Player_Skill", 0);

        PlayerPrefs.SetInt(SlotSave + "Player_SelectItem", 0);

        // Every upgrade level starts at 0, including ten tiers each for the Pick, Espada, Martelo
        // and Pa keys.
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Bag", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Coin", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Luva", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Bota", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Livro", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Armadura", 0);

        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick0", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick1", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick2", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick3", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick4", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick5", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick6", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick7", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick8", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pick9", 0);

        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada0", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada1", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada2", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada3", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada4", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada5", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada6", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada7", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada8", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Espada9", 0);

        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo0", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo1", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo2", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo3", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo4", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo5", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo6", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo7", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo8", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Martelo9", 0);

        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa0", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa1", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa2", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa3", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa4", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa5", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa6", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa7", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa8", 0);
        PlayerPrefs.SetInt(SlotSave + "Player_Upgrade_Pa9", 0);

        // Skill keys 0 to 99 are reset to 0.
        for (int i = 0; i < 100; i++)
        {
            PlayerPrefs.SetInt(SlotSave + "Skill" + i, 0);
        }

        for (int i = 1; i < 20; i++)
        {
            PlayerPrefs.SetInt(SlotSave + "Player_Bag" + i, 0);
            PlayerPrefs.SetInt(SlotSave + "Player_Bag" + i + "_Quant", 0);
        }
        PlayerPrefs.SetInt(SlotSave + "Player_Bag", 16);

        // The player starts at the world origin.
        PlayerPrefs.SetFloat(SlotSave + "Player_Pos_x", 0);
        PlayerPrefs.SetFloat(SlotSave + "Player_Pos_y", 0);
        PlayerPrefs.SetFloat(SlotSave + "Player_Pos_z", 0);
    }

    /// <summary>
    /// Empties slot cont and leaves SlotSave pointing at it. Buy flags and chunk coordinates are
    /// zeroed over the old MapSize grid, which is why the loop runs before MapSize is set to 0;
    /// other keys stay, but the slot now counts as empty.
    /// </summary>
    static public void ClearSave(int cont)
    {
        SlotSave = "Save" + (cont) + "_";
        for (int x = 0; x < PlayerPrefs.GetInt(SlotSave + "MapSize"); x++)
        {
            for (int y = 0; y < PlayerPrefs.GetInt(SlotSave + "MapSize"); y++)
            {
                PlayerPrefs.SetInt(SlotSave + "Chunk_" + x + "x" + y + "_Buy", 0);
                PlayerPrefs.SetInt(SlotSave + "Chunk_"+x+"x"+y + "_x", 0);
                PlayerPrefs.SetInt(SlotSave + "Chunk_" + x + "x" + y + "_y", 0);
            }
        }
        // MapSize 0 is the empty-slot marker that Start, OnGUI and SlotCheck check.
        PlayerPrefs.SetInt(SlotSave + "MapSize", 0);
        PlayerPrefs.SetFloat(SlotSave + "Time", 0);
    }

    /// <summary>
    /// Destroys the menu's main camera, selects slot cont, and loads it if its MapSize is above
    /// zero; otherwise it creates a new game there.
    /// </summary>
    private void SlotCheck(int cont)
    {
        Destroy(Camera.main.gameObject);

        SlotSave = "Save" + (cont) + "_";
        if (PlayerPrefs.GetInt(SlotSave + "MapSize") > 0)
        {
            LoadSave();
        }
        else
        {
            CreateSave();
        }
    }

    /// <summary>
    /// Draws the title screen only while Load is false: slogan, credits, a hidden god-mode button,
    /// slot buttons with a clear button under each used slot, a menu toggle and a quit button. Size
    /// is the side of a slot button, 30 GUI scale units.
    /// </summary>
    void OnGUI()
    {
        float Size = scaleGUI*30.0f;
        GUI.skin = skinBase;
        if (!Load)
        {
            if (!Menu)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height / 2 - Size / 2f), Slogan, ScaleMode.ScaleToFit);
            }
            else
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width / 2 - Size / 2f, Screen.height), Slogan, ScaleMode.ScaleToFit);
            }

            // The clear colour makes the next button invisible, so the top-right corner is a
            // hidden tap target.
            GUI.color = Color.clear;
            if (GUI.Button(new Rect(Screen.width-scaleGUI*50, 0, scaleGUI*50, scaleGUI*15), string.Empty))
            {
                // The count starts at 0 and passes 10 only after eleven presses, so the twelfth
                // press turns on GodMod and shows the memory-wipe button.
                if (godPressCont > 10)
                {
                    Configuration.GodMod = true;
                    Configuration.AbaGodMod = true;
                }
                else
                {
                    godPressCont++;
                }
            }

            GUI.color = Color.white;
            Hud.DrawOutline(new Rect(-scaleGUI, scaleGUI, Screen.width, Screen.height / 2 - Size / 2f), textTop + (!Configuration.GodMod ? "" : "\n!!! GodMod Ativo !!!"), new GUIStyle(), TextAnchor.UpperRight, font, 4, Color.black, Color.white, 1.5f, true);

            if (Configuration.AbaGodMod)
            {
                GUI.color = ColorPaleta[1];
                if (GUI.Button(new Rect(scaleGUI, scaleGUI, scaleGUI * 25, scaleGUI * 7), string.Empty))
                {
                    // Deletes every PlayerPrefs key, which wipes all slots and not only the
                    // current one.
                    PlayerPrefs.DeleteAll();
                    Debug.Log("Apagando Memoria");
                }
                GUI.color = Color.white;
                Hud.DrawOutline(new Rect(scaleGUI, scaleGUI, scaleGUI * 25, scaleGUI * 7), "Zerar Memoria", new GUIStyle(), TextAnchor.MiddleCenter, font, 4, Color.black, Color.white, 1.5f, true);
            }

            for (int i = 0; i < MaxSlotSave && !Menu; i++)
            {
                // Slots are Size wide and 2 units apart. With scale s and 3 slots, x starts at W/2
                // − 46s and steps by 32s; with 1 slot it is W/2 − 15s, which centres it.
                Vector2 PosScreen = new Vector2(Screen.width/2 - ((MaxSlotSave <= 1 ? 0 : scaleGUI) + Size*MaxSlotSave/2f) + (Size+scaleGUI*2)*i, Screen.height/2 - Size/2f);
                GUI.color = Color.clear;
                // Invisible button over the slot icon; a press loads or starts that slot.
                if (GUI.Button(new Rect(PosScreen.x, PosScreen.y, Size, Size), string.Empty) && !Menu)
                {
                    SlotCheck(i);
                }

                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(PosScreen.x, PosScreen.y, Size, Size), icons[15]);
                // Empty slots show interface text 11. Used slots show play time, interface text 12
                // with the level, and coins, all read from that slot's keys.
                string textSlot = PlayerPrefs.GetInt("Save" + i + "_MapSize") <= 0 ? textosStringInt[11] : ControllerGame.convertTime(PlayerPrefs.GetFloat("Save" + i + "_Time")) + "\n " + textosStringInt[12] + " " + PlayerPrefs.GetInt("Save" + i + "_Player_LVL") + "\n" + PlayerPrefs.GetInt("Save" + i + "_Player_Coin");
                Hud.DrawOutline(new Rect(PosScreen.x, PosScreen.y, Size, Size), textSlot, new GUIStyle(), TextAnchor.MiddleCenter, font, 5, Color.black, Color.white, 1.5f, true);

                // Only used slots get the clear button underneath.
                if (PlayerPrefs.GetInt("Save" + i + "_MapSize") > 0)
                {
                    GUI.color = ColorPaleta[1];
                    if (GUI.Button(new Rect(PosScreen.x, PosScreen.y + Size + scaleGUI, Size, scaleGUI * 8), string.Empty) && !Menu)
                    {
                        ClearSave(i);
                    }
                    GUI.color = Color.white;
                    Hud.DrawOutline(new Rect(PosScreen.x, PosScreen.y + Size + scaleGUI, Size, scaleGUI * 8), textosString[21], new GUIStyle(), TextAnchor.MiddleCenter, font, 5, Color.black, Color.white, 1.5f, true);

                }
            }
            GUI.color = ColorPaleta[1];

            // This bottom-right square toggles Menu, which hides the slot loop above from the next
            // frame on.
            if (GUI.Button(new Rect(Screen.width - scaleGUI * 12, Screen.height - scaleGUI * 12, scaleGUI * 10, scaleGUI * 10), string.Empty))
            {
                Menu = !Menu;
            }

            if (GUI.Button(new Rect(Screen.width - scaleGUI * 54, Screen.height - scaleGUI * 12, scaleGUI * 40, scaleGUI * 10), string.Empty))
            {
                // A build quits; in the editor, Load is reset and the scene at index 0 is reloaded
                // instead.
                if (!Application.isEditor)
                {
                    Application.Quit();
                }
                else
                {
                    Load = false;
                    SceneManager.LoadScene(0);
                }
            }

            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(Screen.width - scaleGUI * 11, Screen.height - scaleGUI * 11, scaleGUI * 8, scaleGUI * 8), GetComponent<Hud_Menu>().configIcons[1]);
            Hud.DrawOutline(new Rect(Screen.width - scaleGUI * 54, Screen.height - scaleGUI * 12, scaleGUI * 40, scaleGUI * 10), textosString[11], new GUIStyle(), TextAnchor.MiddleCenter, font, 6, Color.black, Color.white, 1.5f, true);
        }
    }
}
