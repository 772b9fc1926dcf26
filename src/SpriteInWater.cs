/*
 * Sways the object about its starting local position on x and z by Force times the cosine of a
 * timer.
 */
using UnityEngine;

public class SpriteInWater : MonoBehaviour {

    Vector3 BasePosition;
    public Vector2 Force = new Vector2(0,-0.1f);
    float temp;
    public float velocidade = 1;

	// Use this for initialization
	void Start () {
        BasePosition = transform.localPosition;
        float offset = 1.0471976f;
        // Seeding the timer from world position makes neighbouring objects sway out of step.
        temp = ControllerGame.timeInGame + (transform.position.x * offset + transform.position.z * offset);
    }
	
	// Update is called once per frame
	void Update () {
        temp += Time.deltaTime * velocidade;
        transform.localPosition = BasePosition + new Vector3(Force.x, 0, Force.y) * Mathf.Cos(temp);
	}
}
