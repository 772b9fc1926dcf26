/*
 * Waits a random 0 to 0.15 seconds, then plays the sibling AudioSource and removes only this
 * component.
 */
using UnityEngine;

public class SoundsPlay : MonoBehaviour
{
    private float atualTime;
    private float TimeMax;

    void Start()
    {
        TimeMax = Random.Range(0f, 0.15f);
    }

    void Update()
    {
        if (atualTime < TimeMax)
        {
            atualTime += Time.deltaTime * 1f;
        }
        else
        {
            this.GetComponent<AudioSource>().Play();
            Destroy(this);
        }
    }
}
