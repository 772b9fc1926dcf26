/*
 * Sways the stacked parts of a plant and swings harder for a moment after AplicHit. Start picks a
 * random phase and growth stage, gives each part a SpritWhit and hands the parts to Resource. If
 * vegetation animation is off, it leaves the parts in a fixed pose and disables itself.
 */
using UnityEngine;

public class VegetationAnimation : MonoBehaviour {

    public GameObject[] ArvorePrefab;
    public bool VariationStage;

    [HideInInspector]
    public int treeStage;

    float contTime;
    public float Velocidade = 0.5f;
    public float Angulo = 5;
    public bool BaseNoRot;

    [HideInInspector]
    public float treehit;
    bool tempAnimation;

    public bool animationInvert;

    // Use this for initialization
    void Start () {

        contTime = Random.Range(0, Mathf.PI);

        // Random.Range with ints excludes the top value, so the stage runs from 1 to Length-1;
        // VariationStage shows every part.
        treeStage = !VariationStage ? Random.Range(1, ArvorePrefab.Length) : ArvorePrefab.Length;

        for (int i = 0; i < ArvorePrefab.Length; i++)
        {
            ArvorePrefab[i].AddComponent<SpritWhit>();
            ArvorePrefab[i].GetComponent<SpritWhit>().StartComponent();
        }
        GetComponent<Resource>().SpritColor = ArvorePrefab;

        if (!Configuration.animationVegetation)
        {
            enabled = false;
            for(int i = 0; i < ArvorePrefab.Length; i++)
            {
                ArvorePrefab[i].transform.localEulerAngles = new Vector3(i != 0 ? 0 : 90, 0, 0);
            }
            tempAnimation = true;
        }


    }
	
	// Update is called once per frame
	void Update () {

        contTime += Time.deltaTime * (Velocidade + treehit * 0.25f);

        // With BaseNoRot part 0 is neither rotated nor toggled; with animationInvert odd parts
        // swing the other way.
        for (int i = !BaseNoRot ? 0 : 1; i < ArvorePrefab.Length && !tempAnimation; i++)
        {
            ArvorePrefab[i].SetActive(i <= treeStage);
            ArvorePrefab[i].transform.localEulerAngles = new Vector3(0, 0, Mathf.Cos(contTime + treehit / ArvorePrefab.Length) * (Angulo + treehit / ArvorePrefab.Length) * (!animationInvert ? 1 : (i-(i/2 * 2) != 1) ? 1 : -1));
        }

        treehit = Mathf.Lerp(treehit, 0, Time.deltaTime * ArvorePrefab.Length);

    }

    public void AplicHit()
    {
        if (Mathf.Cos(contTime) > 0)
        {
            // Restarting at phase 0 or pi keeps the current swing side; treehit 10 with three
            // parts adds about 3.3 degrees to Angulo.
            treehit = 10;
            contTime = 0;
        }
        else
        {
            treehit = -10;
            contTime = Mathf.PI;
        }
    }

}
