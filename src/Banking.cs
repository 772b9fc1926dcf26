using UnityEngine;

public class Banking : MonoBehaviour {
	
	public Sprite CoinIcon;			// Icone do item
	[HideInInspector]
	public int startContage;
	[HideInInspector]
	public float startProgress;
	public float delayCraft = 5f; // delay do item, 5s
	#region Codigo Begin e Update
	void Start(){
		
		GetComponent<ProgressoCraft>().enabled = true;

        // Item 36 supplies the icon here and is the drop in GetMoney, so both must use the same
        // ID.
        CoinIcon = BancoDados.thisPrefab.GetComponent<BancoDados>().drops[36].icon;
		
		GetComponent<ProgressoCraft>().UpdateStatus(delayCraft, CoinIcon, startContage, 1, startProgress);
		
	}
	#endregion
	
	public void GetMoney() {
		GetComponent<HitAnimation>().AplicativoHit(); // Vamos usar todo um sistema de hit animation para destruição do item 
		
		// The drop is pushed forward by half of ScaleExtends, or by 0.5 without CursorExtends.
		float offsetZ =  GetComponent<CursorExtends>()? GetComponent<CursorExtends>().ScaleExtends / 2 : 0.5f;
			
		DropItem.New(36, GetComponent<ProgressoCraft>().quantidadeBuild, transform.position, 1f, -Vector3.forward * offsetZ); 
			

		// Resets the stored coins after dropping them so they can't be collected twice.
		GetComponent<ProgressoCraft>().quantidadeBuild = 0;
		GetComponent<ProgressoCraft>().UpdateText();
	}

}
