/*
 * Tracks whether a pointer is held on this UI element, setting Pressed and PresDown together on
 * pointer down and clearing both on pointer up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JoystickButton :MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    [HideInInspector]
    public bool Pressed;
    public bool PresDown;
    
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PresDown = true;
        Pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PresDown = false;
        Pressed = false;
    }
}
