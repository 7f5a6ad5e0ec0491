// Stand-in for TextMeshPro's world-space text component: TMP_Text with a TextContainer.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
        // The TextContainer on the same object, added when there is none yet.
        public TextContainer textContainer
        {
            get
            {
                TextContainer container = GetComponent<TextContainer>();
                if (container == null)
                {
                    container = gameObject.AddComponent<TextContainer>();
                }
                return container;
            }
        }

        // The real component always comes with a MeshRenderer (scripts read renderer.bounds).
        private void Awake()
        {
            if (GetComponent<Renderer>() == null)
            {
                gameObject.AddComponent<MeshRenderer>();
            }
        }
    }
}
