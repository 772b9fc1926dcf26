/*
 * Draws a settings menu with Unity's immediate-mode GUI: a column of tab buttons and, beside it, a
 * panel for the selected tab that slides out. Start copies the skin, scale, palette and font from
 * Hud, and ReplaceLinguagem loads the label arrays that OnGUI indexes, so it must run before the
 * menu is first shown. Each OnGUI pass first copies the saved debug flags into Configuration once.
 * Then, while Hud.menuSelection is 4 or SaveAndLoad.Menu is set, it draws the open tab's panel and
 * after that the tab column. Settings are read from and written to PlayerPrefs and Configuration
 * on every pass, and some buttons save, load scene 0 or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds only per-instance view state: which tab is open, the two slide offsets and a one-time load
/// flag. Every setting it changes lives in PlayerPrefs, Configuration, SaveAndLoad or Sounds.
/// </summary>
public class Hud_Menu : MonoBehaviour {

	/// <summary>
	/// Tint for the menu boxes and the open tab; Start overwrites any Inspector value with
	/// ColorPaleta[0].
	/// </summary>
	public Color32 colorAba;
	/// <summary>
	/// Slide offsets eased by OnGUI. animation moves the sub-panel right of the tab column, and
	/// animationMotion shifts the whole menu left by half its value so the pair stays centred.
	/// </summary>
	float animation, animationMotion;

	public Texture SpriteMenu;

	/// <summary>
	/// Multiplier for every size and position. Layout units below are multiplied by it, so with
	/// ScaleGUI 2 the 28-unit tab column is 56 pixels wide.
	/// </summary>
	float ScaleGUI;
	/// <summary>
	/// One icon per tab, indexed by tab number; it needs an entry for every tab drawn, which is
	/// five when the Debug tab is enabled.
	/// </summary>
	public Texture[] configIcons;
	
	Font font;

	GUISkin guiSkin;

	/// <summary>
	/// Open sub-tab, 0 to 4, or -1 when none is open; it picks which panel OnGUI draws and the
	/// slide target.
	/// </summary>
	int SelectionSubAba;
	/// <summary>
	/// Palette taken from Hud. Entry 0 tints the menu, and entries 1 and 2 colour the two states of
	/// the toggles and buttons.
	/// </summary>
	Color32[] ColorPaleta;

	/// <summary>
	/// Set once the saved debug flags have been copied, so later OnGUI calls do not overwrite
	/// changes made in the Debug tab.
	/// </summary>
	bool LoadDebug;

	void Start () {
		// Start with no sub-tab open, so both slide offsets ease toward 0.
		SelectionSubAba = -1;

		// Skin, scale and palette are static on Hud, while the font comes from the Hud component
		// on this same GameObject; if there is none, GetComponent returns null and reading
		// AtualFont throws.
		Hud hud = GetComponent<Hud>();

		guiSkin = Hud.guiSkin;
		ScaleGUI = Hud.scaleGui;

		font = hud.AtualFont;

		ColorPaleta = Hud.PaletaCores;

		colorAba = ColorPaleta[0];
	}

	/// <summary>
	/// Localized labels filled by ReplaceLinguagem. OnGUI reads fixed indexes up to 20 here and up
	/// to 9 in the interface set, so the lookups must return at least 21 and 10 entries.
	/// </summary>
	string[] textosString;
	string[] textosStringInt;

	/// <summary>
	/// Reloads both label sets from Languagem. OnGUI never calls it and only reads the arrays it
	/// leaves behind.
	/// </summary>
	public void ReplaceLinguagem(){
		textosString = Languagem.FindTexts("menu");
		textosStringInt = Languagem.FindTexts("interface");
	}

	void OnGUI () {
		// Apply the shared skin before any control, so every GUI call in this pass uses it.
		GUI.skin = guiSkin;

		// Copies the stored debug toggles into Configuration once per instance, and only when the
		// Debug tab is enabled. A missing key reads as 0, which maps to false, except Mod_God: the
		// god mode just turned on stays on. Any stored value other than 0 or 1 would index outside
		// b and throw.
		if (!LoadDebug && Configuration.AbaGodMod) {
			bool[] b = { false, true };
			Configuration.GodMod = b[PlayerPrefs.GetInt("Mod_God", Configuration.GodMod ? 1 : 0)];
			Configuration.AndarSobreAgua = b[PlayerPrefs.GetInt("Mod_AndaAgua")];
			Configuration.ShowBoxDeBug = b[PlayerPrefs.GetInt("Mod_TourchBox")];

			Configuration.ShowGridDeBug = b[PlayerPrefs.GetInt("Mod_GridShow")];
			Configuration.UnlockAll = b[PlayerPrefs.GetInt("Mod_UnlockAll")];
			Configuration.FreeCraft = b[PlayerPrefs.GetInt("Mod_Free")];
			LoadDebug = true;
		}

		// The menu shows while the HUD selection is 4 or SaveAndLoad.Menu is set. Tabs 1 and 2 set
		// that flag themselves when no save is loaded.
		if(Hud.menuSelection == 4 || SaveAndLoad.Menu) {
			int mobilityAnimation = 3;
			// Mathf.Lerp with t = deltaTime * 3 covers a fixed fraction of the remaining distance
			// on each call. With ScaleGUI 2 the target is 70, and at 60 fps the first step goes
			// from 0 to 3.5, then to about 6.8. t is clamped to 1, so a frame longer than a third
			// of a second snaps straight to the target.
			animation = Mathf.Lerp(animation,SelectionSubAba <= -1 ? 0 : (35 * ScaleGUI),Time.deltaTime * mobilityAnimation);
			// animationMotion targets 19 units: the 35-unit slide minus 16.
			animationMotion = Mathf.Lerp(animationMotion,SelectionSubAba <= -1 ? 0 : ((35 * ScaleGUI) - (16 * ScaleGUI)),Time.deltaTime * mobilityAnimation);

			GUI.skin = guiSkin;
			// x centres the 28-unit column on screen, then moves it left by half of
			// animationMotion; y sits 18 units from the top. On a 1920-pixel screen with ScaleGUI
			// 2 and a tab open, x settles at 960 - 28 - 19 = 913.
			Vector2 posicao = new Vector2(Screen.width / 2 - 28*ScaleGUI / 2-(animationMotion/2),5*ScaleGUI + 13*ScaleGUI);

			// Labels for the five tabs. The fourth swaps its text while SaveAndLoad.Menu is set,
			// and Debug comes last so that shortening the loop count drops it.
			string[] AbaBotoes = new string[]{textosString[8],textosString[9],textosString[10],!SaveAndLoad.Menu ? textosString[11] : textosString[19],"Debug"};

			GUI.color = colorAba;

			if (SelectionSubAba == 0) {
				// Each sub-panel sits at the column's left edge plus animation, so it slides out
				// from under the column until it is 35 units to the right.
				Vector2 positionSubAba = new Vector2(posicao.x + animation, posicao.y  + 5 * ScaleGUI);

				GUI.Box(new Rect(positionSubAba.x, positionSubAba.y, 35 * ScaleGUI, 45 * ScaleGUI), "");
				GUI.color = Color.white;
				//Draw

				string[] options = { textosStringInt[1], textosStringInt[2], textosStringInt[3]};
				// colorsButton[0] marks the stored mode, and [1] greys the other modes.
				Color32[] colorsButton = { ColorPaleta[2], Color.grey };

				// The three buttons share 33 units, 11 units each. height equals that width, but
				// only row 0 is used here.
				float widthConstant = (33 * ScaleGUI) / options.Length;
				float height = widthConstant;
				int time = 0;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), textosStringInt[0]+" :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				for (int j = 0; j < options.Length; j++) {
					// A missing Joystick key reads as 0, so the first option stays highlighted
					// until one is chosen.
					GUI.color = PlayerPrefs.GetInt("Joystick") != j ? colorsButton[1] : colorsButton[0];
					if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
						// The choice goes to Configuration for immediate use and to PlayerPrefs so
						// it persists.
						Configuration.ModoControle = j;
						PlayerPrefs.SetInt("Joystick",j);

					}
					GUI.color = Color.white;
					
					// The label is drawn over the empty button in the same rect, after the tint
					// has been reset to white.
					Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					
				}
				time++;


				GUI.color = Color.white;
			}
			if (SelectionSubAba == 1) {
				Vector2 positionSubAba = new Vector2(posicao.x + animation, posicao.y  + 5 * ScaleGUI);

				GUI.Box(new Rect(positionSubAba.x, positionSubAba.y, 30 * ScaleGUI, 47 * ScaleGUI), "");
				GUI.color = Color.white;
				//Draw

				string[] options = { textosString[14], textosString[15]};
				Color32[] colorsButton = { ColorPaleta[2], ColorPaleta[1]};

				// Two halves of a 28-unit track give 14-unit buttons. Each toggle row is 12 units
				// tall, with the label at its top, the grey track at 7.5 and the button at 6.
				float widthConstant = (28 * ScaleGUI) / options.Length;
				float height = 12*ScaleGUI;
				int time = 0;


				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), textosStringInt[4]+" :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				// Grey track spanning both halves; the coloured half drawn over it shows the
				// current state.
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					// Only the half whose index matches the stored value is drawn, so the row acts
					// as a two-state switch. A stored value other than 0 or 1 draws no button.
					if(PlayerPrefs.GetInt("VegAni") ==  j){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							// Clicking flips the stored value: 0 becomes 1 and 1 becomes 0.
							PlayerPrefs.SetInt("VegAni",j!=0 ? 0 : 1);
						}
						GUI.color = Color.white;

						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;
				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), textosStringInt[5]+" :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(PlayerPrefs.GetInt("AguaAni") ==  j){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							PlayerPrefs.SetInt("AguaAni",j!=0 ? 0 : 1);
						}
						GUI.color = Color.white;

						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), textosStringInt[6]+" :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(PlayerPrefs.GetInt("DropAll") ==  j){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							PlayerPrefs.SetInt("DropAll",j!=0 ? 0 : 1);
						}
						GUI.color = Color.white;

						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				// With a save loaded, the bottom slot is a grey box that cannot be clicked;
				// otherwise it is a button that loads scene 0.
				if(SaveAndLoad.Load){
					GUI.color = Color.grey;
					GUI.Box(new Rect(positionSubAba.x + 1 * ScaleGUI, positionSubAba.y + height* time+2*ScaleGUI, widthConstant*2, 7 * ScaleGUI), "");
					GUI.color = Color.white;
					Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI, positionSubAba.y + height* time+2*ScaleGUI, widthConstant*2, 7 * ScaleGUI), textosStringInt[7],new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
				}else{
					GUI.color = ColorPaleta[0];
					if (GUI.Button(new Rect(positionSubAba.x + ScaleGUI, positionSubAba.y + height* time+2*ScaleGUI, widthConstant*2, 7 * ScaleGUI), "")) {
						SceneManager.LoadScene(0);
					}
					GUI.color = Color.white;
					Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI, positionSubAba.y + height* time+2*ScaleGUI, widthConstant*2, 7 * ScaleGUI), textosString[20],new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					// Set on every pass that reaches this branch, which keeps the menu visible
					// through the SaveAndLoad.Menu condition even if Hud.menuSelection changes.
					SaveAndLoad.Menu = true;
				}
			}
			if (SelectionSubAba == 2) {
				Vector2 positionSubAba = new Vector2(posicao.x + animation, posicao.y  + 5 * ScaleGUI);

				// Panel height is 4 rows of 12.5 units: three settings rows plus the bottom
				// button.
				GUI.Box(new Rect(positionSubAba.x, positionSubAba.y, 30 * ScaleGUI, 12.5f*ScaleGUI *4), "");
				GUI.color = Color.white;
				//Draw

				string[] options = { textosString[14], textosString[15]};
				Color32[] colorsButton = { ColorPaleta[2], ColorPaleta[1]};

				float widthConstant = (28 * ScaleGUI) / options.Length;
				float height = 12*ScaleGUI;
				int time = 0;


				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), textosStringInt[8]+" :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(PlayerPrefs.GetInt("VolumeP") ==  j){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							PlayerPrefs.SetInt("VolumeP",j!=0 ? 0 : 1);
							// Runs only on a click, right after the new value has been stored.
							Sounds.UpdateVolume();
						}
						GUI.color = Color.white;

						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), textosStringInt[9]+" :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(PlayerPrefs.GetInt("VolumeM") ==  j){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							PlayerPrefs.SetInt("VolumeM",j!=0 ? 0 : 1);
							Sounds.UpdateVolume();
						}
						GUI.color = Color.white;

						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), textosString[16]+" :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				// One button per language in Languagem.Component.Idioma, each 14 units wide, so
				// the grey track covers only the first two and any further flags extend past it.
				for (int j = 0; j < Languagem.Component.Idioma.Length; j++) {
					GUI.color = PlayerPrefs.GetInt("Linguagem") != j ? colorsButton[1] : colorsButton[0];
					if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
						// Only the stored index changes here; the label arrays stay as they are
						// until ReplaceLinguagem runs.
						PlayerPrefs.SetInt("Linguagem",j);
					}
					// Unselected flags are dimmed to grey, and each flag is inset one unit from
					// every side of its button.
					GUI.color = PlayerPrefs.GetInt("Linguagem") != j ? Color.grey : Color.white;
					GUI.DrawTexture(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j+ScaleGUI, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time+ScaleGUI, widthConstant-ScaleGUI*2, 7*ScaleGUI-ScaleGUI*2), Languagem.Component.Idioma[j].bandeira,ScaleMode.ScaleToFit);
					GUI.color = Color.white;
				}
				time++;


				if(SaveAndLoad.Load){
					GUI.color = Color.grey;
					GUI.Box(new Rect(positionSubAba.x + 1 * ScaleGUI, positionSubAba.y + height* time+2*ScaleGUI, widthConstant*2, 7 * ScaleGUI), "");
					GUI.color = Color.white;
					Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI, positionSubAba.y + height* time+2*ScaleGUI, widthConstant*2, 7 * ScaleGUI), textosStringInt[7],new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
				}else{
					GUI.color = ColorPaleta[0];
					if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI, positionSubAba.y + height* time+2*ScaleGUI, widthConstant*2, 7 * ScaleGUI), "")) {
						SceneManager.LoadScene(0);
					}
					GUI.color = Color.white;
					Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI, positionSubAba.y + height* time+2*ScaleGUI, widthConstant*2, 7 * ScaleGUI), textosString[20],new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					SaveAndLoad.Menu = true;
				}
			}
			if (SelectionSubAba == 3) {
				Vector2 positionSubAba = new Vector2(posicao.x + animation, posicao.y  + 5 * ScaleGUI);

				GUI.Box(new Rect(positionSubAba.x, positionSubAba.y, 35 * ScaleGUI, 22 * ScaleGUI), "");
				GUI.color = Color.white;
				//Draw

				string[] options = { textosString[17], textosString[18]};
				Color32[] colorsButton = { ColorPaleta[1], ColorPaleta[2]};

				float widthConstant = (33 * ScaleGUI) / options.Length;
				float height = widthConstant;
				int time = 0;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), "Voce realmente deseja sair ?",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				for (int j = 0; j < options.Length; j++) {
					GUI.color = colorsButton[j];
					// The first option saves, clears SaveAndLoad.Load and loads scene 0; the
					// second only closes this panel.
					if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
						if(j == 0){
							SaveAndLoad.SaveAll();
							SaveAndLoad.Load = false;
							SceneManager.LoadScene(0);
						}else{
							SelectionSubAba = -1;
						}
					}
					GUI.color = Color.white;
					Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
				}
				GUI.color = Color.grey;
				// This extra button saves and loads scene 0 the same way, then asks the
				// application to quit.
				if (GUI.Button(new Rect(positionSubAba.x + ScaleGUI, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time+7*ScaleGUI, widthConstant*2, 7 * ScaleGUI), "")) {
					SaveAndLoad.SaveAll();
					SaveAndLoad.Load = false;
					SceneManager.LoadScene(0);
					Application.Quit();
				}
				GUI.color = Color.white;
				Hud.DrawOutline(new Rect(positionSubAba.x + ScaleGUI, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time+7*ScaleGUI, widthConstant*2, 7 * ScaleGUI), "Salvar e Fechar",new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);

				// With no save loaded, this tab flips SaveAndLoad.Menu and resets the selection in
				// the same OnGUI call that drew it, so the panel closes right after opening.
				// Opening the tab again flips the flag back.
				if(!SaveAndLoad.Load){
					SaveAndLoad.Menu = !SaveAndLoad.Menu;
					SelectionSubAba = -1;
				}
			}
			// Debug tab, reachable only when Configuration.AbaGodMod adds it to the tab list.
			if (SelectionSubAba == 4) {
				Vector2 positionSubAba = new Vector2(posicao.x + animation, posicao.y  + 5 * ScaleGUI);

				GUI.Box(new Rect(positionSubAba.x, positionSubAba.y, 30 * ScaleGUI, 12.5f*ScaleGUI *6), "");
				GUI.color = Color.white;
				//Draw

				string[] options = { textosString[14], textosString[15] };
				// real maps a button index to a flag value: index 0 is shown while a flag is true,
				// and index 1 while it is false.
				bool[] real = { true, false };
				Color32[] colorsButton = { ColorPaleta[2], ColorPaleta[1]};

				float widthConstant = (28 * ScaleGUI) / options.Length;
				float height = 12*ScaleGUI;
				int time = 0;

				// Any click below sets this, so all six flags are saved together once, after every
				// row has been drawn.
				bool newBoolean = false;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), "Gerador de props :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(Configuration.GodMod ==  real[j]){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							// Each click inverts the flag in Configuration directly, so the change
							// takes effect before it is saved.
							Configuration.GodMod = !Configuration.GodMod;
							newBoolean = true;
						}
						GUI.color = Color.white;
						
						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), "Gride no modo contruçao :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(Configuration.ShowGridDeBug ==  real[j]){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							Configuration.ShowGridDeBug = !Configuration.ShowGridDeBug;
							newBoolean = true;
						}
						GUI.color = Color.white;
						
						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), "Mostrar lugares sem touch :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(Configuration.ShowBoxDeBug ==  real[j]){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							Configuration.ShowBoxDeBug = !Configuration.ShowBoxDeBug;
							newBoolean = true;
						}
						GUI.color = Color.white;
						
						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), "Andar sobre agua :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(Configuration.AndarSobreAgua ==  real[j]){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							Configuration.AndarSobreAgua = !Configuration.AndarSobreAgua;
							newBoolean = true;
						}
						GUI.color = Color.white;
						
						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), "Destravar Tudo :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(Configuration.UnlockAll ==  real[j]){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							Configuration.UnlockAll = !Configuration.UnlockAll;
							newBoolean = true;
						}
						GUI.color = Color.white;
						
						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				Hud.DrawOutline(new Rect(positionSubAba.x + 2 * ScaleGUI, positionSubAba.y + height * time, 30 * ScaleGUI, 7 * ScaleGUI), "Tudo Gratis :",new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
				GUI.color = Color.grey;
				GUI.Box(new Rect(positionSubAba.x + 1* ScaleGUI, positionSubAba.y + 7.5f * ScaleGUI + height * time, widthConstant * options.Length, 4 * ScaleGUI), "");
				for (int j = 0; j < options.Length; j++) {
					if(Configuration.FreeCraft ==  real[j]){
						GUI.color = colorsButton[j];
						if (GUI.Button(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), "")) {
							Configuration.FreeCraft = !Configuration.FreeCraft;
							newBoolean = true;
						}
						GUI.color = Color.white;
						
						Hud.DrawOutline(new Rect(positionSubAba.x + 1 * ScaleGUI + widthConstant * j, positionSubAba.y + 1 * ScaleGUI + 5 * ScaleGUI + height * time, widthConstant, 7 * ScaleGUI), options[j], new GUIStyle(), TextAnchor.MiddleCenter, font,3,Color.black,Color.white,1.5f,true);
					}
				}
				time++;

				// Writes each flag as 0 or 1 under the same keys the one-time load reads at the
				// start of OnGUI, which keeps every stored value a valid index into its b array.
				if(newBoolean){
					PlayerPrefs.SetInt("Mod_God",!Configuration.GodMod ? 0 : 1);
					PlayerPrefs.SetInt("Mod_AndaAgua",!Configuration.AndarSobreAgua ? 0 : 1);
					PlayerPrefs.SetInt("Mod_TourchBox",!Configuration.ShowBoxDeBug ? 0 : 1);
					PlayerPrefs.SetInt("Mod_GridShow",!Configuration.ShowGridDeBug ? 0 : 1);
					PlayerPrefs.SetInt("Mod_UnlockAll",!Configuration.UnlockAll ? 0 : 1);
					PlayerPrefs.SetInt("Mod_Free",!Configuration.FreeCraft ? 0 : 1);
				}
			}

			GUI.color = colorAba;

			// Column background: 3 units of padding plus 10 per tab. With ScaleGUI 2 and Debug
			// hidden, the height is 6 + 20 * 4 = 86.
			GUI.Box(new Rect(posicao.x + 1 * ScaleGUI, posicao.y + 9 * ScaleGUI, 28 * ScaleGUI, (3*ScaleGUI+(10*ScaleGUI)*(AbaBotoes.Length - (Configuration.AbaGodMod? 0 : 1)))), "");
			
			// Header strip behind the icon and the title, drawn as a button in the tab tint.
			GUI.Button(new Rect(posicao.x - (4 * ScaleGUI), posicao.y + 0 * ScaleGUI, 38 * ScaleGUI, 10 * ScaleGUI), "");

			GUI.color = Color.white;
			GUI.DrawTexture(new Rect(posicao.x - (3 * ScaleGUI), posicao.y + 0 * ScaleGUI, 8 * ScaleGUI, 10 * ScaleGUI), SpriteMenu,ScaleMode.ScaleToFit);


			Hud.DrawOutline(new Rect(posicao.x + 0 * ScaleGUI, posicao.y + 0 * ScaleGUI, 30 * ScaleGUI, 10 * ScaleGUI), "MENU",new GUIStyle(),TextAnchor.MiddleCenter,font,5,Color.black,Color.white,2,true);

			// Same tab count as the background: Debug, the last label, is left out unless
			// AbaGodMod is set.
			for (int i = 0; i < AbaBotoes.Length - (Configuration.AbaGodMod? 0 : 1); i++) {
				Vector2 positionButton = new Vector2(posicao.x + 3*ScaleGUI, posicao.y + 12*ScaleGUI + (10 * ScaleGUI) * i);

				// Unselected tabs use half of each colour channel, so (200, 120, 60) becomes (100,
				// 60, 30); the open tab keeps the full tint.
				GUI.color = i != SelectionSubAba ? new Color32((byte)(colorAba.r/2),(byte)(colorAba.g/2),(byte)(colorAba.b/2),255) : colorAba;
				if (GUI.Button(new Rect(positionButton.x, positionButton.y - ScaleGUI, 24 * ScaleGUI, 9 * ScaleGUI), "")) {
					// Clicking the open tab closes it (-1), and clicking any other tab opens that
					// one. Resetting animation to 0 makes the new panel slide out again, while
					// animationMotion keeps easing from its current value.
					SelectionSubAba = SelectionSubAba != i ? i : -1;
					animation = 0;
				}
				GUI.color = colorAba;
				
				GUI.color = Color.white;
				// configIcons[i] must exist for every tab drawn.
				GUI.DrawTexture(new Rect(positionButton.x + ScaleGUI, positionButton.y + 0, 7.0f * ScaleGUI, 6.5f * ScaleGUI), configIcons[i],ScaleMode.ScaleToFit);
				Hud.DrawOutline(new Rect(positionButton.x + 9 * ScaleGUI, positionButton.y + 0, 16 * ScaleGUI, 7 * ScaleGUI), AbaBotoes[i],new GUIStyle(),TextAnchor.MiddleLeft,font,3,Color.black,Color.white,1.5f,true);
			}
		}
		// Reset the tint, since GUI.color is shared and would otherwise colour later GUI drawing.
		GUI.color = Color.white;
	}
}
