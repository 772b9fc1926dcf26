using UnityEngine;

public class Hud_Equipamento : MonoBehaviour
{
	private void Start()
	{
		Hud component = base.GetComponent<Hud>();
		this.icons = component.iconsHud;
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
		// Upgrade levels are read from the current save slot. Each one indexes the tier tables
		// below, so a stored level past a table's last entry throws IndexOutOfRangeException.
		this.upgradeEquip = new int[6];
		this.upgradeEquip[0] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Bag");
		this.upgradeEquip[1] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Coin");
		this.upgradeEquip[2] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Luva");
		this.upgradeEquip[3] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Bota");
		this.upgradeEquip[4] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Livro");
		this.upgradeEquip[5] = PlayerPrefs.GetInt(SaveAndLoad.SlotSave + "Player_Upgrade_Armadura");
		// Tier tables map an upgrade level to an index in BancoDados drops. Entry 0 is level 0
		// (not owned). For example, a bag level of 2 picks drops[53].
		int[] array = new int[]
		{
			0,
			48,
			53,
			100,
			104
		};
		int[] array2 = new int[]
		{
			0,
			47,
			52,
			101,
			105
		};
		int[] array3 = new int[]
		{
			0,
			92,
			94,
			96
		};
		int[] array4 = new int[]
		{
			0,
			93,
			95,
			97
		};
		int[] array5 = new int[]
		{
			0,
			80,
			82,
			110,
			118
		};
		BancoDados.Drops[] drops = BancoDados.thisPrefab.GetComponent<BancoDados>().drops;
		// The armour level at index 5 is stored but gets no texture, so upgradeEquipTexture[5]
		// stays null. The grid below only reads indices 0 to 5 when their level is above 0.
		this.upgradeEquipTexture = new Texture[6];
		this.upgradeEquipTexture[0] = drops[array[this.upgradeEquip[0]]].icon.texture;
		this.upgradeEquipTexture[1] = drops[array2[this.upgradeEquip[1]]].icon.texture;
		this.upgradeEquipTexture[2] = drops[array3[this.upgradeEquip[2]]].icon.texture;
		this.upgradeEquipTexture[3] = drops[array4[this.upgradeEquip[3]]].icon.texture;
		this.upgradeEquipTexture[4] = drops[array5[this.upgradeEquip[4]]].icon.texture;
	}

