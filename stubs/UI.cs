// Stand-in for Unity's UI and NGUI's panel: only the members that the game reads and sets.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }

    public class InputField : Component
    {
        public string text;
    }

    public class ScrollRect : Component
    {
        public bool vertical;
    }
}

public class UIPanel : Component
{
    public float alpha = 1f;
}
