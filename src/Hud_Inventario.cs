using UnityEngine;

public class Hud_Inventario : MonoBehaviour
{
	private void Start()
	{
		Hud component = base.GetComponent<Hud>();
		this.icons = component.iconsHud;
		this.ScaleGUI = Hud.scaleGui;
		this.guiSkin = Hud.guiSkin;
		this.font = Hud.font;
		this.CoinIcon[0] = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[36].icon.texture;
		this.CoinIcon[1] = base.GetComponent<Hud>().iconsHud[13];
		this.ColorPaleta = Hud.PaletaCores;
	}

	public void ReplaceLinguagem()
	{
		this.textosString = Languagem.FindTexts("menu");
		this.textosStringInt = Languagem.FindTexts("interface");
	}

	public void Load()
	{
		// Snapshots the icons and counts so OnGUI does not query the inventory per slot. Call this
		// again after any change to itens, or the grid shows stale data.
		Inventario component = BancoDados.PlayerAtual.GetComponent<Inventario>();
		this.iconsIventario = new Texture[component.itens.Length];
		this.quantIventario = new int[component.itens.Length];
		int i;
		for (i = 0; i < this.iconsIventario.Length; i++)
		{
			this.iconsIventario[i] = component.itens[i].Texture;
			this.quantIventario[i] = component.itens[i].Quantidade;
		}
		this.bagSize = BancoDados.PlayerAtual.GetComponent<Inventario>().IventarioTamanho;
		GameObject interfaceInteraction = BancoDados.PlayerAtual.GetComponent<CharacterController>().interfaceInteraction;
		// Any open interaction that is not a Mercado shop is cleared when the bag opens. A shop
		// stays, so selling stays possible.
		if (interfaceInteraction && !interfaceInteraction.GetComponent<Mercado>())
		{
			BancoDados.PlayerAtual.GetComponent<CharacterController>().interfaceInteraction = null;
		}
	}

