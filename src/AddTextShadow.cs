using UnityEngine;

using UnityEngine.UI;


#if UNITY_EDITOR
using UnityEditor;
#endif


[RequireComponent(typeof(Text), typeof(Outline))]
[ExecuteInEditMode]
public class AddTextShadow : MonoBehaviour 
{
	const int MAX = 255;
	Text text;
	Outline outline;
	Color headingOutlineColor = new Color(255f/MAX, 255f/MAX, 255f/MAX, 0.65f);
	void Awake()
	{
		text = GetComponent<Text>();
		outline = GetComponent<Outline>();
	}

	// Use this for initialization
	void Start () 
	{
		text.color = Color.black;
		outline.effectColor = headingOutlineColor;
		outline.effectDistance = new Vector2(2, -2);
	}
}
