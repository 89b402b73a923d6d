/*
 * Gives canvases a show/hide stack in which only the topmost one takes input. Show pushes a canvas
 * onto the manager, which saves the canvas's original sort order once and moves it to a shared
 * sorting layer, with an order higher than any given before. The manager also switches off the
 * previous top's raycaster. Hide restores the saved order, removes the canvas and turns input back
 * on for the new top.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Welrinor {
	[RequireComponent(typeof(Canvas),typeof(GraphicRaycaster))]
	public class WelrinorBlockableCanvas : MonoBehaviour,IBlockableCanvas {
		GraphicRaycaster raycaster;
		Canvas myCanvas;
		#region IBlockableCanvas
		void IBlockableCanvas.Active() {
			raycaster.enabled = true;
		}
		void IBlockableCanvas.DeActive() {
			raycaster.enabled = false;
		}

		bool IBlockableCanvas.IsBlockable() {
			return true;
		}

		SortOrder IBlockableCanvas.GetOrder() {
			return new SortOrder(myCanvas.sortingLayerName,myCanvas.sortingOrder);
		}

		void IBlockableCanvas.SetOrder(SortOrder val) {
			myCanvas.sortingOrder = val.sortingOrder;
			myCanvas.sortingLayerName = val.sortingLayer;
		}
		#endregion

		void Awake()
		{
			raycaster = GetComponent<GraphicRaycaster> ();
			myCanvas = GetComponent<Canvas> ();
		}

		public virtual void Show()
		{
			WelrinorBlockableCanvasManager.Instance.Add (this);
		}
		public virtual void Hide()
		{
			if (WelrinorBlockableCanvasManager.HasInstance) {
				WelrinorBlockableCanvasManager.Instance.Remove (this);
			}
		}
	}

	public class SortOrder {
		public int sortingOrder;
		public string sortingLayer;

		public SortOrder(string layer, int order) {
			this.sortingLayer = layer;
			this.sortingOrder = order;
		}
	}

	public class WelrinorBlockableCanvasManager : WelrinorSingleton<WelrinorBlockableCanvasManager>
	{
		WelrinorStack<IBlockableCanvas> canvasList = new WelrinorStack<IBlockableCanvas>();
		Dictionary<IBlockableCanvas, SortOrder> prevOrder = new Dictionary<IBlockableCanvas, SortOrder>();

		const string LAYER_NAME = "WelrinorBlockableCanvas";
		/// <summary>
		/// This only ever grows, so each Add draws above every earlier one; for example, showing A
		/// then B gives A order 1 and B order 2.
		/// </summary>
		int index = 0;
		public void Add(IBlockableCanvas obj)
		{
			if(!canvasList.IsEmpty() && obj.IsBlockable()) {
				canvasList.Peek().DeActive();
			}
			// Re-adding a canvas that is already in the stack moves it to the top, while the order
			// saved the first time is kept.
			if(canvasList.Contains(obj)) {
				canvasList.Remove(obj);
			}
			if(!prevOrder.ContainsKey(obj)) {
				prevOrder.Add(obj,obj.GetOrder());
			}
			index += 1;
			obj.SetOrder(new SortOrder(LAYER_NAME,index));
			canvasList.Push(obj);
			obj.Active();
		}

		public void Remove(IBlockableCanvas obj) 
		{
			obj.DeActive();
			if(prevOrder.ContainsKey(obj)) {
				obj.SetOrder(prevOrder[obj]);
				prevOrder.Remove(obj);
			}

			canvasList.Remove(obj);

			if(!canvasList.IsEmpty() && obj.IsBlockable()) {
				canvasList.Peek().Active();
			}
		}
	}

	
}
