// Stand-in for TextMeshPro's UI text, a Unity package that can't be had here: it keeps the text that
// the scripts set, and draws nothing.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
