// Stand-in for Unity's UI components (UnityEngine.UI; not Unity itself): they hold what the
// scripts and the host set, and draw nothing.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.white;
        public Font font { get; set; }
    }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Stores any float silently; Unity's Slider clamps value to its minValue and maxValue and
        /// invokes onValueChanged.
        /// </summary>
        public float value { get; set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Button : MonoBehaviour
    {
        public ColorBlock colors { get; set; }
    }

    public class LayoutElement : MonoBehaviour
    {
        public float minHeight { get; set; }
    }
}
