/*
 * Returns the game-over panel for the current theme: greenLeaves for GREEN_LEAVES, and redSweet
 * for every other theme.
 */
using UnityEngine;
using Welrinor;

public class GameOverPanelManager : MonoBehaviour {

	public GameOverUI redSweet;
	public GameOverUI greenLeaves;

	public GameOverUI GetPanel()
	{
		Theme theme = AppData.Instance.MyTheme;
		switch(theme)
		{
		case Theme.GREEN_LEAVES: 
				return greenLeaves;
		}
		return redSweet;
	}
}
