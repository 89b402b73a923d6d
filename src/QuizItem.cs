/*
 * Plain data holder for one quiz question, its correct answer, three wrong answers, hint, photo
 * and difficulty.
 */
using UnityEngine;

public class QuizItem {

	public int Id {get; set;}

	public string Question {get; set;}

	public string Answer {get; set;}

	public string Hint {get; set;}

	public string[] OtherAnswers {get; set;}

	public Sprite photo {get; set;}

    public int difficulty { get; set; }
}
