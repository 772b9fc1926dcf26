/*
 * Draws an immediate-mode skill-tree screen: an 8 by 8 grid of slots whose skill IDs spiral
 * outward from the centre, followed by a detail panel. In the detail panel, holding the mouse
 * button spends a skill point to acquire the skill. Start gathers the shared HUD skin, colours and
 * fonts, plus each skill's name, icon and implementation flag. Update drives the background drift
 * and fade. OnGUI draws only when Hud.menuSelection is 0 and the equipment tab is 1. A negative
 * atualSelection means grid mode; clicking a slot stores its position and switches to detail mode.
 * Acquiring a skill sets SkillPlayer.SkillsAdquiridas, saves through ConfirmBuy and replays the
 * grow-in of dim neighbours.
 */
using UnityEngine;

public class Hud_Skills : MonoBehaviour
{
    float ScaleGUI;
    Texture[] icons;
    Font font;
    GUISkin guiSkin;
    Color32[] ColorPaleta;

    /// <summary>
    /// Quadrant colour index of the opened slot, reused to tint the detail box.
    /// </summary>
    int returnColorSelection;
    /// <summary>
    /// Negative means no slot is open; this class only ever compares it with zero.
    /// </summary>
    float atualSelection = -1;
    Vector2 positionSelection = Vector2.zero;

    /// <summary>
    /// tempPress is the hold progress toward acquiring a skill, and aniCont is the wobble phase of
    /// the detail box; releasing the button resets both.
    /// </summary>
    float aniCont, tempPress;
    /// <summary>
    /// Per-slot grow-in scale from 0 to 1; setting a slot back to 0 replays its animation.
    /// </summary>
    float[,] animationBoxInd;
    Vector2 maxSlots = new Vector2(8, 8);

    /// <summary>
    /// CLASSES SKILL
    /// </summary>
    int[,] IDSkills;
    bool[,] OcultarSlot;
    string[] nomeSkills;
    string[] textosString;
    string[] textosStringInt;
    Texture[] imagemSkills;
    bool[] NotImprementation;

    Texture BackGround;
    float timeAnimationBackGorund;
    float fadeBack;

    void Awake()
    {
        GUI.depth = 1;
    }

    public void ReplaceLinguagem()
    {
        textosString = Languagem.FindTexts("menu");
        textosStringInt = Languagem.FindTexts("interface");
    }

    void Start()
    {
        ResetAnimationBox();
        
        Hud hud = BancoDados.thisPrefab.GetComponent<Hud>();
        icons = hud.iconsHud;

        ScaleGUI = Hud.scaleGui;
        guiSkin = Instantiate(Hud.guiSkin) as GUISkin;
        font = Hud.font;
        ColorPaleta = Hud.PaletaCores;

        // Maps [column, row] of the visible grid to a skill index, laid out as a spiral from the
        // centre.
        IDSkills = caracolMatrix((int)maxSlots.x);

        // The first drop's icon stands in for skills that have no icon of their own.
        Texture dropTexture = Hud.SpritToTexture(BancoDados.thisPrefab.GetComponent<BancoDados>().drops[0].icon);

        SkillPlayer.Skills[] skill = BancoDados.thisPrefab.GetComponent<SkillPlayer>().skills;
        nomeSkills = new string[skill.Length];
        imagemSkills = new Texture[skill.Length];
        NotImprementation = new bool[skill.Length];
        for (int i = 0; i < skill.Length; i++)
        {
            nomeSkills[i] = Languagem.FindText("skill", i);
            imagemSkills[i] = skill[i].Icon;
            NotImprementation[i] = skill[i].NotImprementation;
            if (imagemSkills[i] == null) { imagemSkills[i] = dropTexture; }
        }

        BackGround = GetComponent<Hud>().BackGround;
    }

    void checkText()
    {
        for (int i = 0; i < maxSlots.x; i++)
        {
            for (int j = 0; j < maxSlots.y; j++)
            {
                int numIdAtual = IDSkills[(int)positionSelection.y, (int)positionSelection.x];
                SkillPlayer.Skills SkillAtual = GetComponent<SkillPlayer>().skills[numIdAtual];
            }
        }
    }

