/*
 * Ends its GameObject after life seconds, either by destroying it or by deactivating it. The timer
 * starts at Start and restarts on each later enable. Disabling cancels a pending deactivation, so
 * a re-enabled object gets a full new life.
 */
using UnityEngine;

using Welrinor;

namespace Welrinor {
    public class SelfDestroy : MonoBehaviour {
        public float life;
        public KillType killType;
        private bool isStarted;

        void Start () {
            isStarted = true;
            Kickoff ();
        }

        void OnEnable() {
            // The first enable comes before Start, so the isStarted flag keeps that enable from
            // starting a second timer.
            if (isStarted) {
                Kickoff ();
            }
        }

        void OnDisable() {
            this.StopAllCoroutines ();
            this.CancelInvoke ("DeActivateMe");
        }

        void Kickoff() {
            if (killType == KillType.DESTROY) {
                Destroy (this.gameObject, life);
            } else if (killType == KillType.DEACTIVATE) {
                Invoke ("DeActivateMe", life);
            }
        }

        void DeActivateMe() {
            this.gameObject.SetActive (false);
        }

        public enum KillType {
            DESTROY,
            DEACTIVATE
        }
    }
}
