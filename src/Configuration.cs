/*
 * Holds game-wide settings as static fields; the first three flags read PlayerPrefs once when the
 * class is first used, with a stored 0, or no key at all, meaning on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Configuration : MonoBehaviour
{
    public static bool dropAllInOne = PlayerPrefs.GetInt("DropAll") == 0 ? true : false;
    public static bool animationVegetation = PlayerPrefs.GetInt("VegAni") == 0 ? true : false;
    public static bool aguaAnimation = PlayerPrefs.GetInt("AguaAni") == 0 ? true : false;
    /// <summary>
    /// Raw stored value, which is 0 when it was never saved.
    /// </summary>
    public static int ModoControle = PlayerPrefs.GetInt("Joystick");
    public static bool GodMod = false;
    public static bool AbaGodMod = false;

    public static bool ShowBoxDeBug = false;
    public static bool ShowGridDeBug = false;
    public static bool AndarSobreAgua = false;
    public static bool UnlockAll = false;
    public static bool FreeCraft = false;

    public static int EnergiaScale = 100;
}
