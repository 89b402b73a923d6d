// Stand-in for Unity's UnityEngine.UI graphics (Graphic, Image, Text, Shadow, Outline): they hold their values and draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => GetComponent<RectTransform>();
		public Rect GetPixelAdjustedRect() => rectTransform != null ? rectTransform.rect : new Rect();
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		Sprite overridden;
		// Reads back the sprite when no override is set, as in Unity.
		public Sprite overrideSprite { get => overridden != null ? overridden : sprite; set => overridden = value; }
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment;
		public bool resizeTextForBestFit;
		public int resizeTextMaxSize = 40;
		// Nothing is measured: best fit always fits at the largest size allowed.
		public TextGenerator cachedTextGenerator => new TextGenerator { fontSizeUsedForBestFit = resizeTextForBestFit ? resizeTextMaxSize : fontSize };
	}

	public class Shadow : UIBehaviour
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
		public Vector2 effectDistance = new Vector2(1, -1);
	}

	public class Outline : Shadow { }
}
