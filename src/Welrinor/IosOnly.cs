using UnityEngine;

using Welrinor;

namespace Welrinor {
    public class IosOnly : MonoBehaviour {
        void Awake () {
            // Removes this object as soon as it wakes while playing on any platform but iOS.
            if(Application.isPlaying && gameObject != null && Application.platform != RuntimePlatform.IPhonePlayer) {
                WelrinorLog.Dbg("Destroying: " + gameObject.name);
                Destroy(gameObject);
            }
        }
    }
}
