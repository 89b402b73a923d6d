/*
 * Fills one objective row with an icon, an objective text and a required-amount text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveItem : MonoBehaviour 
{
	public Image icon;
	public Text objective;
	public Text required;
	
	public void Initialize(Sprite icon, string objective, string required)
	{
		this.icon.overrideSprite = icon;
		this.objective.text = objective;
		this.required.text = required;
	}
}
