/*
 * Gives the object a random Z rotation between -180 and 180 degrees at Start, and again on each
 * enable when resetEveryEnable is set.
 */
using UnityEngine;

namespace Welrinor {
    public class RandomRotation : MonoBehaviour {
        public bool resetEveryEnable = true;
        void Start() {
            gameObject.transform.rotation = Quaternion.Euler(0, 0, Random.Range(-180.0f, 180.0f));
        }
        void OnEnable() {
            if(resetEveryEnable) {
                gameObject.transform.rotation = Quaternion.Euler(0, 0, Random.Range(-180.0f, 180.0f));
            }
        }
    }
}
