/*
 * Draws the game's immediate-mode HUD from OnGUI: hearts, an energy bar, a hotbar, top menu tabs,
 * an XP bar, a death screen, a save icon and pickup notices that fly into a bag icon. Update keeps
 * the shared static menuSelection in step with the keyboard, camera zoom, map grid display and
 * autosave. Most layout sizes are multiples of scaleGui, which Awake computes before rescaling the
 * GUI skin textures. Other code reports pickups through the static UpdatePopUp, which fills a
 * PopUp slot and restarts the BagAnimation timeline that OnGUI advances. ReplaceLinguagem must
 * have filled the text arrays before OnGUI draws while a Player exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Hud : MonoBehaviour
{
	/// <summary>
	/// One pickup notice slot; an ID below 1 marks the slot as free for UpdatePopUp to reuse.
	/// </summary>
	[System.Serializable]
	public class popUp
	{
		public string Nome;
		public int ID;
		public int Quantidade;
		
		public Texture Texture;
	}
	
	/// <summary>
	/// Shared colour table; in this class only index 0 is used, to tint the top menu box.
	/// </summary>
	public static Color32[] PaletaCores = 
	{	
		new Color32(255, 208, 014, 255), 
		new Color32(243, 092, 039, 255),
		new Color32(007, 237, 014, 255),
		new Color32(150, 150, 255, 255),
		new Color32(000, 128, 255, 255),
		new Color32(208, 135, 096, 255),
		new Color32( 138, 147, 186, 255),
		new Color32(192, 68, 198, 255)
	};
	
	public Sprite[] VidaIcon;
	/// <summary>
	/// Textures made from VidaIcon in Start; index 0 draws a full heart and index 2 an empty one.
	/// </summary>
	Texture[] VidaIcons;
	
	public Texture[] BarTexture;
	[HideInInspector]public float contTime;
	[HideInInspector]public GameObject Player;	
	/// <summary>
	/// Eight notice slots by default; OnGUI staggers their flight into the bag by half a unit of
	/// BagAnimation per slot, so the count changes the timing.
	/// </summary>
	public popUp[] PopUp = new popUp[8];
	/// <summary>
	/// Pixels per one percent of screen height, kept whole by integer division: a 1080 pixel tall
	/// screen gives 10.
	/// </summary>
	public static float scaleGui;  
	public Texture[] iconsHud;
	public Font AtualFont;
	 
	/// <summary>
	/// Timeline driven by OnGUI at 2 units per second. At 6 or above nothing is drawn. From -1 to 0
	/// the bag slides up, from 0 to 5 it stays shown, and from 5 to 6 it slides away. UpdatePopUp
	/// restarts it at about -DelayPopUp, which leaves time for the notices to fade in first.
	/// </summary>
	float BagAnimation = 0;
	/// <summary>
	/// Open menu: -1 means closed, 0 to 5 are reachable by keys, and OnGUI also checks 6 and 10 (10
	/// shows the death screen).
	/// </summary>
	public static int menuSelection;
	public static GUISkin guiSkin;
	/// <summary>
	/// Last menuSelection for which the map tiles were refreshed. Being static, it keeps its value
	/// across scene loads.
	/// </summary>
	public static float saveTempAba =- 1;
	public GUISkin guiSkinInspector;
	
	[HideInInspector] public float DelayPopUp;
		
	/// <summary>
	/// x is the normal orthographic camera size and y the zoomed-out size used while menu 3 is
	/// open.
	/// </summary>
	Vector2 orthographic = new Vector2(5,15);
	/// <summary>
	/// Last menuSelection handled by the change block in Update, so that block runs once per
	/// change.
	/// </summary>
	int menuUpdate;
	
	public Sprite[] CircleProgressInspector;
	public static Sprite[] CircleProgress;
	public static float saveAnim;
	public static bool showInputTouch = true;
	
	public static Font font;
	
	float topMenuAni;
	float backGroundDead;
	[HideInInspector] public float atualXP;
	[HideInInspector] public float XPNewLevel;
	[HideInInspector] public float atualLevel;
	public static float jumpCamera;
	public Texture BackGround;
	float timeAnimationBackGorund;
	float fadeBack;
	string[] textosString;
	string[] textosStringInt;
	
	void Awake()
	{
		GUI.depth = 0;
		
		// Starts the top bar far above the screen so the lerp in OnGUI slides it into place.
		topMenuAni = -Screen.height/4;
		
		font = AtualFont;
		CircleProgress = CircleProgressInspector;
		
		DelayPopUp = 10;
		
		scaleGui = Screen.height / 100;
		// Works on a copy of the inspector skin so the rescaling below does not touch the shared
		// asset.
		guiSkin = Instantiate(guiSkinInspector) as GUISkin;
	
		Texture2D tex = guiSkin.box.normal.background;
		// Skin backgrounds become a square of 8 scaleGui units with a point filter, and the
		// borders are a third of that: at scaleGui 10 the size is 80 and the borders are 26.
		int size = (int)(8 * scaleGui);
		TextureScale.Point(tex, size, size);
		tex.filterMode = FilterMode.Point;
		guiSkin.box.normal.background = tex;
		guiSkin.box.border = new RectOffset(size/3, size/3, size/3, size/3);
		
		tex = guiSkin.button.normal.background;
		size = (int)(8 * scaleGui);
		TextureScale.Point(tex, size, size);
		tex.filterMode = FilterMode.Point;
		guiSkin.button.normal.background = tex;
		guiSkin.button.border = new RectOffset(size/3, size/3, size/3, size/3);
	}
	
	void Start()
	{
		BagAnimation = 10;
		menuSelection = -1;
		// Sprites are converted once here because GUI.DrawTexture needs a Texture.
		VidaIcons = new Texture[VidaIcon.Length];
		for(int i = 0; i < VidaIcon.Length;i++)
		{
			VidaIcons[i] = SpritToTexture(VidaIcon[i]);
		}
	}

	public void ReplaceLinguagem()
	{
		// OnGUI reads fixed indexes from these arrays (2 to 7, 11 and 22 of the menu texts; 13 and
		// 17 of the interface texts), so each loaded list must be at least that long.
		textosString = Languagem.FindTexts("menu");
		textosStringInt = Languagem.FindTexts("interface");
	}

	void Update()
	{	
		// Recomputed when zero, because scaleGui is static and may be read before Awake has set
		// it.
		if(scaleGui == 0)
		{
			scaleGui = Screen.height / 100;
		}

		if(!Player)
		{
			Player = BancoDados.PlayerAtual;
		}

		contTime += Time.deltaTime * 1;
				
		// Eases toward 15 while menu 3 is open and toward 5 otherwise, at a rate of about one
		// times the frame time.
		Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, menuSelection == 3 ? orthographic.y : orthographic.x, Time.deltaTime * 1);
		// A camera bump: near the resting size, the size dips by up to a quarter unit along
		// sin(jumpCamera), while jumpCamera falls by 10 per second. A value of pi lasts about 0.31
		// seconds.
		if(Camera.main.orthographicSize < orthographic.x + .25f && jumpCamera > 0)
		{
			
			Camera.main.orthographicSize = orthographic.x - Mathf.Sin(jumpCamera) * .25f;
		}
		if(jumpCamera > 0)
		{
			jumpCamera -= Time.deltaTime * 10;
		}
		else{
			jumpCamera = 0;
		}
				
		// Runs once per menu change: it resets the equipment tab, refreshes the buy icon and the
		// panels, and toggles the map grid when menu 2 is entered or left.
		if(menuSelection != menuUpdate)
		{		
			GetComponent<Hud_Equipamento>().AtualAba = 0;
			if(GeradorMapa.AtualBuy)
			{
				GeradorMapa.AtualBuy.GetComponent<GeradorSolo>().BuyIcon(true);
			}
			if(menuSelection == 0)
			{
				GetComponent<Hud_Equipamento>().updateEquipamento();
			}
			if(menuSelection == 2 && menuUpdate != 2)
			{
				GetComponent<Hud_Craft>().updateItensIventario();
				GeradorMapa.gridAllShow(true);
			}
			else if(menuSelection != 2 && menuUpdate == 2)
			{
				GeradorMapa.gridAllShow(false);
				// Leaving menu 2 drops the item being built at the player's position.
				Hud_Craft.dropItemBuild(BancoDados.PlayerAtual.transform.position);
			}
			menuUpdate = menuSelection;
			ControllerStatus();
			
			GetComponent<Hud_Inventario>().BagSelection = -1;
			 
			// Autosaves on a change to an open menu only if more than 60 seconds of game time have
			// passed since the time stored for this save slot.
			if(menuSelection >=0 && ControllerGame.timeInGame -60 > PlayerPrefs.GetFloat(SaveAndLoad.SlotSave + "Time"))
			{
				SaveAndLoad.SaveAll();
			}
		}
		
		// While a menu is open, Q and E step through menus 0 to 5 and wrap at both ends: Q from 0
		// goes to 5.
		if(menuSelection >= 0)
		{		
			if(Input.GetKeyDown(KeyCode.Q))
			{
				menuSelection--;
				if(menuSelection < 0)
				{
					menuSelection = 5;
				}
			}
			if(Input.GetKeyDown(KeyCode.E))
			{
				menuSelection++;
				if(menuSelection >= 6)
				{
					menuSelection = 0;
				}
			}
		}
		// Keys mapped to menus by index: E 0, I 1, C 2, M 3, H 4, Escape 5. With a menu open,
		// pressing the key of the open menu closes it and any other listed key opens its own menu.
		// With the menu closed, only Escape acts, and it opens menu 0.
		bool[] _aux = {Input.GetKeyDown(KeyCode.E), Input.GetKeyDown(KeyCode.I), Input.GetKeyDown(KeyCode.C), Input.GetKeyDown(KeyCode.M), Input.GetKeyDown(KeyCode.H), Input.GetKeyDown(KeyCode.Escape)};
		if(menuSelection != -1)
		{
			for(int i =0; i < _aux.Length; i++)
			{
				if(_aux[i])
				{
					if(menuSelection == i) menuSelection = -1; else menuSelection = i;
				}
			}
		}
		else if(_aux[5])
		{
			menuSelection = 0;
		}
		// Runs only once loading has finished. Every MapScale by MapScale tile is recoloured and
		// its price label is shown only while menu 3 is open.
		if(saveTempAba != menuSelection && SaveAndLoad.Load)
		{
			saveTempAba = menuSelection;
			GetComponent<Hud_Craft>().AbaSelection = -1;
			
			GameObject[,] _aux2 = GeradorMapa.AreaConstruction; for(int i = 0; i < GeradorMapa.MapScale; i++) for(int j = 0; j < GeradorMapa.MapScale; j++)
			{
				_aux2[i,j].GetComponent<GeradorSolo>().UpdateColor();
				_aux2[i,j].GetComponent<GeradorSolo>().Preco.GetComponent<OutlineText>().IlhaPreco(menuSelection == 3 ? true : false);
			}
		}
	}

	/// <summary>
	/// Adds a pickup notice. While a notice sequence is still running (BagAnimation below 0), a
	/// slot with the same id adds to its count, otherwise the first free slot is used. If neither
	/// is found, or no sequence is running, all slots are cleared, the inventory reloads, and slot
	/// 0 is used because find stays 0.
	/// </summary>
	public static void UpdatePopUp(int id, int quant)
	{
		BancoDados _banco = BancoDados.thisPrefab.GetComponent<BancoDados>();
		Hud _hud = BancoDados.thisPrefab.GetComponent<Hud>();
		int find = 0;
		bool finded = false;
		bool isOld = false;
		if(_hud.BagAnimation < 0)
		{
			for(int i = 0; i < _hud.PopUp.Length && !finded; i++)
			{
				if(id == _hud.PopUp[i].ID)
				{
					isOld = true;
					finded = true;
					find = i;
				}
			}	
		 	for(int i = 0; i < _hud.PopUp.Length && !finded; i++)
			{
				if(_hud.PopUp[i].ID < 1)
				{
					finded = true;
					find = i;
				}
			}	
		}					
		if(!finded)
		{
			for(int i = 0; i < _hud.PopUp.Length; i++)
			{
				_hud.PopUp[i].ID = 0;
				_hud.PopUp[i].Quantidade = 0;
			}
			BancoDados.thisPrefab.GetComponent<Hud_Inventario>().Load();			
		}
		_hud.PopUp[find].Nome = _banco.drops[id].nome;
		_hud.PopUp[find].Texture = _banco.drops[id].icon.texture;
		_hud.PopUp[find].ID = id;
		_hud.PopUp[find].Quantidade = (isOld ? _hud.PopUp[find].Quantidade : 0 ) + quant;		
		// Restarts the timeline. With DelayPopUp at 10, a value from -4 up to 5 becomes -9 and a
		// value of 5 or more becomes -10, which includes the fade-in. A value below -4 is left
		// alone so the notices still queued keep their timing.
		_hud.BagAnimation = _hud.BagAnimation >= -4 && _hud.BagAnimation < 5 ? -_hud.DelayPopUp + 1 : _hud.BagAnimation < -4 ? _hud.BagAnimation : -_hud.DelayPopUp;
		
	}
		
	void OnGUI()
	{
		GUI.skin = guiSkin;
		
		if(Player)
		{
			CharacterController _character = Player.GetComponent<CharacterController>();
			int vida = _character.vida;
			int vidaA = _character.vidaAtual;
			float size = 17;
			
			
			GUI.DrawTexture(new Rect(1*scaleGui, 9*scaleGui, (size * scaleGui) , 3 * scaleGui), BarTexture[0]);
			// Clamps energy so the ratio used for the bar width below is at most vida.
			if(_character.EnergiaAtual > vida * _character.EnergiaScale)
			{
				_character.EnergiaAtual = vida * _character.EnergiaScale;
			}
			GUI.DrawTexture(new Rect(1.5f*scaleGui, 9.5f *scaleGui, (size* scaleGui - 1*scaleGui) * (_character.EnergiaAtual/_character.EnergiaScale) , 2 * scaleGui), BarTexture[1]);
			// Draws one icon per maximum life, 9 units apart. Icons after the current life count
			// are empty, and only the last full heart bobs with cos(contTime).
			for(int i = 0; i < vida; i++)
			{
				float Heart = (i != vidaA -1 ? 0 : Mathf.Cos(contTime));
				GUI.DrawTexture(new Rect(1*scaleGui + i * 9* scaleGui, 1*scaleGui + Heart * scaleGui, 8* scaleGui, 8* scaleGui), VidaIcons[(i > vidaA -1 ? 2 : 0)], ScaleMode.ScaleToFit);
			}
			float TamSlot = 10*scaleGui;
			
			// The hotbar's y follows topMenuAni. With the menu closed, topMenuAni settles near
			// -7.5 units and the hotbar sits 12.75 units above the bottom edge. With a menu open
			// it settles near +1 unit, which puts the hotbar below the screen, so the loop
			// condition skips drawing the slots.
			Vector2 Startapoint = new Vector2(Screen.width/2 - (TamSlot*5)/2 , Screen.height +  topMenuAni*1.7f);
			if(GetComponent<Hud_Equipamento>().AtualAba == 0)
			{
				GUI.color = new Color(0,0,0, 0.5f);
				GUI.DrawTexture(new Rect(Startapoint.x - 1 * scaleGui , Startapoint.y - 1* scaleGui, (TamSlot)*5 + 2 * scaleGui , TamSlot + 2*scaleGui), BarTexture[0]);
				GUI.color = Color.white;
				GUI.skin.label.alignment = TextAnchor.LowerRight;
				float Cosm = Mathf.Abs(Mathf.Cos(contTime)) * scaleGui * 2;
				for(int i = 0; i < 5 && Startapoint.y < Screen.height; i++)
				{
					float reateamento = (Startapoint.x + TamSlot*i);
					GUI.DrawTexture(new Rect(reateamento , Startapoint.y ,TamSlot,TamSlot), iconsHud[0]);
					
					GUI.color = Color.clear;
					// An invisible button over each slot selects that hotbar slot, but only while
					// no menu is open.
					if(menuSelection <0 && GUI.Button(new Rect(reateamento , Startapoint.y ,TamSlot,TamSlot), string.Empty))
					{
						BancoDados.PlayerAtual.GetComponent<CharacterController>().UpdateIventario(i);	
					}
					
					GUI.color = Color.white;
					if(Player.GetComponent<Inventario>().SelectItem == i)
					{
						// Four corner marks around the selected slot. The negative widths and
						// heights mirror the texture, and Cosm (up to 2 units) makes them pulse
						// outward.
						GUI.DrawTexture(new Rect(reateamento + TamSlot/2 - Cosm, Startapoint.y + TamSlot/2 - Cosm, -TamSlot/2, -TamSlot/2), iconsHud[1]);
						GUI.DrawTexture(new Rect(reateamento + TamSlot/2 - Cosm, Startapoint.y + TamSlot/2 + Cosm, -TamSlot/2, +TamSlot/2), iconsHud[1]);
						GUI.DrawTexture(new Rect(reateamento + TamSlot/2 + Cosm, Startapoint.y + TamSlot/2 - Cosm, +TamSlot/2, -TamSlot/2), iconsHud[1]);
						GUI.DrawTexture(new Rect(reateamento + TamSlot/2 + Cosm, Startapoint.y + TamSlot/2 + Cosm, +TamSlot/2, +TamSlot/2), iconsHud[1]);
					}
					
					// A negative HotBarUse entry means an empty slot; any other value indexes the
					// inventory items.
					if(Player.GetComponent<Inventario>().HotBarUse[i] >= 0)
					{
						Inventario.Itens itn = Player.GetComponent<Inventario>().itens[Player.GetComponent<Inventario>().HotBarUse[i]];
						 
						if(itn.Texture != null)
						{
							float Mod = (Player.GetComponent<Inventario>().SelectItem == i ? Cosm : 0);
							GUI.DrawTexture(new Rect(reateamento + 1*scaleGui - Mod/2,Startapoint.y + 1*scaleGui - Mod/2,TamSlot-2*scaleGui + Mod,TamSlot-2*scaleGui + Mod), itn.Texture);
						}
						if(itn.Quantidade > 1)
						{
							DrawOutline(new Rect( reateamento,Startapoint.y,TamSlot,TamSlot) ,string.Empty + itn.Quantidade, new GUIStyle(), TextAnchor.LowerRight, AtualFont, 5 ,Color.black, Color.white, 1);
						}
					}
				}
			}
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			TamSlot = 10*scaleGui;
			
			// Slides the top bar to 1 unit from the top when a menu is open on tab 0, and
			// otherwise hides it three quarters of a slot above the top edge.
			topMenuAni = Mathf.Lerp(topMenuAni, menuSelection >= 0 && GetComponent<Hud_Equipamento>().AtualAba == 0 ? scaleGui : -TamSlot *.75f, Time.deltaTime * scaleGui);
			Startapoint = new Vector2(Screen.width/2 - (TamSlot*5)/2 , topMenuAni);
			string[] MenuButtons = {textosString[2], textosString[4], textosString[5], textosString[6], textosString[7] };
			GUI.color = PaletaCores[0];
			GUI.Box(new Rect(Startapoint.x - 1 * scaleGui , Startapoint.y, (TamSlot)*MenuButtons.Length + 2 * scaleGui , TamSlot), string.Empty);
			GUI.color = Color.white;
			// Shows unspent skill points only with the menu closed or on menu 0, and only on
			// equipment tabs 0 and 1.
			if(BancoDados.PlayerAtual && menuSelection <=0 && BancoDados.PlayerAtual.GetComponent<CharacterController>().SkillPoints > 0 && GetComponent<Hud_Equipamento>().AtualAba < 2)
			{
				DrawOutline(new Rect(Startapoint.x - 1 * scaleGui , Startapoint.y + TamSlot + 6*scaleGui + Mathf.Cos(contTime)*.5f* scaleGui, TamSlot* 6 + 2 * scaleGui , 6* scaleGui)	, textosStringInt[13] + ": " + BancoDados.PlayerAtual.GetComponent<CharacterController>().SkillPoints, new GUIStyle(), TextAnchor.UpperCenter, AtualFont, 5 ,Color.black, Color.yellow, 1);
			}
			for(int i = 0; i < MenuButtons.Length; i++)
			{
				GUI.color = Color.clear;
				float reateamento = (Startapoint.x + TamSlot*i);
				// Clicking a tab toggles it like the keyboard shortcuts, and it also resets the
				// equipment tab.
				if(GUI.Button(new Rect(reateamento , Startapoint.y ,TamSlot, TamSlot), string.Empty))
				{
					if(menuSelection == i)
					{
						menuSelection = -1;
					}
					else
					{
						menuSelection = i;
					}
					GetComponent<Hud_Equipamento>().AtualAba = 0;
					
				}
				// Icon brightness: the open tab is drawn at full brightness, every tab is drawn at
				// a quarter when no menu is open, and the other tabs are drawn at half.
				GUI.color = (menuSelection == i ? Color.white : menuSelection == -1 ? Color.white * .25f : Color.white * .5f);
				GUI.DrawTexture(new Rect(reateamento , Startapoint.y + scaleGui ,TamSlot, TamSlot - 2*scaleGui), iconsHud[5 + i], ScaleMode.ScaleToFit);
			}
			GUI.color = Color.white;
			
			if(menuSelection >=0 && menuSelection < MenuButtons.Length && GetComponent<Hud_Equipamento>().AtualAba == 0)
			{
				float reateamento = (Startapoint.x + TamSlot*menuSelection);
				DrawOutline(new Rect(reateamento , Startapoint.y ,TamSlot, TamSlot),MenuButtons[menuSelection].ToUpper(), new GUIStyle(), TextAnchor.LowerCenter, AtualFont, 3 ,Color.black, Color.white, 1);
			}
			// The XP bar shows only with the menu closed or on menu 0, and clicking it opens menu
			// 0.
			if(menuSelection <= 0)
			{
				float extraWidth = 60 * scaleGui;
				
				Startapoint = new Vector2(Screen.width/2 -  extraWidth/2, topMenuAni + scaleGui + TamSlot);
				if(menuSelection <=0)
				{
					GUI.color = Color.clear;
					if(GUI.Button(new Rect(Startapoint.x, Startapoint.y, extraWidth, 5* scaleGui), string.Empty))
					{
						menuSelection = 0;
					}
					GUI.color = Color.white;
				}
				GUI.DrawTexture(new Rect(Startapoint.x, Startapoint.y, extraWidth	, 5* scaleGui), BarTexture[0]);
				// The fill width is the ratio atualXP/XPNewLevel, so XPNewLevel must be non-zero.
				GUI.DrawTexture(new Rect(Startapoint.x + 0.5f*scaleGui, Startapoint.y + 0.5f* scaleGui, (extraWidth - 1* scaleGui) * (atualXP/XPNewLevel), 4* scaleGui	), BarTexture[2]);
				
				DrawOutline(new Rect(Startapoint.x, Startapoint.y, extraWidth, 5* scaleGui), textosString[22].ToUpper() + " " + atualLevel + " [" + atualXP +"/" + XPNewLevel + "]", new GUIStyle(), TextAnchor.MiddleCenter, AtualFont, 4,Color.black, Color.white, 1);
			}
			
			if(BagAnimation < 6)
			{
				BagAnimation += Time.deltaTime * 2;
				if(BagAnimation < 5 && BagAnimation > 0)
				{
					// Between about 2.36 and 4.40 on the timeline the bag shows iconsHud[3] in
					// place of iconsHud[2].
					if(BagAnimation > 0.75f* Mathf.PI && BagAnimation < 1.4f * Mathf.PI)
					{
						GUI.DrawTexture(new Rect(2*scaleGui, Screen.height - 33 * scaleGui, 25 * scaleGui, 31* scaleGui), iconsHud[3]);
					}
					else
					{
						GUI.DrawTexture(new Rect(2*scaleGui, Screen.height - 33 * scaleGui, 25 * scaleGui, 31* scaleGui), iconsHud[2]);						
					}
				}
				else if(BagAnimation > -1 && BagAnimation < 0)
				{
					// Slides the bag up from the bottom: at -1 the offset is 0 and the bag is off
					// screen, and at 0 it reaches the full 33 units.
					GUI.DrawTexture(new Rect(2*scaleGui, Screen.height - 33 * scaleGui * (1- (-BagAnimation)), 25 * scaleGui, 31* scaleGui), iconsHud[2]);	
				}
				else if(BagAnimation >= 5)
				{
					if(BagAnimation < 6 && menuSelection == 1)
					{
						GetComponent<Hud_Inventario>().Load();
					}
					if(menuSelection == 6 && BancoDados.PlayerAtual.GetComponent<CharacterController>().interfaceInteraction != null)
					{
						if(BancoDados.PlayerAtual.GetComponent<CharacterController>().interfaceInteraction.GetComponent<CraftBuild>())
						{
							BancoDados.PlayerAtual.GetComponent<CharacterController>().interfaceInteraction.GetComponent<CraftBuild>().updateItensIventario();
						}
					}
					// Reverses the slide: at 5 the offset is the full 33 units, and at 6 it
					// reaches 0 and the bag is hidden.
					GUI.DrawTexture(new Rect(2*scaleGui, Screen.height - 33 * scaleGui * (1+5-BagAnimation), 25 * scaleGui, 31* scaleGui), iconsHud[2]);
				}
				for(int i =0; i < PopUp.Length; i++)
				{	
					// Each slot starts flying once Newani passes 0. With 8 slots, slot 7 starts at
					// 0.5 and slot 0 at 4. The absolute sine takes Newans from 0 to 1 as Newani
					// goes from 0 to pi/2, which is about 0.79 seconds. After that the notice
					// stops drawing.
					float Newani = BagAnimation - (PopUp.Length*.5f -i*.5f);
					float Newans = (Newani > 0 ? Mathf.Abs(Mathf.Sin(Newani)) : 0);
					if(Newani < .5f * Mathf.PI && PopUp[i].ID > 0)
					{
						// Fades in during the first quarter unit: with DelayPopUp at 10, alpha is
						// 0 at -10 and reaches 1 at -9.75.
						GUI.color = (BagAnimation < -(DelayPopUp-1) ? Color.white * ((DelayPopUp-Mathf.Abs(BagAnimation))*4) : Color.white);
						
						// Notices start stacked 9 units apart down the left side and shrink into
						// the bag's position near the bottom.
						float OtherHigh = 9*scaleGui*(i);
						Vector4 Inicio = new Vector4(1*scaleGui, 13*scaleGui + OtherHigh, 25 * scaleGui, 8 * scaleGui);
						Vector4 Fim = new Vector4(7* scaleGui, Screen.height - 25.5f*scaleGui, 15* scaleGui, 8* scaleGui);

						GUI.Box(animationLoot(Inicio,Fim, Newans), string.Empty);
						
						Inicio = new Vector4(2*scaleGui, 14*scaleGui + OtherHigh, 6 * scaleGui, 6 * scaleGui);
						Fim = new Vector4(8* scaleGui, Screen.height - 24.5f*scaleGui, 6* scaleGui, 6* scaleGui);
						
						GUI.DrawTexture(animationLoot(Inicio, Fim, Newans), PopUp[i].Texture);

						Inicio = new Vector4(9*scaleGui, 14*scaleGui + OtherHigh, 16 * scaleGui, 3 * scaleGui);
						Fim = new Vector4(15*scaleGui, Screen.height - 24.5f*scaleGui, 6* scaleGui, 3* scaleGui);
						// The name fades out by the time the flight is half done, since (1 -
						// Newans*2) reaches 0 at Newans 0.5.
						DrawOutline(animationLoot(Inicio, Fim, Newans),PopUp[i].Nome, new GUIStyle(), TextAnchor.MiddleLeft, AtualFont, 3.5f ,Color.black * (1-Newans*2), Color.white * (1-Newans*2), 1);

						Inicio = new Vector4(22*scaleGui, 17*scaleGui + OtherHigh, 3 * scaleGui, 3 * scaleGui);
						Fim = new Vector4(15*scaleGui, Screen.height - 24.5f*scaleGui, 6* scaleGui, 6* scaleGui);
						DrawOutline(animationLoot(Inicio, Fim, Newans), "+" + PopUp[i].Quantidade, new GUIStyle(), (Newani < .25f * Mathf.PI ? TextAnchor.MiddleRight : TextAnchor.MiddleCenter), AtualFont, 5 ,Color.black, Color.white, 1);
					}
				}
			}
			GUI.color = Color.white;
			
		}
		else if(menuSelection == 10)
		{
			// The death overlay fades in at 0.1 per second and stays at full opacity once it
			// reaches 1.
			if(backGroundDead < 1)
			{
				backGroundDead += (Time.deltaTime * 0.1f);
			}
			else
			{
				backGroundDead = 1;
			}
			Rect Areaz = new Rect(0, Screen.height/2 - ((scaleGui * 30) /2) , Screen.width, scaleGui * 30);
			GUI.color = Color.white * (backGroundDead/2);
			GUI.DrawTexture(Areaz, iconsHud[12]);	
			GUI.color = Color.white * (backGroundDead);
			DrawOutline(Areaz,textosStringInt[17].ToUpper(), new GUIStyle(), TextAnchor.MiddleCenter, AtualFont, 10 ,Color.black *  backGroundDead, Color.red *  backGroundDead, 1);
			
			Areaz = new Rect(Screen.width/2 - ((scaleGui * 50) /2), Screen.height- (scaleGui*12) , scaleGui * 50, scaleGui * 10);
			GUI.color = Color.red *  backGroundDead;
			if(GUI.Button(Areaz, string.Empty))
			{
				// Clears the loaded flag before reloading scene 0.
				SaveAndLoad.Load = false;
				SceneManager.LoadScene(0);
				
			}
			GUI.color = Color.white *  backGroundDead;
			DrawOutline(Areaz,textosString[11].ToUpper(), new GUIStyle(), TextAnchor.MiddleCenter, AtualFont, 8 ,Color.black * 1 , Color.white* 1, 1);
		}
		
		// saveAnim falls by 0.5 per second. Above 4 the icon fades in with alpha 5 minus saveAnim,
		// and below 4 it fades out with alpha equal to saveAnim, while it bobs along
		// sin(saveAnim).
		if(saveAnim > 0)
		{
			saveAnim -= Time.deltaTime * .5f;
			if(saveAnim > 4)
			{
				GUI.color = Color.white * (5-saveAnim);
			}
			else
			{
				GUI.color = Color.white * (saveAnim);
			}
			GUI.DrawTexture(new Rect(Screen.width- (scaleGui*12),Screen.height - (scaleGui*(12 + Mathf.Sin(saveAnim))),scaleGui * 10, scaleGui*10), iconsHud[14]);
		}
		GUI.color = Color.white;

	}

	/// <summary>
	/// Linear interpolation of x, y, width and height (packed as x, y, z, w). A scaleTime of 0
	/// gives Inicio and 1 gives Fim, so an x of 10 moving to 70 at 0.5 is 40.
	/// </summary>
	public Rect animationLoot(Vector4 Inicio, Vector4 Fim, float scaleTime)
	{
		Vector2 pos = new Vector2(Inicio.x - ((Inicio.x - Fim.x)*scaleTime), Inicio.y - ((Inicio.y - Fim.y)*scaleTime));
		Vector2 scale = new Vector2(Inicio.z -((Inicio.z - Fim.z)*scaleTime),Inicio.w-((Inicio.w - Fim.w)*scaleTime));
		Rect RectPlace = new Rect(pos.x,pos.y,scale.x,scale.y);
		return RectPlace;
	}
		
	/// <summary>
	/// Copies the sprite's area of its atlas into a new point-filtered texture of the sprite's rect
	/// size. GetPixels needs the source texture to be readable.
	/// </summary>
	public static Texture SpritToTexture(Sprite oldSprit)
	{
		Texture2D GettedTexture = oldSprit.texture;
		Color[] HoldPixels = GettedTexture.GetPixels((int)oldSprit.textureRect.x, (int)oldSprit.textureRect.y, (int)oldSprit.textureRect.width, (int)oldSprit.textureRect.height);	
		Texture2D newSprit = new Texture2D((int)oldSprit.rect.width, (int)oldSprit.rect.height);
		newSprit.SetPixels(HoldPixels);
		newSprit.Apply();	
		newSprit.filterMode = FilterMode.Point;	
		return newSprit;
	}
	
/// <summary>
/// With jumpline false, every apostrophe is dropped along with the character after it, so "a'bc"
/// becomes "ac". With jumpline true the text is returned unchanged.
/// </summary>
public static string AjustText(string texto, bool jumpline)
	{
		string Text = string.Empty;
		if(!jumpline)
		{
			char[] text = texto.ToCharArray();
			
			string val = string.Empty;
			
			for(int aux = 0; aux < text.Length; aux++)
			{
				if(text[aux] == '\'')
				{
					aux++;
				}
				else
				{
					val += text[aux];
				}
			}
			Text = val;
		}
		else
		{
			Text = texto;
		}	
		return Text;
	}
	 /// <summary>
	 /// Draws an outlined label. The text is drawn in the border colour at one-pixel steps around a
	 /// square of half-size borderWidth, then once in the inner colour on top. The style passed in
	 /// is changed, and its font size is FontScale times scaleGui, for example 5 times 10 gives 50.
	 /// </summary>
	 public static void DrawOutline(Rect centerRect, string text, GUIStyle style, TextAnchor textPosition, Font AtualFont, float FontScale, Color borderColor, Color innerColor, float borderWidth, bool jump = true)
	 {
		text = AjustText(text, jump);
		
	    style.normal.textColor = borderColor;
		style.alignment = textPosition;
		style.font = AtualFont;
		style.fontSize = (int)(FontScale * scaleGui);
		// Converts the border to pixels: 1 at scaleGui 10 gives 2. Below scaleGui 4 it becomes 0,
		// but the loops below still step one pixel past the centre, so a one-pixel outline
		// remains.
		borderWidth = (int)(borderWidth * scaleGui / 4);
	      
	    Rect myRect = centerRect;
		
		myRect.x -= borderWidth;
		myRect.y -= borderWidth;
		
		GUI.Label(myRect, text, style);
	       	
	    // Walks right, then down, then left, then up. Each loop stops one pixel beyond the border
	    // limit, so the walk covers the whole perimeter.
	    while (myRect.x <= centerRect.x + borderWidth)
	    {
	        myRect.x += 1;
	        GUI.Label(myRect, text, style);
	    }
	 
	    while (myRect.y <= centerRect.y + borderWidth)
	    {
	        myRect.y += 1;
	        GUI.Label(myRect, text, style);
	    }
	 
	    while (myRect.x >= (centerRect.x - borderWidth))
	    {
	        myRect.x -= 1;
	        GUI.Label(myRect, text, style);
	    }
	 
	    while (myRect.y >= (centerRect.y - borderWidth))
	    {
	        myRect.y -= 1;
	        GUI.Label(myRect, text, style);
	    }
	     
	    style.normal.textColor = innerColor;
	    GUI.Label(centerRect, text, style);
	}
	public static void ControllerStatus()
	{
		// Re-reads the control mode on each call. Touch input shows only in mode 0, and only with
		// the menu closed or on menu 2 while a build id is selected.
		Configuration.ModoControle = PlayerPrefs.GetInt("Joystick");
		
		bool showInput = (Configuration.ModoControle == 0 && (menuSelection == -1 || (menuSelection == 2 && CharacterController.idBuild > 0)));
		// Controle needs at least eight entries, because index 7 holds a Canvas that is enabled
		// once loading has finished.
		BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[7].GetComponent<Canvas>().enabled = SaveAndLoad.Load;
		
		BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[1].SetActive(CharacterController.idBuild > 0 ? false : true);
		
		// showInputTouch caches the last applied state, so the images are switched only when it
		// changes. While building, entries 1 and 5 get the opposite state, and entries 3 and 4
		// then copy entries 0 and 1. The last entry is skipped by the loop.
		if(showInputTouch != showInput)
		{
			GameObject[] con = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle;
			for(int i = 0; i < con.Length - 1; i++)
			con[i].GetComponent<UnityEngine.UI.Image>().enabled = (CharacterController.idBuild <= 0 || (i != 1 && i!= 5) ? showInput : !showInput);
			con[3].GetComponent<UnityEngine.UI.Image>().enabled = con[0].GetComponent<UnityEngine.UI.Image>().enabled;
			con[4].GetComponent<UnityEngine.UI.Image>().enabled = con[1].GetComponent<UnityEngine.UI.Image>().enabled;
			showInputTouch = showInput;
		}
	}
}
