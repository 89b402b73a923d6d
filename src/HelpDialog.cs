using System.Collections.Generic;
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows queued help pop-ups, at most MAX_NUM_DIALOGS at once, and shows the success object when
/// none are on screen.
/// </summary>
public class HelpDialog : WelrinorSingletonScene<HelpDialog>
{
    public HelpDialogItem dialogPrefab;
    public Transform parentContainer;
    public GameObject success;


    private class Dialog
    {
        public int id;
        public string message;
        public long? coinsValue;
        public bool dead;
        public Sprite icon;
    }

    private Queue<Dialog> dialogQueue = new Queue<Dialog>();
    private Dictionary<int, GameObject> dialogMap = new Dictionary<int, GameObject>();
    private volatile int counter = 0;
    private const int MAX_NUM_DIALOGS = 3;
	
    public int QueueDialog(string message, long? coinsValue = null, Sprite icon = null) {
        // Ids start at 1 and increase, so each call returns a new handle that can be passed to
        // Remove.
        dialogQueue.Enqueue(new Dialog() { id = ++counter, message = message, coinsValue = coinsValue, icon = icon });
        WelrinorLog.Info("["+counter + "] Queued= " + message);
        return counter;
    }
    
    /// <summary>
    /// A dialog on screen is destroyed at once; a queued one is only flagged dead and dropped when
    /// Update dequeues it; an unknown id is ignored.
    /// </summary>
    public void Remove(int id) {
        if (dialogMap.ContainsKey(id)) { //if this dialog is already on the screen
            WelrinorLog.Info("[" + counter + "] Destroying...");
            var cgo = dialogMap[id];
            dialogMap.Remove(id);
            Destroy(cgo);
        }
        else { //mark as dead if it exists at all in the queue
            foreach(var d in dialogQueue) {
                if (d.id == id) {
                    d.dead = true;
                    break;
                }
            }
        }
    }

    public void Clear() {
        WelrinorLog.Info("Clear...");
        //kill active dialogs
        foreach (var item in dialogMap) {
            Destroy(item.Value);
        }
        dialogMap.Clear();

        //mark queued dialogs as dead
        foreach (var d in dialogQueue) {
            d.dead = true;
        }

        //let Update process the dead queue items
    }

	
	/// <summary>
	/// At most one dialog is dequeued per frame, so a full queue appears over several frames; a
	/// dead item still uses that frame's turn.
	/// </summary>
	void Update () {
        //if there are enqueued dialogs and fewer than the maximum on screen
        if (dialogQueue.Count > 0 && dialogMap.Count < MAX_NUM_DIALOGS) {
            var d = dialogQueue.Dequeue();
            if (!d.dead) {
                var cgo = (GameObject)Instantiate(dialogPrefab.gameObject);
                cgo.GetComponent<HelpDialogItem>().Initialize(d.message, d.coinsValue, d.icon);
                // Passing false keeps the prefab's local layout instead of its world position.
                cgo.transform.SetParent(parentContainer, false);
                dialogMap.Add(d.id, cgo);
            }
        }

        success.SetActive(dialogMap.Count == 0);

    }
}