	public void Update()
	{
		// Load runs once on the frame the menu changes to 1, not every frame.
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
			GUI.DrawTexture(new Rect(this.ScaleGUI, (float)Screen.height - 11f * this.ScaleGUI, 10f * this.ScaleGUI, 10f * this.ScaleGUI), this.CoinIcon[0]);
			Hud.DrawOutline(new Rect(this.ScaleGUI + 11f * this.ScaleGUI, (float)Screen.height - 11f * this.ScaleGUI, 30f * this.ScaleGUI, 10f * this.ScaleGUI), string.Empty + BancoDados.PlayerAtual.GetComponent<Inventario>().Coin, new GUIStyle(), TextAnchor.MiddleLeft, this.font, 7f, Color.black, Color.white, 1.5f, true);
			float num = 10f * this.ScaleGUI;
			float num2 = 2f * this.ScaleGUI;
			GameObject interfaceInteraction = BancoDados.PlayerAtual.GetComponent<CharacterController>().interfaceInteraction;
			int[] array = new int[]
			{
				6,
				5
			};
			// The grid is 6 columns by 5 rows. Its size is n cells plus (n-1) gaps of 2 units. For
			// example, the width is 60 + 10 = 70 scaled units. The grid is placed so its right
			// edge meets the screen centre.
			Vector2 vector = new Vector2(num * (float)array[0] + (float)(array[0] - 1) * this.ScaleGUI * 2f, num * (float)array[1] + (float)(array[1] - 1) * this.ScaleGUI * 2f);
			Vector2 vector2 = new Vector2((float)(Screen.width / 2) - vector.x, (float)(Screen.height / 2) - vector.y / 2f);
			GUI.color = new Color(0.1f, 0.1f, 0.1f, 0.5f);
			GUI.Box(new Rect(vector2.x - 2f * this.ScaleGUI, vector2.y - 2f * this.ScaleGUI, vector.x + 4f * this.ScaleGUI, vector.y + 4f * this.ScaleGUI), string.Empty);
			GUI.color = Color.white;
			Vector2 vector3 = new Vector2(Input.mousePosition.x, (float)Screen.height - Input.mousePosition.y);
			// A drag released inside the bag frame drops the item on the ground. This needs no
			// open interaction, a hold longer than 0.25s, a valid selection, and an item not
			// flagged NoDrop. The slot is then zeroed and the snapshot reloaded.
			if (interfaceInteraction == null && Input.GetKeyUp(KeyCode.Mouse0) && this.mousePressTime > 0.25f && Cursor.testBox(new Rect(vector2.x - 2f * this.ScaleGUI, vector2.y - 2f * this.ScaleGUI, vector.x + 4f * this.ScaleGUI, vector.y + 4f * this.ScaleGUI), TextAnchor.UpperLeft, false) && this.BagSelection >= 0 && !base.GetComponent<BancoDados>().drops[BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID].NoDrop)
			{
				DropItem.New(BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID, BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].Quantidade, BancoDados.PlayerAtual.transform.position, 10f, Vector3.zero);
				BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID = 0;
				BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].Quantidade = 0;
				this.BagSelection = -1;
				this.Load();
				BancoDados.PlayerAtual.GetComponent<CharacterController>().UpdateIventario(BancoDados.PlayerAtual.GetComponent<Inventario>().SelectItem);
			}
			int num3 = BancoDados.PlayerAtual.GetComponent<Inventario>().IventarioTamanho;
			int i = 0;
			int j = 0;
			// Cells past IventarioTamanho are not drawn. The break only ends the current row, but
			// i stays at or above the limit, so every later row also stops at once.
			while (j < array[1])
			{
				for (int k = 0; k < array[0]; k++)
				{
					if (i >= num3)
					{
						break;
					}
					GUI.color = Color.clear;
					// Cursor.testBox appears to return false while the cursor is over the rect,
					// because selection and drop both trigger on the negation. Hovering before the
					// hold passes 0.25s sets the selection, so it locks once a drag begins.
					if (!Cursor.testBox(new Rect(vector2.x + (num + num2) * (float)k, vector2.y + (num + num2) * (float)j, num, num), TextAnchor.UpperLeft, false) && this.mousePressTime < 0.25f)
					{
						this.BagSelection = i;
					}
					GUI.color = Color.white;
					GUI.DrawTexture(new Rect(vector2.x + (num + num2) * (float)k, vector2.y + (num + num2) * (float)j, num, num), this.icons[11]);
					if (Input.GetKeyUp(KeyCode.Mouse0) && this.mousePressTime > 0.25f && !Cursor.testBox(new Rect(vector2.x + (num + num2) * (float)k, vector2.y + (num + num2) * (float)j, num, num), TextAnchor.UpperLeft, false))
					{
						// Releasing a drag over another cell swaps the ID and quantity of both
						// slots. Releasing over the same cell, or with no cell picked, only clears
						// the selection.
						if (this.BagSelection != i && this.BagSelection >= 0)
						{
							Inventario component = BancoDados.PlayerAtual.GetComponent<Inventario>();
							int id = component.itens[i].ID;
							int quantidade = component.itens[i].Quantidade;
							component.itens[i].ID = component.itens[this.BagSelection].ID;
							component.itens[i].Quantidade = component.itens[this.BagSelection].Quantidade;
							component.itens[this.BagSelection].ID = id;
							component.itens[this.BagSelection].Quantidade = quantidade;
							component.UpdateIventario();
							this.Load();
						}
						this.BagSelection = -1;
					}
					if (this.BagSelection == i)
					{
						// The four corner markers pulse outward by 0 to 1 scaled unit following
						// |cos(t)|. Negative sizes mirror the texture for the left and top
						// corners.
						float num4 = Mathf.Abs(Mathf.Cos(this.animationTemp)) * this.ScaleGUI;
						GUI.DrawTexture(new Rect(vector2.x + (num + num2) * (float)k + num / 2f - num4, vector2.y + (num + num2) * (float)j + num / 2f - num4, -num / 2f, -num / 2f), this.icons[1]);
						GUI.DrawTexture(new Rect(vector2.x + (num + num2) * (float)k + num / 2f + num4, vector2.y + (num + num2) * (float)j + num / 2f - num4, num / 2f, -num / 2f), this.icons[1]);
						GUI.DrawTexture(new Rect(vector2.x + (num + num2) * (float)k + num / 2f - num4, vector2.y + (num + num2) * (float)j + num / 2f + num4, -num / 2f, num / 2f), this.icons[1]);
						GUI.DrawTexture(new Rect(vector2.x + (num + num2) * (float)k + num / 2f + num4, vector2.y + (num + num2) * (float)j + num / 2f + num4, num / 2f, num / 2f), this.icons[1]);
					}
					if (this.quantIventario[i] > 0)
					{
						Vector2 vector4 = new Vector2(vector2.x + (num + num2) * (float)k + this.ScaleGUI * 1.5f, vector2.y + (num + num2) * (float)j + this.ScaleGUI * 1.5f);
						GUI.DrawTexture(new Rect(vector4.x, vector4.y, num - this.ScaleGUI * 3f, num - this.ScaleGUI * 3f), this.iconsIventario[i]);
						if (this.quantIventario[i] > 1)
						{
							Hud.DrawOutline(new Rect(vector4.x + 8f * this.ScaleGUI, vector4.y + 6.5f * this.ScaleGUI, this.ScaleGUI, this.ScaleGUI), "x" + this.quantIventario[i], new GUIStyle(), TextAnchor.LowerRight, this.font, 5f, Color.black, Color.white, 1.5f, true);
						}
					}
					i++;
				}
				j++;
			}
			vector2 = new Vector2((float)(Screen.width / 2) + 5f * this.ScaleGUI, (float)(Screen.height / 2) - vector.y / 2f);
			Vector2 vector5 = new Vector2(this.ScaleGUI * 40f, this.ScaleGUI * 30f);
			if (interfaceInteraction == null)
			{
				GUI.DrawTexture(new Rect(vector2.x, vector2.y + vector5.y, vector5.x, vector5.y), base.GetComponent<Hud>().iconsHud[(this.BagSelection >= 0) ? 3 : 2], ScaleMode.ScaleToFit);
			}
			if (this.BagSelection >= 0 && interfaceInteraction == null)
			{
				// A selection on an empty slot (ID 0) is cleared here instead of showing an info
				// box.
				if (BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID > 0)
				{
					BancoDados.Drops drops = base.GetComponent<BancoDados>().drops[BancoDados.PlayerAtual.GetComponent<Inventario>().itens[this.BagSelection].ID];
					// The label is chosen by typeItem cast to int, so only five item types (0 to
					// 4) have labels.
					string[] array2 = new string[]
					{
						"[ " + this.textosString[24] + " ]",
						"[ " + this.textosString[25] + " ]",
						"[ " + this.textosString[26] + " ]",
						"[ " + this.textosString[27] + " ]",
						"[ " + this.textosString[28] + " ]"
					};
					int num5 = -1;
					GUI.color = this.ColorPaleta[0];
					// The box height uses AlturaBoxInfo from the previous frame, because the line
					// count num5 is only known after the lines are drawn. So the box can be one
					// frame late in resizing.
					GUI.Box(new Rect(vector2.x, vector2.y, vector5.x, vector5.y + this.ScaleGUI * 5f * (float)this.AlturaBoxInfo), string.Empty);
					GUI.color = Color.white;
					GUI.DrawTexture(new Rect(vector2.x + this.ScaleGUI * 3f, vector2.y + this.ScaleGUI * 3f, this.ScaleGUI * 10f, this.ScaleGUI * 10f), this.iconsIventario[this.BagSelection]);
					Hud.DrawOutline(new Rect(vector2.x + this.ScaleGUI * 15f, vector2.y + this.ScaleGUI * 3f, vector5.x - this.ScaleGUI * 18f, this.ScaleGUI * 10f), drops.nome, new GUIStyle(), TextAnchor.MiddleLeft, this.font, 5f, Color.black, Color.white, 1.5f, true);
					Hud.DrawOutline(new Rect(vector2.x + this.ScaleGUI * 3f, vector2.y + this.ScaleGUI * 13f, vector5.x - this.ScaleGUI * 6f, this.ScaleGUI * 8f), array2[(int)drops.typeItem], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, Color.white, 1.5f, true);
					if (drops.valor > 0)
					{
						num5++;
						GUI.DrawTexture(new Rect(vector2.x + this.ScaleGUI * 29f - this.ScaleGUI * 3.5f / 2f, vector2.y + this.ScaleGUI * 22f + this.ScaleGUI * 5f * (float)num5, this.ScaleGUI * 3.25f, this.ScaleGUI * 3.25f), this.CoinIcon[1]);
						// Leading spaces pad the price to four characters, so 5 becomes "   5" and
						// 250 becomes " 250".
						Hud.DrawOutline(new Rect(vector2.x + this.ScaleGUI * 3f - this.ScaleGUI * 3.5f / 2f, vector2.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * (float)num5, vector5.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), string.Concat(new object[]
						{
							this.textosString[29],
							": ",
							(drops.valor >= 1000) ? string.Empty : " ",
							(drops.valor >= 100) ? string.Empty : " ",
							(drops.valor >= 10) ? string.Empty : " ",
							drops.valor
						}), new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, Color.white, 1.5f, true);
					}
					if (drops.StatusItens.dano > 0f)
					{
						num5++;
						Hud.DrawOutline(new Rect(vector2.x + this.ScaleGUI * 3f, vector2.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * (float)num5, vector5.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), string.Concat(new object[]
						{
							drops.StatusItens.dano,
							" ",
							this.textosString[30]
						}), new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, this.ColorPaleta[2], 1.5f, true);
					}
					if (drops.StatusItens.reparo > 0f)
					{
						num5++;
						Hud.DrawOutline(new Rect(vector2.x + this.ScaleGUI * 3f, vector2.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * (float)num5, vector5.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), string.Concat(new object[]
						{
							drops.StatusItens.reparo,
							" ",
							this.textosString[31]
						}), new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, this.ColorPaleta[2], 1.5f, true);
					}
					if (drops.StatusItens.fomeRestore > 0f)
					{
						num5++;
						Hud.DrawOutline(new Rect(vector2.x + this.ScaleGUI * 3f, vector2.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * (float)num5, vector5.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), string.Concat(new object[]
						{
							"+",
							drops.StatusItens.fomeRestore,
							" ",
							this.textosString[32]
						}), new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, this.ColorPaleta[2], 1.5f, true);
					}
					if (drops.StatusItens.vidaRestore > 0)
					{
						num5++;
						Hud.DrawOutline(new Rect(vector2.x + this.ScaleGUI * 3f, vector2.y + this.ScaleGUI * 21f + this.ScaleGUI * 5f * (float)num5, vector5.x - this.ScaleGUI * 6f, this.ScaleGUI * 5f), string.Concat(new object[]
						{
							"+",
							drops.StatusItens.vidaRestore,
							" ",
							this.textosString[33]
						}), new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4.5f, Color.black, this.ColorPaleta[2], 1.5f, true);
					}
					this.AlturaBoxInfo = num5;
					num5++;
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
				// Selling a held item runs on mouse release after a hold longer than 1s, while a
				// Mercado is open and the cursor is over its sellbox. The timer is reset on every
				// release.
				if (this.mousePressTime > 1f && interfaceInteraction && interfaceInteraction.GetComponent<Mercado>() && !Cursor.testBox(interfaceInteraction.GetComponent<Mercado>().sellbox, TextAnchor.UpperLeft, false))
				{
					interfaceInteraction.GetComponent<Mercado>().Sell(this.BagSelection);
					this.BagSelection = -1;
					BancoDados.PlayerAtual.GetComponent<Inventario>().UpdateIventario();
					this.Load();
				}
				this.mousePressTime = 0f;
			}
			// The dragged icon follows the cursor only after 0.25s of holding. The bounds check
			// guards against a selection left over from a larger snapshot.
			if (this.mousePressTime > 0.25f && this.BagSelection < this.iconsIventario.Length && this.BagSelection >= 0)
			{
				GUI.DrawTexture(new Rect(vector3.x - this.ScaleGUI * 10f / 5f, vector3.y - this.ScaleGUI * 10f / 5f, this.ScaleGUI * 10f, this.ScaleGUI * 10f), this.iconsIventario[this.BagSelection]);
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
