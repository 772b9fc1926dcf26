/*
 * Draws an immediate-mode overlay when Hud.menuSelection is 0 and the Hud_Equipamento tab index
 * AtualAba is 2. The overlay is a close button in the top-right corner that sets that tab back to
 * 0, plus a full-screen red outlined message. Start copies icons, scale, skin, font and palette
 * from Hud once, and OnGUI relies on those cached values.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hud_Conquistas : MonoBehaviour {
	private float ScaleGUI;
	private Texture[] icons;
	private Font font;
	private GUISkin guiSkin;
	private Color32[] ColorPaleta;
	private int returnColorSelection;

	private float atualSelection = -1;
	Vector2 positionSelection = Vector2.zero;

	void Start () {
		icons = GetComponent<Hud>().iconsHud;
		ScaleGUI = Hud.scaleGui;
		guiSkin = Hud.guiSkin;
		font = Hud.font;
		ColorPaleta = Hud.PaletaCores;
	}
	
	void OnGUI () {
		GUI.skin = guiSkin;
		GUI.color = Color.white;
        if (Hud.menuSelection == 0)
        {
            float s = 2 * ScaleGUI;
            float x = 10 * ScaleGUI + s;
            if (GetComponent<Hud_Equipamento>().AtualAba == 2)
            {

                GUI.color = ColorPaleta[1];
                // The button is 8 scale units square and sits one unit from the top and right
                // edges, so with ScaleGUI 10 it spans x from Screen.width-90 to Screen.width-10.
                if (GUI.Button(new Rect(Screen.width - ScaleGUI * 9, ScaleGUI, ScaleGUI * 8, ScaleGUI * 8), string.Empty))
                {
                    GetComponent<Hud_Equipamento>().AtualAba = 0;
                }
                GUI.color = Color.white;
                Hud.DrawOutline(new Rect(Screen.width - ScaleGUI * 9, ScaleGUI, ScaleGUI * 8, ScaleGUI * 8), "X", new GUIStyle(), TextAnchor.MiddleCenter, font, 5, Color.black, Color.white, 2, true);
                Hud.DrawOutline(new Rect(0, 0, Screen.width, Screen.height), "!!! Not implementation !!!", new GUIStyle(), TextAnchor.MiddleCenter, font, 8, Color.black, Color.red, 2);
            }
        }
    }
}