    string JumpLineText(string atualText)
    {
        return atualText.Replace("\\n", "\n");
    }

    /// <summary>
    /// Walks a square spiral and numbers the cells it visits in order. Direction 0 steps down in y,
    /// 1 right in x, 2 up in y and 3 left in x. Each side length is used twice, growing by one
    /// before direction 2 and again after direction 3. For size 8 it starts at (3,3), giving
    /// matriz[3,3]=0, matriz[4,3]=1, matriz[4,4]=2, matriz[3,4]=3 and matriz[2,4]=4. After 64 cells
    /// the walk leaves the grid at y = -1, which clears active and stops both loops.
    /// </summary>
    public static int[,] caracolMatrix(int size)
    {
        Vector2 pos = new Vector2(size / 2 - 1, size / 2 - 1);
        int orientation = 0, wallSize = 1, catual = 0;
        int[,] matriz = new int[size, size];
        bool active = true;

        while (catual < size * size && active != false)
        {
            while (orientation < 4 && active != false)
            {
                for (int i = 0; i < wallSize && active != false; i++)
                {
                    if (pos.x < 0 || pos.y < 0)
                    {
                        active = false;
                    }
                    else
                    {
                        matriz[(int)pos.y, (int)pos.x] = catual;
                        pos.y += orientation == 0 ? 1 : orientation == 2 ? -1 : 0;
                        pos.x += orientation == 1 ? 1 : orientation == 3 ? -1 : 0;
                        catual++;
                    }
                }
                orientation++;
                if (orientation == 2)
                {
                    wallSize++;
                }
            }
            wallSize++;
            orientation = 0;
        }

        return matriz;
    }

    public void ResetAnimationBox()
    {
        atualSelection = -1;
        animationBoxInd = new float[(int)maxSlots.x, (int)maxSlots.y];
    }

    void Update()
    {
        // Phase for the circular drift of the background image drawn in OnGUI.
        timeAnimationBackGorund += Time.deltaTime * 1f;
        // Eases toward 1.15 whenever the equipment tab is not 0, and back to 0 otherwise, at a
        // rate proportional to frame time.
        fadeBack = Mathf.Lerp(fadeBack, GetComponent<Hud_Equipamento>().AtualAba == 0 ? 0f : 1.15f, Time.deltaTime * 1f);
    }

