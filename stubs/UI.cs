// Stand-in for Unity's UI components (UnityEngine.UI): they keep their values; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        public Color color;
        public Sprite sprite;

        // kept within 0..1, as Unity does
        public float fillAmount
        {
            get { return fill; }
            set { fill = value < 0 ? 0 : value > 1 ? 1 : value; }
        }
    }

    public class Text : Component
    {
        public string text = "";
    }

    /// <summary>
    /// There is no onClick event here, unlike Unity's Button.
    /// </summary>
    public class Button : Component
    {
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}
