/*
 * Animates a car across the screen in two legs. The first goes from a randomly picked start point
 * to the middle in 40% of the time, with the car staying visible. The second goes from the middle
 * to the target in 60% of the time, and the car shrinks away on arrival. Each leg turns the car
 * toward its direction, waits startDelay, then moves linearly, and stops the player vehicles
 * stopDelay before arriving. isVehicleMoving is set when a leg starts and cleared at that stop,
 * and a leg requested while it is set is dropped.
 */
using Welrinor;
using UnityEngine;

public class VehicleManager : MonoBehaviour 
{
    public const float TRAVEL_TIME = 2.6f;
	public GameObject movingCarObject;
	public RectTransform[] startPosition;

	public RectTransform middlePosition;
	public PlayerVehicle[] playerVehicles;
	private bool isVehicleMoving;

	public void Move(Vector3 to, System.Action onComplete, float time = TRAVEL_TIME)
	{
        if(AppConfig.DEV)
        {
            time = 0.5f;
        }
        // The moving sound starts half a second in. It is registered on this GameObject, so
        // OnDestroy cancels it.
        LeanTween.delayedCall(gameObject, 0.5f, delegate 
		{
            if(this != null && AudioManager.HasInstance)
            {
                AudioManager.Instance.VehicleMoving();
            }
        });

		// With the default 2.6 s, leg one moves for 1.04 s and leg two for 1.56 s, each after the
		// 0.8 s start delay.
		MoveInternal(WelrinorRandom.pickRandom<RectTransform>(startPosition).position, 
			middlePosition.position, delegate
			{
				MoveInternal(middlePosition.position, to, delegate
				{
					if(onComplete != null)
						onComplete();
				}, time * 0.6f, true);
			}, time * 0.4f, false);
	}

	private void MoveInternal(Vector3 from, Vector3 to, System.Action onComplete, float time = TRAVEL_TIME, bool disAppearOnArrival = true)
	{
		if(isVehicleMoving)
        	return;
        
        movingCarObject.transform.position = from;
        
        //For car rotations, try to find the direction of the movingCar with respect
        //to its parent. For instance for our case, we can say rotation is 
        //LHS = 180 and RHS = 0.
		gameObject.SetActive(true);
		StartPlayerVehicle();
		// The turn lasts startDelay - 0.3 = 0.5 s, so it finishes before the move begins.
		LeanTween.rotateY(movingCarObject, to.x > movingCarObject.transform.position.x ? 0f : 180f, startDelay - 0.3f);
		LeanTween.delayedCall(gameObject, startDelay, delegate
		{
			LeanTween.move(movingCarObject, to, time).setOnComplete( 
				delegate 
				{
					if(disAppearOnArrival)
					{
						// The car shrinks to a tenth of its size over 0.5 s. The object is then
						// hidden and the car's scale restored, so the next trip starts at full
						// size.
						LeanTween.scale(movingCarObject.gameObject, Vector3.one * 0.1f, disAppearDelay).setOnComplete(delegate
						{
							gameObject.SetActive(false);
							movingCarObject.transform.localScale = Vector3.one;
							onComplete();
						});		
					}
					else
					{
						onComplete();
					}
				}).setEase(LeanTweenType.linear);
			// Timed from the start of the move. Leg one stops 1.04 - 0.7 = 0.34 s in, which clears
			// isVehicleMoving before leg two begins.
			LeanTween.delayedCall(gameObject, time - stopDelay, delegate
			{
				StopPlayerVehicle();
			});
		});
	}

	private float startDelay = 0.8f;
	private float stopDelay = 0.7f;
	private float disAppearDelay = 0.5f;

	private void StartPlayerVehicle()
	{
		isVehicleMoving = true;
		foreach(var vehicle in playerVehicles)
		{
			// Only vehicles whose Refresh returns true are started or stopped.
			if(vehicle.Refresh())
			{
				vehicle.StartVehicle();
			}
		}
	}

	private void StopPlayerVehicle()
	{
		isVehicleMoving = false;
		foreach(var vehicle in playerVehicles)
		{
			if(vehicle.Refresh())
			{
				vehicle.StopVehicle();
			}
		}
	}

    private void OnDestroy()
    {
        // Cancels tweens and delayed calls registered against this GameObject.
        LeanTween.cancel(gameObject);    
    }
}
