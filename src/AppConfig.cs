/*
 * Holds game tuning values as constants and static fields, grouped by feature into nested classes
 * for gifts, dialog text speed, the bedroom and the balloon, card, quiz and three-card mini-games.
 * Const values are fixed at compile time, while static fields can be changed at runtime. Several
 * card matcher and quiz values are copied from the balloon popper's fields when their class is
 * first initialized. They start out equal but do not follow later changes to the balloon popper
 * values.
 */
using UnityEngine;

public class AppConfig
{
	// MANDATORY
	public const float AUTO_SAVE_USER_TIME =  120;		// No need to update every second, fire off every 2 minutes
	public const int StartingGold = 1500;
	public const int StartingDiamond = 5;
	public static bool DEV = false;		// NOTE | only for testing purpose
	public static bool TRAINING = true;
	public static bool APPLE_TEST = false;
	public const int MIN_TRAINING_COINS = 250;
	public void Initialize()
	{
		if(DEV)
		{

		}
	}

	public class Gift
	{
		public static float LOCAL_GIFT_PLAY_TIME=250;	// in seconds
		public static float LOCAL_GIFT_INITIAL_TIME=100;	// in seconds

	}

	public class Dialog
	{
		public const float TYPE_SPEED = 0.025f;
		public const float READ_SPEED = 0.032f;
	}

	public class Bedroom
	{
		public const float REPAIR_TIME = 2;
		/// <summary>
		/// Neither this nor REPAIR_TIME is read anywhere.
		/// </summary>
		public const float EXPIRY_TIME = 48;

		public static int BuyPosterCost = 250;

		public class ManaBonus
		{
			public static int BuyPhoto = 1;
			public static int AddPhoto = 1;
			public static int RepairPhoto = 1;

		}
		
		public class GoldBonus
		{
			public static int BuyPhoto = 0;
			public static int AddPhoto = 0;
			public static int RepairPhoto = 25;
			
		}
	}

	public class BalloonPopper
	{
		public static float INITIAL_WAIT = 10;
		public static float WAIT_TIME = 300;	// in secomnds
		public static float PLAY_TIME = 75;	// in secomnds

		public static float ADD_TIME = 15;

		public static int BALLOON_GOLD_POP = 10;
		
		public class BoostCost
		{
			public static int AddTimeGold = 300;
			public static int AddTimeDiamond = 2;
			public static int ContinueDiamond = 2;
			public static int PlayNowDiamond = 1;
		}

		public class ManaBonus
		{
			/// <summary>
			/// Reward grows with the star rating: 6, 12, 17 and 24 for zero to three stars; card
			/// matcher and quiz copy these numbers.
			/// </summary>
			public static int ZeroStar = 6;
			public static int OneStar = 12;
			public static int TwoStar = 17;
			public static int ThreeStar = 24;
		}

	}


	public class CardMatcher
	{
		public static float INITIAL_WAIT = 10;
		public static float WAIT_TIME = 300;	// in secomnds
		/// <summary>
		/// Copied at type initialization, so this is 75 unless BalloonPopper.PLAY_TIME was changed
		/// before this class was first used.
		/// </summary>
		public static float PLAY_TIME = BalloonPopper.PLAY_TIME;	// in secomnds
		public static float ADD_TIME = BalloonPopper.ADD_TIME;
		public const int UNLOCK_LEVEL = 5;


		/// <summary>
		/// Unlike the balloon popper and quiz cost sets, this one has no ContinueDiamond.
		/// </summary>
		public class BoostCost
		{
			public static int AddTimeGold = BalloonPopper.BoostCost.AddTimeGold;
			public static int AddTimeDiamond = BalloonPopper.BoostCost.AddTimeDiamond;
			public static int PlayNowDiamond = BalloonPopper.BoostCost.PlayNowDiamond;
		}
		
		public class ManaBonus
		{
			public static int ZeroStar = BalloonPopper.ManaBonus.ZeroStar;
			public static int OneStar = BalloonPopper.ManaBonus.OneStar;
			public static int TwoStar = BalloonPopper.ManaBonus.TwoStar;
			public static int ThreeStar = BalloonPopper.ManaBonus.ThreeStar;
		}
		
	}

	public class Quiz
	{
		public static float INITIAL_WAIT = 10;
		public static float WAIT_TIME = 300;	// in secomnds
		/// <summary>
		/// Quiz rounds run far longer than the 75 second mini-games: 320 seconds, with 30 seconds
		/// added per boost.
		/// </summary>
		public static float PLAY_TIME = 320;	// in secomnds
		public static float ADD_TIME = 30;

		public class BoostCost
		{
			public static int FiftyFiftyGold = 200;
			public static int AddTimeGold = 1000;
			public static int SkipGold = 300;
			public static int HintGold = 250;
			public static int AskFriendGold = 0;
			public static int PlayNowDiamond = BalloonPopper.BoostCost.PlayNowDiamond;
			public static int ContinueDiamond = BalloonPopper.BoostCost.ContinueDiamond;
		}
		
		public class ManaBonus
		{
			public static int ZeroStar = BalloonPopper.ManaBonus.ZeroStar;
			public static int OneStar = BalloonPopper.ManaBonus.OneStar;
			public static int TwoStar = BalloonPopper.ManaBonus.TwoStar;
			public static int ThreeStar = BalloonPopper.ManaBonus.ThreeStar;
		}
		
	}
	
	public class ThreeCardFind
	{
		public class ManaBonus
		{
			/// <summary>
			/// Three-card find gives a flat 3 on a win and 1 on a loss instead of star tiers.
			/// </summary>
			public static int Win = 3;
			public static int Lose = 1;
			
		}
		
	}
}
