/*
 * Shows this object only when it fits the player's celebrity and host choice. It re-checks on
 * every AppData change, subscribing in Awake and unsubscribing in OnDestroy.
 */
using UnityEngine;
using Welrinor;

public class CelebrityVisibility : MonoBehaviour
{
    public Celebrity visibleCelebrity;
    public Host visibleHost;

    public bool destroy;

    void Awake()
    {
        AppData.OnAppDataChanged += this.Refresh;
    }

    void Start()
    {
        this.Refresh();
    }

    void OnDestroy()
    {
        AppData.OnAppDataChanged -= this.Refresh;
    }

    void Refresh()
    {
        // Each test passes when the field matches the player's pick, when the player has none yet,
        // or when the field is NONE.
        bool visibleCeleb = AppData.Instance.MyCelebrity == this.visibleCelebrity || AppData.Instance.MyCelebrity == WelrinorEnumContainer.NO_CELEBRITY || this.visibleCelebrity == Celebrity.NONE;
        bool visibleHost = this.visibleHost == AppData.Instance.MyHost || AppData.Instance.MyHost == WelrinorEnumContainer.NO_HOST || this.visibleHost == Host.NONE;

        bool visibility = visibleHost && visibleCeleb;
        this.gameObject.SetActive(visibility);
        if (this.destroy && !visibility)
        {
            Destroy(this.gameObject);
        }
    }
}
