/*
 * Switches a sprite outline on every frame, in edit mode too, and off when disabled, by writing
 * _Outline and _OutlineColor into the renderer's property block.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpritOutline : MonoBehaviour {

    public Color color = Color.white;
    SpriteRenderer spriteRenderer;

    void OnEnable()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        UpdateOutline(true);
    }

    void OnDisable()
    {
        UpdateOutline(false);
    }

    void Update()
    {
        UpdateOutline(true);
    }

    void UpdateOutline(bool outline)
    {
        MaterialPropertyBlock mpb = new MaterialPropertyBlock();
        // Reads the current block first so that other per-renderer properties are kept.
        spriteRenderer.GetPropertyBlock(mpb);
        mpb.SetFloat("_Outline", outline ? 1f : 0);
        mpb.SetColor("_OutlineColor", color);
        spriteRenderer.SetPropertyBlock(mpb);
    }
}
