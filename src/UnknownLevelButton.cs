/*
 * A button that is active only while the linked level button's state is UNLCOKED; clicking it
 * shows a toast with the unlock-level text.
 */
using UnityEngine;
using Welrinor;

public class UnknownLevelButton : WelrinorButtonInteractable {

	public CardMatcherLevelButton cardMatcher;

	void OnEnable()
	{
		base.OnEnable();
		gameObject.SetActive(cardMatcher.state == CardMatcherLevelButton.State.UNLCOKED);
	}

	protected override void OnClick()
	{
		base.OnClick();
		WelrinorToast.Instance.Show(Communicator.GetUnlockLevelText());
	}
}
