using UnityEngine;

public class Rotation : MonoBehaviour {

    public float velocidade;
    public Vector3 eixoRodar;
	
	// Update is called once per frame
	void Update () {
        // Degrees per second. Axis (0,0,1) with velocidade 90 gives a quarter turn each second.
        transform.localEulerAngles += eixoRodar * velocidade * Time.deltaTime;
	}
}
