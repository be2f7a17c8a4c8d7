// Stand-in for Unity's UI package (UnityEngine.UI): a text and an image that hold their values.
// Written for this project; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
