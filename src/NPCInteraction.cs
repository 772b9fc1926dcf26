/*
 * Lets a player's interaction produce an item from this object on a cooldown. Interaction compares
 * the player's held hotbar item with IdItemRequestInteraction. Once delaySpawn has passed the
 * current random delay, it spawns dropItemId and may consume the held item or destroy this object.
 * Update advances delaySpawn and, when faceEffectionPref is set, mirrors the readiness in the
 * CharacterAnimation sprite and an effect sprite.
 */
using UnityEngine;

public class NPCInteraction : MonoBehaviour {

	public bool DeadFinalInteraction;
	public int IdItemRequestInteraction;
	public bool DestroyItemRequestInteraction;
	public int dropItemId;
	public bool HitReset;
	[HideInInspector]
	public float fadeEffection;
	public GameObject faceEffectionPref;
	/// <summary>
	/// Minimum (x) and maximum (y) of the random cooldown, in seconds, rolled again after each
	/// drop.
	/// </summary>
	public Vector2 DelayDropItem;
	private float atualDropItemDelay;
	[HideInInspector]
	public float delaySpawn;
	public AudioClip SoundInteraction;
	// Use this for initialization
	void Start () {
		atualDropItemDelay = Random.Range (DelayDropItem.x,DelayDropItem.y);
	}
	
	// Update is called once per frame
	void Update () {
		//faceEffections
		if (faceEffectionPref) {
			// Forced to 0 while the cooldown runs. Otherwise it falls by 1 per second from
			// whatever value it last held.
			fadeEffection -= Time.deltaTime*1;
			if (delaySpawn<atualDropItemDelay) {
				fadeEffection = 0;
			}
			bool Resultado = delaySpawn<atualDropItemDelay;
			// Plays the hit animation once each time the cooldown state flips.
			if (Resultado != GetComponent<CharacterAnimation> ().MultiSpritAtual) {
				GetComponent<HitAnimation> ().AplicativoHit ();
			}
			GetComponent<CharacterAnimation> ().MultiSpritAtual = Resultado;
			faceEffectionPref.GetComponent<SpriteRenderer> ().color = Color.white * fadeEffection;
		}
		delaySpawn += Time.deltaTime*1;
	}

	public void Interaction(GameObject Player){
		Player.GetComponent<CharacterController> ().atacando = true;
		Inventario PlayerInventario = Player.GetComponent<Inventario> ();
		int IDItem = PlayerInventario.itens [PlayerInventario.HotBarUse [PlayerInventario.SelectItem]].ID;
		// A request id of 0 accepts any held item, including an empty hand.
		if (IDItem == IdItemRequestInteraction || IdItemRequestInteraction==0) {
			if (dropItemId > 0) {
				if (delaySpawn > atualDropItemDelay) {
					atualDropItemDelay = Random.Range(DelayDropItem.x,DelayDropItem.y);
					DropItem.New(dropItemId, 1,transform.position,0,Vector3.zero);
					// An item is consumed only when a specific one is required. Recolheu with -1
					// removes one unit, and the hotbar is refreshed afterwards.
					if (DestroyItemRequestInteraction && Player.GetComponent<Inventario> () && IdItemRequestInteraction>0) {
						Player.GetComponent<Inventario> ().Recolheu (IdItemRequestInteraction,-1);
						Player.GetComponent<Inventario> ().UpdateIventario ();
						Player.GetComponent<CharacterController> ().UpdateIventario (Player.GetComponent<Inventario> ().SelectItem);
					}
					delaySpawn = 0;
					if (SoundInteraction != null) {
						Sounds.Create (transform.position,SoundInteraction,false,1,false, 2);
					}
					if (DeadFinalInteraction) {
						Destroy (this.gameObject);
					}
				}
			}
		}
	}
}
