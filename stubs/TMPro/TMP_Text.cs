// Stand-in for TextMeshPro's TMP_Text: text, size, alignment and a preferred size from the text.
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        // Rich-text tags (<color=...>, <#RRGGBBAA>, <b> ...) take no room.
        private static readonly Regex Tags = new Regex("<[^<>]*>");

        private string _text = string.Empty;
        private float _fontSize = 36f;
        private TextAlignmentOptions _alignment = TextAlignmentOptions.Left;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public float fontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public TextAlignmentOptions alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        // Approximation (there is no font here): every character is half the font size wide, so
        // the width is the longest line's visible character count x fontSize x 0.5.
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in Lines())
                {
                    if (line.Length > longest)
                    {
                        longest = line.Length;
                    }
                }
                return longest * _fontSize * 0.5f;
            }
        }

        // Approximation: each line is 1.2 x the font size tall; empty text has no height.
        public float preferredHeight
        {
            get { return Lines().Length * _fontSize * 1.2f; }
        }

        // The text's box in the object's local space, centred on its pivot, preferred size.
        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(preferredWidth, preferredHeight, 0f)); }
        }

        private string[] Lines()
        {
            string visible = Tags.Replace(_text, string.Empty);
            if (visible.Length == 0)
            {
                return new string[0];
            }
            return visible.Replace("\r\n", "\n").Split('\n');
        }
    }
}
