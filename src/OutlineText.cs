/*
 * Builds outlined 3D text from two TextMesh objects. texts[0] is the main text; texts[1] is a
 * template cloned eight times around it and then destroyed. UpdateText runs that build, then gives
 * all nine objects the same string and sorting order. The main text gets FontColor and the copies
 * get OutColor. IlhaPreco fills the label with an island's price and shows it only for an unbought
 * island that touches a bought one. NewText spreads characters apart with spaces.
 */
using UnityEngine;

public class OutlineText : MonoBehaviour
{
    public GameObject[] texts;
    [HideInInspector]
    public GameObject[] textsOutline;
    [HideInInspector]
    public GameObject baseDados;

    // Use this for initialization
    void Start()
    {
    }

    void TextsOutline(float outline)
    {
        // Once the template's destruction has taken effect, it compares equal to null, so later
        // calls keep the existing textsOutline. If texts[1] is null from the start, textsOutline
        // is never filled, and UpdateText cannot run.
        if (texts[1] != null)
        {
            textsOutline = new GameObject[9];
            textsOutline[0] = texts[0];
            for (int i = 1; i < textsOutline.Length; i++)
            {
                Vector2 var = new Vector2(0, 0);
                // Offsets for i = 1 to 8 walk the ring (-1,-1), (-1,0), (-1,1), (0,1), (1,1),
                // (1,0), (1,-1), (0,-1).
                if (i <= 3) { var.x = -1; } else if (i >= 5 && i <= 7) { var.x = 1; }
                if (i <= 1 || i >= 7) { var.y = -1; } else if (i >= 3 && i <= 5) {var.y = 1; }

                GameObject gbj = Instantiate(texts[1], texts[1].transform.localPosition, texts[1].transform.localRotation);
                gbj.transform.parent = texts[0].transform;
                // Set after parenting, so the offset is in texts[0]'s local space. With an outline
                // of 0.25, copy 1 sits at (-0.25, -0.25), and z 0.1 places it behind the main
                // text.
                gbj.transform.localPosition = new Vector3(var.x * outline, var.y * outline, 0.1f);
                gbj.transform.localScale = new Vector3(1, 1, 1);
                gbj.transform.localEulerAngles = Vector3.zero;

                textsOutline[i] = gbj;

            }
            Destroy(texts[1]);
        }
    }

    public void IlhaPreco(bool ativo)
    {
        // Two interface strings, upper-cased, followed by the island's price from GeradorSolo.
        string Txt = Languagem.Component.Idioma[Languagem.LinguagemAtual].Interface[15].ToUpper();
        Txt += "\n"+Languagem.Component.Idioma[Languagem.LinguagemAtual].Interface[16].ToUpper() + " ";
        Txt += baseDados.GetComponent<GeradorSolo>().precoIlha; 

        // Reads and overwrites the captured ativo. The result is true only when showing was
        // requested, the island is not bought and at least one orthogonal neighbour inside the
        // MapScale bounds is bought. For example, an unbought island at (2,3) beside a bought
        // (2,4) is shown.
        bool vericarPosicaoIlha()
        {
            int printi = (int)baseDados.GetComponent<GeradorSolo>().positionPaiMatrix.x,
                printj = (int)baseDados.GetComponent<GeradorSolo>().positionPaiMatrix.y;

            bool[,] ilhasData = GeradorMapa.thisPrefab.GetComponent<GeradorMapa>().ilhasCompradas;
            if (ativo)
            {
                ativo = ilhasData[printi, printj] == false ? true : false;

                if (ativo)
                {
                    ativo = false;
                    bool ativoPosicao = false;

                    int tempScale = GeradorMapa.MapScale;

                    for (int i = 0; i < 4; i++)
                    {
                        int printi2 = printi, printj2 = printj;
                        if (i == 0) { printi2 -= 1; }
                        else if (i == 1) { printi2 += 1; }
                        else if (i == 2) { printj2 -= 1; }
                        else { printj2 += 1; }

                        if (printi2 >= 0 && printi2 < tempScale && printj2 >= 0 && printj2 < tempScale)
                        {
                            if (ilhasData[printi2, printj2])
                            {
                                ativoPosicao = true;
                            }
                        }
                    }

                    if (ativoPosicao) { ativo = true; }

                }
            }

    
            return ativo;

        }

        bool mostrar = vericarPosicaoIlha();
        // The text is written before the visibility change, so it is already current whenever the
        // label is shown.
        UpdateText(Txt, 1, Color.white, Color.black, 0.25f);
        gameObject.SetActive(mostrar);
    }

    public void UpdateText(string Texto, int layer, Color32 FontColor, Color32 OutColor, float outlineForce)
    {
        TextsOutline(outlineForce);
        string sorting = "Default";
        int order = layer;

        for (int i = 0; i < textsOutline.Length; i++)
        {
            // All nine objects share the string and sorting order; only index 0, the main text,
            // gets the font colour.
            textsOutline[i].GetComponent<TextMesh>().text = Texto;
            textsOutline[i].GetComponent<MeshRenderer>().sortingLayerName = sorting;
            textsOutline[i].GetComponent<MeshRenderer>().sortingOrder = order;
            textsOutline[i].GetComponent<TextMesh>().color = i == 0 ? FontColor : OutColor;
        }
    }

    public static string NewText(string text)
    {
        // Appends a space after every character, including the last, so "AB" becomes "A B ".
        char[] carac = text.ToCharArray();
        string re = string.Empty;
        for (int i = 0; i < carac.Length; i++)
        {
            if (i < carac.Length)
            {
                re += carac[i] + " ";
            }
        }

        return re;
    }
}
