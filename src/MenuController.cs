using UnityEngine;
using Welrinor;

public class MenuController : MonoBehaviour {

	public void Bedroom()
  {
    // Scene build indices; reordering the build settings changes which game loads.
    Application.LoadLevel (5);
  }

  public void BalloonPopper()
  {
    Application.LoadLevel (6);
  }

  public void Quiz()
  {
    Application.LoadLevel (7);
  }

  public void CardMatcher()
  {
    Application.LoadLevel (8);
  }
}
