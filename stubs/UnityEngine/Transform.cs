// Stand-in for Unity's UnityEngine.Transform and RectTransform (engine stand-in): hierarchy and plain values;
// world position is the sum of local positions up the parents, rotation and scale are not inherited.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Corners here are the local ones shifted by position alone, so a rotated or scaled parent or
	/// object leaves them unchanged. Unity builds world corners with the full local-to-world
	/// transform.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Transform parent { get { return parentT; } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays)
				position = world;
			Engine.SyncTree(gameObject);
		}
		public void SetAsLastSibling()
		{
			if (parentT == null)
				return;
			parentT.children.Remove(this);
			parentT.children.Add(this);
		}

		internal virtual void CopyTo(Transform t)
		{
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector2 offsetMin
		{
			get { return new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y); }
			set
			{
				Vector2 d = new Vector2(value.x - offsetMin.x, value.y - offsetMin.y);
				sizeDelta = new Vector2(sizeDelta.x - d.x, sizeDelta.y - d.y);
				anchoredPosition = new Vector2(anchoredPosition.x + d.x * (1f - pivot.x), anchoredPosition.y + d.y * (1f - pivot.y));
			}
		}
		public Vector2 offsetMax
		{
			get { return new Vector2(anchoredPosition.x + sizeDelta.x * (1f - pivot.x), anchoredPosition.y + sizeDelta.y * (1f - pivot.y)); }
			set
			{
				Vector2 d = new Vector2(value.x - offsetMax.x, value.y - offsetMax.y);
				sizeDelta = new Vector2(sizeDelta.x + d.x, sizeDelta.y + d.y);
				anchoredPosition = new Vector2(anchoredPosition.x + d.x * pivot.x, anchoredPosition.y + d.y * pivot.y);
			}
		}
		// Size is sizeDelta plus the anchors' share of the parent's size (the screen for a root).
		public Rect rect
		{
			get
			{
				RectTransform p = parent as RectTransform;
				float pw = p != null ? p.rect.width : Screen.width, ph = p != null ? p.rect.height : Screen.height;
				float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * pw, h = sizeDelta.y + (anchorMax.y - anchorMin.y) * ph;
				return new Rect(-pivot.x * w, -pivot.y * h, w, h);
			}
		}
		public void GetLocalCorners(Vector3[] corners)
		{
			Rect r = rect;
			float x0 = r.x, y0 = r.y, x1 = r.x + r.width, y1 = r.y + r.height;
			corners[0] = new Vector3(x0, y0, 0f);
			corners[1] = new Vector3(x0, y1, 0f);
			corners[2] = new Vector3(x1, y1, 0f);
			corners[3] = new Vector3(x1, y0, 0f);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			for (int i = 0; i < 4; i++)
				corners[i] = corners[i] + position;
		}

		internal override void CopyTo(Transform t)
		{
			base.CopyTo(t);
			var r = (RectTransform)t;
			r.sizeDelta = sizeDelta;
			r.anchorMin = anchorMin;
			r.anchorMax = anchorMax;
			r.pivot = pivot;
		}
	}
}
