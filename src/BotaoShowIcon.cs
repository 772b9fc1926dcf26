using UnityEngine;

/// <summary>
/// No behaviour of its own; both methods are empty.
/// </summary>
public class BotaoShowIcon : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
