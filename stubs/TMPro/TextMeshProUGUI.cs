// Stand-in for TextMesh Pro (TMPro): TMP_Text, TextMeshProUGUI and the text info they lay out.
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_TextInfo
    {
        public int characterCount;
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        private static readonly Regex _tags = new Regex("<[^>]*>");
        private readonly TMP_TextInfo _textInfo = new TMP_TextInfo();
        private string _text = string.Empty;

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        /// <summary>Characters beyond this count are not shown.</summary>
        public int maxVisibleCharacters { get; set; } = 99999;

        /// <summary>The laid-out text: its characters without rich-text tags.</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                _textInfo.characterCount = _tags.Replace(_text, string.Empty).Length;
                return _textInfo;
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
