/*
 * Animates a character sprite each frame from its state: state 0 loops the first frames at
 * AnimationSpeed, state 1 plays frames 4 to 7 scaled by speed, and both stretch the pivot from the
 * attack angle and a breathing term. A tint set by AplicColor fades back to white.
 */
using UnityEngine;

public class CharacterAnimation : MonoBehaviour {

    public GameObject CharSprit;
    public GameObject CharPivo;
    public Sprite[] SpritsAnimation;
    public float AnimationSpeed;
    [HideInInspector]
    public float timecont;
    public bool InversionDirection;
    public bool FlipSpriteDirection;
    public int statusAnimation;

    public bool MultiSprit;
    [HideInInspector]
    public bool MultiSpritAtual;

    public float speed;

    float atackAngle;

    float delayHit;
    Color32 playerColor = Color.white;
    /// <summary>
    /// Sets the tint and holds it for 1.5 seconds while Update blends it toward white; after that
    /// it snaps to white.
    /// </summary>
    public void AplicColor(Color32 newColor)
    {
        playerColor = newColor;
        delayHit = 1.5f;
    }

    void Update () {
        delayHit -= Time.deltaTime * 1;

        if(delayHit < 0)
        {
            playerColor = Color.white;
        }else
        {
            playerColor = Color.Lerp(playerColor, Color.white, Time.deltaTime * 1.5f);
        }

        if (GetComponent<CharacterController>())
        {
            // Without that component atackAngle keeps its last value, which is 0 by default.
            atackAngle = GetComponent<CharacterController>().atackAngle;
        }

        int MultiSpritOffset = 0;
        // With MultiSprit the array is two halves, and MultiSpritAtual picks the second; with 16
        // sprites the offset is 8.
        if(MultiSprit && MultiSpritAtual)
        {
            MultiSpritOffset = SpritsAnimation.Length / 2;
        }

        if (statusAnimation == 0)
        {
            timecont += Time.deltaTime * AnimationSpeed;
            CharPivo.transform.localScale = new Vector3(!InversionDirection ? 1 + Mathf.Sin(atackAngle) * 0.5f : -1 - Mathf.Sin(atackAngle) * 0.5f, 1, 1 + (Mathf.Cos(timecont * 2) * 0.1f) - Mathf.Sin(atackAngle) * 0.5f);
            if (GetComponent<CharacterController>())
            {
                // (int)(|sin| * 2) is 0 below 0.5 and 1 from 0.5 up, reaching 2 only at the exact
                // peak; for a sine of 0.7 the frame is 1 plus the offset.
                CharSprit.GetComponent<SpriteRenderer>().sprite = SpritsAnimation[(int)Mathf.Abs(Mathf.Sin(timecont) * 2) + MultiSpritOffset];
            }
            else
            {
                CharSprit.GetComponent<SpriteRenderer>().sprite = SpritsAnimation[(int)Mathf.Abs(Mathf.Sin(timecont) * 2) + MultiSpritOffset];
            }
            if (FlipSpriteDirection)
            {
                CharPivo.transform.localScale = new Vector3(-CharPivo.transform.localScale.x, CharPivo.transform.localScale.y, CharPivo.transform.localScale.z);
            }
        }

        if(statusAnimation == 1)
        {

            speed = Mathf.Clamp(speed, 0, 1);

            timecont += Time.deltaTime * AnimationSpeed * 10 * speed;
            // Wrapping at pi keeps (int)timecont between 0 and 3, so frames 4 to 7 of the current
            // half are used; at speed 0 the frame stays put.
            if (timecont > System.Math.PI)
            {
                timecont = 0;
            }
            CharPivo.transform.localScale = new Vector3(!InversionDirection ? 1 + Mathf.Sin(atackAngle) * 0.5f : -1 - Mathf.Sin(atackAngle) * 0.5f, 1, 1 + Mathf.Cos(timecont*2) * 0.1f - Mathf.Sin(atackAngle) * 0.5f);
            if (GetComponent<CharacterController>())
            {
                CharSprit.GetComponent<SpriteRenderer>().sprite = SpritsAnimation[4 + (int)timecont + MultiSpritOffset];
            }
            else
            {
                CharSprit.GetComponent<SpriteRenderer>().sprite = SpritsAnimation[4 + (int)timecont + MultiSpritOffset];
            }

            if (FlipSpriteDirection)
            {
                CharPivo.transform.localScale = new Vector3(-CharPivo.transform.localScale.x, CharPivo.transform.localScale.y, CharPivo.transform.localScale.z);
            }

        }

        CharSprit.GetComponent<SpriteRenderer>().color = playerColor;

    }
}
