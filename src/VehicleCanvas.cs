/*
 * Shows the vehicle canvas and blocks HeadingCanvas interaction while the VehicleManager drives
 * the car to a point. When the drive ends it hides the canvas, re-enables interaction, runs the
 * caller's callback and only then clears isMoving.
 */
using Welrinor;
using UnityEngine;

public class VehicleCanvas : CanvasUISingletonSafe<VehicleCanvas>
{
    public VehicleManager manager;
    private bool isMoving;

	public void Move(Vector3 to, System.Action onComplete)
	{
        // A call made while a trip is running is dropped, and its onComplete never runs.
        if(isMoving)
            return;

        isMoving = true;
        Show();
        if(HeadingCanvas.HasInstance)
        {
            HeadingCanvas.Instance.Interactable(false);
        }
        if(manager != null)
        {
            manager.Move(to, delegate {
                Hide();
                if(HeadingCanvas.HasInstance)
                {
                    HeadingCanvas.Instance.Interactable(true);
                }
                if(onComplete != null)
                    onComplete();
                isMoving = false;            
            }, VehicleManager.TRAVEL_TIME);
        }
	}
}
