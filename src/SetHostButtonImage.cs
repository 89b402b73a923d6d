/*
 * A host button whose image is the host sprite from AppData. The image is refreshed at Start and
 * on AppData changes. A click passes hostToSet to hostPick.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[RequireComponent(typeof(Image), typeof(Button))]
	public class SetHostButtonImage : WelrinorButtonInteractable
	{
		public HostPick hostPick;
	Image img;
	public Host hostToSet;

	void Awake ()
	{
		base.Awake();
		img = GetComponent<Image> ();
		AppData.OnAppDataChanged += Refresh;
	}

	void Start ()
		{
			Refresh ();
		}

		void OnDestroy ()
		{
			AppData.OnAppDataChanged -= Refresh;
		}

	void Refresh ()
		{
			img.overrideSprite = AppData.Instance.GetHostButtonSprite (hostToSet);
		}

	protected override void OnClick ()
	{
		// Base click handling runs first, then the host choice is forwarded.
		base.OnClick ();
		hostPick.Clicked(hostToSet);
	}
}
