using UnityEngine;

/// <summary>
/// Fills with fish after delayPeixe seconds at full life, wobbles while full, and drops a catch
/// when life drops below max.
/// </summary>
public class ArmadilhaPeixe : MonoBehaviour {
	public bool Peixe;					// verifica o estado do buraco
	private float vidaAtual;
	
	public GameObject PrefabPivot;
	
	public Drops[] drops;				// Lista dos objetos a serem dropados
	[System.Serializable]
	public class Drops {			
		public int ID;					// Id dos objetos a serem dropado
		public Vector2 Quantidade;		// Quantidade do item a ser dropado
		public int porcDrop = 100;		// Porcentagem de drop
	}

	public float delayPeixe = 120f;		// delay para mudar o estado do buraco
	private float delayPeixeAtual;
	
	private Vector3 basePosition;
	private float animationTemp;
	private int anguloAnim = 20;

	#region Codigo Begin e Update
	
	void Start(){
		UpdateArmadilha();

		basePosition = PrefabPivot.transform.localEulerAngles;
	}

	void Update(){
		if(Peixe == false){
			// vidaAtual is only refreshed in UpdateArmadilha, so the timer reads the value cached
			// at the last update.
			if(vidaAtual == GetComponent<Resource>().Vida){	// verifica se a vida atual esta no maximo
				delayPeixeAtual += Time.deltaTime * 1f;				// adiciona o tempo atual no tempo 
			}else{											// caso contrario o tempo e resetado 
				delayPeixeAtual = 0;
			}

			if(delayPeixeAtual >= delayPeixe){
				Peixe = true;			// seta o peixe como true
			}

			animationTemp = 0;
		}else{
			// The cycle runs from 0 to 6π at 7 per second, about 2.7s. Only the first 2π (about
			// 0.9s) wobbles, so one swing is followed by a pause.
			if(animationTemp > Mathf.PI* 6){
				animationTemp = 0;
			}
			animationTemp += Time.deltaTime * 7;
		}

		PrefabPivot.transform.localEulerAngles = basePosition + new Vector3(0, 0, animationTemp < Mathf.PI * 2 ? (Mathf.Sin(animationTemp) * anguloAnim) : 0);
	}

	#endregion
	
	public void UpdateArmadilha(){
		vidaAtual = GetComponent<Resource>().VidaAtual; // seta na variavel local para verificar se o item esta com max_life
		
		if (vidaAtual >= GetComponent<Resource>().Vida){ // Caso esteja no max life esse estado, desabilite o delay do peixe
			vidaAtual = GetComponent<Resource>().Vida; // seta pra nao ficar number extends life
			
			GetComponent<ResourceRestore>().enabled = false; // desativa o cod de restauração de vida
		}else{ // caso nao esteja max life, atual life menor, vamos verificar se está porsa ou nao;
			if(Peixe == true){ // caso esteja com peixe na tarrafa
				Peixe = false; // seta peixe como false
				
				// droparamos o objeto aqui
				int rd = randomEscolha();
				// The float quantity is truncated toward zero, so the upper bound is reached only
				// on an exact roll.
				DropItem.New(drops[rd].ID, (int)Random.Range(drops[rd].Quantidade.x, drops[rd].Quantidade.y), this.transform.position, 0f, Vector3.zero);
				
				animationTemp = 0;
			}
		}
	}

	/// <summary>
	/// Walks the cumulative porcDrop values until the sum reaches the 0..99 roll. With 70 and 30, a
	/// roll of 50 picks 0 and a roll of 80 picks 1. If the percentages total less, the last entry
	/// is picked.
	/// </summary>
	public int randomEscolha(){
		int num = Random.Range(0, 100);
		int soma = drops[0].porcDrop;
		int i = 0;
		
		while(soma < num && i < drops.Length - 1) {
			i++;
			soma += drops[i].porcDrop;
		}
		
		if (i >= drops.Length) {
			i = drops.Length - 1;
		}
		
		return i;
	}
}
