/*
 * Draws the player's bag as a grid with Unity's immediate-mode GUI while Hud.menuSelection is 1,
 * and handles hover selection, dragging, swapping, dropping and selling of stacks. Update copies
 * Hud.menuSelection into AtualAba and calls Load on entering menu 1; Load snapshots the icon and
 * quantity of each Inventario item into parallel arrays. OnGUI draws from that snapshot but writes
 * swaps and drops straight into Inventario.itens, then calls Load again so the snapshot matches.
 * BagSelection holds the chosen slot (-1 for none), and mousePressTime, which grows while the left
 * button is held, separates a hover-select from a drag lasting over 0.25 seconds.
 */
using UnityEngine;

public class Hud_Inventario : MonoBehaviour
{
	/// <summary>
	/// Needs a Hud component on the same GameObject and BancoDados.thisPrefab already set.
	/// CoinIcon[0] is drawn as the 10-unit coin counter icon and CoinIcon[1] as the small icon
	/// beside item prices.
	/// </summary>
	private void Start()
	{
		this.icons = base.GetComponent<Hud>().iconsHud;
		this.ScaleGUI = Hud.scaleGui;
		this.guiSkin = Hud.guiSkin;
		this.font = Hud.font;
		this.CoinIcon[0] = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[36].icon.texture;
		this.CoinIcon[1] = base.GetComponent<Hud>().iconsHud[13];
		this.ColorPaleta = Hud.PaletaCores;
	}

	/// <summary>
	/// OnGUI reads entries 24 to 33 of the "menu" table, so that table needs at least 34 strings.
	/// </summary>
	public void ReplaceLinguagem()
	{
		this.textosString = Languagem.FindTexts("menu");
		this.textosStringInt = Languagem.FindTexts("interface");
	}

	/// <summary>
	/// The arrays are rebuilt at the length of Inventario.itens on every call, so this must run
	/// again after any item change or OnGUI draws stale icons and counts.
	/// </summary>
	public void Load()
	{
		Inventario inventario = BancoDados.PlayerAtual.GetComponent<Inventario>();
		this.iconsIventario = new Texture[inventario.itens.Length];
		this.quantIventario = new int[inventario.itens.Length];
		int i;
		for (i = 0; i < this.iconsIventario.Length; i++)
		{
			this.iconsIventario[i] = inventario.itens[i].Texture;
			this.quantIventario[i] = inventario.itens[i].Quantidade;
		}
		this.bagSize = BancoDados.PlayerAtual.GetComponent<Inventario>().IventarioTamanho;
		GameObject interfaceInteraction = BancoDados.PlayerAtual.GetComponent<CharacterController>().interfaceInteraction;
		// An interaction target without a Mercado is cleared. One with a Mercado is kept, so the
		// sell step in OnGUI can still reach it.
		if (interfaceInteraction && !interfaceInteraction.GetComponent<Mercado>())
		{
			BancoDados.PlayerAtual.GetComponent<CharacterController>().interfaceInteraction = null;
		}
	}

	/// <summary>
	/// Load runs only when menuSelection changes to 1, and AtualAba becomes 1 only after that call,
	/// so OnGUI, which tests AtualAba, never draws before the arrays are filled. animationTemp
	/// grows by one per second whether or not the bag is open and drives the selection pulse.
	/// </summary>
	public void Update()
	{
		if (this.AtualAba != Hud.menuSelection)
		{
			if (Hud.menuSelection == 1)
			{
				this.Load();
			}
			this.AtualAba = Hud.menuSelection;
		}
		this.animationTemp += Time.deltaTime * 1f;
	}

