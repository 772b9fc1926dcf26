/*
 * Adds frame time to a shared play clock and formats seconds for display.
 */
using UnityEngine;

public class ControllerGame : MonoBehaviour {

    public static float timeInGame;

	// Update is called once per frame
	void Update () {
        timeInGame += Time.deltaTime * 1;
	}

    /// <summary>
    /// For 3725 seconds: min 62, h 1, seg 5, then min 2, giving "1:02:05"; 75 seconds gives "01:15"
    /// with no hour part.
    /// </summary>
    public static string convertTime(float time)
    {
        string texto = string.Empty;

        int min = (int)time/60;
        int h = min / 60;
        int seg = (int)time - min * 60;
        min = min - h * 60;
        if(h > 0)
        {
            texto = h + ":";
        }
        texto += min >= 10 ? string.Empty + min : "0" + min;
        texto += seg >= 10 ? ":" + seg : ":0" + seg;

        return texto;
    }
}
