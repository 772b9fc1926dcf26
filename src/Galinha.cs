/*
 * Makes an NPC wander: a timer grows each frame until it passes a random wait, then the attached
 * NPCMotion gets a new unit direction and a DelayMotion from 0.5 to 1.
 */
using UnityEngine;

public class Galinha : MonoBehaviour
{
    private float delayMotion = 0;
    private float delayMotionRandom;
    [HideInInspector]
    void Start()
    {
        // Integer Random.Range, so the wait is a whole number from 5 to 29.
        delayMotionRandom = UnityEngine.Random.Range(5, 30);
    }

    void Update()
    {
        delayMotion += Time.deltaTime * 1;
        if (delayMotion > delayMotionRandom)
        {
            delayMotionRandom = UnityEngine.Random.Range(5, 30);
            float angF = UnityEngine.Random.Range(0, 360);
            GetComponent<NPCMotion>().Motion = new Vector2(Mathf.Sin(angF), Mathf.Cos(angF));
            GetComponent<NPCMotion>().DelayMotion = UnityEngine.Random.Range(0.5f, 1f);
            delayMotion = 0;
        }
    }
}
