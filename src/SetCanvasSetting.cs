/*
 * Forces the canvas and scaler into one layout on Awake, in edit mode too: scaling with a
 * 1600x1000 reference, camera-space rendering and pixel-perfect output. CheckCamera fills an empty
 * worldCamera with Camera.main and runs again on enable and after each scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[RequireComponent (typeof(Canvas))]
[RequireComponent (typeof(CanvasScaler))]
[RequireComponent (typeof(CanvasGroup))]
[ExecuteInEditMode ()]
public class SetCanvasSetting : MonoBehaviour
{
	private Canvas c;
	private CanvasScaler cs;
	void Awake ()
	{
		cs = GetComponent<CanvasScaler> ();
		c = GetComponent<Canvas> ();
		cs.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		cs.referenceResolution = new Vector2 (1600, 1000);
		// The match weight is not set here, so the component's own value decides the balance
		// between width and height.
		cs.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
		cs.referencePixelsPerUnit = 100;
		
		c.renderMode = RenderMode.ScreenSpaceCamera;
		c.pixelPerfect = true;
		CheckCamera ();
	}

	public void CheckCamera ()
	{
		if (c.worldCamera == null)
		{
			c.worldCamera = Camera.main;
		}
	}

	void OnLevelWasLoaded (int l)
	{
		CheckCamera ();
	}

	void OnEnable ()
	{
		CheckCamera ();
	}


}
