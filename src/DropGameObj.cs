/*
 * A drop target that tints containerImage while a dragged DragGameObj hovers over it. It raises
 * objectEntered, objectExited and objectDropped with that object. The normal colour is read each
 * time the target is enabled, so a tint set while it was disabled becomes the new base. These
 * events fire only when the dragged object carries DragGameObj.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropGameObj : MonoBehaviour, IEventSystemHandler, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
	public event System.Action<DragGameObj> objectDropped;
	public event System.Action<DragGameObj> objectEntered;
	public event System.Action<DragGameObj> objectExited;
	
	public Image containerImage;
	public Color highlightColor = Color.yellow;
	
	private Color normalColor;

	public void OnEnable()
	{
		if (containerImage != null)
			normalColor = containerImage.color;
	}

	public void OnDrop(PointerEventData data)
	{
		if (containerImage != null)
			containerImage.color = normalColor;

		var dragObj = GetDragGameObj(data);

		if (dragObj != null && objectDropped != null) {

			objectDropped(dragObj);
		}
	}
	
	/// <summary>
	/// Plain hovering with nothing dragged leaves the colour unchanged.
	/// </summary>
	public void OnPointerEnter(PointerEventData data)
	{
		var dragObj = GetDragGameObj(data);
		
		if (dragObj != null) {
			if (containerImage != null)
				containerImage.color = highlightColor;

			if (objectEntered != null) {

				objectEntered(dragObj);
			}
		}
	}
	
	public void OnPointerExit(PointerEventData data)
	{
		if (containerImage != null)
			containerImage.color = normalColor;

		var dragObj = GetDragGameObj(data);
		if (dragObj != null && objectExited != null) {

			objectExited(dragObj);
		}
	}
	
	#region Helper
	/// <summary>
	/// Returns null when nothing is being dragged. A dragged object without the script is logged
	/// and also gives null.
	/// </summary>
	DragGameObj GetDragGameObj(PointerEventData data)
	{
		var go = data.pointerDrag;

		if (go == null)
			return null;
		var d = go.GetComponent<DragGameObj> ();

		if (d == null)
			WelrinorLog.Info ("Dragging an object without DragGameObj script", null);

		return d;
	}
	
	private Sprite GetDropSprite(PointerEventData data)
	{
		var go = data.pointerDrag;

		if (go == null)
			return null;
		
		var d = go.GetComponent<Image>();
		if (d == null) {
			Debug.LogError("dropped sprite is null");
			return null;
		}
		return d.sprite;
	}
	#endregion
}
