/*
 * Shows its GameObject only in the chosen orientation, or in any orientation while the monitor
 * still reports NONE. It follows DeviceOrientationMonitor.OrientationChanged and applies the
 * current state once in Start.
 */
using UnityEngine;

using Welrinor;

namespace Welrinor {
    public class OrientationVisibility : MonoBehaviour {
        public DeviceOrientationMonitor.Orientation visibleOrientation;

        void Start() {
            // Removing before adding stops the handler from being subscribed twice, since Awake
            // has already registered it.
            DeviceOrientationMonitor.Instance.OrientationChanged -= Refresh;
            DeviceOrientationMonitor.Instance.OrientationChanged += Refresh;
            Refresh();
        }
        void Awake() {
            DeviceOrientationMonitor.Instance.OrientationChanged -= Refresh;
            DeviceOrientationMonitor.Instance.OrientationChanged += Refresh;
        }
        void OnDestroy() {
            // Guarded by HasInstance so unsubscribing is skipped when no monitor exists.
            if(DeviceOrientationMonitor.HasInstance) {
                DeviceOrientationMonitor.Instance.OrientationChanged -= Refresh;
            }
        }

        void Refresh() {
            bool visibilityFlag = false;
            if(DeviceOrientationMonitor.Instance.orientation == DeviceOrientationMonitor.Orientation.NONE) {
                visibilityFlag = true;
            } else if(DeviceOrientationMonitor.Instance.orientation == visibleOrientation) {
                visibilityFlag = true;
            }
            // Deactivating the object leaves it subscribed, so a later orientation change can show
            // it again.
            gameObject.SetActive(visibilityFlag);
        }
    }
}
