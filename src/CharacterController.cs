/*
 * Drives the player character in Unity: Start restores saved stats from PlayerPrefs under the
 * current save slot and resolves the on-screen joystick and buttons. Each frame, Update ticks the
 * damage immunity, tints the build ghost, closes interaction panels and damps the rigidbody. It
 * then clamps energy and runs HudKeys, Atack, ToolAnimation and MotionPlayer in that order.
 * UpdateIventario copies the selected item's damage, reach and attack speed into fields that Atack
 * reads, and Atack's atacando and atackAngle drive the tool swing and movement. Interaction is
 * static and works on whichever object BancoDados.PlayerAtual holds, and ReceiveDamage leads to
 * DeadPlayer, which disables this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterController : MonoBehaviour
{
    /// <summary>
    /// Speed actually used for movement: each swing sets it to a quarter of Velocidade, and
    /// MotionPlayer eases it back while not attacking, e.g. Velocidade 1 gives 0.25 and then
    /// recovers by a lerp factor of deltaTime*1.5 per frame.
    /// </summary>
    private float VelocidadeAtual;
    public float Velocidade = 1f;
    public GameObject DebugMotion;
    private Vector2 Motion;
    public GameObject ToolPosition;
    public GameObject toolSprit;
    /// <summary>
    /// Base local position of the tool pivot, to which ToolAnimation adds the swing and bob
    /// offsets.
    /// </summary>
    Vector3 PosTool = new Vector3(0, 0, -0.2f);
    public int vida = 3;
    public int vidaAtual;

    /// <summary>
    /// Kept within 100 by Update; when it drops below 0 it resets to 25 and costs one point of
    /// health.
    /// </summary>
    public float EnergiaAtual;
    [HideInInspector]
    public int EnergiaScale;

    /// <summary>
    /// DelayAtackAtual must exceed this before a new swing; it grows by deltaTime*velocidadeAtaque,
    /// so at attack speed 2 the 0.3 threshold is reached after about 0.15 seconds.
    /// </summary>
    public float DelayAtack = 0.3f;
    float contTime = 0f;
    [HideInInspector]
    public float atackAngle = 0;
    public bool atacando = false;
    float DelayAtackAtual = 0;

    public float toolDano = 1f;
    [HideInInspector]
    public int SkillPoints;

    /// <summary>
    /// Radius of the sphere cast around the ground point under the cursor; every Resource inside it
    /// is hit.
    /// </summary>
    float areaHit = 0.25f;
    /// <summary>
    /// When false, the rigidbody velocity is zeroed every frame; when true it decays and the edge
    /// checks in MotionPlayer apply.
    /// </summary>
    bool Drift = false;
    public int toolType;

    /// <summary>
    /// Lower bound for attack reach, also used as reach with an empty hotbar slot.
    /// </summary>
    float alcanceAtaqueBase = 2f;
    Joystick Joystick;
    [HideInInspector]
    public JoystickButton[] JoystickButton;
    int ModoControle;

    // Use this for initialization
    void Start()
    {
        positionAnterior = transform.position;
        // A zero play time for this slot marks a fresh save: the map is saved once, and storing
        // 0.01 keeps this from running again on later loads.
        if (PlayerPrefs.GetFloat(SaveAndLoad.SlotSave + "Time") == 0)
        {
            SaveAndLoad.SaveMap();
            PlayerPrefs.SetFloat(SaveAndLoad.SlotSave + "Time", 0.01f);
        }

        // Controle element 0 is the movement stick; element 2 becomes the attack button read by
        // Atack and element 6 the use button.
        Joystick = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[0].GetComponent<Joystick>();
        JoystickButton = new JoystickButton[2];
        JoystickButton[0] = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[2].GetComponent<JoystickButton>();
        JoystickButton[1] = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[6].GetComponent<JoystickButton>();

        SkillPoints = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Skill");
        EnergiaScale = Configuration.EnergiaScale;
        VelocidadeAtual = Velocidade;
        vida = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Vida");
        EnergiaAtual = PlayerPrefs.GetFloat(SaveAndLoad.SlotSave + "Player_Estamina");
        vidaAtual = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_VidaAtual");
        Hud.ControllerStatus();
        // The sound of drop 0 is the default swing sound, and UpdateIventario falls back to it for
        // items without their own clip.
        SoundToll = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[0].sound;
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down in seconds; ReceiveDamage only applies a hit once this is below 0, then sets
        // it to 1, so at most one hit lands per second.
        ImunidadeReceiveDano -= Time.deltaTime * 1;

        // A positive idBuild means a building is being placed; its ghost turns red wherever
        // Hud_Craft.CheckBuild rejects the cursor's hit point.
        if (idBuild > 0)
        {
            GameObject sprit = Cursor.thisPrefab.GetComponent<Cursor>().ghostIcon;
            bool checkbuild = Hud_Craft.CheckBuild(new Vector3(Cursor.thisPrefab.GetComponent<Cursor>().RealHit.x, Cursor.thisPrefab.GetComponent<Cursor>().RealHit.y, Cursor.thisPrefab.GetComponent<Cursor>().RealHit.z));
            if (!checkbuild)
            {
                sprit.GetComponent<SpriteRenderer>().color = Color.red;
            }
            else
            {
                sprit.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
        // Read each frame so a control mode change in Configuration takes effect at once.
        ModoControle = Configuration.ModoControle;

        if (interfaceInteraction)
        {
            // The open interface closes on Escape, when the HUD leaves its menu (1 for a market, 6
            // otherwise), or when the player walks more than 5 units away from it.
            if (Input.GetKeyDown(KeyCode.Escape)
                || Hud.menuSelection != (interfaceInteraction.GetComponent<Mercado>() ? 1 : 6) || Vector3.Distance(interfaceInteraction.transform.position, transform.position) > 5f)
            {
                Interaction(null);
            }
        }

        if (Drift == true)
        {
            // Friction scales with mass: at mass 1 and 60 frames per second, each frame moves
            // velocity about 1.7 percent toward zero.
            float atrition = Time.deltaTime * GetComponent<Rigidbody>().mass;
            GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity, Vector3.zero, atrition);
        }
        else
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        // Energy is reset even when the damage is blocked by immunity.
        if (EnergiaAtual < 0)
        {
            EnergiaAtual = 25;
            ReceiveDamage(1);
        }
        if (EnergiaAtual > 100)
        {
            EnergiaAtual = 100;
        }

        // Order matters: a hotbar change sets the item stats before Atack uses them, and Atack
        // sets atackAngle and atacando before ToolAnimation and MotionPlayer read them.
        HudKeys();
        Atack();
        ToolAnimation();
        MotionPlayer();
    }

    /// <summary>
    /// Number keys 1 to 5 select hotbar slots 0 to 4.
    /// </summary>
    void HudKeys()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            UpdateIventario(0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            UpdateIventario(1);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            UpdateIventario(2);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            UpdateIventario(3);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            UpdateIventario(4);
        }
    }

    /// <summary>
    /// HotBarUse maps a hotbar slot to an index into itens, with a negative value meaning an empty
    /// slot; SelectSlot must be a valid HotBarUse index.
    /// </summary>
    public void UpdateIventario(int SelectSlot)
    {
        GetComponent<Inventario>().UpdateIventario();
        GetComponent<Inventario>().SelectItem = SelectSlot;

        if (GetComponent<Inventario>().HotBarUse[SelectSlot] >= 0)
        {
            int ID = GetComponent<Inventario>().itens[GetComponent<Inventario>().HotBarUse[SelectSlot]].ID;
            BancoDados.Drops Drop = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[ID];

            idPlayerSelectionItem = ID;
            toolDano = Drop.StatusItens.dano;
            alcanceAtaque = Drop.StatusItens.alcance;
            velocidadeAtaque = Drop.StatusItens.velocidade;
            toolSprit.GetComponent<SpriteRenderer>().sprite = Drop.icon;
            // Tools and weapons are turned 90 degrees on z so they lie along the swing direction,
            // and other items stay upright.
            toolSprit.transform.localEulerAngles = new Vector3(90, 0, (Drop.typeItem == BancoDados.Drops.TypeItem.Ferramenta || Drop.typeItem == BancoDados.Drops.TypeItem.Arma) ? 90 : 0);

            AudioClip audio = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[ID].sound;

            if (audio != null)
            {
                SoundToll = audio;
            }
            else
            {
                SoundToll = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[0].sound;
            }
        }
        else
        {
            // Bare hands: no sprite, no damage, attack speed 1 and base reach.
            toolSprit.GetComponent<SpriteRenderer>().sprite = null;
            toolDano = 0;
            velocidadeAtaque = 1;
            alcanceAtaque = alcanceAtaqueBase;
        }

        // Reach never falls below the base, e.g. an item with alcance 1 still reaches 2.
        if (alcanceAtaque < alcanceAtaqueBase)
        {
            alcanceAtaque = alcanceAtaqueBase;
        }

        // A non-positive speed would stop DelayAtackAtual and atackAngle from advancing, so it
        // becomes 1.
        if (velocidadeAtaque <= 0)
        {
            velocidadeAtaque = 1;
        }
    }

    /// <summary>
    /// Passing null only closes the current panel; passing an object first closes the current one,
    /// then opens the new one. BancoDados.PlayerAtual must be set, and after DeadPlayer it is null.
    /// </summary>
    public static void Interaction(GameObject interagindo)
    {
        CharacterController p = BancoDados.PlayerAtual.GetComponent<CharacterController>();

        if (p.interfaceInteraction)
        {
            if (p.interfaceInteraction.GetComponent<CraftBuild>())
            {
                p.interfaceInteraction.GetComponent<CraftBuild>().active = false;
            }
            if (p.interfaceInteraction.GetComponent<Mercado>())
            {
                p.interfaceInteraction.GetComponent<Mercado>().active = false;
            }
            if (p.interfaceInteraction.GetComponent<Bau>())
            {
                p.interfaceInteraction.GetComponent<Bau>().active = false;
            }
        }

        // Only the craft menu value 6 is cleared back to -1, which means no menu; a market menu
        // value of 1 is left for the new panel to overwrite.
        Hud.menuSelection = Hud.menuSelection == 6 ? -1 : Hud.menuSelection;

        if (interagindo != null)
        {
            p.interfaceInteraction = interagindo;

            if (p.interfaceInteraction.GetComponent<CraftBuild>())
            {
                p.interfaceInteraction.GetComponent<CraftBuild>().active = true;
                p.interfaceInteraction.GetComponent<CraftBuild>().animationMotion = 0;
                p.interfaceInteraction.GetComponent<CraftBuild>().updateItensIventario();
                p.interfaceInteraction.GetComponent<CraftBuild>().SelectionSubAba = -1;

                // Menu 6 is the one Update expects for a non-market panel, so opening a craft
                // station keeps the panel open.
                Hud.menuSelection = 6;
            }

            if (p.interfaceInteraction.GetComponent<Mercado>())
            {
                p.interfaceInteraction.GetComponent<Mercado>().active = true;
                Hud.menuSelection = 1;
            }

            // A Banking object has no panel state here; opening it just calls GetMoney.
            if (interagindo.GetComponent<Banking>())
            {
                interagindo.GetComponent<Banking>().GetMoney();
            }
        }
    }

    //sistema de dano
    public void ReceiveDamage(int dano)
    {
        // Damage inside the immunity window is dropped entirely, e.g. two hits in the same frame
        // cost only the first.
        if (ImunidadeReceiveDano < 0)
        {
            ImunidadeReceiveDano = 1;
            GetComponent<CharacterAnimation>().AplicColor(Color.red);
            vidaAtual -= dano;
            CamAnimation.HitAnimation(5f);
        }

        // The death check runs even when the hit was blocked, so health already at or below 0 also
        // triggers death.
        if (vidaAtual <= 0)
        {
            DeadPlayer();
        }
    }

    void DeadPlayer()
    {
        // Clearing PlayerAtual and disabling this component stops Update and detaches the player
        // from the HUD; the pivot is rotated and moved to lay the sprite down.
        BancoDados.PlayerAtual = null;
        enabled = false;
        ToolPosition.SetActive(false);
        GetComponent<CharacterAnimation>().enabled = false;
        GetComponent<SphereCollider>().enabled = false;
        GetComponent<CharacterAnimation>().CharPivo.transform.localEulerAngles = new Vector3(0, -90, 0);
        GetComponent<CharacterAnimation>().CharPivo.transform.localPosition = new Vector3(0.6f, 0f, -0.15f);
        BancoDados.thisPrefab.GetComponent<Hud>().Player = null;
        Hud.menuSelection = 10;
    }

    //sistema de ataques e uso de items
    void Atack()
    {
        bool bt;
        // Attack input is only read while no HUD menu is open (menuSelection below 0); the
        // joystick button is used in mode 0 and the left mouse button otherwise.
        if (Hud.menuSelection < 0)
        {
            if (ModoControle == 0)
            {
                bt = JoystickButton[0].Pressed;
            }
            else
            {
                bt = Input.GetKey(KeyCode.Mouse0);
            }
        }
        else
        {
            bt = false;
        }

        if (atacando == false && bt != false && DelayAtackAtual > DelayAtack)
        {
            GameObject tx = Cursor.thisPrefab.GetComponent<Cursor>().SpritCursor;
            VelocidadeAtual = Velocidade * 0.25f;

            // Flips facing when the cursor lies on the other side of the player on x, so the swing
            // points toward the target.
            if (GetComponent<CharacterAnimation>().InversionDirection)
            {
                if (tx.transform.position.x - transform.position.x > 0)
                {
                    GetComponent<CharacterAnimation>().InversionDirection = !GetComponent<CharacterAnimation>().InversionDirection;
                }
            }
            else
            {
                if (tx.transform.position.x - transform.position.x < 0)
                {
                    GetComponent<CharacterAnimation>().InversionDirection = !GetComponent<CharacterAnimation>().InversionDirection;
                }
            }

            if (Vector3.Distance(transform.position, tx.transform.position) <= alcanceAtaque)
            {
                RaycastHit hit;
                // The ray starts 10 units above the cursor sprite and looks down 200 units to find
                // the ground point under it.
                if (Physics.Raycast(tx.transform.position + (Vector3.up * 10), -Vector3.up, out hit, 200f))
                {
                    Cursor.Log = "Clicou em " + hit.transform.gameObject.name + ".";
                    RaycastHit[] hits = Physics.SphereCastAll(hit.point, areaHit, Vector3.up);
                    for (int i2 = 0; i2 < hits.Length; i2++)
                    {
                        GameObject trans = hits[i2].transform.gameObject;

                        if (trans.GetComponent<Resource>())
                        {
                            // Every Resource in the sphere receives the tool damage, tool type and
                            // the running swing count.
                            trans.GetComponent<Resource>().Interagir(gameObject, toolDano, toolType, hitCont, false);
                        }
                    }

                    // Items whose drop has PrefabSpawnConsume are placed at the hit point and one
                    // unit is removed from the inventory; drop ID 0 never spawns.
                    if (idPlayerSelectionItem > 0
                        && BancoDados.thisPrefab.GetComponent<BancoDados>().drops[idPlayerSelectionItem].PrefabSpawnConsume)
                    {
                        Instantiate(BancoDados.thisPrefab.GetComponent<BancoDados>().drops[idPlayerSelectionItem].PrefabSpawnConsume, hit.point, transform.rotation);
                        GetComponent<Inventario>().Recolheu(idPlayerSelectionItem, -1);
                        UpdateIventario(GetComponent<Inventario>().SelectItem);
                    }
                }
            }

            DelayAtackAtual = 0;
            if (atacando == false)
            {
                // atacando is always false here, so every new swing increments the counter.
                hitCont++;
            }
            atacando = true;
            Sounds.Create(transform.position, SoundToll, true, 1, false, 2f);
            atackAngle = 0;
        }
        else
        {
            DelayAtackAtual += Time.deltaTime * velocidadeAtaque;
        }

        if (atacando == true)
        {
            // The swing lasts until the angle passes PI, growing by 15*velocidadeAtaque per
            // second: about 0.21 seconds at speed 1.
            if (atackAngle > (Mathf.PI))
            {
                atacando = false;
                atackAngle = 0;
            }
            else
            {
                atackAngle += Time.deltaTime * 15f * velocidadeAtaque;
            }
        }
        else
        {
            atackAngle = 0;
        }

        // The use action is not gated by menuSelection, unlike the attack.
        bool bt2 = (Input.GetKeyDown(KeyCode.Mouse1) || JoystickButton[1].PresDown == true) ? true : false;
        if (bt2)
        {
            if (GetComponent<Inventario>().HotBarUse[GetComponent<Inventario>().SelectItem] >= 0)
            {
                Sounds.Create(transform.position, SoundToll, true, 1, false, 2f);

                Inventario.Itens i = GetComponent<Inventario>().itens[GetComponent<Inventario>().HotBarUse[GetComponent<Inventario>().SelectItem]];

                if (i.Quantidade > 0)
                {
                    if (BancoDados.thisPrefab.GetComponent<BancoDados>().drops[i.ID].typeItem == BancoDados.Drops.TypeItem.Consumivel)
                    {
                        if (BancoDados.thisPrefab.GetComponent<BancoDados>().drops[i.ID].StatusItens.vidaRestore > 0
                            || BancoDados.thisPrefab.GetComponent<BancoDados>().drops[i.ID].StatusItens.fomeRestore > 0)
                        {
                            GetComponent<CharacterAnimation>().AplicColor(Color.green);
                        }

                        vidaAtual += BancoDados.thisPrefab.GetComponent<BancoDados>().drops[i.ID].StatusItens.vidaRestore;
                        // The saved Skill61 flag adds 20 percent to the energy restored, e.g.
                        // fomeRestore 10 gives 12; health gain is added unchanged.
                        EnergiaAtual += BancoDados.thisPrefab.GetComponent<BancoDados>().drops[i.ID].StatusItens.fomeRestore + (PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Skill61") == 1 ? BancoDados.thisPrefab.GetComponent<BancoDados>().drops[i.ID].StatusItens.fomeRestore * 0.2f : 0);
                        i.Quantidade--;
                        UpdateIventario(GetComponent<Inventario>().SelectItem);
                        // Setting atacando plays the swing animation for the use and holds facing
                        // and speed until it ends.
                        atacando = true;
                        // Clearing PresDown makes one joystick press consume only one item.
                        JoystickButton[1].PresDown = false;
                    }
                }
            }
        }
    }

    void ToolAnimation()
    {
        bool negativo = GetComponent<CharacterAnimation>().InversionDirection;
        contTime = GetComponent<CharacterAnimation>().timecont;
        ToolPosition.transform.localScale = new Vector3((negativo == false ? 1 : -1), 1, 1);
        // The tool slides sideways by up to 0.5 toward the facing side as sin(atackAngle) peaks at
        // PI/2, while cos(timecont*2) bobs it by 0.1 on z.
        ToolPosition.transform.localPosition = PosTool + new Vector3(-(Mathf.Sin(atackAngle) * (negativo == false ? -0.5f : 0.5f)), 0, (Mathf.Cos(contTime * 2) * 0.1f));
        // Yaw combines a 10-degree idle sway with up to 90 degrees of swing, mirrored by facing.
        ToolPosition.transform.localEulerAngles = new Vector3(0, Mathf.Sin(contTime) * 10 - Mathf.Sin(atackAngle) * (negativo == false ? -90 : 90), 0);
    }

    void MotionPlayer()
    {
        Motion = ModoControle == 0 ? new Vector2(Joystick.Horizontal, Joystick.Vertical) : new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        // When the joystick's summed absolute axes are under 0.25, motion is dropped in joystick
        // mode or while a menu is open, and nearby items are collected via Cursor instead;
        // keyboard motion with no menu open passes through.
        if (Mathf.Abs(Joystick.Horizontal) + Mathf.Abs(Joystick.Vertical) < 0.25f)
        {
            if (ModoControle == 0 || Hud.menuSelection >= 0)
            {
                Cursor.UpdateCatchItens(transform.position);
                Motion = Vector2.zero;
            }
        }

        // Each time the player ends up more than 1 unit from the last recorded point, the point
        // moves and the counter rises; once above 25, the next frame without such a step resets it
        // and costs 1 energy, so roughly 26 units of walking use 1 energy.
        if (Vector3.Distance(transform.position, positionAnterior) > 1f)
        {
            positionAnterior = transform.position;
            distancePercorrido++;
        }
        else
        {
            if (distancePercorrido > 25)
            {
                distancePercorrido = 0;
                EnergiaAtual--;
            }
        }


        if (!atacando)
        {
            VelocidadeAtual = Mathf.Lerp(VelocidadeAtual, Velocidade, Time.deltaTime * 1.5f);
        }
        DebugMotion.transform.localPosition = new Vector3(Motion.x, 0.5f, Motion.y);

        if (!atacando)
        {
            // A 0.1 dead zone keeps facing unchanged for small horizontal input, and facing is
            // frozen during a swing.
            if (Motion.x < -0.1f)
            {
                GetComponent<CharacterAnimation>().InversionDirection = true;
            }
            else
            {
                if (Motion.x > 0.1f)
                {
                    GetComponent<CharacterAnimation>().InversionDirection = false;
                }
            }
        }

        // Walking animation is chosen from the active motion, but its speed comes from the
        // joystick axes in either mode.
        GetComponent<CharacterAnimation>().statusAnimation = (Mathf.Abs(Motion.x) + Mathf.Abs(Motion.y)) > 0.25f ? 1 : 0;
        GetComponent<CharacterAnimation>().speed = Mathf.Abs(Joystick.Horizontal) + Mathf.Abs(Joystick.Vertical);

        checkMotion();

        if (Drift == true)
        {
            // Looks 0.05 seconds of velocity ahead: below speed 5 with no ground there, a living
            // player stops; faster, the player is pushed over the edge and health set to 0.
            if (GetComponent<Rigidbody>().velocity.magnitude < 5)
            {
                if (Physics.Raycast((transform.position + GetComponent<Rigidbody>().velocity * 0.05f) + GetComponent<SphereCollider>().center, -Vector3.up, 10f) == false)
                {
                    if (vidaAtual > 0)
                    {
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }
                }
            }
            else
            {
                if (Physics.Raycast((transform.position + GetComponent<Rigidbody>().velocity * 0.05f) + GetComponent<SphereCollider>().center, -Vector3.up, 10f) == false)
                {
                    transform.localPosition += (GetComponent<Rigidbody>().velocity * 0.05f);
                    vidaAtual = 0;
                }
            }
        }
        else
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Each axis is checked separately, so blocked motion slides along walls. A ground ray 0.1
    /// ahead must hit something, and a short side ray must be clear or hit something that is not a
    /// Resource.
    /// </summary>
    void checkMotion()
    {
        bool mx = false, my = false;
        RaycastHit hit;
        float distanceRaycast = 0.1f;
        // The ground ray starts 0.1 ahead along x scaled by the input, so a gap just ahead blocks
        // that axis.
        Ray ray = new Ray((transform.position + new Vector3(Motion.x * distanceRaycast, 0, 0)) + GetComponent<SphereCollider>().center, -Vector3.up);

        if (Configuration.AndarSobreAgua == false)
        {
            if (Physics.Raycast(ray, out hit, 10f))
            {
                // -Vector3.left equals Vector3.right, so this side ray points along the x input.
                ray = new Ray((transform.position) + GetComponent<SphereCollider>().center, -Vector3.left * Motion.x);
                if (Physics.Raycast(ray, out hit, distanceRaycast))
                {
                    if (hit.transform.GetComponent<Resource>() == false)
                    {
                        mx = true;
                    }
                }
                else
                {
                    mx = true;
                }
            }
            else
            {
                // No ground ahead also kills any drift velocity.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }

            ray = new Ray((transform.position + new Vector3(0, 0, Motion.y * distanceRaycast)) + GetComponent<SphereCollider>().center, -Vector3.up);
            if (Physics.Raycast(ray, out hit, 10f) != false)
            {
                ray = new Ray((transform.position) + GetComponent<SphereCollider>().center, Vector3.forward * Motion.y);
                if (Physics.Raycast(ray, out hit, distanceRaycast))
                {
                    if (hit.transform.GetComponent<Resource>() == false)
                    {
                        my = true;
                    }
                }
                else
                {
                    my = true;
                }
            }
            else
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }

            // Diagonal keyboard input is normalized, e.g. (1, 1) has magnitude 1.41, Atan2 gives
            // PI/4, and motion becomes (0.707, 0.707).
            if (Motion.magnitude > 1)
            {
                float aux = Mathf.Atan2(Motion.x, Motion.y);
                Motion = new Vector2(Mathf.Sin(aux), Mathf.Cos(aux));
            }
        }
        else
        {
            // Walking on water is enabled in Configuration, so both axes move without any checks.
            my = mx = true;
        }

        // Each axis moves only if its checks passed, by Motion*VelocidadeAtual*deltaTime.
        transform.position += new Vector3(mx == false ? 0 : Motion.x * VelocidadeAtual, 0, my == false ? 0 : Motion.y * VelocidadeAtual) * Time.deltaTime;
    }

    /// <summary>
    /// Clip played on every swing and item use.
    /// </summary>
    [HideInInspector]
    public AudioClip SoundToll;
    /// <summary>
    /// Object whose panel is open; Update checks every frame whether to close it.
    /// </summary>
    public GameObject interfaceInteraction;
    /// <summary>
    /// A positive value means a building is being placed and enables the ghost tinting in Update.
    /// </summary>
    public static int idBuild, BuildScale;
    Vector3 positionAnterior;
    int distancePercorrido;

    /// <summary>
    /// hitCont counts swings and is passed to resources; idPlayerSelectionItem is the drop ID of
    /// the last selected hotbar item.
    /// </summary>
    private int hitCont, idPlayerSelectionItem;
    private float velocidadeAtaque, alcanceAtaque;
    private float ImunidadeReceiveDano;
}
