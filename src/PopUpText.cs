/*
 * Plays a one-shot floating text. StartText writes spaced-out text at sorting order 50 through
 * OutlineText and starts the clock. Update bobs the text along local forward for a quarter period
 * of contTime, then drifts it forward and shrinks it until its scale passes zero, when the object
 * destroys itself. The speed argument scales the clock.
 */
using UnityEngine;

public class PopUpText : MonoBehaviour
{
    public GameObject BasePosition;
    bool active;
    float contTime;
    Vector3 BaseXYZ;
    float speedText = 1;

    public void StartText(string text, bool meioText, float outline, Color colorFont, float speed)
    {
        speedText = speed;
        GetComponent<OutlineText>().UpdateText(OutlineText.NewText(text), 50, colorFont, Color.black, outline);
        if (!meioText)
        {
            // When meioText is true, BaseXYZ keeps its previous value, which is Vector3.zero on a
            // fresh component.
            BaseXYZ = BasePosition.transform.localPosition;
        }
        active = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            contTime += Time.deltaTime * speedText;
            // The bob runs until contTime reaches π/2, where sin(contTime * 4) completes exactly
            // one cycle and returns to 0, so the drift starts without a jump.
            if (contTime > Mathf.PI / 2)
            {
                BasePosition.transform.localPosition = BaseXYZ  + (Vector3.forward * ((contTime - (Mathf.PI/2)) * 0.5f));
                // Shrinks by 0.75 per second, so a scale of 1 reaches zero after about 1.33
                // seconds.
                BasePosition.transform.localScale -= Vector3.one * Time.deltaTime * 0.75f;
                if (BasePosition.transform.localScale.x < 0) { Destroy(this.gameObject); }
            }
            else
            {
                BasePosition.transform.localPosition = BaseXYZ + (Vector3.forward * (Mathf.Sin(contTime * 4f) * 0.1f));
            }
        }
    }
}
