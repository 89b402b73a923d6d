/*
 * On click, moves the VehicleCanvas toward destination and gives Move a callback that loads the
 * scene named levelName.
 */
using UnityEngine;
using Welrinor;

public class LevelButton : WelrinorButtonBase {

    public string levelName;
    public RectTransform destination;

    protected override void OnClick()
    {
        VehicleCanvas.Instance.Move(destination.position, 
		                                                   () => Application.LoadLevel(levelName) );
    }
}