	private void OnGUI()
	{
		GUI.skin = this.guiSkin;
		GUI.color = Color.white;
		if (this.AtualAba == 1)
		{
			GUI.DrawTexture(new Rect(this.ScaleGUI, Screen.height - 11f * this.ScaleGUI, 10f * this.ScaleGUI, 10f * this.ScaleGUI), this.CoinIcon[0]);
			Hud.DrawOutline(new Rect(this.ScaleGUI + 11f * this.ScaleGUI, Screen.height - 11f * this.ScaleGUI, 30f * this.ScaleGUI, 10f * this.ScaleGUI), string.Empty + BancoDados.PlayerAtual.GetComponent<Inventario>().Coin, new GUIStyle(), TextAnchor.MiddleLeft, this.font, 7f, Color.black, Color.white, 1.5f, true);
			float tamanhoCelula = 10f * this.ScaleGUI;
			float espaco = 2f * this.ScaleGUI;
			GameObject interfaceInteraction = BancoDados.PlayerAtual.GetComponent<CharacterController>().interfaceInteraction;
			// grade holds columns then rows: 6 by 5, so at most 30 slots are drawn. Slots past
			// IventarioTamanho hit the break below, and every later row breaks at once too,
			// leaving the rest of the grid empty.
			int[] grade = new int[]
			{
				6,
				5
			};
			// The grid size is whole cells plus two-unit gaps between them. Example with ScaleGUI
			// 1: 6 * 10 + 5 * 2 = 70 wide and 5 * 10 + 4 * 2 = 58 tall.
			Vector2 tamanhoGrade = new Vector2(tamanhoCelula * grade[0] + (grade[0] - 1) * this.ScaleGUI * 2f, tamanhoCelula * grade[1] + (grade[1] - 1) * this.ScaleGUI * 2f);
			// The grid's right edge sits at the screen centre and the grid is centred vertically;
			// the info panel goes to the right of the centre.
			Vector2 posicao = new Vector2(Screen.width / 2 - tamanhoGrade.x, Screen.height / 2 - tamanhoGrade.y / 2f);
			GUI.color = new Color(0.1f, 0.1f, 0.1f, 0.5f);
			GUI.Box(new Rect(posicao.x - 2f * this.ScaleGUI, posicao.y - 2f * this.ScaleGUI, tamanhoGrade.x + 4f * this.ScaleGUI, tamanhoGrade.y + 4f * this.ScaleGUI), string.Empty);
			GUI.color = Color.white;
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			// Dropping happens when no interaction is open and the left button is released after a
			// hold of over 0.25 seconds, with testBox on the framed grid returning true. By the
			// inverted result described below, that means the cursor is outside the grid. The
			// whole selected stack is then spawned at the player, unless its drop entry has NoDrop
			// set. This lookup uses a BancoDados on this GameObject.
			if (interfaceInteraction == null && Input.GetKeyUp(KeyCode.Mouse0) && this.mousePressTime > 0.25f && Cursor.testBox(new Rect(posicao.x - 2f * this.ScaleGUI, posicao.y - 2f * this.ScaleGUI, tamanhoGrade.x + 4f * this.ScaleGUI, tamanhoGrade.y + 4f * this.ScaleGUI), TextAnchor.UpperLeft, false) && this.BagSelection >= 0 && !base.GetComponent<BancoDados>().drops[BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID].NoDrop)
			{
				DropItem.New(BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID, BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].Quantidade, BancoDados.PlayerAtual.transform.position, 10f, Vector3.zero);
				// The slot is cleared to ID 0 and quantity 0 before Load, so the snapshot shows it
				// empty and the ID > 0 check below treats it as free.
				BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID = 0;
				BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].Quantidade = 0;
				this.BagSelection = -1;
				this.Load();
				BancoDados.PlayerAtual.GetComponent<CharacterController>().UpdateIventario(BancoDados.PlayerAtual.GetComponent<Inventario>().SelectItem);
			}
			int iventarioTamanho = BancoDados.PlayerAtual.GetComponent<Inventario>().IventarioTamanho;
			// i is the slot index, walking the grid row by row: slot = row * 6 + column, so row 1,
			// column 2 is slot 8.
			int i = 0;
			int j = 0;
			while (j < grade[1])
			{
				for (int k = 0; k < grade[0]; k++)
				{
					if (i >= iventarioTamanho)
					{
						break;
					}
					GUI.color = Color.clear;
					// Cursor.testBox returns false while the cursor is over the rect, so selection
					// and drop both trigger on the negation. Hovering before the hold passes 0.25s
					// sets the selection, so it locks once a drag begins.
					if (!Cursor.testBox(new Rect(posicao.x + (tamanhoCelula + espaco) * k, posicao.y + (tamanhoCelula + espaco) * j, tamanhoCelula, tamanhoCelula), TextAnchor.UpperLeft, false) && this.mousePressTime < 0.25f)
					{
						this.BagSelection = i;
					}
					GUI.color = Color.white;
					GUI.DrawTexture(new Rect(posicao.x + (tamanhoCelula + espaco) * k, posicao.y + (tamanhoCelula + espaco) * j, tamanhoCelula, tamanhoCelula), this.icons[11]);
					if (Input.GetKeyUp(KeyCode.Mouse0) && this.mousePressTime > 0.25f && !Cursor.testBox(new Rect(posicao.x + (tamanhoCelula + espaco) * k, posicao.y + (tamanhoCelula + espaco) * j, tamanhoCelula, tamanhoCelula), TextAnchor.UpperLeft, false))
					{
						// Releasing a drag over another cell swaps the ID and quantity of both
						// slots. Releasing over the same cell, or with no cell picked, only clears
						// the selection.
						if (this.BagSelection != i && this.BagSelection >= 0)
						{
							Inventario inventario = BancoDados.PlayerAtual.GetComponent<Inventario>();
							int id = inventario.itens[i].ID;
							int quantidade = inventario.itens[i].Quantidade;
							inventario.itens[i].ID = inventario.itens[this.BagSelection].ID;
							inventario.itens[i].Quantidade = inventario.itens[this.BagSelection].Quantidade;
							inventario.itens[this.BagSelection].ID = id;
							inventario.itens[this.BagSelection].Quantidade = quantidade;
							inventario.UpdateIventario();
							this.Load();
						}
						this.BagSelection = -1;
					}
					if (this.BagSelection == i)
					{
						// pulso swings between 0 and one unit as the absolute cosine of the
						// running time, with a period of about 3.14 seconds. Each icons[1] copy
						// starts at the cell centre, moved out by pulso toward one corner. A
						// negative width or height makes its rect reach left or up from that
						// point, so the four copies cover the four quarters of the cell.
						float pulso = Mathf.Abs(Mathf.Cos(this.animationTemp)) * this.ScaleGUI;
						GUI.DrawTexture(new Rect(posicao.x + (tamanhoCelula + espaco) * k + tamanhoCelula / 2f - pulso, posicao.y + (tamanhoCelula + espaco) * j + tamanhoCelula / 2f - pulso, -tamanhoCelula / 2f, -tamanhoCelula / 2f), this.icons[1]);
						GUI.DrawTexture(new Rect(posicao.x + (tamanhoCelula + espaco) * k + tamanhoCelula / 2f + pulso, posicao.y + (tamanhoCelula + espaco) * j + tamanhoCelula / 2f - pulso, tamanhoCelula / 2f, -tamanhoCelula / 2f), this.icons[1]);
						GUI.DrawTexture(new Rect(posicao.x + (tamanhoCelula + espaco) * k + tamanhoCelula / 2f - pulso, posicao.y + (tamanhoCelula + espaco) * j + tamanhoCelula / 2f + pulso, -tamanhoCelula / 2f, tamanhoCelula / 2f), this.icons[1]);
						GUI.DrawTexture(new Rect(posicao.x + (tamanhoCelula + espaco) * k + tamanhoCelula / 2f + pulso, posicao.y + (tamanhoCelula + espaco) * j + tamanhoCelula / 2f + pulso, tamanhoCelula / 2f, tamanhoCelula / 2f), this.icons[1]);
					}
					// An empty stack draws only the cell background. The icon is inset 1.5 units
					// per side, and the count (for example "x12") appears only when there is more
					// than one item.
					if (this.quantIventario[i] > 0)
					{
						Vector2 posicaoIcone = new Vector2(posicao.x + (tamanhoCelula + espaco) * k + this.ScaleGUI * 1.5f, posicao.y + (tamanhoCelula + espaco) * j + this.ScaleGUI * 1.5f);
						GUI.DrawTexture(new Rect(posicaoIcone.x, posicaoIcone.y, tamanhoCelula - this.ScaleGUI * 3f, tamanhoCelula - this.ScaleGUI * 3f), this.iconsIventario[i]);
						if (this.quantIventario[i] > 1)
						{
							Hud.DrawOutline(new Rect(posicaoIcone.x + 8f * this.ScaleGUI, posicaoIcone.y + 6.5f * this.ScaleGUI, this.ScaleGUI, this.ScaleGUI), "x" + this.quantIventario[i], new GUIStyle(), TextAnchor.LowerRight, this.font, 5f, Color.black, Color.white, 1.5f, true);
						}
					}
					i++;
				}
				j++;
			}
			posicao = new Vector2(Screen.width / 2 + 5f * this.ScaleGUI, Screen.height / 2 - tamanhoGrade.y / 2f);
			Vector2 tamanhoInfo = new Vector2(this.ScaleGUI * 40f, this.ScaleGUI * 30f);
			if (interfaceInteraction == null)
			{
				// iconsHud[3] is shown while a slot is selected and iconsHud[2] otherwise, one
				// info-box height below the panel top.
				GUI.DrawTexture(new Rect(posicao.x, posicao.y + tamanhoInfo.y, tamanhoInfo.x, tamanhoInfo.y), base.GetComponent<Hud>().iconsHud[(this.BagSelection >= 0) ? 3 : 2], ScaleMode.ScaleToFit);
			}
			if (this.BagSelection >= 0 && interfaceInteraction == null)
			{
				// ID 0 marks an empty slot, so selecting one is undone in the same pass and no
				// info box is drawn.
				if (BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID > 0)
				{
					BancoDados.Drops drops = base.GetComponent<BancoDados>().drops[BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID];
					// tipos is indexed by the integer value of drops.typeItem, so that value must
					// stay within 0 to 4.
					string[] tipos = new string[]
					{
						"[ " + this.textosString[24] + " ]",
						"[ " + this.textosString[25] + " ]",
						"[ " + this.textosString[26] + " ]",
						"[ " + this.textosString[27] + " ]",
						"[ " + this.textosString[28] + " ]"
					};
					// linha counts the optional stat lines starting from -1, and each line present
					// moves it down by 5 units. Example: an item with a value and damage ends at
					// linha 1, so the next pass draws a box 30 + 5 units tall. An item with
					// neither ends at -1, which gives a box 25 units tall.
					int linha = -1;
					GUI.color = this.ColorPaleta[0];
					// The box height uses AlturaBoxInfo from the previous frame, because the last
					// line index linha is only known after the lines are drawn. So the box can be
					// one frame late in resizing.
					GUI.Box(new Rect(posicao.x, posicao.y, tamanhoInfo.x, tamanhoInfo.y + this.ScaleGUI * 5f * this.AlturaBoxInfo), string.Empty);
					GUI.color = Color.white;
					GUI.DrawTexture(new Rect(posicao.x + this.ScaleGUI * 3f, posicao.y + this.ScaleGUI * 3f, this.ScaleGUI * 10f, this.ScaleGUI * 10f), this.iconsIventario[this.BagSelection]);
					Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 15f, posicao.y + this.ScaleGUI * 3f, tamanhoInfo.x - this.ScaleGUI * 18f, this.ScaleGUI * 10f), drops.nome, new GUIStyle(), TextAnchor.MiddleLeft, this.font, 5f, Color.black, Color.white, 1.5f, true);
					Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 3f, posicao.y + this.ScaleGUI * 13f, tamanhoInfo.x - this.ScaleGUI * 6f, this.ScaleGUI * 8f), tipos[(int)drops.typeItem], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, Color.white, 1.5f, true);
					if (drops.valor > 0)
					{
						linha++;
						GUI.DrawTexture(new Rect(posicao.x + this.ScaleGUI * 29f - this.ScaleGUI * 3.5f / 2f, posicao.y + this.ScaleGUI * 22f + this.ScaleGUI * 5f * linha, this.ScaleGUI * 3.25f, this.ScaleGUI * 3.25f), this.CoinIcon[1]);
						// A value under 1000, under 100 and under 10 each adds one leading space,
						// padding the number toward four characters: a value of 7 gets three
						// spaces and 250 gets one.
						Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 3f - this.ScaleGUI * 3.5f / 2f, posicao.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * linha, tamanhoInfo.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), this.textosString[29] + ": " + (drops.valor >= 1000 ? string.Empty : " ") + (drops.valor >= 100 ? string.Empty : " ") + (drops.valor >= 10 ? string.Empty : " ") + drops.valor, new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, Color.white, 1.5f, true);
					}
					if (drops.StatusItens.dano > 0f)
					{
						linha++;
						Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 3f, posicao.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * linha, tamanhoInfo.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), drops.StatusItens.dano + " " + this.textosString[30], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, this.ColorPaleta[2], 1.5f, true);
					}
					if (drops.StatusItens.reparo > 0f)
					{
						linha++;
						Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 3f, posicao.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * linha, tamanhoInfo.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), drops.StatusItens.reparo + " " + this.textosString[31], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, this.ColorPaleta[2], 1.5f, true);
					}
					if (drops.StatusItens.fomeRestore > 0f)
					{
						linha++;
						Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 3f, posicao.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * linha, tamanhoInfo.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), "+" + drops.StatusItens.fomeRestore + " " + this.textosString[32], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, this.ColorPaleta[2], 1.5f, true);
					}
					if (drops.StatusItens.vidaRestore > 0)
					{
						linha++;
						Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 3f, posicao.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * linha, tamanhoInfo.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), "+" + drops.StatusItens.vidaRestore + " " + this.textosString[33], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, this.ColorPaleta[2], 1.5f, true);
					}
					this.AlturaBoxInfo = linha;
					linha++;
				}
				else
				{
					this.BagSelection = -1;
				}
			}
			if (Input.GetKey(KeyCode.Mouse0))
			{
				this.mousePressTime += Time.deltaTime * 1f;
			}
			else
			{
				// Selling happens when the release ends a hold of over one second, a Mercado
				// interaction is open, and testBox on its sellbox returns false, which means the
				// cursor is inside it. The slot is then sold, the selection cleared and the
				// snapshot reloaded.
				if (this.mousePressTime > 1f && interfaceInteraction && interfaceInteraction.GetComponent<Mercado>() && !Cursor.testBox(interfaceInteraction.GetComponent<Mercado>().sellbox, TextAnchor.UpperLeft, false))
				{
					interfaceInteraction.GetComponent<Mercado>().Sell(this.BagSelection);
					this.BagSelection = -1;
					BancoDados.PlayerAtual.GetComponent<Inventario>().UpdateIventario();
					this.Load();
				}
				// This reset runs in the same pass as the release handling above. Later GUI events
				// in the same frame, where Input.GetKeyUp still reports the release, therefore
				// fail the hold-time checks and do not repeat a drop, swap or sell.
				this.mousePressTime = 0f;
			}
			if (this.mousePressTime > 0.25f && this.BagSelection < this.iconsIventario.Length && this.BagSelection >= 0)
			{
				// The dragged icon follows the cursor, with its top-left corner two scaled units
				// up and left of the mouse point (10 / 5 = 2). mouse is already converted to GUI
				// coordinates, where y grows downward.
				GUI.DrawTexture(new Rect(mouse.x - this.ScaleGUI * 10f / 5f, mouse.y - this.ScaleGUI * 10f / 5f, this.ScaleGUI * 10f, this.ScaleGUI * 10f), this.iconsIventario[this.BagSelection]);
			}
		}
	}

	private float ScaleGUI;

	private Texture[] icons;

	private Texture[] iconsIventario;

	private int[] quantIventario;

	private int AtualAba;

	private Font font;

	private GUISkin guiSkin;

	private int bagSize;

	[HideInInspector]
	public int BagSelection;

	private Color32[] ColorPaleta;

	private int AlturaBoxInfo;

	private Texture[] CoinIcon = new Texture[2];

	private float animationTemp;

	[HideInInspector]
	public float mousePressTime;

	private string[] textosString;

	private string[] textosStringInt;
}
