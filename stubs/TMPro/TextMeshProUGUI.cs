// Stand-in for TextMeshPro's uGUI text component (canvas text): TMP_Text as is.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
