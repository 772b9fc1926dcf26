/*
 * Puts BancoDados.MaterialSprite on the sprite and drives its "_Intensity" from a start value down
 * to 0 at activeSpeed per second, then disables itself. activeHit restarts the fade.
 */
using UnityEngine;

public class SpritWhit : MonoBehaviour
{
    private float fadeEffect = 1f;
    private float activeSpeed = 1f;

    void Awake()
    {
        // Starts at intensity 1 with speed 1, so the first fade lasts about one second.
        StartComponent();
        this.enabled = true;
        this.GetComponent<SpriteRenderer>().material.SetFloat("_Intensity", 1f);
    }

    public void StartComponent()
    {
        if (this.GetComponent<SpriteRenderer>())
        {
            this.GetComponent<SpriteRenderer>().material = BancoDados.MaterialSprite;
        }
        else
        {
            // Without a SpriteRenderer there is nothing to fade, so the component removes itself.
            Destroy(this);
        }
        fadeEffect = 1f;
        activeSpeed = 1f;
    }

    void Update()
    {
        if (fadeEffect > 0f)
        {
            fadeEffect -= Time.deltaTime * activeSpeed;
        }
        else
        {
            fadeEffect = 0f;
            this.enabled = false;
        }
        this.GetComponent<SpriteRenderer>().material.SetFloat("_Intensity", fadeEffect);
    }

    /// <summary>
    /// With the defaults, intensity drops from 1 to 0 in 0.2 seconds.
    /// </summary>
    public void activeHit(float Speed = 5.0f, float fade = 1f)
    {
        activeSpeed = Speed;
        fadeEffect = fade;
        this.enabled = true;

    }
}
