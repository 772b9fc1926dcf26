/*
 * Tracks the player's experience and level: Start loads both and builds a 100-level XP table,
 * GetXP adds bonus-scaled XP to the current player, and UpdateXP raises at most one level per call
 * and pushes the values to the Hud. Update runs UpdateXP again whenever xpAtual changes, so a gain
 * worth several levels resolves over successive frames.
 */
using UnityEngine;

public class XPPlayer : MonoBehaviour
{
    public int xpAtual;
    [HideInInspector]
    public int LevelAtual;
    public int[] LvlXP;
    /// <summary>
    /// Starts at -1 so the first Update always syncs the Hud.
    /// </summary>
    float atualXP = -1;
    float XpCurve = 1.2f;
    int XpBaseLevel = 80;


    void Start()
    {
        xpAtual = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_XP");
        LevelAtual = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_LVL");
        LvlXP = new int[100];
        LvlXP[0] = XpBaseLevel;
        for (int i = 1; i < LvlXP.Length; i++)
        {
            // Each level needs 1.2 times the one before, rounded: 80, 96, 115, ...
            LvlXP[i] = (int)(LvlXP[i - 1] * XpCurve + 0.49f);
        }
    }

    private void Update()
    {
        if (atualXP != xpAtual)
        {
            atualXP = xpAtual;
            UpdateXP();
        }
    }
    public static void GetXP(int xpGet)
    {
        // Bonus is 15% per book upgrade plus 11% per Skill11 level, truncated: 100 XP with one of
        // each gives 126.
        xpGet += (int)(xpGet * ((0.15f * PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Livro")) + (0.11f * PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Skill11"))));

        BancoDados.PlayerAtual.GetComponent<XPPlayer>().xpAtual += xpGet;
        BancoDados.PlayerAtual.GetComponent<XPPlayer>().UpdateXP();

        GameObject GameObjectPopUp = Instantiate(BancoDados.TextPopUp, BancoDados.PlayerAtual.transform.position, BancoDados.PlayerAtual.transform.rotation);
        GameObjectPopUp.GetComponent<PopUpText>().StartText("+" + xpGet + "XP", false, 1, Color.yellow, 1);

    }


    void UpdateXP()
    {
        // LvlXP[LevelAtual-1] is the cost of the current level, so level 1 needs 80; leftover XP
        // carries into the next level.
        if (xpAtual >= LvlXP[LevelAtual - 1])
        {
            xpAtual -= LvlXP[LevelAtual - 1];
            LevelAtual++;

            GameObject GameObjectPopUp = Instantiate(BancoDados.TextPopUp, BancoDados.PlayerAtual.transform.position, BancoDados.PlayerAtual.transform.rotation);

            GameObjectPopUp.GetComponent<PopUpText>().StartText("Nivel " + LevelAtual, true, 1, global::Hud.PaletaCores[3], 0.5f);
            GameObjectPopUp.transform.localScale = Vector3.one * 2f;

            CamAnimation.HitAnimation(10);

            BancoDados.PlayerAtual.GetComponent<CharacterController>().SkillPoints++;
        }

        Hud Hud = BancoDados.thisPrefab.GetComponent<Hud>();
        Hud.atualXP = xpAtual;
        Hud.XPNewLevel = LvlXP[LevelAtual - 1];
        Hud.atualLevel = LevelAtual;
    }

}
