using UnityEngine;

using Welrinor;

namespace Welrinor {
    public class IosOnly : MonoBehaviour {
        void Awake () {
            // Removes this object as soon as it wakes while playing.
            if(Application.isPlaying && gameObject != null) {
                WelrinorLog.Dbg("Destroying: " + gameObject.name);
                Destroy(gameObject);
            }
        }
    }
}
