// Stand-in for the Unity engine: the orthographic Camera, RectTransform and RectTransformUtility.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Registry.Live<Camera>())
                {
                    if (camera.enabled && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Screen pixels (origin bottom left) to a ray along the camera's forward; the view is
        // orthographicSize high on each side of the centre.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float half = Screen.height / 2f;
            Vector3 origin = transform.position
                + transform.right * ((position.x - Screen.width / 2f) / half * orthographicSize)
                + transform.up * ((position.y - half) / half * orthographicSize);
            return new Ray(origin, transform.forward);
        }

        // World point to screen pixels; z is the distance along the camera's forward.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float half = Screen.height / 2f;
            Vector3 d = position - transform.position;
            return new Vector3(
                Screen.width / 2f + Physics.Dot(d, transform.right) / orthographicSize * half,
                half + Physics.Dot(d, transform.up) / orthographicSize * half,
                Physics.Dot(d, transform.forward));
        }
    }

    // Screen-space UI: position is the pivot (the centre) in screen pixels, sizeDelta the size.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }

        internal bool Contains(Vector2 screenPoint)
        {
            Vector3 scale = lossyScale;
            return Mathf.Abs(screenPoint.x - position.x) <= Mathf.Abs(sizeDelta.x * scale.x) / 2f
                && Mathf.Abs(screenPoint.y - position.y) <= Mathf.Abs(sizeDelta.y * scale.y) / 2f;
        }
    }

    public static class RectTransformUtility
    {
        // Without a real camera (null, or made with new) the point already is in screen pixels.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null || cam.gameObject == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            Vector3 p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }
    }
}
