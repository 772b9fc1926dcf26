/*
 * Holds health and hit handling for a harvestable world object. StartResource must run first, to
 * copy NPC, xp, building, health, sound and drop settings from the BancoDados entry at IDResource.
 * Interagir applies a numbered hit: it plays effects, lowers VidaAtual for tool 0 and notifies
 * sibling components. checkVida then drops loot at zero health, frees the spawn-grid cells and
 * destroys the object. Dropar rolls each drop entry's chance and amount, spawning DropItems or new
 * resources through the GeradorRecursos on baseSpawn.
 */
using UnityEngine;

public class Resource : MonoBehaviour {
	public int IDResource;
	[HideInInspector]
	public int Vida;
	public float VidaAtual;
	private bool dropsFinalHit;
	private bool RecebeHit = true;
	[HideInInspector]
	public GameObject[] SpritColor;
	[HideInInspector]
	public GameObject baseSpawn;
	public Vector2 positionSpawn;
	[HideInInspector]
	public bool NPC;
	private int xp;
	[HideInInspector]
	public bool building;
	private AudioClip SoundHit;
	/// <summary>
	/// Number of the last accepted hit. Hits numbered at or below it are ignored, so one swing that
	/// reaches the object through several paths counts once.
	/// </summary>
	private float lastHitNum = -1;

	public void StartResource(float vidaPrefab){
		BancoDados.Recursos AtualRecurso = BancoDados.thisPrefab.GetComponent<BancoDados>().recursos[IDResource];
		NPC = AtualRecurso.NPC;
		xp = AtualRecurso.xp;
		building = AtualRecurso.building;
		if (NPC) {
			gameObject.tag = "NPC";
		}
		Vida = AtualRecurso.vida;
		// Passing -1 starts the object at full health. Any other value restores saved health.
		VidaAtual = (vidaPrefab!=-1)?vidaPrefab:Vida;
		dropsFinalHit = AtualRecurso.dropsFinalHit;
		if(AtualRecurso.resistencia.ImunidadeTotal){
			RecebeHit = false;
		}
		SoundHit = BancoDados.thisPrefab.GetComponent<BancoDados> ().recursos [IDResource].sound;
		// A resource with no sound of its own uses the sound of entry 0.
		if (SoundHit==null) {
			SoundHit = BancoDados.thisPrefab.GetComponent<BancoDados> ().recursos [0].sound;
		}
	}
		
	public void Interagir(GameObject Player,float Dano, int Tool, int hitNum, bool forceHit){
		if (hitNum > lastHitNum || forceHit) {
			lastHitNum = hitNum;
			if (Tool == 0 && GetComponent<VegetationAnimation> () && Dano > 0) {
				if (RecebeHit) {
					GetComponent<VegetationAnimation> ().AplicHit ();
				}
			}
			if (Dano >0 && GetComponent<Resource> ()) {
				if (RecebeHit) {
					Sounds.Create (transform.position, SoundHit,true, 1,false, 2);
					if (Tool == 0) {
						if (GetComponent<NPCInteraction>() && GetComponent<NPCInteraction>().HitReset) {
							// Sets delaySpawn to minus the minimum delay, so each hit postpones
							// the next item the interaction can give.
							GetComponent<NPCInteraction>().delaySpawn = -GetComponent<NPCInteraction>().DelayDropItem.x;
						}
						VidaAtual -= Dano;
						checkVida (Player);
						if (BancoDados.PlayerAtual == Player) {
							// A killing hit shakes the camera 2.5 times as hard as a normal hit.
							CamAnimation.HitAnimation (VidaAtual>0?1:2.5f);
							if (VidaAtual<=0) {
								Hud.jumpCamera = Mathf.PI;
							}
						}
						if (GetComponent<ResourceRestore> ()) {
							GetComponent<ResourceRestore> ().enabled = true;
							GetComponent<ResourceRestore> ().atualDelay = 0;
						}
						if (GetComponent<Arbusto> ()) {
							GetComponent<Arbusto> ().UpdateArbusto ();
						}
						if (GetComponent<ArmadilhaPeixe> ()) {
							GetComponent<ArmadilhaPeixe> ().UpdateArmadilha ();
						}
					}
					if (GetComponent<HitAnimation> ()) {
						GetComponent<HitAnimation> ().AplicativoHit ();
					}
					if (Tool == 0 && GetComponent<LifeBar>()) {
						GetComponent<LifeBar> ().timeShow = 10;
						GetComponent<LifeBar> ().enabled = true;
					}
				}
			}
			if (BancoDados.PlayerAtual == Player) {
				// The current player loses 0.5 energy for every accepted hit, even one that deals
				// no damage.
				Player.GetComponent<CharacterController> ().EnergiaAtual -= 0.5f;
			}
		}
	}

