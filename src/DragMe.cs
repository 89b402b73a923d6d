using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The drag icon copies this Image's sprite, so an Image must be present.
/// </summary>
[RequireComponent(typeof(Image))] 
public class DragMe : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private const float DRAG_ICON_SCALE = 0.5f;
	private GameObject m_DraggingIcon;
	private RectTransform m_DraggingPlane;
	public bool dragOnSurfaces = true;
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		Canvas canvas = FindInParents<Canvas>(gameObject);
		if (canvas == null)
			return;
		
		// We have clicked something that can be dragged.
		// What we want to do is create an icon for this.
		m_DraggingIcon = new GameObject("icon");
		
		m_DraggingIcon.transform.SetParent (canvas.transform, false);
		m_DraggingIcon.transform.SetAsLastSibling();
		
		Image image = m_DraggingIcon.AddComponent<Image>();
		// The icon will be under the cursor.
		// We want it to be ignored by the event system.
		CanvasGroup group = m_DraggingIcon.AddComponent<CanvasGroup>();
		group.blocksRaycasts = false;
		
		image.sprite = GetComponent<Image>().sprite;
		// The icon size comes from the sprite's own pixel rect, not from this item's layout; a 128
		// by 64 sprite gives a 64 by 32 icon. Without a sprite the icon keeps its default size.
		if (image.sprite != null)
			image.rectTransform.sizeDelta = new Vector2(image.sprite.rect.width * DRAG_ICON_SCALE, image.sprite.rect.height * DRAG_ICON_SCALE);
		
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
		// Resuming from a pause removes any icon left over from a drag that the pause cut short.
		if (m_DraggingIcon != null && pauseStatus == false)
		{
			Destroy(m_DraggingIcon);
		}
	}
	
	void OnDestroy()
	{
		// The icon lives under the canvas, so it is not destroyed along with this object unless it
		// is destroyed here.
		if (m_DraggingIcon != null)
			Destroy(m_DraggingIcon);
	}
	
	private void SetDraggedPosition(PointerEventData data)
	{
		if (dragOnSurfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
			m_DraggingPlane = data.pointerEnter.transform as RectTransform;
		
		var rt = m_DraggingIcon.GetComponent<RectTransform>();
		Vector3 globalMousePos;
		// If the screen point does not meet the plane, the icon keeps its last position.
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
		{
			rt.position = globalMousePos;
			rt.rotation = m_DraggingPlane.rotation;
		}
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
		if (m_DraggingIcon != null)
			Destroy(m_DraggingIcon);
	}
	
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
