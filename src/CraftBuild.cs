/*
 * A crafting station opens an on-screen menu of recipes, checks the player's inventory against
 * each recipe's ingredients, and runs the chosen batch through a ProgressoCraft timer. Start fills
 * each recipe's names, type-based batch limit and default time from the BancoDados drop table.
 * updateItensIventario totals the inventory by drop id and sets each recipe's locked and hidden
 * flags from saved PlayerPrefs values. OnGUI draws either the recipe grid with a detail panel for
 * the selected recipe, or a progress panel while crafting. crafting takes resources and starts the
 * timer, craftingCancel drops them back, and Build drops the finished item.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CraftBuild : MonoBehaviour
{
    GUISkin guiSkin;
    float ScaleGUI;
    /// <summary>
    /// Index into IDCrafts of the recipe whose detail panel is open; any value at or below -1 means
    /// none is open, and the slide animations then ease back to 0.
    /// </summary>
    [HideInInspector] public float SelectionSubAba;
    [SerializeField] public Font font;
    /// <summary>
    /// One recipe entry. Nome and CraftMax1 are overwritten in Start from the drop table, so the
    /// values set in the inspector for them don't last.
    /// </summary>
    [Serializable] public class Slots
    {
        public string Nome;
        /// <summary>
        /// quantidade is how many items one craft yields; the UI shows it as "xN" only when above
        /// 1.
        /// </summary>
        public int Id, quantidade = 1;
        [HideInInspector] public Texture Icon;
        /// <summary>
        /// Seconds handed to ProgressoCraft.UpdateStatus for each unit; a value of 0 is replaced in
        /// Start by an entry from delayCraft.
        /// </summary>
        public int tempoCraft;
        /// <summary>
        /// When true, the batch size stays at 1: the "&gt;" button is hidden and QuantosFazer is
        /// clamped back to 1.
        /// </summary>
        public bool CraftMax1;
        /// <summary>
        /// One ingredient. Id indexes the drop table and Quantidade is the amount per crafted unit,
        /// multiplied by the batch size.
        /// </summary>
        [Serializable] public class Resources
        {
            public int Id, Quantidade;
            [HideInInspector] public string Nome;
            [HideInInspector] public int Tipe;
            [HideInInspector] public Texture Icon;
        }
        public Resources[] resources;
        /// <summary>
        /// Key suffix read from PlayerPrefs under SaveAndLoad.SlotSave; an empty string or a single
        /// space leaves locked and jump unchanged.
        /// </summary>
        public string conditionUnlock;
        public int conditionUnlockValue;
        /// <summary>
        /// locked shows the cell as "?" and blocks selection; jump removes the cell from the grid.
        /// Configuration.UnlockAll overrides both.
        /// </summary>
        [HideInInspector] public bool locked, jump;
        /// <summary>
        /// ForceMultiple lets a tool-type recipe be batched anyway; dontJump keeps a locked recipe
        /// visible as "?" rather than hidden.
        /// </summary>
        public bool ForceMultiple, dontJump;

	}
    string nomeEstacao;
    Texture SpriteEstacao;
    public Slots[] IDCrafts;
    /// <summary>
    /// Total amount the player holds of each drop id, indexed directly by id; rebuilt by
    /// updateItensIventario.
    /// </summary>
    int[] ItensQuant;
    public bool active;
    /// <summary>
    /// Index of the recipe in progress, read by the progress panel, craftingCancel and Build.
    /// </summary>
    [HideInInspector] public int buildIdAtual;
    public Color32 colorAba = Color.white;
    public GameObject SubSpriteAnimation;
    float animationButton;
    /// <summary>
    /// Horizontal offset of the detail panel. Update also uses its cosine as the fade alpha of
    /// SubSpriteAnimation.
    /// </summary>
    float animation;
    /// <summary>
    /// How far the whole window slides left while a recipe is selected: it eases toward 19 *
    /// ScaleGUI, which is 35 minus 16.
    /// </summary>
    [HideInInspector] public float animationMotion;
    Texture[] BarTexture;
    Color32[] Colors;
    /// <summary>
    /// Number of visible recipe entries used to size the grid; it starts as the full array length
    /// and is recomputed after each frame that draws the grid.
    /// </summary>
    int CraftAba;
    /// <summary>
    /// Default craft times: index 0 for batchable items, index 1 for CraftMax1 items.
    /// </summary>
    int[] delayCraft = new int[2] { 8, 16 };
    /// <summary>
    /// Each recipe Id and each ingredient Id must be a valid index into the drop table, or this
    /// loop throws.
    /// </summary>
    void Start()
    {
        CraftAba = IDCrafts.Length;
        guiSkin = Hud.guiSkin;
        ScaleGUI = Hud.scaleGui;
        font = Hud.font;
        BarTexture = BancoDados.thisPrefab.GetComponent<Hud>().BarTexture;
        Colors = Hud.PaletaCores;
        BancoDados.Drops[] drops = BancoDados.thisPrefab.GetComponent<BancoDados>().drops;
        for (int i = 0; i < IDCrafts.Length; i++)
        {
            IDCrafts[i].Nome = drops[IDCrafts[i].Id].nome;
            // Only the Item and Consumivel types can be batched. For example, a Ferramenta recipe
            // gets CraftMax1 true unless ForceMultiple is set.
            IDCrafts[i].CraftMax1 = (drops[IDCrafts[i].Id].typeItem == BancoDados.Drops.TypeItem.Item || drops[IDCrafts[i].Id].typeItem == BancoDados.Drops.TypeItem.Consumivel) ? false : true;

            if (IDCrafts[i].ForceMultiple == true) { IDCrafts[i].CraftMax1 = false; }
            // For example, a Ferramenta recipe left at 0 gets 16 seconds, while an Item gets 8.
            if (IDCrafts[i].tempoCraft == 0) { IDCrafts[i].tempoCraft = IDCrafts[i].CraftMax1 ? delayCraft[1] : delayCraft[0]; }
            for (int m = 0; m < IDCrafts[i].resources.Length; m++)
            {
                IDCrafts[i].resources[m].Nome = drops[IDCrafts[i].resources[m].Id].nome;
            }
        }
    }
    /// <summary>
    /// Refreshes the station header, the inventory totals and the lock flags. A click on a recipe
    /// calls it before selecting that recipe, so ItensQuant is filled before the detail panel reads
    /// it.
    /// </summary>
    public void updateItensIventario()
    {
        nomeEstacao = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[GetComponent<Resource>().IDResource].nome;
        SpriteEstacao = Hud.SpritToTexture(GetComponent<HitAnimation>().Pivot.GetComponent<SpriteRenderer>().sprite);
        // A new array on each call keeps totals from piling up across calls; its size matches the
        // drop table so any item id can index it.
        ItensQuant = new int[BancoDados.thisPrefab.GetComponent<BancoDados>().drops.Length];
        Inventario.Itens[] itens = BancoDados.PlayerAtual.GetComponent<Inventario>().itens;
        for (int i = 0; i < itens.Length; i++)
        {
            // Slots with a negative ID are skipped as empty, and stacks of the same id add up; for
            // example, stacks of 5 and 3 give 8.
            if (itens[i].ID >= 0) { ItensQuant[itens[i].ID] += itens[i].Quantidade; }
        }
        for (int i = 0; i < IDCrafts.Length; i++)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key. So with conditionUnlockValue 1 and
            // nothing saved, 0 differs from 1, and the recipe is locked and also hidden unless
            // dontJump is set.
            if (IDCrafts[i].conditionUnlock != string.Empty && IDCrafts[i].conditionUnlock != " ") { IDCrafts[i].locked = ((PlayerPrefs.GetInt(SaveAndLoad.SlotSave + IDCrafts[i].conditionUnlock) == IDCrafts[i].conditionUnlockValue) ? false : true); IDCrafts[i].jump = ((PlayerPrefs.GetInt(SaveAndLoad.SlotSave + IDCrafts[i].conditionUnlock) != IDCrafts[i].conditionUnlockValue && !IDCrafts[i].dontJump) ? true : false); }
        }
    }
    /// <summary>
    /// Fades the sub sprite with the cosine of the panel animation while ProgressoCraft still has
    /// units queued, and makes it fully transparent otherwise.
    /// </summary>
    void Update ()
    {
        if (SubSpriteAnimation != null) { SubSpriteAnimation.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, GetComponent<ProgressoCraft>().quantidadeBuild <= 0 ? 0 : Mathf.Abs(Mathf.Cos(animation))); }
    }
    /// <summary>
    /// Batch size picked in the detail panel. It is reset to 1 whenever a recipe is clicked and
    /// multiplies every ingredient requirement.
    /// </summary>
    int QuantosFazer = 1;
    void OnGUI()
    {
        if (active == true)
        {
            // Grows without bound; its cosine makes the arrow buttons wiggle by up to half a
            // ScaleGUI.
            animationButton += Time.deltaTime * 1f;
            int speed = 3;
            // Exponential easing: each frame covers the fraction deltaTime * 3 of the distance
            // left, so 35 * ScaleGUI is approached but never jumped to.
            animation = Mathf.Lerp(animation, SelectionSubAba <= -1f ? 0 : 35 * ScaleGUI, Time.deltaTime * speed);
            animationMotion = Mathf.Lerp(animationMotion, SelectionSubAba <= -1f ? 0 : 35 * ScaleGUI - 16 * ScaleGUI, Time.deltaTime * speed);
            bool isCrafting = GetComponent<ProgressoCraft>().crafting;
            GUI.skin = guiSkin;
            // v walks through IDCrafts as cells are drawn; subtract counts the hidden entries at
            // the start of the list.
            int v = 0;
            int subtract = 0;
            // Reads IDCrafts[0], so a station needs at least one recipe. Leading hidden entries
            // are skipped so the first cell shows a visible recipe.
            if (IDCrafts[v].jump == true && Configuration.UnlockAll == false)
            {
                bool jump = true;
                while (v < IDCrafts.Length && jump != false)
                {
                    if (IDCrafts[v].jump == true)
                    {
                        v += 1;
                        subtract += 1;
                    }
                    else { jump = false; }
                }
            }
            int countSlots = 6;
            int summyWidth = 0;
            // Despite its name, this is the number of columns: 1 for up to 6 recipes, 2 for up to
            // 12, and 3 beyond that. For example, 7 recipes give 2.
            int LineAbas = CraftAba <= countSlots ? 1 : CraftAba <= countSlots * 2 ? 2 : 3;
            // Rows are the quotient rounded up. For example, 7 recipes in 2 columns give 4 rows.
            int lineNOW = (CraftAba + LineAbas - 1) / LineAbas;
            // Extra width for multi-column grids, split a quarter to each side of the boxes; with
            // 2 columns it is 50 * ScaleGUI.
            float widthMargin = LineAbas <= 1 ? 0 : 25 * ScaleGUI * LineAbas;
            // Header anchor, centred horizontally and shifted left by animationMotion so the
            // detail panel has room on the right.
            Vector2 position = new Vector2(Screen.width / 2 - 28 * ScaleGUI / 2 - animationMotion, 5 * ScaleGUI + 13 * ScaleGUI);
            { //-- Main   
                GUI.color = colorAba;
                if (!isCrafting)
                {
                    // The list background is drawn only when the grid shows, and grows by 10 *
                    // ScaleGUI per row.
                    GUI.Box(new Rect(position.x + ScaleGUI - widthMargin / 4, position.y + 9 * ScaleGUI, 28 * ScaleGUI + widthMargin / 2, 3 * ScaleGUI + 10 * ScaleGUI * lineNOW), string.Empty);
                }
                GUI.Box(new Rect(position.x - 4 * ScaleGUI - widthMargin / 4, position.y, 38 * ScaleGUI + widthMargin / 2, 10 * ScaleGUI), string.Empty);
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(position.x - 4 * ScaleGUI - widthMargin / 4, position.y, 10 * ScaleGUI, 10 * ScaleGUI), SpriteEstacao, ScaleMode.ScaleAndCrop);
                Hud.DrawOutline(new Rect(position.x, position.y, 30 * ScaleGUI, 10 * ScaleGUI), nomeEstacao, new GUIStyle(), TextAnchor.MiddleCenter, font, 5, Color.black, Color.white, 2, true);
            }
            { //---- SubAbas
                if (isCrafting)
                {
                    // Progress panel, which replaces the grid while ProgressoCraft reports
                    // crafting.
                    Vector2 posNow = new Vector2(Screen.width / 2 - 26 * ScaleGUI / 2, position.y + 22 * ScaleGUI);
                    BancoDados.Drops item = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDCrafts[buildIdAtual].Id];
                    GUI.color = colorAba;
                    GUI.Box(new Rect(posNow.x - ScaleGUI, posNow.y - 8 * ScaleGUI, 26 * ScaleGUI, 17 * ScaleGUI), string.Empty);
                    float size = 8 * ScaleGUI;
                    GUI.color = Color.white;
                    if (item.icon)
                    {
                        GUI.DrawTexture(
                            new Rect(posNow.x + 24 * ScaleGUI / 2 - size / 2, posNow.y - 8 * ScaleGUI - size / 2, size, size),
                            item.icon.texture, ScaleMode.ScaleAndCrop
                        );
                    }
                    if (IDCrafts[buildIdAtual].quantidade > 1)
                    {
                        Hud.DrawOutline(
                            new Rect(posNow.x + 24 * ScaleGUI / 2 - size / 2, posNow.y - 8 * ScaleGUI - size / 2, size, size),
                            "x" + IDCrafts[buildIdAtual].quantidade, new GUIStyle(), TextAnchor.LowerCenter,
                            font, 5, Color.black, Color.white, 1, true
                        );
                    }

                    Hud.DrawOutline(
                            new Rect(posNow.x, posNow.y - 5 * ScaleGUI, 24 * ScaleGUI, 7 * ScaleGUI),
                            item.nome, new GUIStyle(), TextAnchor.MiddleCenter,
                            font, 4, Color.black, Color.white, 1, true
                        );
                    GUI.DrawTexture(new Rect(posNow.x, posNow.y + 1f * ScaleGUI, 24 * ScaleGUI, 4 * ScaleGUI), BarTexture[0]);
                    // Fill width is 23 * ScaleGUI times atualTime / FinalTime; for example, 4 of 8
                    // seconds fills 11.5 * ScaleGUI.
                    GUI.DrawTexture(new Rect(posNow.x + ScaleGUI * 0.5f, posNow.y + ScaleGUI * 1.5f, 23f * ScaleGUI * (GetComponent<ProgressoCraft>().atualTime / GetComponent<ProgressoCraft>().FinalTime), 3 * ScaleGUI), BarTexture[2]);
                    if (GetComponent<ProgressoCraft>().quantidadeBuild > 1)
                    {
                        Hud.DrawOutline(
                          new Rect(posNow.x, posNow.y + 1f * ScaleGUI, 23f * ScaleGUI, 4 * ScaleGUI),
                          string.Empty + GetComponent<ProgressoCraft>().quantidadeBuild, new GUIStyle(), TextAnchor.MiddleLeft,
                          font, 4, Color.black, Color.white, 1, true
                        );
                    }
                    // Time left is the rest of the current unit plus a full FinalTime for each
                    // unit still queued. With FinalTime 8, atualTime 3 and 3 units, that is 5 + 16
                    // = 21.
                    float time = (GetComponent<ProgressoCraft>().FinalTime - GetComponent<ProgressoCraft>().atualTime) + (GetComponent<ProgressoCraft>().quantidadeBuild - 1) * GetComponent<ProgressoCraft>().FinalTime;
                    Hud.DrawOutline(
                           new Rect(posNow.x, posNow.y + 3 * ScaleGUI, 24 * ScaleGUI, 4 * ScaleGUI),
                           ControllerGame.convertTime(time), new GUIStyle(), TextAnchor.MiddleCenter,
                           font, 4, Color.black, Color.white, 1, true
                       );
                    GUI.color = Colors[1];
                    // Cancelling uses the default drops = true, so the ingredients of every
                    // remaining unit are dropped back into the world.
                    if (GUI.Button(new Rect(posNow.x - ScaleGUI, posNow.y - 8 * ScaleGUI + 18 * ScaleGUI, 26 * ScaleGUI, 6 * ScaleGUI), string.Empty))
                    {
                        craftingCancel();
                    }
                    GUI.color = Color.white;
                    Hud.DrawOutline(
                       new Rect(posNow.x - ScaleGUI, posNow.y - 8 * ScaleGUI + 18 * ScaleGUI, 26 * ScaleGUI, 6 * ScaleGUI),
                        "Cancelar", new GUIStyle(), TextAnchor.MiddleCenter,
                        font, 4, Color.black, Color.white, 1, true
                    );
                }
                else
                {
                    // Fills cells row by row, left to right. v moves past hidden entries after
                    // each cell, so only visible recipes get cells.
                    for (int y = 0; y < lineNOW; ++y)
                    {
                        for (int x = 0; x < LineAbas && v < IDCrafts.Length; ++x)
                        {
                            Vector2 pos2 = new Vector2(position.x + 3 * ScaleGUI + (25 * ScaleGUI) * x - widthMargin / 4, position.y + 12 * ScaleGUI + (10 * ScaleGUI) * y);
                            // When the last row has empty cells, its cells shift right by 11 *
                            // ScaleGUI. For example, 7 recipes in 2 columns make 4 rows with one
                            // empty cell.
                            if (lineNOW * LineAbas - (CraftAba - subtract) > 0 && y == lineNOW - 1) { pos2.x += (11 * ScaleGUI) * (lineNOW - y); }
                            // Unselected cells are tinted at half the tab colour; the selected one
                            // uses the full colour.
                            GUI.color = (v != SelectionSubAba) ? new Color32((byte)(colorAba.r / 2), (byte)(colorAba.g / 2), (byte)(colorAba.b / 2), 255) : colorAba;
                            Debug.Log((lineNOW * LineAbas) + "-" + (CraftAba - subtract) + "=" + (lineNOW * LineAbas - (CraftAba - subtract)));
                            if (lineNOW * LineAbas - (CraftAba - subtract) < 0) { lineNOW += Mathf.Abs((lineNOW * LineAbas) - (CraftAba - subtract)); }
                            // Clicking an unlocked recipe toggles its selection and restarts the
                            // slide-in; clicking a locked one closes any open panel.
                            if (GUI.Button(new Rect(pos2.x, pos2.y - ScaleGUI, 24 * ScaleGUI, 9 * ScaleGUI), string.Empty))
                            {
                                if (IDCrafts[v].locked == false || Configuration.UnlockAll == true)
                                {
                                    updateItensIventario();
                                    SelectionSubAba = (SelectionSubAba != v) ? v : -1;
                                    QuantosFazer = 1;
                                    // A negative start makes the panel ease in from the left of
                                    // its resting place.
                                    animation = -ScaleGUI * 32 / 4;
                                }
                                else
                                {
                                    SelectionSubAba = -1;
                                }
                            }
                            GUI.color = colorAba;
                            BancoDados.Drops ID = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDCrafts[v].Id];
                            if (v == SelectionSubAba)
                            {
                                float WigleElements = Mathf.Cos(animationButton) * ScaleGUI * 0.5f;
                                int titleSum = IDCrafts[v].resources.Length;
                                float space = 7 * ScaleGUI;
                                // The detail panel sits at the right-most column position plus the
                                // current slide offset, whichever cell is selected.
                                Vector2 pos = new Vector2(position.x + 3 * ScaleGUI + (25 * ScaleGUI) * (LineAbas - 1) - widthMargin / 4 + animation, position.y + 12 * ScaleGUI);
                                // Height grows by 7 * ScaleGUI for each ingredient after the
                                // first.
                                GUI.Box(new Rect(pos.x - ScaleGUI, pos.y - 8 * ScaleGUI, 26 * ScaleGUI, 10 * ScaleGUI + space * (titleSum - 1) + 7 * ScaleGUI), string.Empty);
                                float size = 8 * ScaleGUI;
                                GUI.color = Color.white;
                                if (ID.icon)
                                {
                                    GUI.DrawTexture(
                                        new Rect(pos.x + 24 * ScaleGUI / 2 - size / 2, pos.y - 8 * ScaleGUI - size / 2, size, size),
                                        ID.icon.texture, ScaleMode.ScaleAndCrop
                                    );
                                }
                                // A yield of 1 or less is stored as 1, so the "xN" label never
                                // shows 0 or a negative number.
                                if (IDCrafts[v].quantidade > 1)
                                {
                                    Hud.DrawOutline(
                                        new Rect(pos.x + 24 * ScaleGUI / 2 - size / 2, pos.y - 8 * ScaleGUI - size / 2, size, size),
                                        "x" + IDCrafts[v].quantidade, new GUIStyle(), TextAnchor.LowerCenter,
                                        font, 5, Color.black, Color.white, 1, true
                                    );
                                }
                                else { IDCrafts[v].quantidade = 1; }
                                // Indexed by the integer value of typeItem, so this order must
                                // follow the enum's declaration order.
                                string[] type = new string[5] { "Item", "Ferramenta", "Arma", "Consumivel", "Equipamento" };
                                Hud.DrawOutline(
                                        new Rect(pos.x, pos.y - 5 * ScaleGUI, 24 * ScaleGUI, 7 * ScaleGUI),
                                        "[" + type[(int)BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDCrafts[v].Id].typeItem] + "]", new GUIStyle(), TextAnchor.MiddleCenter,
                                        font, 4, Color.black, Color.white, 1, true
                                    );
                                // pode stays true only if the inventory covers every ingredient
                                // times QuantosFazer; any shortfall turns it false and greys that
                                // row.
                                bool pode = true;
                                for (int i = 0; i < titleSum; i++)
                                {
                                    GUI.color = Color.white;
                                    BancoDados.Drops item = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDCrafts[v].resources[i].Id];
                                    if (item.icon)
                                    {
                                        GUI.DrawTexture(new Rect(pos.x + ScaleGUI * 0.5f, pos.y + space * i + ScaleGUI * 0.5f, 6 * ScaleGUI, 6 * ScaleGUI), item.icon.texture, ScaleMode.ScaleAndCrop);
                                    }
                                    else
                                    {
                                        // Ingredients without an icon fall back to the icon of
                                        // drop 0.
                                        GUI.DrawTexture(new Rect(pos.x + ScaleGUI * 0.5f, pos.y + space * i + ScaleGUI * 0.5f, 6 * ScaleGUI, 6 * ScaleGUI), BancoDados.thisPrefab.GetComponent<BancoDados>().drops[0].icon.texture, ScaleMode.ScaleAndCrop);
                                    }
                                    // For example, with 3 needed per unit, a batch of 2 and 5
                                    // held, 5 < 6 fails the check, and the label reads [5/6].
                                    if (ItensQuant[IDCrafts[v].resources[i].Id] < IDCrafts[v].resources[i].Quantidade * QuantosFazer) { pode = false; GUI.color = Color.grey; }
                                    Hud.DrawOutline(
                                        new Rect(pos.x + 9 * ScaleGUI, pos.y + space * i, 16 * ScaleGUI, 7 * ScaleGUI),
                                        item.nome, new GUIStyle(), TextAnchor.MiddleLeft,
                                        font, 3, Color.black, Color.white, 1.5f, true
                                    );

                                    Hud.DrawOutline(
                                        new Rect(pos.x, pos.y + space * i, 7 * ScaleGUI, 7 * ScaleGUI),
                                        "[" + ItensQuant[IDCrafts[v].resources[i].Id] + "/" + IDCrafts[v].resources[i].Quantidade * QuantosFazer + "]", new GUIStyle(), TextAnchor.MiddleRight,
                                        font, 2.25f, Color.black, Color.white, 1, true
                                    );
                                }
                                // FreeCraft allows crafting whatever the inventory holds.
                                if (Configuration.FreeCraft) { pode = true; }
                                // The craft and arrow buttons use Colors[1] when the batch can't
                                // be paid for and Colors[0] when it can.
                                GUI.color = !pode ? Colors[1] : Colors[0];
                                // The decrement button appears only above 1, so the buttons never
                                // take the batch size below 1.
                                if (QuantosFazer > 1)
                                {
                                    if (GUI.Button(new Rect(pos.x - 8 * ScaleGUI - WigleElements, pos.y + space * titleSum + 5 * ScaleGUI, 6 * ScaleGUI, 6 * ScaleGUI), string.Empty))
                                    {
                                        QuantosFazer -= 1;
                                    }
                                }
                                // When pode is true, this ends the character interaction, closes
                                // the menu and starts the batch through crafting, which takes the
                                // ingredients.
                                if (GUI.Button(new Rect(pos.x - ScaleGUI, pos.y + space * titleSum + 4 * ScaleGUI, 26 * ScaleGUI, 8 * ScaleGUI), string.Empty))
                                {
                                    if (pode == true)
                                    {
                                        CharacterController.Interaction(null);
                                        active = false;
                                        crafting(v, QuantosFazer);
                                    }
                                }
                                // Also brings the batch size back to 1 if it is above 1 on a
                                // CraftMax1 recipe, such as after the selection changes.
                                if (IDCrafts[v].CraftMax1 == true && QuantosFazer > 1) { QuantosFazer = 1; }
                                // The ">" button shows only while the current batch is affordable.
                                // A click can still go one step past what the inventory covers;
                                // pode then turns false and the button hides.
                                if (pode && !IDCrafts[v].CraftMax1)
                                {
                                    if (GUI.Button(new Rect(pos.x + 27 * ScaleGUI + WigleElements, pos.y + space * titleSum + 5 * ScaleGUI, 6 * ScaleGUI, 6 * ScaleGUI), string.Empty))
                                    {
                                        QuantosFazer += 1;
                                    }
                                }
                                GUI.color = Color.white;
                                if (QuantosFazer > 1)
                                {
                                    Hud.DrawOutline(
                                        new Rect(pos.x - 8 * ScaleGUI - WigleElements, pos.y + space * titleSum + 5 * ScaleGUI, 6 * ScaleGUI, 6 * ScaleGUI),
                                        "<", new GUIStyle(), TextAnchor.MiddleCenter,
                                        font, 4, Color.black, Color.white, 1, true
                                    );
                                }
                                if (pode && !IDCrafts[v].CraftMax1)
                                {
                                    Hud.DrawOutline(
                                       new Rect(pos.x + 27 * ScaleGUI + WigleElements, pos.y + space * titleSum + 5 * ScaleGUI, 6 * ScaleGUI, 6 * ScaleGUI),
                                       ">", new GUIStyle(), TextAnchor.MiddleCenter,
                                       font, 4, Color.black, Color.white, 1, true
                                     );
                                }

                                GUI.DrawTexture(new Rect(pos.x + ScaleGUI, pos.y + space * titleSum + 4 * ScaleGUI, 5 * ScaleGUI, 8 * ScaleGUI), BancoDados.thisPrefab.GetComponent<BancoDados>().drops[38].icon.texture, ScaleMode.ScaleAndCrop);
                                Hud.DrawOutline(
                                        new Rect(pos.x + ScaleGUI, pos.y + space * titleSum + 4 * ScaleGUI, 22 * ScaleGUI, 8 * ScaleGUI),
                                        "Fazer", new GUIStyle(), TextAnchor.MiddleCenter,
                                        font, 4, Color.black, Color.white, 1, true
                                );
                                Hud.DrawOutline(
                                        new Rect(pos.x + ScaleGUI, pos.y + space * titleSum + 4 * ScaleGUI, 22 * ScaleGUI, 8 * ScaleGUI),
                                        string.Empty + QuantosFazer, new GUIStyle(), TextAnchor.MiddleRight,
                                        font, 4, Color.black, Color.white, 1, true
                                );
                            }
                            // A locked recipe shows a grey "?" and a masked name instead of its
                            // icon and name.
                            string nomeResource = string.Empty;
                            if (IDCrafts[v].locked == false || Configuration.UnlockAll == true)
                            {
                                GUI.color = Color.white;
                                if (ID.icon)
                                {
                                    GUI.DrawTexture(new Rect(pos2.x + ScaleGUI * 1.5f, pos2.y, 6.5f * ScaleGUI, 6.5f * ScaleGUI), ID.icon.texture, ScaleMode.ScaleAndCrop);
                                }
                                nomeResource = ID.nome;
                            }
                            else
                            {
                                GUI.color = Color.grey;
                                Hud.DrawOutline(
                                        new Rect(pos2.x + ScaleGUI, pos2.y - ScaleGUI, 7f * ScaleGUI, 9f * ScaleGUI),
                                        "?", new GUIStyle(), TextAnchor.MiddleCenter,
                                        font, 6, Color.black, Color.white, 2, true
                                );
                                nomeResource = "??????????";
                            }
                            Hud.DrawOutline(
                                  new Rect(pos2.x + 9 * ScaleGUI, pos2.y, 16 * ScaleGUI, 7 * ScaleGUI),
                                  nomeResource, new GUIStyle(), TextAnchor.MiddleLeft,
                                  font, 3, Color.black, Color.white, 1.5f, true
                            );
                            // Moves past the drawn entry, then past every hidden one after it,
                            // unless UnlockAll shows them all.
                            v += 1;
                            if (v < IDCrafts.Length)
                            {
                                bool jump = false;
                                while (v < IDCrafts.Length && jump == false)
                                {
                                    if (IDCrafts[v].jump == false || Configuration.UnlockAll == true)
                                    {
                                        jump = true;
                                    }
                                    else
                                    {
                                        v += 1;
                                        // Hidden entries skipped here are counted in summyWidth so
                                        // they can be taken off CraftAba; a skip that reaches the
                                        // end of the array isn't counted.
                                        if (v < IDCrafts.Length) { summyWidth += 1; }
                                    }
                                }
                            }
                        }
                    }
                }

                // On frames that draw the recipes, saves how many recipe entries this pass went
                // through, not counting trailing skips, so the next frame can size the grid.
                if (!isCrafting) { CraftAba = v - summyWidth; }
            }
            { //-- Exit
                GUI.color = Colors[1];
                // Closing also sets Hud.menuSelection to -1.
                if (GUI.Button(new Rect(position.x - 4 * ScaleGUI + 33 * ScaleGUI + widthMargin / 4, position.y - ScaleGUI, 6 * ScaleGUI, 6 * ScaleGUI), string.Empty))
                {
                    active = false;
                    Hud.menuSelection = -1;
                }
                GUI.color = Color.white;
                Hud.DrawOutline(
                      new Rect(position.x - 4 * ScaleGUI + 33 * ScaleGUI + widthMargin / 4, position.y - ScaleGUI, 6 * ScaleGUI, 6 * ScaleGUI),
                       " x", new GUIStyle(), TextAnchor.MiddleCenter,
                       font, 4, Color.black, Color.white, 1, true
                   );
            }
        }
    }
    /// <summary>
    /// Starts a batch. The running job is cleared first without a refund, then each ingredient is
    /// taken out at its amount times quantidadeBuild. For example, 2 wood per unit and 3 units
    /// removes 6 wood. The timer then starts with tempoCraft seconds per unit, or 3 under
    /// FreeCraft. atualTime sets how far into the first unit the timer begins. A batch of 0 or less
    /// only takes zero amounts and leaves the timer idle.
    /// </summary>
    public void crafting(int id, int quantidadeBuild, float atualTime = 0)
    {
        craftingCancel(false);
        int i;
        for (i = 0; i < IDCrafts[id].resources.Length; i++)
        {
            // Recolheu gets a negative amount to take the items out of the player's inventory.
            BancoDados.PlayerAtual.GetComponent<Inventario>().Recolheu(IDCrafts[id].resources[i].Id, -IDCrafts[id].resources[i].Quantidade * quantidadeBuild);
        }
        Sprite icon = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[IDCrafts[id].Id].icon;
        int quantidade = IDCrafts[id].quantidade;
        buildIdAtual = id;
        if (quantidadeBuild > 0) { GetComponent<ProgressoCraft>().UpdateStatus(!Configuration.FreeCraft ? IDCrafts[buildIdAtual].tempoCraft : 3, icon, quantidadeBuild, quantidade, atualTime); };
    }
    /// <summary>
    /// Stops the current job. With drops true, it first drops the ingredients for all remaining
    /// units of buildIdAtual at the station, then resets ProgressoCraft and plays the hit
    /// animation.
    /// </summary>
    public void craftingCancel(bool drops = true)
    {
        if (drops == true)
        {
            int id = buildIdAtual;
            // quantidadeBuild has to be read before the UpdateStatus reset below sets it to 0;
            // otherwise nothing would be dropped.
            int i, quantidade = GetComponent<ProgressoCraft>().quantidadeBuild;
            // Items drop toward -forward by half the CursorExtends scale, or by 0.5 when the
            // station has no CursorExtends.
            for (i = 0; i < IDCrafts[id].resources.Length; i++) { DropItem.New(IDCrafts[id].resources[i].Id, IDCrafts[id].resources[i].Quantidade * quantidade, transform.position, 1, -Vector3.forward * (GetComponent<CursorExtends>() == null ? 0.5f : GetComponent<CursorExtends>().ScaleExtends / 2)); }
        }
        GetComponent<ProgressoCraft>().UpdateStatus(0, null, 0, 0, 0);
        GetComponent<ProgressoCraft>().crafting = false;
        GetComponent<HitAnimation>().AplicativoHit();
    }
    /// <summary>
    /// Drops quantidade of the in-progress recipe's output at the station and plays the hit
    /// animation.
    /// </summary>
    public void Build(int quantidade)
    {
        GetComponent<HitAnimation>().AplicativoHit();
        int idD = IDCrafts[buildIdAtual].Id;
        // Adds 4 to the amount only when the output id, a saved PlayerPrefs flag for the current
        // slot and this station's resource id all equal fixed values.
        if (IDCrafts[buildIdAtual].Id == 36 && PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Skill8") == 1 && GetComponent<Resource>().IDResource == 11) { quantidade += 4; }
        DropItem.New(idD, quantidade, transform.position, 1, -Vector3.forward * (GetComponent<CursorExtends>() == null ? 0.5f : GetComponent<CursorExtends>().ScaleExtends / 2));
    }
}
