/*
 * Drives the world-space cursor marker each frame: it casts a ray from the stick, the mouse or
 * straight down from the marker, then snaps the marker to tile centres, build footprints or
 * interactable objects. Update decides whether the cursor may move, runs MotionCursor, then
 * UpdateSpritAnimation, and then picks up capturable drops under the marker. MotionCursor and
 * UpdateSpritAnimation share scaleCursor and spriteScale, and MotionCursor keeps a pinned flag
 * (cravado) and a locked Selection between frames. CheckClickPosition and testBox report whether
 * the mouse is outside the on-screen HUD, so clicks over buttons do not move the cursor.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cursor : MonoBehaviour
{
    /// <summary>
    /// World marker that MotionCursor moves; Awake unparents it so it stays in world space while
    /// this object moves.
    /// </summary>
    public GameObject SpritCursor;
    /// <summary>
    /// Corner sprites; UpdateSpritAnimation places indices 0 to 3, so at least four are needed.
    /// </summary>
    public GameObject[] SpritsCursor;
    /// <summary>
    /// Animation clock, advanced three units per second.
    /// </summary>
    float contTime;
    float ScaleSprit = 0.25f;
    /// <summary>
    /// Footprint size in tiles that the corners outline; set from CursorExtends.ScaleExtends or
    /// GeradorMapa.UVScale, and reset to 1 on plain ground.
    /// </summary>
    int scaleCursor = 1;

    public static GameObject thisPrefab;
    public static string Log;

    GameObject Player;
    public GameObject ghostIcon;
    /// <summary>
    /// Copied from Configuration every frame; 0 is the stick-or-tap mode handled specially in
    /// MotionCursor, and any other value aims at the mouse directly.
    /// </summary>
    int ModoControle;

    /// <summary>
    /// Screen-pixel point the stick ray is cast from; reset to screen centre when the cursor strays
    /// too far from the player.
    /// </summary>
    Vector3 joystickposition;
    Joystick Joystick;

    /// <summary>
    /// Pinned flag: while true, with no stick input and no Selection, the marker keeps the spot it
    /// was given instead of following the fall-back ray.
    /// </summary>
    bool cravado;

    [HideInInspector]
    public Vector3 RealHit;
    [HideInInspector]
    public JoystickButton[] JoystickButton;

    private void Awake()
    {
        // Unparenting keeps the marker from inheriting this object's movement.
        SpritCursor.transform.parent = null;
        thisPrefab = gameObject;
        // Base scales are captured once so UpdateSpritAnimation can multiply them by spriteScale
        // without compounding.
        baseScaleSprit = new Vector3[SpritsCursor.Length];
        for (int i = 0; i <SpritsCursor.Length; i++)
        {
            baseScaleSprit[i] = SpritsCursor[i].transform.localScale;
        }
    }
    void Start()
    {
        // The stick and two buttons are taken from BancoDados.Controle; JoystickButton[1] acts as
        // the interact button in MotionCursor.
        Joystick = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[1].GetComponent<Joystick>();
        JoystickButton = new JoystickButton[2];
        JoystickButton[0] = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[2].GetComponent<JoystickButton>();
        JoystickButton[1] = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[6].GetComponent<JoystickButton>();
        // The stick ray starts from the screen centre until the stick is first used.
        joystickposition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
    }

    void Update()
    {
        ModoControle = Configuration.ModoControle;

        // The ghost preview shows only while a build id is chosen.
        ghostIcon.SetActive(CharacterController.idBuild > 0);

        // The cursor moves with no menu open, in menu 3, or in menu 2 while a build is being placed.
        bool liberado = Hud.menuSelection < 0 || Hud.menuSelection == 3 || (Hud.menuSelection == 2 && CharacterController.idBuild > 0) ? true : false;

        if (liberado)
        {
            MotionCursor();
        }

        // The marker is hidden whenever a menu locks movement.
        SpritCursor.SetActive(liberado);

        UpdateSpritAnimation();

        // Until a player is found, pickup is skipped and BancoDados.PlayerAtual is read again each
        // frame.
        if (Player != null)
        {
            UpdateCatchItens(SpritCursor.transform.position);
        }
        else
        {
            Player = BancoDados.PlayerAtual;
        }
    }

    /// <summary>
    /// Collects every capturable DropItem near the given point for the current player; being
    /// static, it can be called with any position.
    /// </summary>
    public static void UpdateCatchItens(Vector3 Catch)
    {
        float distanceCatch = 2;

        // A sphere of radius 2 swept upward with no distance limit, so it catches drops
        // overlapping the point as well as any above it.
        RaycastHit[] hits = Physics.SphereCastAll(Catch, distanceCatch, Vector3.up);
        for (int j = 0; j < hits.Length; j++)
        {
            GameObject check = hits[j].transform.gameObject;
            if (check.GetComponent<DropItem>() && check.GetComponent<DropItem>().capturavel)
            {
               check.GetComponent<DropItem>().Recolheu(BancoDados.PlayerAtual);
            }
        }

    }
    Vector3[] baseScaleSprit;
    /// <summary>
    /// Pulses the four corner sprites outward and back around the marker and scales them to the
    /// current footprint.
    /// </summary>
    void UpdateSpritAnimation()
    {
        contTime += Time.deltaTime * 3;
        // Pulse offset ranges from 0 to 0.25 and repeats every π/3 seconds, about 1.05 s.
        float diferenceSprit = Mathf.Abs(Mathf.Cos(contTime)) * 0.25f;

        // While a piece wider than one tile is being built, the pulse widens with it.
        if (Hud.menuSelection == 2 && CharacterController.BuildScale>1)
        {
            diferenceSprit *= CharacterController.BuildScale;
        }
        // Corner offset grows by half a tile per tile of footprint: scaleCursor 1 gives 0.25, 2
        // gives 0.75, 3 gives 1.25.
        ScaleSprit = (-0.25f) + (0.5f * scaleCursor);
        
        // Each corner gets its own sign pair: 0 is +x,−z, 1 is −x,−z, 2 is +x,+z, 3 is −x,+z.
        SpritsCursor[0].transform.localPosition = new Vector3((ScaleSprit) + diferenceSprit, 0, (-ScaleSprit) - diferenceSprit);
        SpritsCursor[1].transform.localPosition = new Vector3((-ScaleSprit) - diferenceSprit, 0, (-ScaleSprit) - diferenceSprit);
        SpritsCursor[2].transform.localPosition = new Vector3((ScaleSprit) + diferenceSprit, 0, (ScaleSprit) + diferenceSprit);
        SpritsCursor[3].transform.localPosition = new Vector3((-ScaleSprit) - diferenceSprit, 0, (ScaleSprit) + diferenceSprit);

        for (int i = 0; i < SpritsCursor.Length; i++)
        {
            SpritsCursor[i].transform.localScale = baseScaleSprit[i] * spriteScale;
        }
    }

    /// <summary>
    /// Multiplier on the corner sprites' base scale; MotionCursor sets it to the build scale,
    /// UVScale/3 or 1.
    /// </summary>
    float spriteScale = 1;

    /// <summary>
    /// Chooses a ray for this frame, hits the world up to 200 units away, and from what was hit
    /// computes control, the position the marker should take; it also triggers NPC, building and
    /// pop-up interactions and manages the locked Selection.
    /// </summary>
    private void MotionCursor()
    {
        RaycastHit Rcast;
        Ray ray;

        // Beyond this many units from the player, the stick origin is reset and the pin released.
        int MaxDistancePlayer = 8;

        bool seguraCursor = false;

        // Countdown that keeps a new Selection locked for half a second before stick or tap input
        // can clear it.
        delaySelection -= Time.deltaTime * 1f;
        // The stick counts as used when |x|+|y| exceeds 0.1.
        bool joystickUse = Mathf.Abs(Joystick.Horizontal) + Mathf.Abs(Joystick.Vertical) > 0.1f;

        if (ModoControle == 0)
        {
            // Stick steering: the ray uses the position stored on the previous frame, and the new
            // one is the centre plus the stick times one eighth of the screen height; for example,
            // full right on a 1080-pixel screen is 135 pixels right of centre.
            if (joystickUse && delaySelection<0)
            {
                cravado = false;
                ray = Camera.main.ScreenPointToRay(joystickposition);
                joystickposition = new Vector3(Screen.width / 2, Screen.height / 2, 0) + new Vector3(Joystick.Horizontal, Joystick.Vertical, 0) * (Screen.height * 0.125f);
                
                seguraCursor = true;
            }
            else
            {
                // Without stick input, the ray points along this object's down axis from two units
                // above the marker, so it hits again whatever is under the marker.
                ray = new Ray(new Vector3(SpritCursor.transform.position.x, 2, SpritCursor.transform.position.z), -this.transform.up);
                seguraCursor = false;

                // Holding the left button outside the HUD aims at the mouse instead.
                if (Input.GetKey(KeyCode.Mouse0) && CheckClickPosition())
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Selection == null)
                    {
                        // A tap pins the cursor only when no menu is open and nothing is selected.
                        cravado = Hud.menuSelection >= 0 ? false : true;
                    }
                    seguraCursor = true;
                }
            }
        }
        else
        {
            // Other modes always follow the mouse and count as holding the cursor.
            seguraCursor = true;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        }

        if (Physics.Raycast(ray, out Rcast, 200))
        {

            // Defaults to the selected object, or else to the marker's current spot, when no
            // branch below changes it.
            Vector3 control = Selection ? Selection.transform.position : SpritCursor.transform.position;

            // Whether this frame may move the marker: true for stick use, the interact button, a
            // non-zero mode, a held ray, or a left click outside the HUD.
            bool liberated = joystickUse || JoystickButton[1].Pressed || ModoControle != 0 || seguraCursor || (!joystickUse && (Input.GetKey(KeyCode.Mouse0) && CheckClickPosition()));

            // Pointer modes and the interact button refresh NPCs within 1.25 units of the hit
            // point and interact with them on right click, E or a button press.
            if (ModoControle != 0 || JoystickButton[1].Pressed)
            {
                float raioInteracaoMobile = 1.25f;
                RaycastHit[] hits = Physics.SphereCastAll(Rcast.point, raioInteracaoMobile, Vector3.up);
                for (int j = 0; j < hits.Length; j++)
                {
                 
                    if (hits[j].transform.gameObject.GetComponent<NPCInteraction>())
                    {
                        hits[j].transform.gameObject.GetComponent<NPCInteraction>().fadeEffection = 1.5f;

                        if (Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.E) || JoystickButton[1].PresDown)
                        {
                            hits[j].transform.gameObject.GetComponent<NPCInteraction>().Interaction(BancoDados.PlayerAtual);
                        }
                    }
                }
            }
						
            if (Hud.menuSelection == 3)
			{
				// A left click on a ground tile centres the marker on it at height 2, sizes the
				// corners from GeradorMapa.UVScale (UVScale 3 gives spriteScale 1) and buys the
				// tile.
				if(Rcast.transform.GetComponent<GeradorSolo>() && liberated!=false && Input.GetKeyDown(KeyCode.Mouse0))
				{
				control = new Vector3(Rcast.transform.position.x, 2, Rcast.transform.position.z);

				scaleCursor = GeradorMapa.UVScale;
				spriteScale = (GeradorMapa.UVScale/ 3f);

					Rcast.transform.GetComponent<GeradorSolo>().Buy();
				}
				else
				{
				// Otherwise the marker keeps its x and z, raised to height 2.
				control = new Vector3(SpritCursor.transform.position.x,2, SpritCursor.transform.position.z);
				}	
				
			
			
			}
            else if (Hud.menuSelection==2)
            {

                // Build scale is clamped to at least 1 and drives the corner size.
                if (CharacterController.BuildScale < 1)
                {
                    CharacterController.BuildScale = 1;
                }
                spriteScale = CharacterController.BuildScale;

                // Snapping happens only when the mouse is outside the HUD, so pointing at buttons
                // leaves the marker where it was.
                if (CheckClickPosition())
                {
                    // Truncating toward zero and then adding or subtracting a half gives the tile
                    // centre on either side of the origin: x 3.7 becomes 3.5 and x −3.7 becomes
                    // −3.5.
                    RealHit = new Vector3((int)Rcast.point.x + (Rcast.point.x < 0 ? -0.5f : 0.5f), 0, (int)Rcast.point.z + (Rcast.point.z < 0 ? -0.5f : 0.5f));

                    if (CharacterController.BuildScale <= 1)
                    {
                        control = new Vector3(RealHit.x, RealHit.y, RealHit.z);
                    }
                    else
                    {                       
                        // Wider builds extend toward +x and −z from the clicked tile, the same
                        // direction CursorExtends shifts multi-tile objects, so the marker moves
                        // to the footprint centre; scale 3 gets an extra half tile in that
                        // direction.
                        control = new Vector3(((RealHit.x) + (CharacterController.BuildScale/2)-0.5f), RealHit.y, ((RealHit.z) - (CharacterController.BuildScale/2))+0.5f);
                    }

                    if (CharacterController.BuildScale == 3)
                    {
                        control +=  new Vector3(0.5f,0,-0.5f);
                    }
                }
                
            }
            else
            {
                // Outside menus 2 and 3, the corners use their base size.
                spriteScale = 1;

                // Objects with CursorExtends capture the marker at their position and set the
                // footprint; right click, E or the interact button passes the object to
                // CharacterController.Interaction when it has a CraftBuild, Mercado, Bau or
                // Banking component.
                if (Rcast.transform.GetComponent<CursorExtends>())
                {
                    if (liberated )
                    {
                        control = new Vector3(Rcast.transform.position.x, 0, Rcast.transform.position.z);
                    }

                    scaleCursor = Rcast.transform.GetComponent<CursorExtends>().ScaleExtends;

                    if (Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.E) || JoystickButton[1].PresDown)
                    {
                        if (Rcast.transform.GetComponent<CraftBuild>() || Rcast.transform.GetComponent<Mercado>() || Rcast.transform.GetComponent<Bau>() || Rcast.transform.GetComponent<Banking>())
                        {
                            CharacterController.Interaction(Rcast.transform.gameObject);
                        }
                    }
                }
                else
                {

                    if (liberated)
                    {
                        // Plain ground snaps to the tile centre with the same rounding as the
                        // build branch.
                        control = new Vector3((int)Rcast.point.x + (Rcast.point.x < 0 ? -0.5f : 0.5f), 0, (int)Rcast.point.z + (Rcast.point.z < 0 ? -0.5f : 0.5f));
                    }
                    scaleCursor = 1;
                }

                // An NPC resource under the ray becomes the locked Selection, pinning the marker
                // on it and starting the half-second hold.
                if (Rcast.transform.GetComponent<Resource>() && Rcast.transform.GetComponent<Resource>().NPC && Selection == null)
                {
                    if (Selection == null)
                    {
                        delaySelection = 0.5f;
                    }
                    Selection = Rcast.transform.gameObject;
                    control = Selection.transform.position;
                    cravado = true;
                }

                // Pointing at a pop-up button, or holding any Selection, calls ClickButton every
                // frame; a selected object's own button takes precedence over the hit one.
                if (Rcast.transform.GetComponent<PopUpButtonPress>() || Selection)
                {
                    
                        if (Selection)
                        {
                            if (Selection.GetComponent<PopUpButtonPress>())
                            {
                                Selection.GetComponent<PopUpButtonPress>().ClickButton();
                        }
                    }
                    else
                    {
                        Rcast.transform.GetComponent<PopUpButtonPress>().ClickButton();
                    }
                }
            }
            // In mode 0, a permitted move also pins the marker; mode 1 moves it without pinning.
            if (ModoControle == 0 && liberated!=false)
            {
                SpritCursor.transform.position = control;
                cravado = true;
            }
            else if (ModoControle == 1)
            {
                SpritCursor.transform.position = control;
            }

            // An unpinned marker, stick input or a Selection overrides the steps above, and the
            // marker then follows the selection if there is one.
            if (cravado==false|| joystickUse || Selection)
            {
                SpritCursor.transform.position = !Selection ? control : Selection.transform.position;
                // Once the hold expires, the selection is dropped if the cursor is unpinned or a
                // ray held it this frame.
                if (delaySelection < 0)
                {
                    if (cravado == false || seguraCursor) {

                        Selection = null;}
                }
            }

        }

        // Straying farther than MaxDistancePlayer resets the stick origin to the centre and
        // unpins, so the next frames aim near the middle of the screen again.
        if (Player && Vector3.Distance(Player.transform.position, SpritCursor.transform.position) > MaxDistancePlayer)
        {
            joystickposition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            cravado = false;
        }

        }

    /// <summary>
    /// Returns true when the mouse lies outside every HUD area: each visible control button, a
    /// strip at the top centre and one at the bottom centre. It stops at the first area that
    /// contains the mouse; with showBox it goes on so every box is drawn.
    /// </summary>
    public static bool CheckClickPosition(bool showBox=false)
    {
        bool clickValido = true;
        float GuiBase = 10 * Hud.scaleGui;
        float NewGui = 1 * Hud.scaleGui;
        GameObject[] SetButton = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle;
        Vector2 mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

        // All button rects are scaled by the local scale of Controle[7].
        Vector2 scaleHud = SetButton[7].GetComponent<RectTransform>().localScale;

        // The last Controle entry is not tested.
        for (int i = 0; i < SetButton.Length-1 && (clickValido || showBox); i++)
        {
            if (SetButton[i].GetComponent<Image>().enabled)
            {
                // The box is centred on the button, treats its position as screen pixels with y
                // flipped to the GUI's top-left origin, and is padded by 4 units of Hud.scaleGui.
                Rect newRect = new Rect(SetButton[i].GetComponent<RectTransform>().position.x, Screen.height - SetButton[i].GetComponent<RectTransform>().position.y, (SetButton[i].GetComponent<RectTransform>().rect.width * scaleHud.x)+NewGui*4, (SetButton[i].GetComponent<RectTransform>().rect.height * scaleHud.y) + NewGui * 4);
                clickValido = testBox(newRect, TextAnchor.MiddleCenter, showBox);
            }
        }

        if (clickValido || showBox)
        {

            // Top-centre strip, 60 by 17 units of Hud.scaleGui, hanging down from the top edge.
            clickValido = testBox(new Rect(Screen.width / 2, 0, 6 * GuiBase, GuiBase + 7 * NewGui), TextAnchor.UpperCenter, showBox);
        }
        if (clickValido || showBox)
        {
            // Bottom-centre strip, 55 by 15 units of Hud.scaleGui, rising from the bottom edge.
            clickValido = testBox(new Rect(Screen.width / 2, Screen.height, 55 * NewGui,(15 * NewGui)), TextAnchor.LowerCenter, showBox);
        }

        return clickValido;
    }
    /// <summary>
    /// Returns true when the mouse, in GUI coordinates, is outside Position after Position.x and y
    /// are taken as the anchor point named by positionBox. GUI.Box only works inside OnGUI, where
    /// GuiShow is passed true.
    /// </summary>
    public static bool testBox(Rect Position,TextAnchor positionBox,bool GuiShow=false)
    {
        bool mouseForaDaBox = true;
        Vector2 mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

        // Centre anchors shift left by half the width; right anchors shift by the whole width.
        if (positionBox==TextAnchor.MiddleCenter ||positionBox== TextAnchor.UpperCenter || positionBox == TextAnchor.LowerCenter)
        {
            Position.x -= Position.width / 2;
        }else if (positionBox == TextAnchor.MiddleRight || positionBox == TextAnchor.UpperRight||positionBox == TextAnchor.LowerRight)
        {
            Position.x -= Position.width;
        }

        // Only MiddleCenter shifts up by half the height; MiddleLeft and MiddleRight are not
        // shifted, and lower anchors rise by the full height.
        if (positionBox == TextAnchor.MiddleCenter)
        {
            Position.y -= Position.height / 2;
        }
        else if (positionBox == TextAnchor.LowerCenter || positionBox == TextAnchor.LowerLeft || positionBox == TextAnchor.LowerRight)
        {
            Position.y -= Position.height;
        }


        // Strict comparisons count the edges as outside.
        if (mousePosition.x> Position.x && mousePosition.x < Position.x + Position.width && mousePosition.y > Position.y && mousePosition.y < Position.y + Position.height )
        {
           mouseForaDaBox = false;
        }

        if (GuiShow)
        {
            GUI.Box(Position, string.Empty);
        }

        return mouseForaDaBox;
    }

    /// <summary>
    /// Object the cursor is locked to; while it is set, the marker follows it.
    /// </summary>
    public GameObject Selection;
    float delaySelection;

    /// <summary>
    /// With god mode on, shows the selection and its remaining hold; with the debug flag on, draws
    /// every HUD box that CheckClickPosition tests.
    /// </summary>
    private void OnGUI()
    {
        if (Selection &&  Configuration.AbaGodMod)
        {
            GUI.Box(new Rect(0, Screen.height - 6 * Hud.scaleGui, 20 * Hud.scaleGui, 6 * Hud.scaleGui), Selection.name + ", " + delaySelection);
        }

        if (Configuration.ShowBoxDeBug)
        {
            CheckClickPosition(true);
        }
    }
}
