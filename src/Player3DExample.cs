/*
 * Moves an object on the XZ plane from joystick input each frame and turns it to face the move.
 */
using UnityEngine;

public class Player3DExample : MonoBehaviour
{
    public Joystick joystick;
    public float moveSpeed = 8f;

    void Update()
    {
        Vector3 dir = Vector3.right * joystick.Horizontal + Vector3.forward * joystick.Vertical;
        if (dir != Vector3.zero)
        {
            // Skipped at zero input, so the object keeps its last heading.
            transform.rotation = Quaternion.LookRotation(dir);
            transform.Translate(dir * moveSpeed * Time.deltaTime,Space.World);
        }
    }
}
