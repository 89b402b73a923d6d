/*
 * Registers its Text with TextGroupGlobal under groupName while enabled, and asks the group for a
 * refresh after its rect changes size. An empty group name opts out of both registration and
 * refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

using Welrinor;

namespace Welrinor {
    [RequireComponent(typeof(Text))]
    public class TextGroup : MonoBehaviour {

        private Text text;
        public string groupName = "Default";
        private bool refreshPending;

        void Awake() {
            text = GetComponent<Text>();
        }

        void OnEnable() {
            if (!string.IsNullOrEmpty(groupName)) {
                TextGroupGlobal.Instance.Register(groupName, text);
            }
        }

        void OnDisable() {
            // HasInstance is checked so disabling skips deregistration when no group manager
            // exists.
            if (TextGroupGlobal.HasInstance) {
                if (!string.IsNullOrEmpty(groupName)) {
                    TextGroupGlobal.Instance.DeRegister(groupName, text);
                }
            }
        }

        void OnRectTransformDimensionsChange() {
            if (text != null) {
                // Resizing turns on best fit, while the group refresh waits for LateUpdate, so
                // several resizes in one frame queue it only once.
                text.resizeTextForBestFit = true;
            }
            refreshPending = true;
        }

        void LateUpdate() {
            if (refreshPending) {
                refreshPending = false;
                if (TextGroupGlobal.HasInstance) {
                    if (!string.IsNullOrEmpty(groupName)) {
                        TextGroupGlobal.Instance.QueueRefresh();
                    }
                }
            }
        }
    }
}
