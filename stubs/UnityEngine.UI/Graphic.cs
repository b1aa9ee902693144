// Stand-in for UnityEngine.UI (com.unity.ugui): the graphics Graphic, MaskableGraphic, Image, RawImage and Text.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Something drawn on a canvas; the console screen shows it as text.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        private static Material _defaultMaterial;
        private Material _material;

        public Color color { get; set; } = Color.white;

        /// <summary>Shared default material unless one was set.</summary>
        public virtual Material material
        {
            get { return _material ?? (_defaultMaterial ?? (_defaultMaterial = new Material((Shader)null) { name = "Default UI Material" })); }
            set { _material = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp(value, 0, 1); }
        }

        /// <summary>Sizes the rect to the sprite's pixels.</summary>
        public override void SetNativeSize()
        {
            if (sprite != null)
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public class Text : MaskableGraphic
    {
        private string _text = string.Empty;

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }
}
