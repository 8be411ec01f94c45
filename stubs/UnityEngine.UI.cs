// A plain stand-in for Unity's UnityEngine.UI, not Unity itself: the widgets hold what the screen would show.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(0, 0, 0);
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    // Its image is the Image on the same object.
    public class Button : Component
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Scrollbar : Component
    {
        public float size;
    }

    public class InputField : Component
    {
        public string text = "";
    }
}
