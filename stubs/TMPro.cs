// Stand-in for TextMeshPro, Unity's text package, which can't be had here: only the members Emblem and its host call.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum FontStyles { Normal = 0, UpperCase = 16 }

    /// <summary>
    /// Derives straight from Graphic, so unlike TextMeshPro's TMP_Text, which is a MaskableGraphic,
    /// it takes no masking.
    /// </summary>
    public class TMP_Text : Graphic
    {
        public bool overrideColorTags { get; set; }
        public bool extraPadding { get; set; }
        public float fontSizeMax { get; set; }
        public FontStyles fontStyle { get; set; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Selectable
    {
    }
}
