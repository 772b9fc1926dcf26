/*
 * Draws an equipment screen with Unity's immediate-mode GUI, shown only while AtualAba and
 * Hud.menuSelection are both 0. Start copies the shared scale, skin, font, palette and bar
 * textures from static Hud and BancoDados fields, then calls updateEquipamento. That method reads
 * upgrade levels for the current save slot from PlayerPrefs and turns them into icon textures
 * through per-item lookup tables. OnGUI draws two tab buttons at the top and three bordered grids
 * along the bottom, and only the first grid reads those levels. OnGUI also indexes textosString,
 * which only ReplaceLinguagem fills, so that call has to come before the screen is drawn.
 */
using UnityEngine;

public class Hud_Equipamento : MonoBehaviour
{
	/// <summary>
	/// Needs a Hud component on the same GameObject for iconsHud. Every value is copied once, so
	/// later changes to Hud.scaleGui or the palette are not seen by this component.
	/// </summary>
	private void Start()
	{
		this.icons = base.GetComponent<Hud>().iconsHud;
		this.ScaleGUI = Hud.scaleGui;
		this.guiSkin = Hud.guiSkin;
		this.font = Hud.font;
		this.bars = BancoDados.interfaceIcons;
		this.ColorPaleta = Hud.PaletaCores;
		this.updateEquipamento();
	}

	public void ReplaceLinguagem()
	{
		this.textosString = Languagem.FindTexts("menu");
		this.textosStringInt = Languagem.FindTexts("interface");
	}

