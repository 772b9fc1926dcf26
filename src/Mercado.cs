/*
 * Runs a shop panel attached to an object. Start pulls HUD assets and coin icons from shared
 * singletons and fills the offers. Update counts down the refresh timer and marks the shop active
 * while the current player's interfaceInteraction points at this object, and OnGUI draws the panel
 * only while that holds. When the timer runs out, the offers are rerolled from the item table. Buy
 * charges coins and spawns the selected item as a DropItem at the shop, and Sell turns a bag slot
 * into coins at the item's base value.
 */
using UnityEngine;

public class Mercado : MonoBehaviour {
	
	[System.Serializable]
	public class Venda{
		public int id;
		public string nome;
		public Texture icon;
		public int preco;
	}

	public bool active;
	[HideInInspector]
	public Texture icon;
	private Texture[] CoinIcon = new Texture[2];
	private Font font;
	private GUISkin guiSkin; 
	private int bagSize;
	private Color32[] ColorPaleta;
	private Texture[] icons;
	private float ScaleGUI;
	public Venda[] venda;
	/// <summary>
	/// Seconds left until the offers renew. Update counts it down, and UpdateMercado resets it to
	/// 300 after rerolling.
	/// </summary>
	public float reflexTime;
	/// <summary>
	/// Index of the highlighted offer. OnGUI sets it to -1 on every pass while the panel is closed.
	/// </summary>
	private int selectionItem;
	private float animationTemp;
	[HideInInspector]
	public Rect sellbox;
	private Hud_Inventario invHud;
	// Use this for initialization
	void Start () {
		//Hud
		invHud = BancoDados.thisPrefab.GetComponent<Hud_Inventario>();
		Hud HudPrefab = BancoDados.thisPrefab.GetComponent<Hud>();
		icons = HudPrefab.iconsHud;
		ScaleGUI = Hud.scaleGui;
		guiSkin = Hud.guiSkin;
		font = Hud.font;
		CoinIcon[0] = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[36].icon.texture;
		CoinIcon[1] = HudPrefab.iconsHud [13];
		ColorPaleta = Hud.PaletaCores;
		icon = GetComponent<HitAnimation> ().Pivot.GetComponent<SpriteRenderer> ().sprite.texture;
		UpdateMercado ();
	}

	void UpdateMercado(){
		BancoDados bd = BancoDados.thisPrefab.GetComponent<BancoDados>();
		for (int mont = 0; mont < venda.Length; mont++) {
			int cont = 0;
			// A slot is rerolled when the timer has run out or when it holds no valid id.
			// Otherwise it keeps its id, and only its name, icon and price are refreshed from the
			// table.
			if (GetComponent<Mercado> ().reflexTime <= 0 || venda [mont].id <= 0) {
				bool fim = true;
				// Makes up to 500 random tries for an item that is not a weapon or equipment, has
				// a positive value, is not item 36 and is not already one of the first three
				// offers. Random.Range with ints excludes the upper bound, so index 0 is never
				// drawn. If every try fails, cont stays 0 and the slot takes table entry 0.
				for (int vzs = 0; vzs < 500 && fim != false; vzs++) {
					int rand = Random.Range (1, bd.drops.Length);
					if (bd.drops [rand].typeItem != BancoDados.Drops.TypeItem.Arma && bd.drops [rand].typeItem != BancoDados.Drops.TypeItem.Equipamento && bd.drops [rand].valor > 0 && rand != 36 && rand != venda [0].id && rand != venda [1].id && rand != venda [2].id) {
						cont = rand;
						fim = false;
					}
				}
			} else {
				cont = venda [mont].id;
			}
			venda [mont].icon = bd.drops [cont].icon.texture;
			venda [mont].nome = bd.drops [cont].nome;
			venda [mont].id = cont;
			// For example, an item with valor 5 is offered for 20 coins.
			venda [mont].preco = bd.drops [cont].valor * 4;
		}
		// The timer resets after all the offers were rerolled, so they renew once every 300 s.
		if (reflexTime <= 0) {
			reflexTime = 300;
		}
	}

	void Update(){
		reflexTime -= Time.deltaTime * 1;
		// UpdateMercado rerolls all slots here and resets the timer, so this branch runs once per
		// period.
		if (reflexTime<0) {
			UpdateMercado ();
		}
		// Active is recomputed every frame from the player's current interaction target.
		active = BancoDados.PlayerAtual.GetComponent<CharacterController> ().interfaceInteraction == gameObject;
	}

