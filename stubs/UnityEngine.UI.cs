// Stand-in for Unity's UI package (UnityEngine.UI): the image, text and button components, holding
// only the state the scripts set.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        /// <summary>Sizes the image to its sprite; there is no layout to size here.</summary>
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour { }
}
