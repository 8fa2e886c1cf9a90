// Stand-in for Unity's UI components (namespace UnityEngine.UI): only what src/ and Player/ use.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
