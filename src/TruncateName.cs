/*
 * Shortens its Text to MAX_WIDTH through the string library whenever enabled or refreshed, also in
 * the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[ExecuteInEditMode]
public class  TruncateName : MonoBehaviour
{
	Text text;
	public int MAX_WIDTH = 13;

	void Awake()
	{
		text = GetComponent<Text>();
	}

	void OnEnable()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		text.text = Welrinor.WelrinorStringLib.Truncate(text.text, MAX_WIDTH);
	}
	
}
