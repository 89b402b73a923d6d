// Stand-in for Unity's UnityEngine.UI graphics (Graphic, Image, Text, Shadow, Outline): they hold their values and draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform => GetComponent<RectTransform>();
		// No fading over time: the target is set at once.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
		public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			color = useAlpha ? target : new Color(target.r, target.g, target.b, color.a);
		}
		public Rect GetPixelAdjustedRect() => rectTransform != null ? rectTransform.rect : new Rect();
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite;
		Sprite overridden;
		// Reads back the sprite when no override is set, as in Unity.
		public Sprite overrideSprite { get => overridden != null ? overridden : sprite; set => overridden = value; }
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
		public Type type;
		public FillMethod fillMethod = FillMethod.Radial360;
		public bool preserveAspect;
		public void SetNativeSize()
		{
			if (overrideSprite != null && rectTransform != null)
				rectTransform.sizeDelta = overrideSprite.rect.size;
		}
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment;
		public bool resizeTextForBestFit;
		public int resizeTextMinSize = 10, resizeTextMaxSize = 40;
		// Nothing is measured: best fit always fits at the largest size allowed.
		public TextGenerator cachedTextGenerator => new TextGenerator { fontSizeUsedForBestFit = resizeTextForBestFit ? resizeTextMaxSize : fontSize };
	}

	public class Shadow : UIBehaviour
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
		public Vector2 effectDistance = new Vector2(1, -1);
		public bool useGraphicAlpha = true;
	}

	public class Outline : Shadow { }
}
