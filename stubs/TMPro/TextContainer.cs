// Stand-in for TextMeshPro's TextContainer: the box a world-space text is laid out in.
using UnityEngine;

namespace TMPro
{
    public class TextContainer : UnityEngine.EventSystems.UIBehaviour
    {
        private Vector4 _margins;
        private float _width = 20f;
        private TextContainerAnchors _anchorPosition = TextContainerAnchors.Middle;

        // Scene data: the anchor the container was given in the editor.
        public TextContainerAnchors anchorPosition
        {
            get { return _anchorPosition; }
            set { _anchorPosition = value; }
        }

        // Left, top, right, bottom margins.
        public Vector4 margins
        {
            get { return _margins; }
            set { _margins = value; }
        }

        public float width
        {
            get { return _width; }
            set { _width = value; }
        }
    }
}
