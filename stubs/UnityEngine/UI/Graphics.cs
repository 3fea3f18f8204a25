// Stand-in for the Unity engine (UnityEngine.UI): graphics (Graphic, Image, RawImage, Text), Shadow and VertexHelper; nothing is drawn.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get => m_Color; set => m_Color = value; }

        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    public class Image : Graphic
    {
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        // One sprite pixel per canvas unit, as with a 100 pixels-per-unit sprite on a default canvas.
        public void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font { get; set; }
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    }

    public class VertexHelper
    {
        public void Clear() { }
    }
}
