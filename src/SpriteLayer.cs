/*
 * Gives Base and SubPrefabs their own sorting layer and sets Base's order from its z position.
 * Each SubPrefab keeps its starting offset from Base. With Dinamic set, this repeats every frame;
 * otherwise the component removes itself on its first Update.
 */
using UnityEngine;

public class SpriteLayer : MonoBehaviour
{
    public bool Dinamic;
    public GameObject Base;
    public GameObject[] SubPrefabs;
    private int atualLayer, atualLayerExtra;
    private int[] SubLayer;
    private string SortingLayerName = "Default";

    void Start()
    {
        // The random suffix makes the layer name differ between objects that share a name.
        SortingLayerName = this.gameObject.name + Random.Range(0, 100000);
        atualLayer = (Base.GetComponent<SpriteRenderer>()).sortingOrder;
        Base.GetComponent<SpriteRenderer>().sortingLayerName = SortingLayerName;
        SubLayer = new int[SubPrefabs.Length];
        for (int x = 0;x < SubPrefabs.Length; x++)
        {
            SubPrefabs[x].GetComponent<SpriteRenderer>().sortingLayerName = SortingLayerName;
            // Stores each sprite's order relative to Base, so an order of 5 against a base of 2
            // stays 3 above.
            SubLayer[x] = SubPrefabs[x].GetComponent<SpriteRenderer>().sortingOrder - atualLayer;
        }
        UpdateLayer();
    }

    void Update ()
    {
        if (Dinamic)
            UpdateLayer();
        else
            Destroy(this);
    }

    void UpdateLayer()
    {
        Vector3 Position = Base.transform.position;
        // The cast truncates toward zero. With z = 2.65 and atualLayer = 2, -(2.5) becomes -2,
        // giving an order of 0.
        int newOrderSort = ((int)-(Position.z - 0.15f)) + atualLayer + atualLayerExtra;
        Base.GetComponent<SpriteRenderer>().sortingOrder = newOrderSort;

        if (this.GetComponent<Slime>())
        {
            // This is read after Base's order is set, so a change in PivoSprite's local z takes
            // effect on the next call.
            atualLayerExtra = (int)this.GetComponent<Slime>().PivoSprite.transform.localPosition.z;
        }

        for (int x = 0;x < SubPrefabs.Length; x++)
        {
            SubPrefabs[x].GetComponent<SpriteRenderer>().sortingOrder = newOrderSort + SubLayer[x];
        }
    }
}