	public void updateEquipamento()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a save slot that never stored an
		// upgrade gets level 0 everywhere, and OnGUI draws each of those cells as a dimmed "?".
		this.upgradeEquip = new int[6];
		this.upgradeEquip[0] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Bag");
		this.upgradeEquip[1] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Coin");
		this.upgradeEquip[2] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Luva");
		this.upgradeEquip[3] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Bota");
		this.upgradeEquip[4] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Livro");
		this.upgradeEquip[5] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Armadura");
		// Each table maps an upgrade level to an index into the BancoDados drops, with entry 0
		// meaning no upgrade. The level is used directly as the index, so a saved level must stay
		// within its table (0 to 4 here, 0 to 3 for the Luva and Bota tables) or the lookup throws
		// IndexOutOfRangeException. Example: a bag level of 2 picks upgradeBag[2] = 53, which
		// gives the icon of drops[53].
		int[] upgradeBag = new int[]
		{
			0,
			48,
			53,
			100,
			104
		};
		int[] upgradeCoin = new int[]
		{
			0,
			47,
			52,
			101,
			105
		};
		int[] upgradeLuva = new int[]
		{
			0,
			92,
			94,
			96
		};
		int[] upgradeBota = new int[]
		{
			0,
			93,
			95,
			97
		};
		int[] upgradeLivro = new int[]
		{
			0,
			80,
			82,
			110,
			118
		};
		// The drop list comes from the BancoDados component on BancoDados.thisPrefab, so that
		// object must be set before Start runs.
		BancoDados.Drops[] drops = BancoDados.thisPrefab.GetComponent<BancoDados>().drops;
		this.upgradeEquipTexture = new Texture[6];
		this.upgradeEquipTexture[0] = drops[upgradeBag[this.upgradeEquip[0]]].icon.texture;
		this.upgradeEquipTexture[1] = drops[upgradeCoin[this.upgradeEquip[1]]].icon.texture;
		this.upgradeEquipTexture[2] = drops[upgradeLuva[this.upgradeEquip[2]]].icon.texture;
		this.upgradeEquipTexture[3] = drops[upgradeBota[this.upgradeEquip[3]]].icon.texture;
		this.upgradeEquipTexture[4] = drops[upgradeLivro[this.upgradeEquip[4]]].icon.texture;
	}

	private void OnGUI()
	{
		if (this.AtualAba == 0 && Hud.menuSelection == 0)
		{
			GUI.skin = this.guiSkin;
			GUI.color = Color.white;
			// posicao is the top centre of the screen, 25 scaled units down. The tabs sit on
			// either side of it with a one-unit gap: the left one spans x - 21 to x - 1 and the
			// right one x + 1 to x + 21.
			Vector2 posicao = new Vector2(Screen.width / 2, 25f * this.ScaleGUI);
			GUI.color = this.ColorPaleta[0];
			// The button has no label and takes the palette tint; its caption is drawn over the
			// same rect afterwards by Hud.DrawOutline. Clicking it hides this view and needs a
			// Hud_Skills component on the same GameObject.
			if (GUI.Button(new Rect(posicao.x - 21f * this.ScaleGUI, posicao.y, 20f * this.ScaleGUI, 8f * this.ScaleGUI), string.Empty))
			{
				this.AtualAba = 1;
				base.GetComponent<Hud_Skills>().ResetAnimationBox();
			}
			GUI.color = Color.white;
			// Under each tab, a two-unit bar from bars[0] frames a one-unit bar inset by half a
			// unit: bars[4] here and bars[1] under the right tab.
			GUI.DrawTexture(new Rect(posicao.x - 21f * this.ScaleGUI, posicao.y + 8.5f * this.ScaleGUI, 20f * this.ScaleGUI, 2f * this.ScaleGUI), this.bars[0]);
			GUI.DrawTexture(new Rect(posicao.x - 20.5f * this.ScaleGUI, posicao.y + 9f * this.ScaleGUI, 19f * this.ScaleGUI, 1f * this.ScaleGUI), this.bars[4]);
			Hud.DrawOutline(new Rect(posicao.x - 21f * this.ScaleGUI, posicao.y, 20f * this.ScaleGUI, 8f * this.ScaleGUI), this.textosString[0], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			Hud.DrawOutline(new Rect(posicao.x - 20.5f * this.ScaleGUI, posicao.y + 11f * this.ScaleGUI, 19f * this.ScaleGUI, 1f * this.ScaleGUI), "00/00", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 3.5f, Color.black, Color.white, 1f, true);
			GUI.color = this.ColorPaleta[2];
			if (GUI.Button(new Rect(posicao.x + 1f * this.ScaleGUI, posicao.y, 20f * this.ScaleGUI, 8f * this.ScaleGUI), string.Empty))
			{
				this.AtualAba = 2;
			}
			GUI.color = Color.white;
			GUI.DrawTexture(new Rect(posicao.x + 1f * this.ScaleGUI, posicao.y + 8.5f * this.ScaleGUI, 20f * this.ScaleGUI, 2f * this.ScaleGUI), this.bars[0]);
			GUI.DrawTexture(new Rect(posicao.x + 1.5f * this.ScaleGUI, posicao.y + 9f * this.ScaleGUI, 19f * this.ScaleGUI, 1f * this.ScaleGUI), this.bars[1]);
			Hud.DrawOutline(new Rect(posicao.x + 1f * this.ScaleGUI, posicao.y, 20f * this.ScaleGUI, 8f * this.ScaleGUI), this.textosString[1], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			Hud.DrawOutline(new Rect(posicao.x + 1.5f * this.ScaleGUI, posicao.y + 11f * this.ScaleGUI, 19f * this.ScaleGUI, 1f * this.ScaleGUI), "00/00", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 3.5f, Color.black, Color.white, 1f, true);
			float tamanhoCelula = 10f * this.ScaleGUI;
			// A cell is 10 units scaled. The block of panels is centred on a width of 12 cells,
			// since 2 + 3 + 4 columns plus gaps come to about 12. Its top edge sits 3 cells plus 5
			// units above the bottom of the screen.
			posicao = new Vector2(Screen.width / 2 - tamanhoCelula * 12f / 2f, Screen.height - tamanhoCelula * 3f - this.ScaleGUI * 5f);
			// colunas sets the width of the current panel: (cell + one unit) per column, plus one
			// unit of border. Example with ScaleGUI 1: 2 columns give 11 * 2 + 1 = 23 units of box
			// width.
			int colunas = 2;
			GUI.color = Color.white;
			Hud.DrawOutline(new Rect(posicao.x - this.ScaleGUI, posicao.y - this.ScaleGUI * 4f, (tamanhoCelula + this.ScaleGUI) * colunas + this.ScaleGUI, 3f + this.ScaleGUI), this.textosString[2], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			GUI.color = this.ColorPaleta[5];
			GUI.Box(new Rect(posicao.x - this.ScaleGUI, posicao.y - this.ScaleGUI, (tamanhoCelula + this.ScaleGUI) * colunas + this.ScaleGUI, (tamanhoCelula + this.ScaleGUI) * 3f + this.ScaleGUI), string.Empty);
			int celula = 0;
			// This is a 3x2 grid, so celula runs 0 to 5, one cell for each entry of upgradeEquip.
			// The row count and colunas must stay in step with the array length.
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < colunas; j++)
				{
					// Color subtraction is per channel, so a locked cell (level 0 or less) loses
					// 0.5 from red, green and blue and keeps its alpha. Color.clear leaves an
					// unlocked cell's tint unchanged. Example: white becomes (0.5, 0.5, 0.5, 1).
					GUI.color = this.ColorPaleta[5] - ((this.upgradeEquip[celula] <= 0) ? new Color(0.5f, 0.5f, 0.5f, 0f) : Color.clear);
					GUI.Box(new Rect(posicao.x + (tamanhoCelula + this.ScaleGUI) * j, posicao.y + (tamanhoCelula + this.ScaleGUI) * i, tamanhoCelula, tamanhoCelula), string.Empty);
					GUI.color = Color.white - ((this.upgradeEquip[celula] <= 0) ? new Color(0.5f, 0.5f, 0.5f, 0f) : Color.clear);
					if (this.upgradeEquip[celula] > 0)
					{
						GUI.DrawTexture(new Rect(posicao.x + this.ScaleGUI * 0.5f + (tamanhoCelula + this.ScaleGUI) * j, posicao.y + this.ScaleGUI * 0.5f + (tamanhoCelula + this.ScaleGUI) * i, tamanhoCelula - this.ScaleGUI, tamanhoCelula - this.ScaleGUI), this.upgradeEquipTexture[celula]);
					}
					else
					{
						// The "?" rect is a full cell in size and is shifted half a unit right but
						// not down, unlike the inset icon rect above.
						Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 0.5f + (tamanhoCelula + this.ScaleGUI) * j, posicao.y + (tamanhoCelula + this.ScaleGUI) * i, tamanhoCelula, tamanhoCelula), "?", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 8f, Color.black, Color.white, 1f, true);
					}
					celula++;
				}
			}
			GUI.color = Color.white;
			// Each panel starts after the previous one's width plus a full cell of spacing. colunas
			// changes to the next panel's column count only after this step.
			posicao.x += (tamanhoCelula + this.ScaleGUI) * colunas + tamanhoCelula;
			colunas = 3;
			Hud.DrawOutline(new Rect(posicao.x - this.ScaleGUI, posicao.y - this.ScaleGUI * 4f, (tamanhoCelula + this.ScaleGUI) * colunas + this.ScaleGUI, 3f + this.ScaleGUI), this.textosString[23], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			GUI.color = this.ColorPaleta[1];
			GUI.Box(new Rect(posicao.x - this.ScaleGUI, posicao.y - this.ScaleGUI, (tamanhoCelula + this.ScaleGUI) * colunas + this.ScaleGUI, (tamanhoCelula + this.ScaleGUI) * 3f + this.ScaleGUI), string.Empty);
			for (int k = 0; k < 3; k++)
			{
				for (int l = 0; l < colunas; l++)
				{
					// Cells in this panel and the next read no data: each one is dimmed like a
					// locked upgrade cell and shows "?".
					GUI.color = this.ColorPaleta[1] - new Color(0.5f, 0.5f, 0.5f, 0f);
					GUI.Box(new Rect(posicao.x + (tamanhoCelula + this.ScaleGUI) * l, posicao.y + (tamanhoCelula + this.ScaleGUI) * k, tamanhoCelula, tamanhoCelula), string.Empty);
					GUI.color = Color.white - new Color(0.5f, 0.5f, 0.5f, 0f);
					Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 0.5f + (tamanhoCelula + this.ScaleGUI) * l, posicao.y + (tamanhoCelula + this.ScaleGUI) * k, tamanhoCelula, tamanhoCelula), "?", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 8f, Color.black, Color.white, 1f, true);
				}
			}
			GUI.color = Color.white;
			// Worked offsets with ScaleGUI 1 and screen width W: the first panel starts at W/2 -
			// 60 and the second at W/2 - 60 + 32 = W/2 - 28. The third starts at W/2 - 28 + 43 =
			// W/2 + 15, so with its 45-unit box the row ends near W/2 + 59.
			posicao.x += (tamanhoCelula + this.ScaleGUI) * colunas + tamanhoCelula;
			colunas = 4;
			Hud.DrawOutline(new Rect(posicao.x - this.ScaleGUI, posicao.y - this.ScaleGUI * 4f, (tamanhoCelula + this.ScaleGUI) * colunas + this.ScaleGUI, 3f + this.ScaleGUI), this.textosString[3], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			GUI.color = this.ColorPaleta[4];
			GUI.Box(new Rect(posicao.x - this.ScaleGUI, posicao.y - this.ScaleGUI, (tamanhoCelula + this.ScaleGUI) * colunas + this.ScaleGUI, (tamanhoCelula + this.ScaleGUI) * 3f + this.ScaleGUI), string.Empty);
			for (int m = 0; m < 3; m++)
			{
				for (int n = 0; n < colunas; n++)
				{
					GUI.color = this.ColorPaleta[4] - new Color(0.5f, 0.5f, 0.5f, 0f);
					GUI.Box(new Rect(posicao.x + (tamanhoCelula + this.ScaleGUI) * n, posicao.y + (tamanhoCelula + this.ScaleGUI) * m, tamanhoCelula, tamanhoCelula), string.Empty);
					GUI.color = Color.white - new Color(0.5f, 0.5f, 0.5f, 0f);
					Hud.DrawOutline(new Rect(posicao.x + this.ScaleGUI * 0.5f + (tamanhoCelula + this.ScaleGUI) * n, posicao.y + (tamanhoCelula + this.ScaleGUI) * m, tamanhoCelula, tamanhoCelula), "?", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 8f, Color.black, Color.white, 1f, true);
				}
			}
		}
	}

	/// <summary>
	/// 0 shows this screen, and the two tab buttons set it to 1 or 2. Within this class, nothing
	/// sets it back to 0.
	/// </summary>
	[HideInInspector]
	public int AtualAba;

	private Font font;

	private GUISkin guiSkin;

	private int bagSize;

	private float ScaleGUI;

	private Texture[] icons;

	private Texture[] bars;

	private Color32[] ColorPaleta;

	private int AlturaBoxInfo;

	private float animationTemp;

	/// <summary>
	/// Levels follow the order of the PlayerPrefs keys Player_Upgrade_Bag, _Coin, _Luva, _Bota,
	/// _Livro and _Armadura. The first grid draws them row by row, two per row.
	/// </summary>
	private int[] upgradeEquip;

	private Texture[] upgradeEquipTexture;

	public int SlotsMochilaExtra;

	public int XpExtra;

	private string[] textosString;

	private string[] textosStringInt;
}
