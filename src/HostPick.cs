using UnityEngine;

/// <summary>
/// The host buttons of the welcome screen: a pick shows that host's confirm button.
/// </summary>
public class HostPick : MonoBehaviour
{
	public BuyHostButton confirmButton;

	public void Clicked(Host host)
	{
		confirmButton.ShowForHost(host);
	}
}
