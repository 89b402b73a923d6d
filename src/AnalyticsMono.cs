/*
 * Each time this object is enabled, it sends an analytics app-view hit named after the object.
 */
using UnityEngine;

public class AnalyticsMono : MonoBehaviour {
    void OnEnable()
    {
        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.APPVIEW);
        GoogleAnalytics.Client.SetScreenName(gameObject.name);
        GoogleAnalytics.Client.Send();
    }
}
