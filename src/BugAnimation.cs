/*
 * Makes a bug bob and flap between two sprite frames every frame, and at random intervals gives
 * its NPCMotion a new random direction and motion delay.
 */
using UnityEngine;

public class BugAnimation : MonoBehaviour {

    public GameObject SpriteBase;
    public Sprite[] SpriteImag;
    public float VelocidadeAnim;
    public float OcilacaoAnim;
    private float contTime;

    private float delayMotion;
    private float delayMotionRandom;
    public Vector2 motionTime;

	// Update is called once per frame
	void Update () {
        contTime += Time.deltaTime * 1;
        float oscilacao = Mathf.Sin(contTime);
        SpriteBase.transform.localPosition = new Vector3(0, oscilacao * OcilacaoAnim, 0);

        // SpriteImag needs at least two frames; frame 1 shows while the sine is positive, so
        // VelocidadeAnim sets how fast the frames swap.
        SpriteBase.GetComponent<SpriteRenderer>().sprite = SpriteImag[Mathf.Sin(contTime * VelocidadeAnim) > 0 ? 1 : 0];

        delayMotion += Time.deltaTime * 1;

        if (delayMotion > delayMotionRandom)
        {
            // delayMotionRandom starts at 0, so the first direction change happens on the first
            // frame; later waits fall between motionTime.x and motionTime.y.
            delayMotionRandom = Random.Range(motionTime.x, motionTime.y);
            float angle = Random.Range(0, 360);
            GetComponent<NPCMotion>().Motion = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle));
            GetComponent<NPCMotion>().DelayMotion = Random.Range(0.5f, 1);
            delayMotion = 0;
        }
    }

}
