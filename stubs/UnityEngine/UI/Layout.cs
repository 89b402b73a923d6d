// Stand-in for Unity's UnityEngine.UI canvas and layout helpers (CanvasScaler, GraphicRaycaster, LayoutElement, AspectRatioFitter): values only, no layout pass.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
		public ScaleMode uiScaleMode;
		public ScreenMatchMode screenMatchMode;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public float referencePixelsPerUnit = 100;
	}

	public class GraphicRaycaster : UIBehaviour { }

	public class LayoutElement : UIBehaviour
	{
		public float preferredWidth = -1, preferredHeight = -1;
	}

	public class AspectRatioFitter : UIBehaviour
	{
		public float aspectRatio = 1;
	}
}
