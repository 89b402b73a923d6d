/*
 * Confirmation button for choosing a host. ShowForHost activates it, labels it Confirm and
 * remembers the host; a click passes that host to the WelcomeController.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyHostButton : WelrinorButtonInteractable {

    public Text price;
    public Image helpImg;
    public WelcomeController controller;

    private float start;
    private Host selectedHost;


    public void ShowForHost(Host demoHost)
    {
        gameObject.SetActive(true);
        price.text = "Confirm";
        selectedHost = demoHost;
        start = Time.time;
    }

    private void Update()
    {
        // The help image appears once more than five seconds have passed since the last
        // ShowForHost.
        helpImg.gameObject.SetActive(Time.time - start > 5);
    }

    public void FireOnClick()
    {
        OnClick();
    }

    protected override void OnClick()
    {
        base.OnClick();
        controller.HostSelected(selectedHost);
    }

}