    void OnGUI()
    {
        GUI.skin = guiSkin;    
        GUI.color = Color.white;

        if (Hud.menuSelection == 0)
        {
            // boxSpri is the gap between slots and boxPixel the slot pitch, so the grid pitch is
            // 12 * ScaleGUI.
            float boxSpri = 2f * ScaleGUI;
            float boxPixel = 10f * ScaleGUI + boxSpri;
            float angMov = Mathf.Sin(timeAnimationBackGorund), angMov2 = Mathf.Cos(timeAnimationBackGorund);

            GUI.color = Color.white * (fadeBack);
            // The background is drawn 8 * ScaleGUI larger than the screen width and swings on a
            // circle of radius 4 * ScaleGUI. Its offset therefore stays between -8 * ScaleGUI and
            // 0, so no edge is exposed horizontally. Both sides use Screen.width.
            GUI.DrawTexture(new Rect(angMov2 * ScaleGUI * 4 - (ScaleGUI * 4), angMov * ScaleGUI * 4 - (ScaleGUI * 4), Screen.width + (ScaleGUI * 4) * 2, Screen.width + (ScaleGUI * 4) * 2), BackGround);
            GUI.color = Color.white;

            if (BancoDados.thisPrefab.GetComponent<Hud_Equipamento>().AtualAba == 1)
            {
                GUI.color = ColorPaleta[1];
                if (GUI.Button(new Rect(Screen.width - ScaleGUI * 9f, ScaleGUI, ScaleGUI * 8f, ScaleGUI * 8f), string.Empty))
                {
                    // Leaving tab 1 hides this grid on the next draw and lets Update fade the
                    // background out.
                    BancoDados.thisPrefab.GetComponent<Hud_Equipamento>().AtualAba = 0;
                }
                GUI.color = Color.white;
                Hud.DrawOutline(new Rect(Screen.width - ScaleGUI * 9f, ScaleGUI, ScaleGUI * 8f, ScaleGUI * 8f), "X", new GUIStyle(), TextAnchor.MiddleCenter, font, 5, Color.black, Color.white, 2, true);

                // One tint per quadrant, chosen by indexSection below.
                Color32[] corOption = new Color32[] { ColorPaleta[1], ColorPaleta[0], ColorPaleta[2], ColorPaleta[3] };

                bool[,] sSHow = SkillPlayer.SkillsShowHud;
                bool[,] sAdq = SkillPlayer.SkillsAdquiridas;

                Vector2 posBox;

                for (int x = 0; x < maxSlots.x; x++)
                {
                    for (int y = 0; y < maxSlots.y; y++)
                    {
                        // The outer loop x picks the screen row and the inner loop y the column,
                        // so the lookup below is IDSkills[y, x].
                        posBox = new Vector2(Screen.width / 2 - boxPixel * maxSlots.x / 2f + boxPixel * y, Screen.height / 2 - boxPixel * maxSlots.y / 2f + boxPixel * x);

                        // A slot shows once SkillPlayer marks it visible, or always when
                        // everything is unlocked; a skill with an empty name is never drawn.
                        if (sSHow[x, y] || Configuration.UnlockAll)
                        {
                            if (nomeSkills[IDSkills[y, x]] != string.Empty)
                            {
                                //Aplica animacao ================================================================================== >>>>>>
                                if (animationBoxInd[x, y] < 1) {
                                    // Lerping toward 2 instead of 1 makes the scale cross 1 in
                                    // finite time, where it is clamped, instead of creeping toward
                                    // 1 forever.
                                    animationBoxInd[x, y] = Mathf.Lerp(animationBoxInd[x, y], 2f, Time.deltaTime * 1f);

                                    if (animationBoxInd[x, y] >= 1) { animationBoxInd[x, y] = 1; }
                                }
                                //Aplica animacao ================================================================================== <<<<<<

                                int indexSection = 0;

                                // Quadrants: top-left 0, top-right 1, bottom-right 2, bottom-left
                                // 3. For example, row 5, column 2 is bottom-left, giving 3.
                                if (x < (int)maxSlots.x / 2f)
                                {
                                    indexSection = y < (int)maxSlots.y / 2f ? 0 : 1;
                                }
                                else
                                {
                                    indexSection = y < (int)maxSlots.y / 2f ? 3 : 2;
                                }
                                
                                // While a slot is open, the whole grid is drawn at half
                                // brightness, and skills not yet acquired are halved again.
                                GUI.color = corOption[indexSection] * (atualSelection < 0 ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1));
                                if (!sAdq[x, y])
                                {
                                    GUI.color *= new Color(0.5f, 0.5f, 0.5f, 1f);
                                }

                                float BXSize = animationBoxInd[x, y];
                                // Centres the growing box in its cell. With a 12-unit pitch and a
                                // scale of 0.5, the offset is (12 - 6) / 2 + 1 = 4 and the size is
                                // 6 - 2 = 4, so the box spans 4 to 8 around the cell centre at 6.
                                float pixelAdic = (boxPixel - boxPixel * BXSize) / 2f + (boxSpri / 2);
                                int numIdAtual = IDSkills[y, x];

                                GUI.Box(new Rect(posBox.x + pixelAdic, posBox.y + pixelAdic, boxPixel * BXSize - boxSpri, boxPixel * BXSize - boxSpri), string.Empty);
                                GUI.color = Color.white * (atualSelection < 0 ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1));

                                GUI.DrawTexture(new Rect(posBox.x + pixelAdic, posBox.y + pixelAdic, boxPixel * BXSize - boxSpri, boxPixel * BXSize - boxSpri), imagemSkills[numIdAtual], ScaleMode.ScaleAndCrop);

                                // In god mode, each slot shows its skill ID, drawn in red when the
                                // skill is flagged as not implemented.
                                if (Configuration.AbaGodMod)
                                {
                                    Hud.DrawOutline(new Rect(posBox.x + pixelAdic, posBox.y + pixelAdic,
                                        boxPixel * BXSize - boxSpri, boxPixel * BXSize - boxSpri), string.Empty + numIdAtual, new GUIStyle(), TextAnchor.UpperRight,
                                        font, 3, Color.black, NotImprementation[numIdAtual] == false ? Color.white : Color.red, 2, true);
                                }

                                if (atualSelection < 0)
                                {
                                    GUI.color = Color.clear;
                                    // An invisible button covers the whole cell and accepts clicks
                                    // only while no slot is open.
                                    if (GUI.Button(new Rect(posBox.x, posBox.y, boxPixel, boxPixel), string.Empty))
                                    {
                                        returnColorSelection = indexSection;
                                        // Flat index from row and column; any non-negative value
                                        // switches OnGUI into detail mode.
                                        atualSelection = x * maxSlots.x + y;
                                        positionSelection = new Vector2(x, y);
                                    }
                                }
                            }
                        }
                    }
                }

                if (atualSelection >= 0)
                {
                    // The detail panel reuses boxPixel at a larger size: an icon box, a 2 *
                    // ScaleGUI gap and a description box 2.5 times as wide, centred as one block.
                    boxPixel = 25 * ScaleGUI;
                    float boxPixel2 = boxPixel * 2.5f;

                    posBox = new Vector2(Screen.width / 2
                        - (boxPixel + ScaleGUI * 2 + boxPixel2) / 2,
                        Screen.height / 2 - (boxPixel / 2));

                    GUI.color = corOption[returnColorSelection];

                    int numIdAtual = IDSkills[(int)positionSelection.y, (int)positionSelection.x];
                    SkillPlayer.Skills SkillAtual = GetComponent<SkillPlayer>().skills[numIdAtual];

                    // Acquisition input is read only for skills not yet owned; an owned skill just
                    // shows its details.
                    if (!SkillPlayer.SkillsAdquiridas[(int)positionSelection.x, (int)positionSelection.y])
                    {
                        if (!Cursor.testBox(new Rect(posBox.x, posBox.y, boxPixel, boxPixel), TextAnchor.MiddleCenter, false))
                        {
                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            {
                                if (tempPress == 0)
                                {
                                    tempPress = 0.01f;
                                }
                            }
                        }

                        // OnGUI runs several times per frame, so progress is added only on Repaint
                        // to count once per frame.
                        if (Input.GetKey(KeyCode.Mouse0) && Event.current.type == EventType.Repaint)
                        {
                            // Holding builds progress once a frame, and only when the player has a skill
                            // point, unless free craft is on.
                            if (BancoDados.PlayerAtual.GetComponent<CharacterController>().SkillPoints > 0 || Configuration.FreeCraft)
                            {
                                // At 5 per second, tempPress passes the threshold of 40 after
                                // about 8 seconds of holding.
                                tempPress += Time.deltaTime * 5f;
                            }
                        }

                        if (Input.GetKeyUp(KeyCode.Mouse0))
                        {
                            tempPress = 0;
                            aniCont = 0;
                        }

                        if (Event.current.type == EventType.Repaint)
                        {
                            // The wobble speeds up as the hold progresses, because the phase grows
                            // by tempPress each frame.
                            aniCont += Time.deltaTime * tempPress;
                        }

                        if (tempPress > 40f)
                        {
                            tempPress = 0;
                            aniCont = 0;

                            atualSelection = -1;
                            // The four grid neighbours of the acquired slot that are less than
                            // half grown restart at 0, so they animate in again when
                            // SkillPlayer.UpdateShow refreshes visibility.
                            if ((int)positionSelection.x - 1 >= 0 && animationBoxInd[(int)positionSelection.x - 1, (int)positionSelection.y] < 0.5f)
                            {
                                animationBoxInd[(int)positionSelection.x - 1, (int)positionSelection.y] = 0;
                            }
                            if ((int)positionSelection.y + 1 < maxSlots.x && animationBoxInd[(int)positionSelection.x, (int)positionSelection.y + 1] < 0.5f)
                            {
                                animationBoxInd[(int)positionSelection.x, (int)positionSelection.y + 1] = 0;
                            }
                            if ((int)positionSelection.y - 1 >= 0 && animationBoxInd[(int)positionSelection.x, (int)positionSelection.y - 1] < 0.5f)
                            {
                                animationBoxInd[(int)positionSelection.x, (int)positionSelection.y - 1] = 0;
                            }
                            if ((int)positionSelection.x + 1 < maxSlots.y && animationBoxInd[(int)positionSelection.x + 1, (int)positionSelection.y] < 0.5f)
                            {
                                animationBoxInd[(int)positionSelection.x + 1, (int)positionSelection.y] = 0;
                            }

                            SkillPlayer.SkillsAdquiridas[(int)positionSelection.x, (int)positionSelection.y] = true;
                            ConfirmBuy(numIdAtual);
                            SkillPlayer.UpdateShow();
                        }
                    }

                    // The box grows wider and shorter by the same amount, so its centre stays put
                    // while it wobbles.
                    float angMov3 = Mathf.Sin(aniCont) * ScaleGUI * 2;
                    GUI.Box(new Rect(posBox.x - angMov3, posBox.y + angMov3, boxPixel + angMov3 * 2, boxPixel - (angMov3 * 2)), string.Empty);
                    GUI.color = Color.white;
                    GUI.DrawTexture(new Rect(posBox.x - angMov3, posBox.y + angMov3 + ScaleGUI, boxPixel + angMov3 * 2, boxPixel - (angMov3 * 2) - ScaleGUI * 2), SkillAtual.Icon, ScaleMode.ScaleAndCrop);

                    GUI.color = ColorPaleta[1];
                    if (GUI.Button(new Rect(Screen.width / 2 - (boxPixel / 2), Screen.height - ScaleGUI * 12, boxPixel, ScaleGUI * 10), string.Empty))
                    {
                        // Goes back to the grid without acquiring anything.
                        atualSelection = -1;
                    }
                    GUI.color = Color.white;
                    Hud.DrawOutline(new Rect(Screen.width / 2 - (boxPixel / 2), Screen.height - ScaleGUI * 12, boxPixel, ScaleGUI * 10), "Voltar", new GUIStyle(), TextAnchor.MiddleCenter, font, 6, Color.black, Color.white, 2, true);


                    Hud.DrawOutline(new Rect(posBox.x, posBox.y, boxPixel, boxPixel), SkillAtual.Nome, new GUIStyle(), TextAnchor.LowerCenter, font, 6, Color.black, Color.white, 2, true);
                    Hud.DrawOutline(new Rect(posBox.x + boxPixel + ScaleGUI * 2, posBox.y, boxPixel2, boxPixel), SkillAtual.Descricao, new GUIStyle(), TextAnchor.MiddleLeft, font, 6, Color.black, Color.white, 2, true);

                    if (NotImprementation[numIdAtual])
                    {
                        // textosStringInt is filled only in ReplaceLinguagem, so that method must
                        // have run before this warning is drawn.
                        Hud.DrawOutline(new Rect(0, posBox.y + boxPixel, Screen.width, Screen.height - (posBox.y + boxPixel) - (ScaleGUI * 12)), "!!! " + textosStringInt[14] + " !!!", new GUIStyle(), TextAnchor.MiddleCenter, font, 8, Color.black, Color.red, 2, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The parameter is a skill ID; it hides the field of the same name.
    /// </summary>
    void ConfirmBuy(int atualSelection)
    {
        // Skill ID 1 also grants 40 coins when it is acquired.
        if (atualSelection == 1)
        {
            BancoDados.PlayerAtual.GetComponent<Inventario>().Coin += 40;
        }
        // Marks the skill as owned in PlayerPrefs, under a key made of the save slot prefix,
        // "Skill" and the ID.
        PlayerPrefs.SetInt(SaveAndLoad.SlotSave + "Skill"+ atualSelection, 1);

        BancoDados.PlayerAtual.GetComponent<CharacterController>().SkillPoints -= 1;
        SaveAndLoad.SaveAll();
    }
}
