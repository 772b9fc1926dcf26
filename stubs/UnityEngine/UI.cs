// Stand-in for the Unity engine: the Canvas and the UI Image, which only hold enabled here.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }
}
