/*
 * Moves renderers onto the named sorting layer once, at Start. This covers the object's own
 * particle system renderer and, optionally, every Renderer and every ParticleSystem renderer on
 * the object and its children.
 */
using UnityEngine;

namespace Welrinor {
    public class SetParticleSortingLayer : MonoBehaviour {
        public bool setAllChildPs = false;
        void Start() {
            if (particleSystem != null) {
                particleSystem.renderer.sortingLayerName = sortingLayerName;
            }
            if (setAllChildRenderer) {
                Renderer[] renderArr = GetComponentsInChildren<Renderer>();
                foreach (Renderer render in renderArr) {
                    render.sortingLayerName = sortingLayerName;
                }
            }
            if (setAllChildPs) {
                var arr = GetComponentsInChildren<ParticleSystem>();
                foreach (var ps in arr) {
                    ps.renderer.sortingLayerName = sortingLayerName;
                }
            }
        }
        /// <summary>
        /// Defaults to the Animations layer, and PrefabSpawner relies on these defaults when it
        /// adds this component.
        /// </summary>
        public string sortingLayerName = "Animations";
        public bool setAllChildRenderer = true;
    }
}