	void OnGUI () {
		if (active) {
			// Leaving menu 1 closes the shop. Clearing interfaceInteraction keeps the next Update
			// from marking it active again.
			if (Hud.menuSelection != 1) {
				active = false;
				BancoDados.PlayerAtual.GetComponent<CharacterController> ().interfaceInteraction = null;
			}
			//render
			GUI.skin = guiSkin;
			float SizeBox = 10 * ScaleGUI;
			float Space = 2 * ScaleGUI;
			animationTemp += Time.deltaTime * 1;
			int[] GridItens = {6,5};
			// This is a 6 by 5 grid of boxes, 10 * ScaleGUI wide, with gaps of 2 * ScaleGUI. Only
			// its height is used, to center the panel vertically. With ScaleGUI 2 the height is
			// 5*20 + 4*4 = 116.
			Vector2 CraftGrid = new Vector2 (SizeBox * GridItens [0] + (GridItens [0] - 1) * ScaleGUI*2, SizeBox * GridItens [1] + (GridItens [1] - 1) * ScaleGUI*2);
			CharacterController PlayerCC = BancoDados.PlayerAtual.GetComponent<CharacterController> ();
			Vector2 realPosition = new Vector2 (Screen.width / 2+ScaleGUI*5, Screen.height / 2 - CraftGrid [1] / 2);
			Vector2 realBoardSize = new Vector2 (ScaleGUI*40, ScaleGUI*30);
			GUI.color = ColorPaleta [0];
			GUI.Box (new Rect (realPosition.x,realPosition.y,realBoardSize.x,realBoardSize.y), "");
			GUI.color = Color.white;
			int cont = 0;
			// Draws one row of three offer slots. cont runs from 0 to 2 and indexes venda, so
			// venda needs at least three entries.
			for (int y = 0; y < 1; y++) {
				for (int x = 0; x < 3; x++) {	
					GUI.color = Color.clear;
					// The button is drawn with a clear color, so it only catches the click, and
					// the slot texture is drawn over it.
					if (GUI.Button (new Rect (realPosition.x+(SizeBox+Space)*x+ScaleGUI*3,realPosition.y+ScaleGUI*3+(SizeBox+Space)*y, SizeBox ,SizeBox),"")) {
						selectionItem = cont;
					}
					GUI.color = Color.white;
					GUI.DrawTexture (new Rect (realPosition.x+(SizeBox+Space)*x+ScaleGUI*3,realPosition.y+ScaleGUI*3+(SizeBox+Space)*y, SizeBox ,SizeBox), icons[11]);
					if (selectionItem==cont) {
						// Draws four corner pieces around the selected slot. The negative widths
						// and heights mirror the texture, and the offset of |cos(t)| * ScaleGUI
						// makes them pulse outward and back.
						float fim = Mathf.Abs (Mathf.Cos (animationTemp)) * ScaleGUI;
						GUI.DrawTexture (new Rect (realPosition.x+ScaleGUI*3+(SizeBox+Space)*x+SizeBox/2-fim,realPosition.y+ScaleGUI*3+(SizeBox+Space)*y+SizeBox/2-fim, -SizeBox/2 ,-SizeBox/2), icons[1]);
						GUI.DrawTexture (new Rect (realPosition.x+ScaleGUI*3+(SizeBox+Space)*x+SizeBox/2+fim,realPosition.y+ScaleGUI*3+(SizeBox+Space)*y+SizeBox/2-fim, SizeBox/2 ,-SizeBox/2), icons[1]);
						GUI.DrawTexture (new Rect (realPosition.x+ScaleGUI*3+(SizeBox+Space)*x+SizeBox/2-fim,realPosition.y+ScaleGUI*3+(SizeBox+Space)*y+SizeBox/2+fim, -SizeBox/2 ,SizeBox/2), icons[1]);
						GUI.DrawTexture (new Rect (realPosition.x+ScaleGUI*3+(SizeBox+Space)*x+SizeBox/2+fim,realPosition.y+ScaleGUI*3+(SizeBox+Space)*y+SizeBox/2+fim, SizeBox/2 ,SizeBox/2), icons[1]);
					}
					GUI.DrawTexture (new Rect (realPosition.x+(SizeBox+Space)*x+ScaleGUI*3+ScaleGUI,realPosition.y+ScaleGUI*3+(SizeBox+Space)*y+ScaleGUI,SizeBox-ScaleGUI*2,SizeBox-ScaleGUI*2), venda[cont].icon);
					Hud.DrawOutline(new Rect (realPosition.x+(SizeBox+Space)*x,realPosition.y+ScaleGUI*2.5f+(SizeBox+Space)*y,SizeBox,SizeBox),""+venda[cont].preco,new GUIStyle(),TextAnchor.LowerLeft,font,4,Color.black,Color.white,1.5f,true);
					GUI.DrawTexture (new Rect (realPosition.x+SizeBox+(SizeBox+Space)*x+ScaleGUI*0.5f, realPosition.y+SizeBox+(SizeBox+Space)*y-ScaleGUI,ScaleGUI*3,ScaleGUI*3), CoinIcon[1]);
					cont++;
				}
			}
			// Buying is allowed when an offer is selected and the player's coins cover its price,
			// or when FreeCraft is on.
			bool buyButton = selectionItem >= 0 && (venda[selectionItem].preco<=BancoDados.PlayerAtual.GetComponent<Inventario>().Coin||Configuration.FreeCraft);
			GUI.DrawTexture (new Rect(realPosition.x,realPosition.y+realBoardSize.y-ScaleGUI*10,realBoardSize.x,realBoardSize.y+ScaleGUI*10),icon,ScaleMode.ScaleToFit);
			// The button tint shows whether the purchase is possible.
			GUI.color = (!buyButton)?ColorPaleta[1]:ColorPaleta[2];
			if(GUI.Button (new Rect (realPosition.x+ScaleGUI*3,realPosition.y+ScaleGUI*3+(SizeBox+Space),SizeBox*3+ScaleGUI*4,SizeBox+ScaleGUI), "")){
				if (buyButton) {
					Buy (cont);
				}
			}
			GUI.color = Color.white;
			// The sell hint is the default. A held bag item replaces it with a sale preview, and
			// any selected offer overrides both because its check runs last.
			string AuxDescricao = "Araste aqui\npara vender";
			if (invHud.BagSelection >= 0) {
				Inventario PCInventario = BancoDados.PlayerAtual.GetComponent<Inventario>();
				// The preview appears only while a non-empty bag slot has been held for more than
				// 0.25 s.
				if (PCInventario.itens [invHud.BagSelection].ID > 0 && invHud.mousePressTime>0.25f) {
					if (!BancoDados.thisPrefab.GetComponent<BancoDados>().drops [PCInventario.itens [invHud.BagSelection].ID].NoDrop) {
						AuxDescricao = "Vender " + BancoDados.thisPrefab.GetComponent<BancoDados>().drops [PCInventario.itens [invHud.BagSelection].ID].nome + "\n";
						// The sale value is valor times the stack size. For example, valor 3 for
						// 10 units shows 30, against a buy price of 12 for a single unit.
						AuxDescricao += "por " + BancoDados.thisPrefab.GetComponent<BancoDados>().drops [PCInventario.itens [invHud.BagSelection].ID].valor * PCInventario.itens [invHud.BagSelection].Quantidade;
					} else {
						AuxDescricao = "Nao e possivel vender\n" + BancoDados.thisPrefab.GetComponent<BancoDados>().drops [PCInventario.itens [invHud.BagSelection].ID].nome;
					}
				}
			} 
			if (selectionItem >= 0) {
				AuxDescricao = "Comprar\n" + venda[selectionItem].nome;
			}
			// This is the same rectangle as the buy button, so one area serves both buying and
			// selling.
			sellbox = new Rect (realPosition.x+ScaleGUI*3,realPosition.y+ScaleGUI*3+(SizeBox+Space),SizeBox*3+ScaleGUI*4,SizeBox+ScaleGUI);
			Hud.DrawOutline (sellbox,AuxDescricao, new GUIStyle (), TextAnchor.MiddleCenter, font, 4.5f, Color.black, Color.white, 1.5f, true);
			Hud.DrawOutline(new Rect (realPosition.x,realPosition.y+realBoardSize.y-ScaleGUI*5,realBoardSize.x,realBoardSize.y+ScaleGUI*10),"Novidades em\n" + ControllerGame.convertTime (reflexTime), new GUIStyle (),TextAnchor.LowerCenter, font, 6,Color.black,Color.white,1.5f,true);
		} else {
			selectionItem = -1;
		}
	}

