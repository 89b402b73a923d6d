/*
 * Shows the current question by copying the given text and photo into the serialized Text and
 * Image.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;

public class QuestionUI : MonoBehaviour {

	[SerializeField]
	private Text questionText;
	[SerializeField]
	private Image questionPhoto;

	public void Initialize(string text, Sprite photo) {
		questionText.text = text;
		questionPhoto.sprite = photo;
	}
}
