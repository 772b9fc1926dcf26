// Stand-in for the Unity engine: pointer events for screen-space UI (touch controls).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        // Screen pixels, origin bottom left.
        public Vector2 position;

        /// <summary>
        /// The event system passed in is dropped, and the data carries only position; Unity keeps
        /// the event system and also fills fields such as delta and pressPosition.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class EventSystem
    {
        static GameObject pressed;
        static GameObject dragged;
        static Vector2 last;

        // Once a frame, after Input.BeginFrame: the left mouse button is the pointer.
        internal static void Process()
        {
            Vector2 position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            PointerEventData data = new PointerEventData(null) { position = position };
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                GameObject hit = Hit(position);
                pressed = Handler<IPointerDownHandler>(hit);
                dragged = Handler<IDragHandler>(hit);
                foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(pressed))
                {
                    h.OnPointerDown(data);
                }
            }
            else if (Input.GetKey(KeyCode.Mouse0))
            {
                // Any movement while the button is held counts as a drag here; Unity first waits
                // for the pointer to move past the event system's drag threshold.
                if (position.x != last.x || position.y != last.y)
                {
                    foreach (IDragHandler h in Handlers<IDragHandler>(dragged))
                    {
                        h.OnDrag(data);
                    }
                }
            }
            else if (Input.GetKeyUp(KeyCode.Mouse0))
            {
                foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(pressed))
                {
                    h.OnPointerUp(data);
                }
                pressed = null;
                dragged = null;
            }
            last = position;
        }

        // The topmost (last made) enabled Image under the pointer whose canvases are all enabled.
        static GameObject Hit(Vector2 position)
        {
            GameObject top = null;
            foreach (Image image in Registry.Live<Image>())
            {
                RectTransform rect = image.transform as RectTransform;
                if (image.enabled && rect != null && rect.Contains(position) && CanvasShown(rect))
                {
                    top = image.gameObject;
                }
            }
            return top;
        }

        static bool CanvasShown(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled)
                {
                    return false;
                }
            }
            return true;
        }

        // The hit object or its nearest parent that handles T.
        static GameObject Handler<T>(GameObject hit)
        {
            for (Transform t = hit == null ? null : hit.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static List<T> Handlers<T>(GameObject go)
        {
            List<T> found = new List<T>();
            if (go == null || !go.activeInHierarchy)
            {
                return found;
            }
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (b.enabled && b is T handler)
                {
                    found.Add(handler);
                }
            }
            return found;
        }
    }
}
