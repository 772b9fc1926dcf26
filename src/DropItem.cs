/*
 * Drives a dropped item lying on the ground. New spawns it from the shared drops prefab with an
 * ID, an amount and delays, and Start sets its look and a random landing point. Update then runs
 * it in one of two modes. With no target, it grows in, slides to its landing point and becomes
 * capturable after 0.75 s plus its capture delay; once, it also absorbs capturable drops of the
 * same ID within radius 2. Recolheu gives it a target, which is an inventory holder or another
 * drop, and Update pulls it there; on arrival an Inventario receives the amount.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {
	
	private float contTime;
	/// <summary>
	/// Target the drop flies toward. It stays null while the drop lies on the ground and is set
	/// only by Recolheu.
	/// </summary>
	private GameObject Destino;
	[HideInInspector]
	public bool capturavel;
	public int IDDrop;
	public int QuantidadeDrop;
	/// <summary>
	/// Distance to the target when capture began. During flight the scale is the current distance
	/// divided by this value, so it starts near 1 and shrinks toward 0.
	/// </summary>
	private float DistanciaScale;
	private float delayCapturar;
	private Vector3 BaseSpawn;
	private Vector3 NewPosition;
	private float delayScan;
	private bool boolScan;
	private Vector3 ExtraMotion;
	/// <summary>
	/// Serves as the shader's _Intensity and, during flight, as the lerp speed toward the target.
	/// </summary>
	private float fadeEffect = 1;
	void Start(){
		gameObject.tag = "Drop";
		UpdateSprite ();
		contTime = 0.1f;
		BaseSpawn = transform.position;
		// The offset is up to 0.5 on each horizontal axis. ExtraMotion is already set here,
		// because New fills it before Start runs.
		NewPosition = BaseSpawn + new Vector3 (Random.Range (-0.5f, 0.5f), 0, Random.Range (-0.5f, 0.5f)) + ExtraMotion;
		if (fadeEffect==0) {
			fadeEffect = 1;
		}
		transform.localScale = Vector3.zero;
		gameObject.layer = 9;
		delayScan = Random.Range (0.5f, 1f);
	}
		
	void UpdateSprite(){
		transform.eulerAngles = new Vector3(90,0,0);
		if (BancoDados.thisPrefab.GetComponent<BancoDados> ().drops [IDDrop].icon != null) {
			GetComponent<SpriteRenderer> ().sprite = BancoDados.thisPrefab.GetComponent<BancoDados> ().drops [IDDrop].icon;
		}
		gameObject.name = BancoDados.thisPrefab.GetComponent<BancoDados> ().drops [IDDrop].nome;
	}

	void Update(){
		// A drop whose merge target was taken first is already counted in that target.
		if (Destino==null && !ReferenceEquals(Destino, null)) {
			Destroy (gameObject);
			return;
		}
		//status
		if (Destino==null) {
			if (fadeEffect>0) {
				fadeEffect -= Time.deltaTime * 5;
			} else {
				fadeEffect = 0;
			}
			GetComponent<SpriteRenderer> ().material.SetFloat ("_Intensity", fadeEffect);
			//efeitos
			contTime += Time.deltaTime;
			if (contTime > 0.75f + delayCapturar) {
				capturavel = true;
			} else {
				transform.position = Vector3.Lerp (transform.position,NewPosition,Time.deltaTime * 10f);
			}
			// Scale grows at 3 per second of contTime and caps at 0.75. It starts at 0.3 from
			// contTime 0.1 and reaches the cap at contTime 0.25.
			transform.localScale =  contTime * 3 < 0.75f?Vector3.one * (contTime*3):Vector3.one*0.75f;
			//scan
			if (!boolScan && contTime>1+delayScan) {
				RaycastHit[] Colisoes = Physics.SphereCastAll (transform.position, 2, Vector3.up);
				for (int mont = 0; mont < Colisoes.Length; mont++) {
					GameObject AtualPrefab = Colisoes [mont].transform.gameObject;
					if (AtualPrefab.GetComponent<DropItem> () && AtualPrefab != gameObject && IDDrop == AtualPrefab.GetComponent<DropItem> ().IDDrop && AtualPrefab.GetComponent<DropItem> ().capturavel) {
						QuantidadeDrop += AtualPrefab.GetComponent<DropItem> ().QuantidadeDrop;
						// Points the other drop at this one so it flies in and is destroyed there.
						// Its amount was already added above, so it is not counted twice.
						AtualPrefab.GetComponent<DropItem> ().Recolheu (gameObject);
						UpdateQuantidade ();
					}
				}
				boolScan = true;
			}
		//capturando
		} else {
			float Dist = Vector3.Distance (transform.position, Destino.transform.position);
			transform.position = Vector3.Lerp (transform.position, Destino.transform.position, Time.deltaTime * fadeEffect);
			// Recolheu set contTime to 5, and it rises 100 per second here. Because fadeEffect
			// grows by contTime each second, the pull speeds up the longer the flight lasts.
			contTime += Time.deltaTime * 100;
			fadeEffect += Time.deltaTime * contTime;
			GetComponent<SpriteRenderer> ().material.SetFloat ("_Intensity", fadeEffect);
			//scale
			transform.localScale = Vector3.one * (Dist / DistanciaScale);
			//finalize
			if (Dist < 0.25f) {
				if (Destino.GetComponent<Inventario> () || Destino.GetComponent<DropItem> ()) {
					Destroy (gameObject);
					if (Destino.GetComponent<Inventario> ()) {
						gameObject.tag = "Untagged";
						// The amount is zeroed before it is handed over, so the same drop cannot
						// deliver it twice.
						int var = QuantidadeDrop;
						QuantidadeDrop = 0;
						Destino.GetComponent<Inventario> ().Recolheu (IDDrop, var);
						Hud.UpdatePopUp (IDDrop, var);
					}
				}
				// These resets run on every arrival, since Destroy takes effect only at the end of
				// the frame. A target with neither component sends the drop back to its ground
				// state.
				fadeEffect = 1;
				contTime = 0.1f;
				gameObject.layer = 9;
				Destino = null;
			}
		}
	}

	public void Recolheu(GameObject newDestino){
		Destino = newDestino;
		fadeEffect = 0;
		DistanciaScale = Vector3.Distance (transform.position, Destino.transform.position);
		capturavel = false;
		boolScan = true;
		contTime = 5;
	}

	void UpdateQuantidade(){
		// Amounts of 1 or less show no label.
		GetComponent<OutlineText>().UpdateText((QuantidadeDrop<=1)?"":""+QuantidadeDrop,11,Color.white,Color.black,0.5f);
	}


	public static GameObject New(int ID, int Quant, Vector3 position, float delay, Vector3 extraMotion){
		GameObject Prefab = null;
		// An ID of 0 or less, or an amount of 0 or less, spawns nothing and returns null.
		if (ID > 0) {
			if (Quant > 0) {
				Prefab = (GameObject)Instantiate (BancoDados.DropsPrefab, new Vector3 (position.x, 0, position.z), Quaternion.Euler (Vector3.zero));
				Prefab.GetComponent<DropItem> ().IDDrop = ID;
				Prefab.GetComponent<DropItem> ().QuantidadeDrop = Quant;
				Prefab.GetComponent<DropItem> ().delayCapturar = delay;
				Prefab.GetComponent<DropItem> ().UpdateQuantidade ();
				Prefab.GetComponent<DropItem> ().ExtraMotion = extraMotion;
				Sounds.Create (Prefab.transform.position, Sounds.DropItem, false, 1, false, 2);
			} else {
				Quant = 1;
				Debug.Log ("Sacarai ta dando 0");
			}
		}
		return Prefab;
	}
}
