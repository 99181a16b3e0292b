// Stand-in for Unity's UI package: text and images that draw nothing.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;

        /// <summary>
        /// Kept between 0 and 1.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}