	/// <summary>
	/// Charges the price of the offer at selectionItem unless FreeCraft is set. It then spawns one
	/// unit as a DropItem at the shop, with no delay or extra motion, for the player to pick up.
	/// </summary>
	void Buy(int cont){
		if (!Configuration.FreeCraft) {
			BancoDados.PlayerAtual.GetComponent<Inventario> ().Coin -= venda [selectionItem].preco;
		}
		DropItem.New(venda[selectionItem].id,1, transform.position,0,Vector3.zero);
	}

	/// <summary>
	/// cont is a bag slot index. Items flagged NoDrop are refused and leave the slot unchanged.
	/// Otherwise the coins gained equal valor times quantity, and the slot is emptied.
	/// </summary>
	public void Sell (int cont) {
		Inventario PCInventario = BancoDados.PlayerAtual.GetComponent<Inventario>();
		if (!BancoDados.thisPrefab.GetComponent<BancoDados>().drops [PCInventario.itens [cont].ID].NoDrop) {
			PCInventario.Coin += BancoDados.thisPrefab.GetComponent<BancoDados>().drops [PCInventario.itens [cont].ID].valor * PCInventario.itens [cont].Quantidade;
			PCInventario.itens [cont].ID = 0;
			PCInventario.itens [cont].Quantidade = 0;
		}
	}
}
