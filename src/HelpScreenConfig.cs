using UnityEngine;
using Newtonsoft.Json;
using Welrinor;

/// <summary>
/// The tutorial's progress, one flag per step, kept in PlayerPrefs across restarts.
/// </summary>
public class HelpScreenConfig : WelrinorSingleton<HelpScreenConfig>
{
	const string PP_KEY = "UserTraining";

	public class Training
	{
		public bool BalloonPopper, Quiz, ThreeCardFind, Bedroom, LocalGift, CardMatcher, FinalBye;
		public bool HeadingClan, HeadingProfile, HeadingStore, HeadingFbGift, FbGiftGiven;
		public bool GameOverBollywood, GameOverLeaderboard, GameOverShare;
	}

	public Training UserTraining = new Training();

	public bool CanShowTraining
	{
		get { return AppConfig.TRAINING; }
	}

	/// <summary>
	/// The balloon popper's help screen shows until its training step is done.
	/// </summary>
	public bool BalloonPopperHelp
	{
		get { return CanShowTraining && !UserTraining.BalloonPopper; }
	}

	/// <summary>
	/// The guided tour lasts until the final bye; the heading hints after it do not count.
	/// </summary>
	public bool IsTrainingActive()
	{
		return CanShowTraining && !UserTraining.FinalBye;
	}

	void Awake()
	{
		base.Awake();
		if (PlayerPrefs.HasKey(PP_KEY))
			UserTraining = JsonConvert.DeserializeObject<Training>(PlayerPrefs.GetString(PP_KEY));
	}

	/// <summary>
	/// Sets every step at once; true skips the whole tutorial.
	/// </summary>
	public void SetTrainingComplete(bool value)
	{
		foreach (var field in typeof(Training).GetFields())
			field.SetValue(UserTraining, value);
		Save();
	}

	public void CompletedBalloonPopper() { UserTraining.BalloonPopper = true; Save(); }
	public void CompletedQuiz() { UserTraining.Quiz = true; Save(); }
	public void CompletedThreeCardFind() { UserTraining.ThreeCardFind = true; Save(); }
	public void CompletedBedroom() { UserTraining.Bedroom = true; Save(); }
	public void CompletedLocalGift() { UserTraining.LocalGift = true; Save(); }
	public void CompletedCardMatcher() { UserTraining.CardMatcher = true; Save(); }
	public void CompletedFinalBye() { UserTraining.FinalBye = true; Save(); }
	public void CompletedHeadingClan() { UserTraining.HeadingClan = true; Save(); }
	public void CompletedHeadingProfile() { UserTraining.HeadingProfile = true; Save(); }
	public void CompletedHeadingStore() { UserTraining.HeadingStore = true; Save(); }
	public void CompletedHeadingFbGift() { UserTraining.HeadingFbGift = true; Save(); }
	public void CompletedFbGiftGiven() { UserTraining.FbGiftGiven = true; Save(); }
	public void CompletedGameOverBollywood() { UserTraining.GameOverBollywood = true; Save(); }
	public void CompletedGameOverLeaderboard() { UserTraining.GameOverLeaderboard = true; Save(); }
	public void CompletedGameOverShare() { UserTraining.GameOverShare = true; Save(); }

	protected override void Save()
	{
		base.Save();
		PlayerPrefs.SetString(PP_KEY, JsonConvert.SerializeObject(UserTraining));
	}
}
