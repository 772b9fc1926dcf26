/*
 * Picks the look of each sprite part once at start, then removes itself. Each part gets a
 * SpritWhit. Its sprite comes from the skin list of the current biome, read from the spawn ground
 * unless the object is an NPC, or otherwise from spritRandom. With RandomDirection all parts share
 * one coin-flip flipX.
 */
using UnityEngine;

public class RandomSprit : MonoBehaviour {

    public GameObject[] prefab;
    public Sprite[] spritRandom;

    public bool RandomDirection;

    public bool randomBiomaSkin;

    public SkinBioma[] skinBioma;

    public bool lowSprit;
    [System.Serializable]
    public class SkinBioma
    {
        public string BiomaName;
        public Sprite[] Texture;
        public Vector3[] newPosition;
    }

    private void Start()
    {
        if (prefab.Length == 0)
        {
            prefab = new GameObject[] { this.gameObject };
        }

        int biomaAtual = 0;

        if(GetComponent<Resource>() && !GetComponent<Resource>().NPC)
        {
            // Used as an index into skinBioma, so that array needs an entry for every biome id.
            biomaAtual = GetComponent<Resource>().baseSpawn.GetComponent<GeradorSolo>().idBioma;
        }

        bool randDirecao = Random.Range(0, 10) < 5 ? false : true;

        for(int i = 0; i < prefab.Length; i++)
        {
            if(!prefab[i].GetComponent<SpritWhit>())
            {
                prefab[i].AddComponent<SpritWhit>();
            }

            prefab[i].GetComponent<SpritWhit>().StartComponent();

            // Only an object with a Resource keeps the parts as its hit flash sprites.
            if (GetComponent<Resource>())
            {
                GetComponent<Resource>().SpritColor = prefab;
            }

            if (prefab[i].GetComponent<SpriteRenderer>())
            {

                if(skinBioma.Length > 0)
                {

                    // lowSprit skips texture 0; without randomBiomaSkin part i takes texture i, or
                    // i+1, so the list needs a texture for each part.
                    prefab[i].GetComponent<SpriteRenderer>().sprite = skinBioma[biomaAtual].Texture[(randomBiomaSkin ? Random.Range(lowSprit ? 1 : 0, skinBioma[biomaAtual].Texture.Length) : i + (lowSprit ? 1 : 0))];

                    if (skinBioma[biomaAtual].newPosition.Length > 0)
                    {
                        prefab[i].transform.localPosition = skinBioma[biomaAtual].newPosition[i + (lowSprit ? 1 : 0)];
                    }
                }

                else if (spritRandom.Length > 0)
                {
                    prefab[i].GetComponent<SpriteRenderer>().sprite = spritRandom[Random.Range(0, spritRandom.Length)];
                }

                if (RandomDirection)
                {
                    prefab[i].GetComponent<SpriteRenderer>().flipX = randDirecao;
                }
            }

        }
        
        // Removes only this component, so the choice is never redone.
        Destroy(this);
    }


}
