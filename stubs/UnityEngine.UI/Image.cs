// Stand-in for uGUI's Image: shows a sprite; SetNativeSize sizes the RectTransform to it.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        // Sets the RectTransform's sizeDelta to the sprite's pixel size (nothing without a sprite).
        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (sprite == null || rt == null)
            {
                return;
            }
            Rect r = sprite.rect;
            rt.sizeDelta = new Vector2(r.width, r.height);
        }
    }
}
