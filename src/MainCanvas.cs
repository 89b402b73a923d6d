/*
 * Canvas that extends CanvasUI so that activating it also turns on the objects listed in
 * objVisibility and every PrefabSpawner below it, and deactivating it turns them off.
 */
using UnityEngine;
using Welrinor;

public class MainCanvas : Welrinor.CanvasUI {
  public GameObject[] objVisibility;
  public PrefabSpawner[] spawners;
  public GameObject lightCameraDisableObj;

  void Awake () {
    base.Awake ();
    // Passing true includes inactive children, so spawners that are already hidden are still
    // collected; this replaces any array set in the inspector.
    spawners = GetComponentsInChildren<PrefabSpawner> (true);
  }

  protected override void Active () {
    base.Active ();
    foreach (var obj in objVisibility) {
      if (obj != null)
        obj.SetActive (true);
    }
    ShowPrefab ();
  }

  protected override void DeActive () {
    base.DeActive ();
    foreach (var obj in objVisibility) {
      if (obj != null)
        obj.SetActive (false);
    }
    HidePrefab ();
  }

  public void HidePrefab () {
    foreach (var spawner in spawners) {
      if (spawner != null)
        spawner.gameObject.SetActive (false);
    }
  }

  public void ShowPrefab () {
    foreach (var spawner in spawners) {
      if (spawner != null)
        spawner.gameObject.SetActive (true);
    }
  }
}
