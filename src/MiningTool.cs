/*
 * Makes an automatic tool strike nearby resources on a timer. Update calls aplicHit, which
 * collects colliders in a sphere around CenterPrefab, tries a random one and then scans the rest
 * in order. testPrefab applies a capped hit to the first Resource that is not a building or an
 * NPC.
 */
using UnityEngine;

public class MiningTool : MonoBehaviour {

	public GameObject CenterPrefab;
	public int SphereScale = 5;
	public float timeAtack = 3;
	public float DanoHit = 5;
	private float timeCont;
	private int hitaplic;
	// Use this for initialization
	void Start () {
		// The hit number starts at a random value and rises with each hit. Resource.Interagir
		// ignores any number that is not greater than the last one it accepted, unless the hit is
		// forced.
		hitaplic = Random.Range (0,999999);
	}
	
	// Update is called once per frame
	void Update () {
		timeCont += Time.deltaTime * 1;
		// The first hit comes after 1 s. Subtracting timeAtack then puts the counter near 1 -
		// timeAtack, so with 3 the next hit comes 3 s later.
		if (timeCont>1) {
			aplicHit ();
			timeCont -= timeAtack;
		}
	}

	void aplicHit(){
		RaycastHit[] Colisoes = Physics.SphereCastAll (CenterPrefab.transform.position, SphereScale, Vector3.up);
		// Tries one random hit; with an empty hit list the tries are skipped and the scan finds nothing.
		int rand = Random.Range (0, Colisoes.Length);
		int cont = 0;
		bool fim = true;
		for ( ; cont < 50 && fim!=false && Colisoes.Length > 0; cont++) {
			GameObject AtualPrefab = Colisoes [rand].transform.gameObject;
			fim = testPrefab (AtualPrefab);
		}
		if (fim) {
			cont = 0;
			for ( ; cont < Colisoes.Length && fim!=false; cont++) {
				GameObject AtualPrefab = Colisoes [cont].transform.gameObject;
				fim = testPrefab (AtualPrefab);
			}
		}
	}

	bool testPrefab(GameObject Atual){
		bool Retorno = true;
		if (Atual.GetComponent<Resource>() && Atual!=this.gameObject && !Atual.GetComponent<Resource>().building && !Atual.GetComponent<Resource>().NPC) {
			Retorno = false;
			// Each hit deals a third of the target's full Vida, using integer division, capped at
			// DanoHit. For example, Vida 10 gives 3, and Vida 30 gives 10, capped to 5.
			float DanoTotal = Atual.GetComponent<Resource> ().Vida / 3;
			DanoTotal = DanoTotal > DanoHit?DanoHit:DanoTotal;
			Atual.GetComponent<Resource> ().Interagir (this.gameObject, DanoTotal, 0,hitaplic,false);
			hitaplic++;
			GetComponent<HitAnimation> ().AplicativoHit ();
		}
		return Retorno;
	}
}
