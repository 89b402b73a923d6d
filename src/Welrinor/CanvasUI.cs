/*
 * Base for a UI canvas that registers with WelrinorBlockableCanvasManager while shown and
 * unregisters when hidden or destroyed. While shown, it can also hide the heading canvas. Show and
 * Hide drive the panel through its PlaneTweener when one is present, and otherwise toggle it
 * directly. The explicit IBlockableCanvas members let the manager read and set the sorting layer
 * and order and ask whether the canvas blocks input. They also set isActive before calling the
 * overridable Active and DeActive hooks.
 */
using UnityEngine;

namespace Welrinor
{
    [RequireComponent(typeof(UnityEngine.UI.GraphicRaycaster))]
    [RequireComponent(typeof(Canvas))]
    [RequireComponent(typeof(CanvasGroup))]
    public class CanvasUI : MonoBehaviour, IBlockableCanvas
    {
        public GameObject panel;
        public bool hideHeadingCanvas = false;
        Canvas myCanvas;

        public bool isActive;
        protected bool isAdded;

        public bool keepActive;

        PlaneTweener panelTweener;
        CanvasGroup cg;

        void IBlockableCanvas.Active()
        {
            this.isActive = true;
            this.Active();
        }

        void IBlockableCanvas.DeActive()
        {
            this.isActive = false;
            this.DeActive();
        }

        bool IBlockableCanvas.IsBlockable()
        {
            if (cg == null)
            {
                return true;
            }
            // A canvas counts as blocking if its group blocks raycasts or is interactable; with no
            // group it always counts.
            return cg.blocksRaycasts || cg.interactable;
        }

        SortOrder IBlockableCanvas.GetOrder()
        {
            return new SortOrder(myCanvas.sortingLayerName, myCanvas.sortingOrder);
        }

        void IBlockableCanvas.SetOrder(SortOrder val)
        {
            myCanvas.sortingOrder = val.sortingOrder;
            myCanvas.sortingLayerName = val.sortingLayer;
        }

        protected void Awake()
        {
            myCanvas = GetComponent<Canvas>();
            this.isAdded = false;
            this.isActive = true;

            if (panel != null)
            {
                this.panelTweener = panel.GetComponent<PlaneTweener>();
            }
            this.cg = GetComponent<CanvasGroup>();
        }

        protected void Start()
        {
            if (panel != null)
            {
                // The panel starts hidden even if it is enabled in the scene; keepActive canvases
                // then show at once.
                this.panel.SetActive(false);
            }
            if (keepActive)
            {
                Show();
            }
        }

        protected virtual void Active()
        {
        }

        protected virtual void DeActive()
        {
        }

        public virtual void Show()
        {
            this.isAdded = true;
            this.BringToFront();
            if (this.panelTweener != null)
            {
                this.panelTweener.Show(null);
            }
            else if (panel != null)
            {
                panel.SetActive(true);
            }
        }

        public virtual void Hide()
        {
            this.isAdded = false;
            if (this.panelTweener != null)
            {
                // SendToBack runs only when the close tween finishes, so the canvas stays
                // registered and the heading stays hidden until the panel has closed.
                this.panelTweener.Close(this.SendToBack);
            }
            else
            {
                if (panel != null)
                {
                    this.panel.SetActive(false);
                }
                this.SendToBack();
            }
        }

        void BringToFront()
        {
            if (WelrinorBlockableCanvasManager.HasInstance)
            {
                WelrinorBlockableCanvasManager.Instance.Add(this);
            }
            if (hideHeadingCanvas)
            {
                HeadingCanvas.Instance.Hide(false, false);
            }
        }

        void SendToBack()
        {
            if (WelrinorBlockableCanvasManager.HasInstance)
            {
                WelrinorBlockableCanvasManager.Instance.Remove(this);
            }
            if (hideHeadingCanvas)
            {
                HeadingCanvas.Instance.Show(false);
            }
        }

        void OnDestroy()
        {
            // isAdded keeps a canvas that was never shown, or already hidden, from being removed
            // again. HasInstance keeps the code from creating or reaching a manager that is not
            // there.
            if (this.isAdded && WelrinorBlockableCanvasManager.HasInstance)
            {
                WelrinorBlockableCanvasManager.Instance.Remove(this);
            }
        }
    }
}
