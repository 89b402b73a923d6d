/*
 * Lets a UI object be dragged by showing a half-size clone of it under the nearest parent Canvas.
 * OnBeginDrag builds the clone and OnDrag moves it through SetDraggedPosition. OnEndDrag,
 * OnDestroy or the app resuming destroys it. m_DraggingIcon is the shared state: when it is null,
 * no drag is in progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragGameObj : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private GameObject m_DraggingIcon;
	private RectTransform m_DraggingPlane;
	public bool dragOnSurfaces = true;

	public float DragIconScale = 0.5f;
	/// <summary>
	/// The clone is placed at the pointer's world position shifted by this offset in world units,
	/// so it does not sit exactly under the pointer.
	/// </summary>
	public Vector3 delta = new Vector3(0.4f, 1.4f, 0.0f);

	public void OnBeginDrag(PointerEventData eventData)
	{
		Canvas canvas = FindInParents<Canvas>(gameObject);
		if (canvas == null)
			return;

		// Instantiate copies every component of this object, including this script.
		m_DraggingIcon = (GameObject) Object.Instantiate(gameObject);
		m_DraggingIcon.transform.SetParent (canvas.transform, false);
		m_DraggingIcon.transform.SetAsLastSibling ();

		RectTransform rt = m_DraggingIcon.GetComponent<RectTransform> ();
		rt.sizeDelta = DragIconScale * gameObject.GetComponent<RectTransform>().sizeDelta;

		// The clone stays under the pointer, so it must let raycasts through; otherwise it would
		// take the hover and drop events meant for the targets beneath it.
		CanvasGroup canvasGroup = m_DraggingIcon.AddComponent<CanvasGroup>();
		canvasGroup.blocksRaycasts = false;

		if (dragOnSurfaces)
			m_DraggingPlane = transform as RectTransform;
		else
			m_DraggingPlane = canvas.transform as RectTransform;

		SetDraggedPosition(eventData);
	}

	public void OnDrag(PointerEventData data)
	{
		if (m_DraggingIcon != null)
			SetDraggedPosition(data);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (m_DraggingIcon != null && pauseStatus == false)
		{
			Destroy(m_DraggingIcon);
		}
	}

	void OnDestroy()
	{
		if (m_DraggingIcon != null)
			Destroy(m_DraggingIcon);
	}

	private void SetDraggedPosition(PointerEventData data)
	{
		// With dragOnSurfaces set, the plane follows whatever RectTransform the pointer is over,
		// so the clone takes that surface's rotation.
		if (dragOnSurfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
			m_DraggingPlane = data.pointerEnter.transform as RectTransform;

		var rt = m_DraggingIcon.GetComponent<RectTransform>();
		Vector3 globalMousePos;
		// When the screen point misses the plane, the clone keeps its last position and rotation.
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
		{
			rt.position = new Vector3(globalMousePos.x + delta.x, globalMousePos.y + delta.y, globalMousePos.z + delta.z);
			rt.rotation = m_DraggingPlane.rotation;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (m_DraggingIcon != null)
			Destroy(m_DraggingIcon);
	}

	/// <summary>
	/// Returns the T on go itself, or else the one on its nearest ancestor. Returns null when go is
	/// null or no T is found.
	/// </summary>
	static public T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		var comp = go.GetComponent<T>();

		if (comp != null)
			return comp;

		Transform t = go.transform.parent;
		while (t != null && comp == null)
		{
			comp = t.gameObject.GetComponent<T>();
			t = t.parent;
		}
		return comp;
	}
}
