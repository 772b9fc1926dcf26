/*
 * Shows a floating button icon over an object: Start spawns a flat child sprite at positionButton,
 * Update bobs it and drives a pop-in, hold and fade-out from fadeEffection, and ClickButton,
 * called each frame by Cursor while the object is pointed at, winds that value back so the icon
 * stays up.
 */
using UnityEngine;

public class PopUpButtonPress : MonoBehaviour
{
    GameObject faceEffectionPref;
    public Vector2 positionButton;

    Vector3 positionButtonV3;
    float AnimationCont;

    /// <summary>
    /// Timeline value rising 4 per second: below 1 the icon brightens, from 1 to 1.5 it stretches,
    /// from 1.5 to 2.5 it fades, and past 2.5 it is clear; Start sets it to 2.5 so the icon begins
    /// hidden.
    /// </summary>
    float fadeEffection = 200;

    float maxTime = 1.5f;
    float speed = 4;

    void Start()
    {
        fadeEffection = maxTime + 1f;
        faceEffectionPref = Instantiate(BancoDados.ButtonEffect, transform.position, transform.rotation);
        faceEffectionPref.transform.parent = transform;
        positionButtonV3 = new Vector3(positionButton.x, 0, positionButton.y);
        faceEffectionPref.transform.localPosition = positionButtonV3;


        faceEffectionPref.transform.localEulerAngles = new Vector3(90, 0, 0);
    }
    private void Update()
    {
        if (faceEffectionPref)
        {
            AnimationCont += Time.deltaTime * speed / 2;

            fadeEffection += Time.deltaTime * speed;

            if (fadeEffection < maxTime)
            {
                faceEffectionPref.GetComponent<SpriteRenderer>().color = Color.white * (fadeEffection);
                // Past 1 the sprite narrows and lengthens: at 1.25 the scale is 0.75 by 1.25.
                faceEffectionPref.transform.localScale = new Vector3(fadeEffection < 1f ? 1f : 1f+(1f-fadeEffection), fadeEffection<1f ? 1f : fadeEffection,1);
            }
            else if (fadeEffection > maxTime && fadeEffection < maxTime + 1)
            {
                faceEffectionPref.GetComponent<SpriteRenderer>().color = Color.white * (1f - (fadeEffection - maxTime));
            }
            else
            {
                faceEffectionPref.GetComponent<SpriteRenderer>().color = Color.clear;
            }

            faceEffectionPref.transform.localPosition = positionButtonV3 + (Vector3.forward * Mathf.Cos(AnimationCont) * 0.1f);
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            ClickButton();
        }


    }
    public void ClickButton()
    {
        if (fadeEffection > maxTime)
        {
            // A fully faded icon switches to the sprite for the saved Joystick setting before it
            // reappears.
            faceEffectionPref.GetComponent<SpriteRenderer>().sprite = BancoDados.thisPrefab.GetComponent<BancoDados>().buttonIcon[PlayerPrefs.GetInt("Joystick")];
        }
        if (fadeEffection > 1)
        {
            // Inside the pop phase the value holds at 1; during fade-out it is mirrored back (2.0
            // becomes 0.5), and past 2.5 it restarts from 0.
            fadeEffection = fadeEffection < maxTime ? 1 : (1f- (fadeEffection - maxTime)) <= 0 ? 0 : (1f - (fadeEffection - maxTime));
        }
        else
        {
            AnimationCont = fadeEffection - Mathf.PI;
        }
    }
}
