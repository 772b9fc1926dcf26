// Stand-in for the Unity engine: the enums the game names (keys, text anchors, scale and filter modes, spaces).
namespace UnityEngine
{
    /// <summary>The keys the game reads, the movement keys behind the axes and the mouse buttons.</summary>
    public enum KeyCode
    {
        None,
        A,
        C,
        D,
        E,
        G,
        H,
        I,
        M,
        Q,
        S,
        W,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Escape,
        LeftShift,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        F1,
        F12,
        Mouse0,
        Mouse1,
        Joystick1Button0
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop,
        ScaleToFit
    }

    public enum FilterMode
    {
        Point,
        Bilinear
    }

    public enum Space
    {
        World,
        Self
    }
}
