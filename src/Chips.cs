/*
 * Refreshes the visibility of each assigned chip in one call, skipping empty slots.
 */
using UnityEngine;

public class Chips : MonoBehaviour {

	public Chip[] chips;

    public void RefreshVisibility()
    {
        foreach (Chip chip in this.chips)
        {
            if (chip != null)
            {
                chip.Refresh();
            }
        }
    }
}
