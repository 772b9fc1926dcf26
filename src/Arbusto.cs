using UnityEngine;

/// <summary>
/// Shows the fruit sprite only when the Resource on the same object is at full life. Needs
/// Resource, ResourceRestore and a pivot with a SpriteRenderer.
/// </summary>
public class Arbusto : MonoBehaviour{

	public Sprite[] SpritObject;							// Sprites do arbusto: indice 0 sem frutos, os demais com frutos.
	[HideInInspector]
	public bool Frutos;
	private float vidaAtual;

	public GameObject PrefabPivot;

	#region Codigo Begin e Update
	
	void Start(){
		
		UpdateArbusto();
		
	}
	#endregion
	
	public void UpdateArbusto(){
		vidaAtual = GetComponent<Resource>().VidaAtual; // seta na variavel local para verificar se o item esta com max_life
		
		if (vidaAtual >= GetComponent<Resource>().Vida){ // caso esteja no max life esse estado, troca o sprite para o estado 2 (frutos)
			vidaAtual = GetComponent<Resource>().Vida; // seta pra nao ficar number extends life
			
			GetComponent<ResourceRestore>().enabled = false; // desativa o cod de restauração de vida
			
			// Picks an index from 1 to Length-1, never 0. With 4 sprites, Range(0, 30)/10 gives
			// 0..2, so the index is 1..3. This needs at least two sprites.
			PrefabPivot.GetComponent<SpriteRenderer>().sprite = SpritObject[1 + UnityEngine.Random.Range(0, (SpritObject.Length - 1) * 10) / 10]; // random sprites
		}else{// caso nao esteja max life, sprite state 1 ou qlq com frutos
			PrefabPivot.GetComponent<SpriteRenderer>().sprite = SpritObject[0];
		}
	}
}
