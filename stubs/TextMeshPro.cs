// Stand-in for TextMeshPro: not its code, only what src/ calls.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }
}
