using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the on-screen sticks: the handle moves inside the background, and inputVector holds the
/// stick's direction with a length from 0 to 1. FixedJoystick and FloatingJoystick fill it from
/// the pointer handlers they override.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    // How far the handle travels, in background radii.
    public float handleLimit = 1f;
    public JoystickMode joystickMode = JoystickMode.AllAxis;
    public RectTransform background;
    public RectTransform handle;
    protected Vector2 inputVector = Vector2.zero;

    public float Horizontal
    {
        get { return inputVector.x; }
    }

    public float Vertical
    {
        get { return inputVector.y; }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Zeroes the axis the mode leaves out.
    /// </summary>
    protected void ClampJoystick()
    {
        if (joystickMode == JoystickMode.Horizontal)
        {
            inputVector = new Vector2(inputVector.x, 0);
        }
        if (joystickMode == JoystickMode.Vertical)
        {
            inputVector = new Vector2(0, inputVector.y);
        }
    }
}
