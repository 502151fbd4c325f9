// Stand-in for the Unity engine: the UI and TextMeshPro components that the scripts use; nothing
// is drawn.
using UnityEngine;

namespace UnityEngine
{
    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text;
        public Color color = new Color(1, 1, 1);
    }

    public class TextMeshProUGUI : TMP_Text { }
}
