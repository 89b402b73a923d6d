/*
 * Singleton that classifies the screen as landscape or portrait each frame and raises
 * OrientationChanged only when that class changes. The orientation starts as NONE. A square screen
 * counts as portrait, because landscape needs width to exceed height.
 */
using UnityEngine;
using System;

using Welrinor;

namespace Welrinor {
    public class DeviceOrientationMonitor : WelrinorSingleton<DeviceOrientationMonitor> {
        public Orientation orientation;
        /// <summary>
        /// Initialized with an empty delegate so it can be invoked without a null check even with
        /// no subscribers.
        /// </summary>
        public Action OrientationChanged = delegate() { };

        void Awake() {
            base.Awake();
            orientation = Orientation.NONE;
            OrientationChanged();
        }

        void SetOrientation(Orientation currentOrientation) {
            if(orientation != currentOrientation) {
                orientation = currentOrientation;
                OrientationChanged();
            }
        }

        // Update is called once per frame
        void Update () {
            if(Screen.width > Screen.height) {
                SetOrientation(Orientation.LANDSCAPE);
            } else {
                SetOrientation(Orientation.PORTRAIT);
            }
        }

        public enum Orientation {
            NONE,
            LANDSCAPE,
            PORTRAIT
        }
    }
}