	private void OnGUI()
	{
		// Draws only while this view's tab is 0 and the Hud menu selection is 0. Setting AtualAba
		// to 1 or 2 hides this whole view until something resets it.
		if (this.AtualAba == 0 && Hud.menuSelection == 0)
		{
			GUI.skin = this.guiSkin;
			GUI.color = Color.white;
			Vector2 vector = new Vector2((float)(Screen.width / 2), 25f * this.ScaleGUI);
			GUI.color = this.ColorPaleta[0];
			// The left header button switches to tab 1 and restarts the Hud_Skills box animation,
			// so that panel animates in fresh.
			if (GUI.Button(new Rect(vector.x - 21f * this.ScaleGUI, vector.y, 20f * this.ScaleGUI, 8f * this.ScaleGUI), string.Empty))
			{
				this.AtualAba = 1;
				base.GetComponent<Hud_Skills>().ResetAnimationBox();
			}
			GUI.color = Color.white;
			GUI.DrawTexture(new Rect(vector.x - 21f * this.ScaleGUI, vector.y + 8.5f * this.ScaleGUI, 20f * this.ScaleGUI, 2f * this.ScaleGUI), this.bars[0]);
			GUI.DrawTexture(new Rect(vector.x - 20.5f * this.ScaleGUI, vector.y + 9f * this.ScaleGUI, 19f * this.ScaleGUI, 1f * this.ScaleGUI), this.bars[4]);
			Hud.DrawOutline(new Rect(vector.x - 21f * this.ScaleGUI, vector.y, 20f * this.ScaleGUI, 8f * this.ScaleGUI), this.textosString[0], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			Hud.DrawOutline(new Rect(vector.x - 20.5f * this.ScaleGUI, vector.y + 11f * this.ScaleGUI, 19f * this.ScaleGUI, 1f * this.ScaleGUI), "00/00", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 3.5f, Color.black, Color.white, 1f, true);
			GUI.color = this.ColorPaleta[2];
			if (GUI.Button(new Rect(vector.x + 1f * this.ScaleGUI, vector.y, 20f * this.ScaleGUI, 8f * this.ScaleGUI), string.Empty))
			{
				this.AtualAba = 2;
			}
			GUI.color = Color.white;
			GUI.DrawTexture(new Rect(vector.x + 1f * this.ScaleGUI, vector.y + 8.5f * this.ScaleGUI, 20f * this.ScaleGUI, 2f * this.ScaleGUI), this.bars[0]);
			GUI.DrawTexture(new Rect(vector.x + 1.5f * this.ScaleGUI, vector.y + 9f * this.ScaleGUI, 19f * this.ScaleGUI, 1f * this.ScaleGUI), this.bars[1]);
			Hud.DrawOutline(new Rect(vector.x + 1f * this.ScaleGUI, vector.y, 20f * this.ScaleGUI, 8f * this.ScaleGUI), this.textosString[1], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			Hud.DrawOutline(new Rect(vector.x + 1.5f * this.ScaleGUI, vector.y + 11f * this.ScaleGUI, 19f * this.ScaleGUI, 1f * this.ScaleGUI), "00/00", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 3.5f, Color.black, Color.white, 1f, true);
			float num = 10f * this.ScaleGUI;
			// The cell size num is 10 units scaled. The block of panels is centred on a width of
			// 12 cells, since 2 + 3 + 4 columns plus gaps come to about 12. Its top edge sits 3
			// cells plus 5 units above the bottom of the screen.
			vector = new Vector2((float)(Screen.width / 2) - num * 12f / 2f, (float)Screen.height - num * 3f - this.ScaleGUI * 5f);
			int num2 = 2;
			GUI.color = Color.white;
			Hud.DrawOutline(new Rect(vector.x - this.ScaleGUI, vector.y - this.ScaleGUI * 4f, (num + this.ScaleGUI) * (float)num2 + this.ScaleGUI, 3f + this.ScaleGUI), this.textosString[2], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			GUI.color = this.ColorPaleta[5];
			GUI.Box(new Rect(vector.x - this.ScaleGUI, vector.y - this.ScaleGUI, (num + this.ScaleGUI) * (float)num2 + this.ScaleGUI, (num + this.ScaleGUI) * 3f + this.ScaleGUI), string.Empty);
			int num3 = 0;
			// This is a 3x2 grid, so num3 runs 0 to 5, one cell for each entry of upgradeEquip.
			// The row count and num2 must stay in step with the array length.
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < num2; j++)
				{
					// Cells for unowned upgrades (level 0 or below) are darkened by subtracting
					// 0.5 from RGB, with alpha kept, and show "?" instead of an icon.
					GUI.color = this.ColorPaleta[5] - ((this.upgradeEquip[num3] <= 0) ? new Color(0.5f, 0.5f, 0.5f, 0f) : Color.clear);
					GUI.Box(new Rect(vector.x + (num + this.ScaleGUI) * (float)j, vector.y + (num + this.ScaleGUI) * (float)i, num, num), string.Empty);
					GUI.color = Color.white - ((this.upgradeEquip[num3] <= 0) ? new Color(0.5f, 0.5f, 0.5f, 0f) : Color.clear);
					if (this.upgradeEquip[num3] > 0)
					{
						GUI.DrawTexture(new Rect(vector.x + this.ScaleGUI * 0.5f + (num + this.ScaleGUI) * (float)j, vector.y + this.ScaleGUI * 0.5f + (num + this.ScaleGUI) * (float)i, num - this.ScaleGUI, num - this.ScaleGUI), this.upgradeEquipTexture[num3]);
					}
					else
					{
						Hud.DrawOutline(new Rect(vector.x + this.ScaleGUI * 0.5f + (num + this.ScaleGUI) * (float)j, vector.y + (num + this.ScaleGUI) * (float)i, num, num), "?", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 8f, Color.black, Color.white, 1f, true);
					}
					num3++;
				}
			}
			GUI.color = Color.white;
			// Each panel starts after the previous one's width plus a full cell of spacing. num2
			// changes to the next panel's column count only after this step.
			vector.x = vector.x + ((num + this.ScaleGUI) * (float)num2 + num);
			num2 = 3;
			Hud.DrawOutline(new Rect(vector.x - this.ScaleGUI, vector.y - this.ScaleGUI * 4f, (num + this.ScaleGUI) * (float)num2 + this.ScaleGUI, 3f + this.ScaleGUI), this.textosString[23], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			GUI.color = this.ColorPaleta[1];
			GUI.Box(new Rect(vector.x - this.ScaleGUI, vector.y - this.ScaleGUI, (num + this.ScaleGUI) * (float)num2 + this.ScaleGUI, (num + this.ScaleGUI) * 3f + this.ScaleGUI), string.Empty);
			// This 3x3 panel only draws greyed placeholder cells and reads no data.
			for (int k = 0; k < 3; k++)
			{
				for (int l = 0; l < num2; l++)
				{
					GUI.color = this.ColorPaleta[1] - new Color(0.5f, 0.5f, 0.5f, 0f);
					GUI.Box(new Rect(vector.x + (num + this.ScaleGUI) * (float)l, vector.y + (num + this.ScaleGUI) * (float)k, num, num), string.Empty);
					GUI.color = Color.white - new Color(0.5f, 0.5f, 0.5f, 0f);
					Hud.DrawOutline(new Rect(vector.x + this.ScaleGUI * 0.5f + (num + this.ScaleGUI) * (float)l, vector.y + (num + this.ScaleGUI) * (float)k, num, num), "?", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 8f, Color.black, Color.white, 1f, true);
				}
			}
			GUI.color = Color.white;
			vector.x = vector.x + ((num + this.ScaleGUI) * (float)num2 + num);
			num2 = 4;
			Hud.DrawOutline(new Rect(vector.x - this.ScaleGUI, vector.y - this.ScaleGUI * 4f, (num + this.ScaleGUI) * (float)num2 + this.ScaleGUI, 3f + this.ScaleGUI), this.textosString[3], new GUIStyle(), TextAnchor.MiddleCenter, this.font, 4f, Color.black, Color.white, 1f, true);
			GUI.color = this.ColorPaleta[4];
			GUI.Box(new Rect(vector.x - this.ScaleGUI, vector.y - this.ScaleGUI, (num + this.ScaleGUI) * (float)num2 + this.ScaleGUI, (num + this.ScaleGUI) * 3f + this.ScaleGUI), string.Empty);
			// This 3x4 panel also only draws greyed placeholder cells.
			for (int m = 0; m < 3; m++)
			{
				for (int n = 0; n < num2; n++)
				{
					GUI.color = this.ColorPaleta[4] - new Color(0.5f, 0.5f, 0.5f, 0f);
					GUI.Box(new Rect(vector.x + (num + this.ScaleGUI) * (float)n, vector.y + (num + this.ScaleGUI) * (float)m, num, num), string.Empty);
					GUI.color = Color.white - new Color(0.5f, 0.5f, 0.5f, 0f);
					Hud.DrawOutline(new Rect(vector.x + this.ScaleGUI * 0.5f + (num + this.ScaleGUI) * (float)n, vector.y + (num + this.ScaleGUI) * (float)m, num, num), "?", new GUIStyle(), TextAnchor.MiddleCenter, this.font, 8f, Color.black, Color.white, 1f, true);
				}
			}
		}
	}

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

	private int[] upgradeEquip;

	private Texture[] upgradeEquipTexture;

	public int SlotsMochilaExtra;

	public int XpExtra;

	private string[] textosString;

	private string[] textosStringInt;
}
