/*
 * Runs the build menu: a right-hand panel of categories, each expanding into buildable slots, and
 * a resource requirement list for the chosen slot. Start caches HUD assets, builds a texture per
 * entry of BancoDados.recursos and fills slot names and icons through updateCraft. Update calls
 * Load each time Hud.menuSelection switches to 2, and OnGUI then draws the panel from that state.
 * Pressing build calls AplicBuild, which sets the static CharacterController.idBuild and
 * BuildScale, arms the ghost cursor and charges the inventory. CheckBuild reads that same static
 * state to test the footprint with PodeConstruir, then places the structure or refunds it through
 * dropItemBuild.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public partial class Hud_Craft : MonoBehaviour {
	private float ScaleGUI;
	private Texture[] icons;
	private Texture[] iconsIventario;
	private int[] quantIventario;
	private int AtualAba;
    [HideInInspector]
    public int AbaSelection;
	private Font font;
	private GUISkin guiSkin;
	private int SelectionSubAba;
	public Craft[] craft;
	private Color32[] paleta;
	private int[] ItensQuant;
	private float AnimationAba, MotionCraft;
	private string[] textosString, textosStringInt;
	private Texture[] textureEstrutura;
	/// <summary>
	/// Drawn at the bottom-left on every OnGUI frame, whether or not the panel is open.
	/// </summary>
	public static string DebugLog;

	[System.Serializable]
	public class Craft {
		public string Nome;
		public Color32 color;
		public Slots[] slots;
		[System.Serializable]
		public class Slots {
			public string Nome;
			public int Id;
			[HideInInspector]
			public Texture Icon;
			[HideInInspector]
			public Resources[] resources;
			/// <summary>
			/// Empty or a single space means always unlocked. Otherwise it is a PlayerPrefs key
			/// suffix, and the slot unlocks when the stored int equals conditionUnlockValue.
			/// </summary>
			public string conditionUnlock;
			public int conditionUnlockValue;
			[HideInInspector]
			public bool locked;
			[System.Serializable]
			public class Resources {
				[HideInInspector]
				public int Id;
				[HideInInspector]
				public int Quantidade;
				[HideInInspector]
				public string Nome;
				[HideInInspector]
				public int Tipe;
				[HideInInspector]
				public Texture Icon;
			}
		}
	}
	void Start () {
        AbaSelection = -1;
		paleta = Hud.PaletaCores;
		guiSkin = Hud.guiSkin;
		ScaleGUI = Hud.scaleGui;
		icons = GetComponent<Hud>().iconsHud;
		BancoDados bd = BancoDados.thisPrefab.GetComponent<BancoDados>();
		// Parallel to bd.recursos and indexed by resource id. Entries whose prefab lacks a
		// HitAnimation sprite stay null, and entries with no prefab get the icon of drops[0].
		textureEstrutura = new Texture[bd.recursos.Length];
		for(int i = 0; i < bd.recursos.Length; i++) {
			if(bd.recursos[i].Prefab) {
				if(bd.recursos[i].Prefab.GetComponent<HitAnimation>() && bd.recursos[i].Prefab.GetComponent<HitAnimation>().PrefabSprite && bd.recursos[i].Prefab.GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpriteRenderer>()) {
					textureEstrutura[i] = Hud.SpritToTexture(bd.recursos[i].Prefab.GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpriteRenderer>().sprite);
				}
			} else {
				textureEstrutura[i] = Hud.SpritToTexture(bd.drops[0].icon);
			}
		}

		updateCraft();
	}
	public void ReplaceLinguagem() {
		textosString = Languagem.FindTexts("menu");
		textosStringInt = Languagem.FindTexts("interface");
		for(int i = 0; i < craft.Length; i++) {
			// Category names start at menu text 35, so the third category uses index 37 and the
			// list must hold at least 35 + craft.Length entries.
			craft[i].Nome = textosString[35+i];
		}
	}
	public void updateItensIventario() {
		// Sums quantities per drop id over all inventory slots, skipping slots with a negative ID.
		// For example, two slots holding 5 and 3 of drop 4 give ItensQuant[4] = 8.
		ItensQuant = new int[BancoDados.thisPrefab.GetComponent<BancoDados>().drops.Length];
		Inventario.Itens[] Itens = BancoDados.PlayerAtual.GetComponent<Inventario>().itens;
		for(int i = 0; i < Itens.Length; i++) {
			if(Itens[i].ID >= 0) {
				ItensQuant[Itens[i].ID]+=Itens[i].Quantidade;
			}
		}
		for(int j = 0; j < craft.Length; j++) {
			for(int k = 0; k < craft[j].slots.Length; k++) {
				if(craft[j].slots[k].conditionUnlock == string.Empty || craft[j].slots[k].conditionUnlock == " " || Configuration.UnlockAll)
					craft[j].slots[k].locked = false;
				else craft[j].slots[k].locked = PlayerPrefs.GetInt(SaveAndLoad.SlotSave+craft[j].slots[k].conditionUnlock) == craft[j].slots[k].conditionUnlockValue ? false : true;
			}
		}
	}
	/// <summary>
	/// Enters build mode for resource idBuild. With CobrarRecursos false, nothing is taken from the
	/// inventory, and that flag is also passed to gridAllShow.
	/// </summary>
	public static void AplicBuild(int idBuild , bool CobrarRecursos = true) {
		BancoDados.Recursos RecursosAtual = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[idBuild];
		CharacterController.idBuild = idBuild;
		// BuildScale is the side of the square footprint in grid cells. It comes from
		// CursorExtends, or is 1 without one.
		CharacterController.BuildScale = RecursosAtual.Prefab.GetComponent<CursorExtends>() ? RecursosAtual.Prefab.GetComponent<CursorExtends>().ScaleExtends : 1;
		BancoDados.thisPrefab.GetComponent<Cursor>().ghostIcon.GetComponent<SpriteRenderer>().sprite = RecursosAtual.Prefab.GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpriteRenderer>().sprite;
		// Resetting before adding positionSprite stops offsets from an earlier build from piling
		// up. Its x and y map to local x and z.
		BancoDados.thisPrefab.GetComponent<Cursor>().ghostIcon.transform.localPosition = Vector3.zero;
		if(RecursosAtual.Prefab.GetComponent<CursorExtends>()) {
			BancoDados.thisPrefab.GetComponent<Cursor>().ghostIcon.transform.localPosition += new Vector3(RecursosAtual.Prefab.GetComponent<CursorExtends>().positionSprite.x, 0, RecursosAtual.Prefab.GetComponent<CursorExtends>().positionSprite.y );
			if(RecursosAtual.Prefab.GetComponent<CursorExtends>().spriteGhost != null) {
				BancoDados.thisPrefab.GetComponent<Cursor>().ghostIcon.GetComponent<SpriteRenderer>().sprite = RecursosAtual.Prefab.GetComponent<CursorExtends>().spriteGhost;
			}
		}
		// Closes the requirement list on the Hud_Craft attached to thisPrefab.
		BancoDados.thisPrefab.GetComponent<Hud_Craft>().SelectionSubAba = -1;
		GeradorMapa.gridAllShow(CobrarRecursos);
		// The tab stays on 2, but OnGUI hides the panel while idBuild is above 0.
		Hud.menuSelection = 2;
		Inventario.Itens[] Itens = BancoDados.PlayerAtual.GetComponent<Inventario>().itens;
		BancoDados.Recursos.Drops[] dr = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[CharacterController.idBuild].drops;
		// Each drop is charged by its Quantidade.y as a negative pickup, so a cost of 3 calls
		// Recolheu(id, -3). dropItemBuild refunds the same amounts.
		for(int i = 0; i < dr.Length && CobrarRecursos != false; i++) {
			BancoDados.PlayerAtual.GetComponent<Inventario>().Recolheu(dr[i].ID, (int)-dr[i].Quantidade.y);
		}
		Hud.ControllerStatus();
	}
	void updateCraft() {
		for(int i = 0; i < craft.Length; i++) {
			for(int j = 0; j < craft[i].slots.Length; j++) {
				BancoDados.Recursos ItemAtual = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[craft[i].slots[j].Id];
				craft[i].slots[j].Nome = ItemAtual.nome;
				if(ItemAtual.Prefab) {
					craft[i].slots[j].Icon = ItemAtual.Prefab.GetComponent<HitAnimation>().PrefabSprite.GetComponent<SpriteRenderer>().sprite.texture;
				}
				for(int k = 0; k < craft[i].slots[j].resources.Length; k++) {
					BancoDados.Drops ItemDrop = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[craft[i].slots[j].resources[k].Id];
					craft[i].slots[j].resources[k].Nome = ItemDrop.nome;
					craft[i].slots[j].resources[k].Tipe= (int)ItemDrop.typeItem;
					if(ItemDrop.icon)
						craft[i].slots[j].resources[k].Icon = ItemDrop.icon.texture;
				}
			}
		}
	}
	/// <summary>
	/// Snapshots inventory textures and counts and reads the font. OnGUI draws text only once
	/// AtualAba is 2, which Update sets right after this call.
	/// </summary>
	void Load () {
		Inventario inventario = BancoDados.PlayerAtual.GetComponent<Inventario>();
		iconsIventario = new Texture[inventario.itens.Length];
		quantIventario = new int[inventario.itens.Length];
		font = BancoDados.thisPrefab.GetComponent<Hud>().AtualFont;
		for(int i = 0; i < iconsIventario.Length; i++) {
			iconsIventario[i] = inventario.itens[i].Texture;
			quantIventario[i] = inventario.itens[i].Quantidade;
		}
	}
	void Update () {
		// Load runs once per entry into tab 2, not every frame.
		if(AtualAba != Hud.menuSelection) {
			if(Hud.menuSelection == 2) {
				Load();
			}
			AtualAba = Hud.menuSelection;
		}
	}

	void OnGUI () {
		GUI.skin = guiSkin;
		GUI.color = Color.black;
		GUI.Label(new Rect(0, Screen.height - 30, 400, 30), DebugLog );
		GUI.color = Color.white;
		// The panel shows only on tab 2 while no build is armed.
		if(AtualAba == 2 && CharacterController.idBuild <= 0) {
			GUI.color = new Color(0,0,0,0.5f);
			GUI.DrawTexture( new Rect( Screen.width - 40 * ScaleGUI, 0, 40 * ScaleGUI , Screen.height ), icons[12] );

			float speed = 3;
			// Eases the scroll offset toward 12 units per category above the open one. With
			// ScaleGUI 10 and AbaSelection 2, the target is 240, which brings the open category to
			// the top.
			AnimationAba = Mathf.Lerp( AnimationAba, AbaSelection < 0 ? 0 : 12 * ScaleGUI * AbaSelection, Time.deltaTime * speed);
			// Slides the requirement box up to 30 units left of the slot list.
			MotionCraft = Mathf.Lerp(MotionCraft, SelectionSubAba > -1 ? 30 * ScaleGUI : 0, Time.deltaTime * speed);
			for(int i = 0; i < craft.Length; i++) {
				int subCount = AbaSelection < 0 ? 0 : craft[AbaSelection].slots.Length;
				// Rows sit 12 units apart, and categories below the open one move down 10 units
				// per slot, less the scroll. With ScaleGUI 10 and category 1 open with 4 slots,
				// row 3 sits at 50 + 360 + 400 - AnimationAba.
				Vector2 defPos = new Vector2( (Screen.width - (35) * ScaleGUI), 5 * ScaleGUI + (12 * ScaleGUI) * i + (i <= AbaSelection || AbaSelection < 0 ? 0 : subCount * 10 * ScaleGUI) - AnimationAba);
				GUI.color = craft[i].color;
				if(AbaSelection == i) GUI.Box(new Rect(defPos.x + ScaleGUI, defPos.y + 9 * ScaleGUI, 28 * ScaleGUI, 2 * ScaleGUI + (10 * ScaleGUI) * subCount), string.Empty);
				if(GUI.Button(new Rect(defPos.x, defPos.y, 30 * ScaleGUI, 10 * ScaleGUI), string.Empty)) {
					// Clicking the open category closes it. Clicking another opens it and clears
					// the slot choice.
					if(AbaSelection == i) AbaSelection = -1;
					else {
						AbaSelection = i;
						SelectionSubAba = -1;
					}
				}
				GUI.color = Color.white;
				Hud.DrawOutline( new Rect(defPos.x, defPos.y, 30 * ScaleGUI, 10 * ScaleGUI), craft[i].Nome, new GUIStyle(), TextAnchor.MiddleCenter, font, 5, Color.black, Color.white, 2);
				if(AbaSelection == i)
				for(int j = 0; j < subCount; j++) {
					Vector2 SubSlot = new Vector2(defPos.x + 3 * ScaleGUI, defPos.y + 12 * ScaleGUI + (10 * ScaleGUI) * j);
					GUI.color = craft[i].color;
					if(j == SelectionSubAba) {
						BancoDados.Recursos ItemConstruct = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[craft[i].slots[j].Id];
						int subsubCount = ItemConstruct.drops.Length;
						float subsubDist = 7 * ScaleGUI;
						// Centres the requirement rows on the slot row. With 3 drops and
						// subsubDist 7 units, the first row starts 7 units higher.
						Vector2 subsubdef = new Vector2(SubSlot.x - MotionCraft, SubSlot.y - subsubDist * (subsubCount - 1) / 2);
						GUI.Box( new Rect(subsubdef.x - ScaleGUI, subsubdef.y - ScaleGUI, 26 * ScaleGUI, (10 * ScaleGUI) + (subsubDist * (subsubCount - 1))), string.Empty);
						bool btnBuild = true;
						for(int k = 0; k < subsubCount; k++) {
							GUI.color = Color.white;
							BancoDados.Drops conteudoDrop = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[ItemConstruct.drops[k].ID];
							GUI.DrawTexture(new Rect(subsubdef.x, subsubdef.y + (subsubDist * k), 7 * ScaleGUI, 7 * ScaleGUI), conteudoDrop.icon.texture, ScaleMode.ScaleToFit);
							// Quantidade.y is the required amount, and any shortfall greys that
							// row and hides the build button.
							if(ItensQuant[ItemConstruct.drops[k].ID] < (int)ItemConstruct.drops[k].Quantidade.y) {
								GUI.color = Color.grey;
								btnBuild = false;
							}
							Hud.DrawOutline(new Rect(subsubdef.x + 9 * ScaleGUI, subsubdef.y + (subsubDist * k), 16 * ScaleGUI ,7 * ScaleGUI), conteudoDrop.nome, new GUIStyle(), TextAnchor.MiddleLeft, font, 3, Color.black, Color.white,  1.5f);
							Hud.DrawOutline(new Rect(subsubdef.x, subsubdef.y + (subsubDist * k), 7 * ScaleGUI ,7 * ScaleGUI), "[" + ItensQuant[ItemConstruct.drops[k].ID] + "/" + (int)ItemConstruct.drops[k].Quantidade.y + "]", new GUIStyle(), TextAnchor.MiddleRight, font, 2, Color.black, Color.white,  1);
						}
						// FreeCraft shows the button even when resources are short.
						if(Configuration.FreeCraft) {
							btnBuild = true;
						}
						if(btnBuild) {
							GUI.color = paleta[0];
							if(GUI.Button(new Rect(subsubdef.x + ScaleGUI, subsubdef.y + 10 * ScaleGUI + (subsubDist * (subsubCount - 1)), 22 * ScaleGUI, 8 * ScaleGUI), string.Empty)) {
								AplicBuild(craft[i].slots[j].Id);
							}
							GUI.color = Color.white;
							Hud.DrawOutline(new Rect(subsubdef.x + ScaleGUI, subsubdef.y + 10 * ScaleGUI + (subsubDist * (subsubCount - 1)), 22 * ScaleGUI, 8 * ScaleGUI), textosString[34], new GUIStyle(), TextAnchor.MiddleCenter, font, 3, Color.black, Color.white,  1);
						}
						
					}
					GUI.color = craft[i].color;
					if(GUI.Button(new Rect(SubSlot.x, SubSlot.y, 24 * ScaleGUI, 7 * ScaleGUI), string.Empty)) {
						// Switching slots restarts the slide-in. Refreshing ItensQuant before any
						// slot can be selected means the requirement rows always have counts to
						// read. A locked slot cannot be selected.
						if(SelectionSubAba != j) MotionCraft = 0;
						updateItensIventario();
						SelectionSubAba = craft[i].slots[j].locked ? -1 : j;
					}
					string NameStr = string.Empty;
					if(j < craft[i].slots.Length) {
						if(!craft[i].slots[j].locked ) {
							GUI.color = Color.white;
							if(j < craft[i].slots.Length && craft[i].slots[j].Icon) {
								// Draws the texture from textureEstrutura. Slots.Icon only decides
								// whether anything is drawn.
								GUI.DrawTexture( new Rect(SubSlot.x + ScaleGUI , SubSlot.y - ScaleGUI , 7 * ScaleGUI, 9 * ScaleGUI), textureEstrutura[craft[i].slots[j].Id], ScaleMode.ScaleToFit);
								NameStr = craft[i].slots[j].Nome;
							}
						} else {
							GUI.color = Color.white;
							Hud.DrawOutline(new Rect(SubSlot.x + ScaleGUI , SubSlot.y - ScaleGUI , 7 * ScaleGUI, 9 * ScaleGUI), "?", new GUIStyle(), TextAnchor.MiddleCenter, font, 5, Color.black, Color.white,  2.0f);
							NameStr = "???????????";
						}
					}

					Hud.DrawOutline(new Rect(SubSlot.x + (9 * ScaleGUI), SubSlot.y , 16 * ScaleGUI ,7 * ScaleGUI), NameStr, new GUIStyle(), TextAnchor.MiddleLeft, font, 3, Color.black, Color.white,  1.5f);
				}
			}
		} else AnimationAba = Screen.height;
		GUI.color = Color.white;
	}
	/// <summary>
	/// Checks every cell of the BuildScale by BuildScale footprint from positionChunk and stops at
	/// the first blocked one. A footprint passing the chunk edge fails. The grid is read as [y,
	/// UVScale-1-x], so with UVScale 16 and BuildScale 2, position (14,3) checks columns 1 and 0 on
	/// rows 3 and 4, while (15,3) fails because 15+1 is not below 16.
	/// </summary>
	public static bool PodeConstruir(GameObject chunkPrefab, Vector2 positionChunk) {
		bool Pode = true;
		if(CharacterController.BuildScale < 1) CharacterController.BuildScale = 1;
		for(int u = 0; u < CharacterController.BuildScale && Pode != false; u++) {
			for(int v = 0; v < CharacterController.BuildScale && Pode != false; v++) {
				if(positionChunk.x + (CharacterController.BuildScale -1) < GeradorMapa.UVScale && positionChunk.y + (CharacterController.BuildScale -1) < GeradorMapa.UVScale) {
					bool can = chunkPrefab.GetComponent<ConstructionGrid>().ConstruirPod [(int)(positionChunk.y + v), GeradorMapa.UVScale -1 - (int)(positionChunk.x + u)];
					if(!can) Pode = false;
				} else Pode = false;
			}
		}
		return Pode;
	}
	/// <summary>
	/// Maps the world position to a chunk and a cell and returns whether building is possible, for
	/// use as a preview. Placement or a refund happens only on a confirm press.
	/// </summary>
	public static bool CheckBuild(Vector3 position) {
		if(CharacterController.BuildScale < 1) CharacterController.BuildScale = 1;
		Vector2 gridPosition;
		Vector2 chunkPosition;
		CheckChunkPosition(out gridPosition, out chunkPosition, position);
		GameObject chunkPrefab = GeradorMapa.AreaConstruction[(int)gridPosition.y, (int)gridPosition.x];
		bool Pode = PodeConstruir(chunkPrefab, chunkPosition);
		if(Input.GetKeyDown(KeyCode.Joystick1Button0) || BancoDados.PlayerAtual.GetComponent<CharacterController>().JoystickButton[1].Pressed) {
			if(Pode) {
				GameObject GetInstante = chunkPrefab.GetComponent<GeradorRecursos>().SpawnPrefab(CharacterController.idBuild, -1);
				chunkPrefab.GetComponent<GeradorRecursos>().SetPrefabInMatrix(chunkPosition, CharacterController.idBuild, GetInstante);
				// Holding LeftShift with AbaGodMod keeps idBuild set, so the same structure can be
				// placed again.
				if(!Input.GetKey(KeyCode.LeftShift) || !Configuration.AbaGodMod) {
					CharacterController.idBuild = 0;
				}
			} else {
				// A blocked placement refunds the charged resources unless FreeCraft is on.
				if(!Configuration.FreeCraft) {
					dropItemBuild(position);
				}
			}
			chunkPrefab.GetComponent<ConstructionGrid>().construction(BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[CharacterController.idBuild].sobreAgua, true);

			Hud.ControllerStatus();
		}
		return Pode;
	}
	/// <summary>
	/// Spawns pickups at position in the amounts AplicBuild charged, then leaves build mode and
	/// resets the footprint to 1.
	/// </summary>
	public static void dropItemBuild(Vector3 position) {
		BancoDados.Recursos.Drops[] dr = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[CharacterController.idBuild].drops;
		for(int i = 0; i < dr.Length; i++) {
			DropItem.New(dr[i].ID, (int)dr[i].Quantidade.y, position, 0, Vector3.zero);
		}
		CharacterController.idBuild = 0;
		CharacterController.BuildScale = 1;
	}
}
