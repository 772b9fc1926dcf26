/*
 * Looks up display text for items, structures, skill names, menus and interface strings in
 * per-language tables indexed by LinguagemAtual. Tables come from the Languagem on
 * BancoDados.thisPrefab, not this instance. FindText falls back to language 0 and otherwise
 * returns a "#Not_" marker.
 */
using UnityEngine;

public class Languagem : MonoBehaviour {
    public static Languagem Component;

	/// <summary>
	/// Index into Idioma for the active language; FindText resets it to 0 when out of range.
	/// </summary>
	public static int LinguagemAtual;

	[System.Serializable]
	public class idioma{
		public string nome;
		public Texture bandeira;
		public  string[] Itens;
		public  string[] Estrutura;

		[System.Serializable]
		public class  Skill{
			public string nome;
			[TextArea]
			public string descricao;
		}

		public Skill[] skill;

		public string[] Interface;
		public string[] Menu;
	}
	public idioma[] Idioma;

	void Awake(){
		Component = GetComponent<Languagem> ();
	}
		
	public static string FindText(string type, int cont = -1){
		// Kept when nothing is found, e.g. "#Not_item7", or just "#Not_" for an unknown type.
		string Final = "#Not_";

		idioma[] idioms = BancoDados.thisPrefab.GetComponent<Languagem> ().Idioma;
		if (LinguagemAtual < 0 || LinguagemAtual >= idioms.Length) {
			LinguagemAtual = 0;
		}

		if (type == "item") {
			bool get = false;
			Final += "item" + cont;
			if (cont >= 0 && cont < idioms [LinguagemAtual].Itens.Length) {
				// An empty or single-space entry counts as missing.
				if (idioms [LinguagemAtual].Itens [cont] != string.Empty && idioms [LinguagemAtual].Itens [cont] != " ") {
					Final = idioms [LinguagemAtual].Itens [cont];
					get = true;
				}
			}
			// Example: cont 5 with 3 current items and 10 in language 0 returns language 0's item
			// 5, taken without the blank check.
			if (cont >= 0 && cont < idioms [0].Itens.Length) {
				if (!get) {
					Final = idioms [0].Itens [cont];
				}
			}
		} else if (type == "estrutura") {
			bool get = false;
			Final += "build" + cont;
			if (cont >= 0 && cont < idioms [LinguagemAtual].Estrutura.Length) {
				if (idioms [LinguagemAtual].Estrutura [cont] != string.Empty && idioms [LinguagemAtual].Estrutura [cont] != " ") {
					Final = idioms [LinguagemAtual].Estrutura [cont];
					get = true;
				}
			}
			if (cont >= 0 && cont < idioms [0].Estrutura.Length) {
				if (!get) {
					Final = idioms [0].Estrutura [cont];
				}
			}
		} else if (type == "skill") {
			bool get = false;
			Final += "skill" + cont;
			if (cont >= 0 && cont < idioms [LinguagemAtual].skill.Length) {
				if (idioms [LinguagemAtual].skill [cont].nome != string.Empty && idioms [LinguagemAtual].skill [cont].nome != " ") {
					Final = idioms [LinguagemAtual].skill [cont].nome;
					get = true;
				}
			}
			if (cont >= 0 && cont < idioms [0].skill.Length) {
				if (!get) {
					Final = idioms [0].skill [cont].nome;
				}
			}
		}

		return Final;
	}

	/// <summary>
	/// Returns the active language's whole array for "menu" or "interface", null otherwise;
	/// LinguagemAtual is not range-checked here.
	/// </summary>
	public static string[] FindTexts(string type){ 
		string[] Final = null;

		idioma[] idioms = BancoDados.thisPrefab.GetComponent<Languagem> ().Idioma;
		if (type == "menu") {
			Final = idioms [LinguagemAtual].Menu;
		} else if (type == "interface") {
			Final = idioms [LinguagemAtual].Interface;
		}

		return Final;
	}
}
