/*
 * Moves an object on the XY plane from joystick input each frame and turns it to face the move.
 */
using UnityEngine;

public class Player2DExample : MonoBehaviour
{
    public Joystick joystick;
    public float moveSpeed = 8f;

    void Update()
    {
        Vector3 dir = Vector3.right * joystick.Horizontal + Vector3.up * joystick.Vertical;
        if (dir != Vector3.zero)
        {
            // Points the object's local up along the move direction, with forward fixed.
            transform.rotation = Quaternion.LookRotation(Vector3.forward,dir);
            transform.Translate(dir * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
