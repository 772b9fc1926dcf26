/*
 * Plays a squash on spawn and a smaller wobble after hits, then disables itself. In the spawn
 * phase treehit falls from 1 to below 0 at four per second; afterwards treehit eases toward zero
 * as a stretch of 5 percent per unit.
 */
using UnityEngine;

public class HitAnimation : MonoBehaviour {

    public GameObject Pivot;
    public GameObject PrefabSprite;
    [HideInInspector]
    public float treehit;
    bool Spawn = true;

    private void Awake()
    {
        if (Pivot == null)
        {
            Pivot = this.gameObject;
        }

        Spawn = true;
        AplicativoHit();
        // Set after AplicativoHit, so the spawn squash starts from 1 rather than from the hit
        // value.
        treehit = 1;
    }

    void Update () {
		if(Spawn)
        {
            // A hit during the spawn phase sets treehit to 10; this clamp keeps the squash at full
            // size.
            if (1 - treehit < 0)
            {
                treehit = 1;
            }

            Pivot.transform.localScale = new Vector3(1 + treehit, 1 - treehit, 1);
            treehit -= Time.deltaTime * 4;

            // The phase ends with treehit below zero, so the next frame passes the 0.01 test and
            // resets the scale at once.
            if (treehit < 0)
            {
                Spawn = false;
            }

        }else
        {
            treehit = Mathf.Lerp(treehit, 0, Time.deltaTime * 10);
            float force = 0.05f;
            // A hit value of 10 gives a scale of 1.5 by 0.5, which shrinks as treehit eases down.
            Pivot.transform.localScale = new Vector3(1 + Mathf.Abs(treehit * force), 1 - Mathf.Abs(treehit * force), 1);
            if(treehit < 0.01f)
            {
                enabled = false;
                Pivot.transform.localScale = Vector3.one;
            }
        }

	}

    public void AplicativoHit()
    {
        if (GetComponent<Resource>())
        {
            GameObject[] SprisHit = GetComponent<Resource>().SpritColor;

            if(GetComponent<CraftBuild>() && PrefabSprite.GetComponent<SpriteRenderer>())
            {
                // Objects with CraftBuild flash only PrefabSprite instead of every part.
                SprisHit = new GameObject[] { PrefabSprite };
            }

            for (int i = 0; i < SprisHit.Length; i++)
            {
                if (SprisHit[i].GetComponent<SpritWhit>())
                {
                    SprisHit[i].GetComponent<SpritWhit>().activeHit(5, 1);
                }
            }


            GetComponent<HitAnimation>().enabled = true;
            GetComponent<HitAnimation>().treehit = 10;
        }
    }

}
