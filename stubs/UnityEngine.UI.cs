// Plain stand-in for Unity's UI module (namespace UnityEngine.UI): components that hold what they
// would show; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = new Color { a = 1 };
    }

    public class Button : Behaviour
    {
    }
}