	public void checkVida(GameObject Player){
		if (VidaAtual <= 0) {
			if (dropsFinalHit) {
				Dropar ();
			}
			if (baseSpawn) {
				// The object covers scale by scale grid cells starting at positionSpawn. With
				// ScaleExtends 2, the offsets (0,0), (1,0), (0,1) and (1,1) are marked free.
				int scale = GetComponent<CursorExtends> ()?GetComponent<CursorExtends> ().ScaleExtends:1;
				if (scale <= 1) {
					scale = 1;
				}
				for (int x = 0; x < scale; x++) {
					for (int y = 0; y < scale; y++) {
						baseSpawn.GetComponent<GeradorRecursos> ().updateMatrix (true, positionSpawn + new Vector2 (x, y));
					}
				}
			}
			Destroy (gameObject);
			if (BancoDados.PlayerAtual == Player && xp>0) {
				XPPlayer.GetXP (xp);
			}
		}
	}

	public void Dropar(){
		BancoDados.Recursos Atual = BancoDados.thisPrefab.GetComponent<BancoDados> ().recursos [IDResource];
		for (int mont = 0; mont < Atual.drops.Length; mont++) {
			// Random.Range with ints gives 1 to 99. An entry drops when the roll exceeds 100 -
			// porcDrop, so porcDrop 30 drops on rolls 71 to 99.
			int rand = Random.Range (1, 100);
			float Quant = Random.Range (Atual.drops [mont].Quantidade.x, Atual.drops [mont].Quantidade.y);
			// Skill bonuses raise the rolled amount by 50% or 40% for the listed resource and item
			// ids.
			if (IDResource == 3 && PlayerPrefs.GetInt (SaveAndLoad.SlotSave + "Skill4") == 1 && Atual.drops [mont].ID == 1) {
				Quant += Quant * 0.5f;
			}
			if (IDResource == 9 || IDResource == 5 || IDResource == 6 || IDResource == 2) {
				if (PlayerPrefs.GetInt (SaveAndLoad.SlotSave + "Skill17") == 1) {
					if (Atual.drops [mont].ID == 2 || Atual.drops [mont].ID == 3 || Atual.drops [mont].ID == 4) {
						Quant += Quant * 0.4f;
					}
				}
			}
			if (100 - Atual.drops [mont].porcDrop < rand) {
				if (!Atual.drops [mont].Recurso) {
					if (!Configuration.dropAllInOne) {
						// The amount is truncated, so 2.7 spawns two single drops. The all-in-one
						// mode spawns one stack of the same truncated size.
						for (int vezes = 0; vezes < (int)Quant; vezes++) {
							DropItem.New(Atual.drops [mont].ID, 1,transform.position,0,Vector3.zero);
						}
					} else {
						if (Quant > 0) {							
							DropItem.New (Atual.drops [mont].ID, (int)Quant, transform.position,0,Vector3.zero);
						}
					}
				} else {
					// Recurso entries spawn a new resource at this spot, which needs baseSpawn to
					// be set.
					GameObject Prefab = baseSpawn.GetComponent<GeradorRecursos> ().SpawnPrefab (Atual.drops [mont].ID, -1);
					baseSpawn.GetComponent<GeradorRecursos> ().randomSpawn (Prefab, Atual.drops [mont].ID, false, Vector2.zero);
					Prefab.transform.position = this.transform.position;
				}
			}
		}
	}
}
