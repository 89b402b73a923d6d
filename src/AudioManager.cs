//Attach to an Empty GameObject and make sure it's in your first scene!
using UnityEngine;
using Welrinor;

public class AudioManager : WelrinorSingletonSafe<AudioManager>
{
	/// <summary>
	/// The four players split the sounds by channel: popups, clicks, currency, fame and level-up
	/// mostly go through fxAudio; bursts, chips, timeouts and answer clips through gameAudio;
	/// screen-open and game start or end cues through gameBgAudio; the store clip alone through
	/// loopBgAudio.
	/// </summary>
	public FxAudio fxAudio;
	public GameAudio gameAudio;
	public GameBgAudio gameBgAudio;
	public LoopBgAudio loopBgAudio;

	public AudioClip popupClose;
	public AudioClip popupOpen;
	public AudioClip clicked;
	public AudioClip quizNewQuestionLoaded;
	public AudioClip chipAdd;
	public AudioClip levelup;
	public AudioClip currencyAdd;
	public AudioClip Fame;
	public AudioClip clapping;
	public AudioClip clappingSmall;
	public AudioClip giftBurst;
	public AudioClip vehicleMoving;
	public AudioClip balloonstart;
	public AudioClip ballonburst;
	public AudioClip blackBallonburst;
	public AudioClip giftBallonburst;
	public AudioClip storeOpen;
	public AudioClip clanOpen;
	public AudioClip giftOpen;
	public AudioClip profileOpen;
	public AudioClip timeout;
	/// <summary>
	/// Each answer plays one clip picked at random from these arrays through
	/// WelrinorRandom.pickRandom; an empty array plays nothing.
	/// </summary>
	public AudioClip[] correct;
	public AudioClip[] wrong;

	private void OnDestroy()
	{
		base.OnDestroy ();
		// Cancels the delayed applause that GiftBursted and QuizTimeout queue on this GameObject,
		// so those callbacks do not run after the manager is destroyed.
		LeanTween.cancel (gameObject);
	}

	public void VehicleMoving() {
		WelrinorLog.Dbg ("VehicleMoving");
		gameAudio.Play (vehicleMoving);
	}

	public void Clicked()
	{
		WelrinorLog.Dbg ("Clicked");
		fxAudio.Play (clicked);
	}

	public void PopupClose()
	{
		WelrinorLog.Dbg ("PopupClose");
		fxAudio.Play (popupClose);
	}

	public void PopupOpen()
	{
		WelrinorLog.Dbg ("PopupOpen");
		fxAudio.Play (popupOpen);
	}

	public void CurrencySubtracted() {
		WelrinorLog.Dbg ("CurrencySubtracted");
	}

	public void CurrencyAdded()
	{
		WelrinorLog.Dbg ("CurrencyAdded");
		fxAudio.Play (currencyAdd);
	}

	public void FameIncreased() {
		WelrinorLog.Dbg ("FameIncreased");
		fxAudio.Play (Fame);
	}

	public void LevelUp() {
		WelrinorLog.Dbg ("LevelUp");
		fxAudio.Play (levelup);
	}

	public void GiftBursted() {
		fxAudio.Play (giftBurst);
		// The clapping clip follows the burst 0.6 seconds later; it is scheduled on this
		// GameObject so OnDestroy can cancel it.
		LeanTween.delayedCall (gameObject, 0.6f,() => {
			gameAudio.Play(clapping);
		});
	}

	public void ClanOpen() {
		gameBgAudio.Play (clanOpen);
	}

	public void ProfileOpen() {
		gameBgAudio.Play (profileOpen);
	}

	public void FbGiftUIOpen() {
		gameBgAudio.Play (giftOpen);
	}

	public void StoreOpen() {
		// StopLoop is the only call here that stops this player.
		loopBgAudio.Play (storeOpen);
	}

	public void StopLoop() {
		loopBgAudio.Stop ();
	}

	public void Timeout() {
		gameAudio.Play (timeout);
	}

	public void BalloonPopperStart() {
		WelrinorLog.Dbg ("BalloonPopperStart");
		gameBgAudio.Play (balloonstart);
	}

	public void BalloonBursted() {
		WelrinorLog.Dbg ("BalloonBursted");
		gameAudio.Play (ballonburst);
	}

	public void GiftBalloonBursted() {
		WelrinorLog.Dbg ("GiftBalloonBursted");
		gameAudio.Play (giftBallonburst);
	}

	public void BlackBalloonBursted() {
		WelrinorLog.Dbg ("BalloonBursted");
		gameAudio.Play (blackBallonburst);
	}

	public void BalloonGameOver() {
		WelrinorLog.Dbg ("BalloonGameOver");
		gameBgAudio.Play (clappingSmall);
	}

	public void BalloonTimeout() {
		WelrinorLog.Dbg ("BalloonTimeout");
		// Balloon and quiz timeouts share the single timeout clip on gameAudio through Timeout.
		Timeout ();
	}

	public void QuizGameStarted() {
		WelrinorLog.Dbg ("QuizGameStarted - no audio");
	}

	public void QuizTimeout() {
		WelrinorLog.Dbg ("QuizTimeOver");
		Timeout ();
		// One second after the timeout clip starts on gameAudio, clapping starts on gameBgAudio.
		LeanTween.delayedCall (gameObject, 1f, () => {
			gameBgAudio.Play(clapping);
		});
	}

	public void QuizGameOver() {
		WelrinorLog.Dbg ("QuizGameOver");
		gameBgAudio.Play (clapping);
	}

	public void QuizNewQuestionLoaded() {
		WelrinorLog.Dbg ("QuizNewQuestionLoaded");
		// This clip is optional; if it is unassigned, nothing plays and no call reaches the
		// player.
		if (quizNewQuestionLoaded != null) {
			gameBgAudio.Play(quizNewQuestionLoaded);
		}
	}

	public void QuizCorrectAnswer() {
		WelrinorLog.Dbg ("QuizCorrectAnswer");
		Correct ();
	}

	public void QuizWrongAnswer() {
		WelrinorLog.Dbg ("QuizWrongAnswer");
		Wrong ();
	}

	public void ThreeCardFindGameStart() {
		WelrinorLog.Dbg ("ThreeCardFindGameStart");
		gameBgAudio.Play (clappingSmall);
	}

	public void ThreeCardFindChipAdded() {
		WelrinorLog.Dbg ("ThreeCardFindChipAdded");
		gameAudio.Play (chipAdd);
	}

	public void ThreeCardFindHit() {
		WelrinorLog.Dbg ("ThreeCardFindHit");
		Correct ();
	}

	public void ThreeCardFindMiss() {
		WelrinorLog.Dbg ("ThreeCardFindHit");
		Wrong ();
	}

	/// <summary>
	/// The quiz and the three-card game share Correct and Wrong, so a quiz answer and a card hit or
	/// miss draw from the same pools.
	/// </summary>
	private void Correct() {
		// The length check keeps pickRandom off an empty array, but the array itself must be
		// assigned (non-null).
		if (correct.Length > 0)
			gameAudio.Play (WelrinorRandom.pickRandom(correct));
	}

	private void Wrong() {
		if (wrong.Length > 0)
			gameAudio.Play (WelrinorRandom.pickRandom(wrong));
	}
}
