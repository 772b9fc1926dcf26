/*
 * Grows a planted crop through its sprite stages over tempMaxPlant seconds. Its colliders stay off
 * until the last stage is shown.
 */
using UnityEngine;

public class Plantacao : MonoBehaviour {
	public float tempMaxPlant;
	[HideInInspector]
	public float atualContTime;
	public GameObject[] SpritePrefab;
	public Sprite[] SpriteStage;
	public Sprite[] SpriteStage_1;
	public Sprite[] SpriteStage_2;
	private int atualStage;
	private int tempStage = -1;
	// Use this for initialization
	void Start () {
		GetComponent<BoxCollider> ().enabled = false;
		GetComponent<CapsuleCollider> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		atualContTime += Time.deltaTime * 1;
		if (atualContTime <= tempMaxPlant) {
			// For example, with 4 stages and tempMaxPlant 60, at 30 s the stage is (int)(0.5 * 3)
			// = 1. The last stage is reached only once the full time has elapsed.
			atualStage = (int)((atualContTime / tempMaxPlant)  * (SpriteStage.Length-1));
		} else {
			atualStage = SpriteStage.Length-1;
		}
		// tempStage starts at -1, so the first frame always draws a sprite. After that, redraws
		// happen only when the stage changes.
		if (tempStage!=atualStage) {
			UpdateSprite ();
		}
	}

	void UpdateSprite(){
		tempStage = atualStage;
		GetComponent<HitAnimation> ().AplicativoHit ();
		// With vegetation animation on, two sprite sets are layered. With it off, the second layer
		// is cleared.
		SpritePrefab [0].GetComponent<SpriteRenderer> ().sprite = Configuration.animationVegetation?SpriteStage_1[tempStage]:SpriteStage [tempStage];
		SpritePrefab [1].GetComponent<SpriteRenderer> ().sprite = Configuration.animationVegetation?SpriteStage_2[tempStage]:null;
		if (tempStage >= SpriteStage.Length-1) {
			GetComponent<BoxCollider> ().enabled = true;
			GetComponent<CapsuleCollider> ().enabled = true;
		}
	}
}
