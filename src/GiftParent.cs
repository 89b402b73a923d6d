/*
 * Spawns the prize object shown when a gift opens, choosing the prefab by GiftValue and placing it
 * as a child of this object. Timed LeanTween calls tied to this object end the prize's animation
 * and then destroy it, and OnDestroy cancels them so none runs after the parent is gone.
 */
using UnityEngine;

public class GiftParent : MonoBehaviour
{
    public GameObject auto;
    public GameObject gold;
    public GameObject diamond;
    private const float stopAnimTime = 1.5f;

    public void Spawn(GiftValue value, float life = 5)
    {
        GameObject gift = (GameObject)Instantiate(GetPrefab(value));
        if (gift == null)
        {
            WelrinorLog.Error(name + " spawned gift object is null for value: " + value);
            return;
        }
        // worldPositionStays false keeps the prefab's local layout relative to this parent.
        gift.transform.SetParent(transform, false);
        Animator anim = gift.GetComponent<Animator>();
        if (anim != null)
        {
            anim.SetTrigger(GiftTrigger.Start.ToString());
            // Stop fires 1.5 s before the end of life but no earlier than 0.1 s: life 5 stops at
            // 3.5 s, life 1 at 0.1 s.
            LeanTween.delayedCall(gameObject, Mathf.Max(0.1f, life - stopAnimTime), () =>
            {
                // The gift may already be destroyed or disabled by the time this runs.
                if(anim && anim.isActiveAndEnabled)
                {
                    anim.SetTrigger(GiftTrigger.Stop.ToString());
                } 
            });
        }
        else
        {
            WelrinorLog.Error(value + " gift does not have animator attached");
        }
        LeanTween.delayedCall(gameObject, life, () =>
        {
            Destroy(gift);
        });
    }

    void OnDestroy()
    {
        LeanTween.cancel(gameObject);
    }

    /// <summary>
    /// Any value without a case here returns null.
    /// </summary>
    public GameObject GetPrefab(GiftValue value)
    {
        switch (value)
        {
            case GiftValue.AUTO:
                return auto;
            case GiftValue.GOLD:
                return gold;
            case GiftValue.DIAMOND:
                return diamond;
        }
        return null;
    }
}
