// Stand-in for the Unity engine: immediate-mode GUI (GUI, Event, GUISkin, GUIStyle). Nothing is drawn; every call is recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        // One drawing call: Kind is "Box", "Label", "Button" or "Texture"; Rect in GUI pixels (origin top left).
        public class Record
        {
            public string Kind;
            public Rect Rect;
            public string Text;
            public string TextureName;
            public Color Color;
        }

        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin currentSkin = defaultSkin;
        static List<Record> building = new List<Record>();
        static Vector2 pressPoint = new Vector2(float.NaN, float.NaN);
        static bool clickTaken;
        // Whether a button was drawn under the press point in the press frame: as in Unity, a press
        // that no button took cannot click a button drawn there later.
        static bool pressTaken;

        // What the last finished OnGUI pass drew, in drawing order.
        public static List<Record> Drawn = new List<Record>();

        public static Color color = Color.white;

        public static int depth { get; set; }

        public static GUISkin skin
        {
            get { return currentSkin; }
            set { currentSkin = value ?? defaultSkin; }
        }

        internal static void BeginFrame()
        {
            building = new List<Record>();
            clickTaken = false;
            color = Color.white;
            currentSkin = defaultSkin;
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                pressPoint = MouseGui();
                pressTaken = false;
            }
        }

        internal static void EndFrame()
        {
            Drawn = building;
            if (Input.GetKeyDown(KeyCode.Mouse0) && !pressTaken)
            {
                pressPoint = new Vector2(float.NaN, float.NaN);
            }
        }

        public static void Box(Rect position, string text)
        {
            Add("Box", position, text, null, color);
        }

        public static void Label(Rect position, string text)
        {
            Label(position, text, currentSkin.label);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Color c = style.normal.textColor;
            Add("Label", position, text, null, new Color(color.r * c.r, color.g * c.g, color.b * c.b, color.a * c.a));
        }

        // True in the frame the left button is released inside the rect after being pressed inside it;
        // only the first button drawn that frame takes the click.
        public static bool Button(Rect position, string text)
        {
            Add("Button", position, text, null, color);
            pressTaken |= Input.GetKeyDown(KeyCode.Mouse0) && Inside(position, pressPoint);
            if (clickTaken || !Input.GetKeyUp(KeyCode.Mouse0) || !Inside(position, MouseGui()) || !Inside(position, pressPoint))
            {
                return false;
            }
            clickTaken = true;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Add("Texture", position, null, image == null ? null : image.name, color);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            DrawTexture(position, image);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            DrawTexture(position, image);
        }

        static void Add(string kind, Rect rect, string text, string texture, Color tint)
        {
            building.Add(new Record { Kind = kind, Rect = rect, Text = text, TextureName = texture, Color = tint });
        }

        static Vector2 MouseGui()
        {
            return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        }

        static bool Inside(Rect r, Vector2 p)
        {
            return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
        }
    }

    // The event that the running OnGUI call handles: this host calls OnGUI once a frame, as its repaint.
    public class Event
    {
        public static readonly Event current = new Event();

        public EventType type
        {
            get { return EventType.Repaint; }
        }
    }

    public enum EventType
    {
        Repaint
    }

    public class GUISkin : ScriptableObject
    {
        public Font font;
        public GUIStyle box = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle { normal = new GUIStyleState { textColor = Color.white } };
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset border;
        public TextAnchor alignment;
        public Font font;
        public int fontSize;
    }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }
}
