/*
 * Smooths the device accelerometer with a low-pass filter and exposes the result raw, normalized,
 * or scaled into horizontal and vertical steering values.
 */
using UnityEngine;

using Welrinor;

namespace Welrinor {
    public class InputMonoBehaviour : MonoBehaviour {

        public float LowPassKernelWidthInSeconds = 1.0f / 30; // how much values to smooth out

        private Vector3 lowPassValue = Vector3.zero; // smoothed out value

        private float androidSpeedMultiplier = 2.2f;
        private float ySpeedMultiplier = 1.3f;

        // Use this for initialization
        void Start () {
            lowPassValue = Input.acceleration;
        }

        // Update is called once per frame
        void Update () {
            // Each frame moves the smoothed value toward the raw reading by deltaTime over the
            // kernel width; at 60 fps with the default width of 1/30 s the factor is 0.5, closing
            // half the gap.
            lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, Time.deltaTime / LowPassKernelWidthInSeconds);
        }

        public Vector3 getAcceleration()
        {
            return lowPassValue;
        }

        public Vector3 getNormAcceleration()
        {
            return lowPassValue.normalized; // normalize this value
        }

        public void ResetX()
        {
            lowPassValue.x = 0.0f;
        }

        public void ResetY()
        {
            lowPassValue.y = 0.0f;
        }
        public void ResetZ()
        {
            lowPassValue.z = 0.0f;
        }

        public float GetHorizontal() {
            return androidSpeedMultiplier * getNormAcceleration().x;
        }

        public float GetVertical() {
            // Vertical gets both multipliers, 1.3 times 2.2 = 2.86 times the normalized y, while
            // horizontal gets 2.2 times x.
            return ySpeedMultiplier * androidSpeedMultiplier * getNormAcceleration().y;
        }
    }
}
