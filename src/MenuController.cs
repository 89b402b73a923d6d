/*
 * Button handlers that each load one menu scene, named by a Constants.Levels entry, through
 * Application.LoadLevel.
 */
using UnityEngine;
using Welrinor;

public class MenuController : MonoBehaviour {

	public void Bedroom()
  {
    Application.LoadLevel (Constants.Levels.BEDROOM);
  }

  public void BalloonPopper()
  {
    Application.LoadLevel (Constants.Levels.BALLOON_POPPER);
  }

  public void Quiz()
  {
    Application.LoadLevel (Constants.Levels.QUIZ);
  }

  public void CardMatcher()
  {
    Application.LoadLevel (Constants.Levels.CARD_MATCHER);
  }
}
