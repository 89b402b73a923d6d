using UnityEngine;

using Welrinor;

namespace Welrinor {
    /// <summary>
    /// Each frame slerps z rotation toward tiltAngle times the larger tilt axis; vertical 0.5 and
    /// horizontal -1 give a 45-degree target.
    /// </summary>
    public class RotateOnPlayerMoment : MonoBehaviour {

        private InputMonoBehaviour input;
        public float smooth = 2.0f;
        public float tiltAngle = 90.0f;

        private void Awake() {
            // InputMonoBehaviour must be on the same object; Update uses it without a check.
            input = transform.GetComponent<InputMonoBehaviour>();
        }

        // Update is called once per frame
        void Update() {
            // Read the input from the input axis
            float newAngle = Mathf.Max(input.GetVertical(), input.GetHorizontal()) * tiltAngle;

            // Convert the angle into a quaternion.
            Quaternion target = Quaternion.Euler(0, 0, newAngle);

            // Dampen towards the target rotation
            transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * smooth);
        }
    }
}
