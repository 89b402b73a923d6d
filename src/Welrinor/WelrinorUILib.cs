using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
	public static class WelrinorUILib
	{
		/// <summary>
		/// A sprite of the whole texture, pivot in the middle.
		/// </summary>
		public static Sprite spriteFromTexture2d(this Texture2D texture)
		{
			return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
		}

		/// <summary>
		/// The sprite the image shows: its override sprite when set.
		/// </summary>
		public static Sprite GetImageSprite(Image image)
		{
			return image.overrideSprite != null ? image.overrideSprite : image.sprite;
		}

		/// <summary>
		/// A colour from 0-255 components.
		/// </summary>
		public static Color newColor(float r, float g, float b)
		{
			return new Color(r / 255f, g / 255f, b / 255f);
		}
	}
}
