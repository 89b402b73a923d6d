/*
 * One quiz answer: Initialize shows and untints it, pressing tints it and reports its text to
 * quizUI, RemoveMe resets and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerUI : MonoBehaviour 
{
	public QuizUI quizUI;
	public Text answer;
	public Image tintImage;
	public Color selectedColor = new Color(1, 0.62f, 0.575f);
	public void Initialize(string text)
	{
		gameObject.SetActive(true);
		this.answer.text = text;
		tintImage.color = Color.white;
	}

	public void AmPressed()
	{
		tintImage.color = selectedColor;
		quizUI.AnswerSelected(answer.text);
	}

	public void RemoveMe()
	{
		tintImage.color = Color.white;
		gameObject.SetActive(false);
	}
}
