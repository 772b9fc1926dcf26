/*
 * Shakes the camera around the rotation it had in Awake, which also fixes the orthographic size at
 * 10: HitAnimation sets a y-angle kick, and Update lowers it by 20 degrees per second to zero.
 */
using UnityEngine;

public class CamAnimation : MonoBehaviour {

    public static GameObject thisPrefab;
    public Vector3 baseRotation;
    public float Angle;

    void Awake()
    {
        thisPrefab = this.gameObject;
        baseRotation = transform.localEulerAngles;
        GetComponent<Camera>().orthographicSize = 10f;
    }

    private void Update()
    {
        if(Angle > 0)
        {
            Angle -= Time.deltaTime * 20;
        }else
        {
            Angle = 0;
        }

        transform.localEulerAngles = baseRotation + (new Vector3(0, 1, 0) * Angle);

    }

    public static void HitAnimation(float force)
    {
        // Only the single instance stored by Awake is touched, and a weaker hit never cuts short a
        // stronger kick that is still decaying.
        if(thisPrefab.GetComponent<CamAnimation>().Angle < force)
        {
            thisPrefab.GetComponent<CamAnimation>().Angle = force;
        }
    }


}
