/*
 * Swings an object back and forth about its Y or Z axis, around the angle it had at Start. Each
 * frame the tilt moves by rotationSpeed degrees per second toward plus or minus maxRotation and
 * reverses on reaching either limit. The other two Euler angles are kept as they are.
 */
using UnityEngine;

using Welrinor;

public class RotatePendulum : MonoBehaviour {
    /// <summary>
    /// When set, the component disables itself once this many seconds have passed since it was last
    /// enabled.
    /// </summary>
    public float? lifeTime = null;
    public enum RotationAxis {
        Y,
        Z
    }
    public float rotationSpeed = 2.0f;
    public float maxRotation = 10.0f;
    public RotationAxis rotationAxis = RotationAxis.Z;
    private float angleTilt;
    private bool isIncreasing = true;
    private float initialAngle;

    private float startTime;

    void Start() {
        switch (rotationAxis) {
            case RotationAxis.Y:
                initialAngle = transform.eulerAngles.y;
                break;
            case RotationAxis.Z:
                initialAngle = transform.eulerAngles.z;
                break;
        }
        angleTilt = 0;
        isIncreasing = true;
    }

    void OnEnable() {
        startTime = Time.time;
    }
	
	// Update is called once per frame
	void Update () {
        if(lifeTime != null && Time.time - startTime > lifeTime.Value) {
 	        enabled = false;
        }

		if(isIncreasing) {
			angleTilt += rotationSpeed * Time.deltaTime;
		} else {
			angleTilt -= rotationSpeed * Time.deltaTime;
		}
		
		// A maxRotation of zero or less removes the limits, so the tilt keeps growing and the
		// object spins continuously.
		if(maxRotation > 0) {
			// With the defaults, speed 2 and limit 10, the tilt takes 5 seconds to go from 0 to 10
			// and 10 more seconds to swing to -10.
			if(angleTilt >= maxRotation) {
				isIncreasing = false;
				angleTilt = maxRotation;
			} else if(angleTilt <= -maxRotation){
				isIncreasing = true;
				angleTilt = -maxRotation;
			}
		}

        switch (rotationAxis) {
            case RotationAxis.Y:
                transform.rotation = Quaternion.Euler(transform.eulerAngles.x, initialAngle + angleTilt, transform.eulerAngles.z);
                break;
            case RotationAxis.Z:
                transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, initialAngle + angleTilt);
                break;
        }
	}
}
