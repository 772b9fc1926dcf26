/*
 * Keeps the item and resource tables as inspector arrays and exposes shared prefabs, materials and
 * icons through static fields. Awake copies each inspector reference into its static counterpart,
 * calls the map generator's OnStart, then loads the saved language and renames the table entries.
 * ReplaceLinguagem can be called again to redo that renaming and to refresh the save and HUD
 * components on the same GameObject. SpawnPlayer instantiates the player prefab and records it in
 * PlayerAtual.
 */
using UnityEngine;

public class BancoDados : MonoBehaviour {

    /// <summary>
    /// One item entry; its position in the drops array is the index passed to
    /// Languagem.FindText("item", i), so reordering the array changes which translated name each
    /// entry receives.
    /// </summary>
    [System.Serializable]
    public class Drops
    {
        public string nome;
        public Sprite icon;
        public bool NoDrop;
        public int valor;

        public TypeItem typeItem;

        [System.Serializable]
        public class statusItens
        {
            public float dano;
            public float reparo;
            public float fomeRestore;
            public int vidaRestore;
            public float alcance;
            public float velocidade;
        }

        public statusItens StatusItens;

        [System.Serializable]
        public class Acessorios
        {
            public string nomeSave;
            public int valor;
        }

        public Acessorios acessorios;

        public AudioClip sound;

        public GameObject PrefabSpawnConsume;
        public bool DestroyPegar;
        
        public enum TypeItem
        {
            Item,
            Ferramenta,
            Arma,
            Consumivel,
            Equipamento,
        }
    }

    [System.Serializable]
    public class Recursos
    {
        public string nome;
        public int vida;
        public GameObject Prefab;

        [System.Serializable]
        public class Resistencia
        {
            public bool ImunidadeTotal;
            public bool ImuFisico;
            public float ResFisico;

            public bool ImuMagic;
            public float ResMagic;
        }

        public Resistencia resistencia;

        public bool dropsFinalHit = true;

        public bool sobreAgua;
        public bool NPC;
        public bool AgressivoNPC;
        public bool building;
        public int xp;
        [System.Serializable]
        public class Drops
        {
            public int ID;
            public Vector2 Quantidade;
            public bool Recurso;
            public float porcDrop = 100;
        }
        public Drops[] drops;

        public AudioClip sound;

        public string CondicaoSpawn = string.Empty;
        public int CondicaoSpawnValor;
    }

    /// <summary>
    /// Entry i gets its name from Languagem.FindText("estrutura", i), so the array order must match
    /// the language table.
    /// </summary>
    public Recursos[] recursos;
    public Drops[] drops;

    public GameObject PlayerPrefab;
	public Material MaterialSpriteInspector;
	public GameObject DropsPrefabInspector;
	public GameObject TextPopUpInspector;
    public Texture[] interfaceIconsInspector;
    public GameObject[] PrefabGenerationInspector;
    public GameObject[] Controle;
    public GameObject ButtonEffectinspector;

    /// <summary>
    /// Static counterparts of the inspector fields above, filled in Awake; they stay null until
    /// that Awake has run.
    /// </summary>
    public static GameObject ButtonEffect;

	public static Material MaterialSprite;
	public static GameObject DropsPrefab;
	public static GameObject TextPopUp;
	public static GameObject thisPrefab;
    public static Texture[] interfaceIcons;
    public static GameObject[] PrefabGeneration;

    public static GameObject PlayerAtual;

    public GameObject GeradorMapa;
    public Sprite[] buttonIcon;
    void Awake () {
        ButtonEffect = ButtonEffectinspector;
		MaterialSprite = MaterialSpriteInspector;
		DropsPrefab = DropsPrefabInspector;
		TextPopUp = TextPopUpInspector;
        PrefabGeneration = PrefabGenerationInspector;
        interfaceIcons = interfaceIconsInspector;
		thisPrefab = this.gameObject;

        // Runs after the statics are assigned, so code reached from OnStart can already read them.
        GeradorMapa.GetComponent<GeradorMapa>().OnStart();
        // PlayerPrefs.GetInt gives 0 when the Linguagem key was never saved.
        Languagem.LinguagemAtual = PlayerPrefs.GetInt("Linguagem");
        ReplaceLinguagem();
    }

    /// <summary>
    /// Every call overwrites nome in all drops and recursos entries from the current language, then
    /// has seven components on this same GameObject refresh their text; each must be present,
    /// because a missing one makes GetComponent return null.
    /// </summary>
    public void ReplaceLinguagem()
    {
        Languagem.LinguagemAtual = PlayerPrefs.GetInt("Linguagem");

        for (int i = 0; i < drops.Length; i++)
        {
            drops[i].nome = Languagem.FindText("item", i);
        }

        for (int i = 0; i < recursos.Length; i++)
        {
            recursos[i].nome = Languagem.FindText("estrutura", i);
        }

        GetComponent<SaveAndLoad>().ReplaceLinguagem();
        GetComponent<Hud_Menu>().ReplaceLinguagem();
        GetComponent<Hud>().ReplaceLinguagem();
        GetComponent<Hud_Equipamento>().ReplaceLinguagem();
        GetComponent<Hud_Inventario>().ReplaceLinguagem();
        GetComponent<Hud_Craft>().ReplaceLinguagem();
        GetComponent<Hud_Skills>().ReplaceLinguagem();
    }
	
	public void SpawnPlayer () {
        // Spawns at this object's position and rotation; each call creates another player, and
        // PlayerAtual then points only to the newest.
        PlayerAtual = Instantiate(PlayerPrefab, transform.position, transform.rotation);
	}

}
