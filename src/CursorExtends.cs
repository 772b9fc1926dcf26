using UnityEngine;

/// <summary>
/// Marks an object whose cursor footprint is ScaleExtends tiles wide.
/// </summary>
public class CursorExtends : MonoBehaviour
{
    public Sprite spriteGhost;
    public int ScaleExtends = 1;
    public Vector2 positionSprite = Vector2.zero;



    // Use this for initialization
    void Start()
    {
        if (ScaleExtends <= 1)
        {
            ScaleExtends = 1;
        }
        else
        {
            // Centres a multi-tile object on its tiles: scale 2 shifts by 0.5, scale 3 by 1.
            transform.position += new Vector3(ScaleExtends / 2f - 0.5f, 0,  -ScaleExtends / 2f + 0.5f);
        }
    }
}
