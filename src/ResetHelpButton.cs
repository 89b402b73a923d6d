/*
 * Button that asks the linked game-over screen to show its help one second after the click.
 */
using UnityEngine;
using Welrinor;

public class ResetHelpButton : WelrinorButtonBase {

	public GameOverUI gameOverUI;

	protected override void OnClick () {
		base.OnClick ();
		LeanTween.delayedCall(1f, () => {
			// The reference is checked inside the delayed call because the screen may be unset or
			// gone by then.
			if (gameOverUI != null)
				gameOverUI.ShowHelp();
		});
	}
}
