/*
 * A joystick whose center stays fixed: drags are measured from the background's screen position,
 * captured once at start. When UsarWASD is set, nonzero keyboard axes drive the same input and
 * handle too.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{
    public bool UsarWASD;
    Vector2 joystickPosition = Vector2.zero;
    Camera cam = new Camera();

	void Start ()
	{
        joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
	}

    void Update ()
    {
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            if (UsarWASD)
            {
                inputVector = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
                handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
            }
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickPosition;
        // Distance is scaled by the background's half width. With a width of 200, a 50 px drag
        // gives 0.5, while a 300 px drag becomes a unit vector.
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // A press is handled as a drag, so input responds before the pointer moves.
        OnDrag(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }
}
