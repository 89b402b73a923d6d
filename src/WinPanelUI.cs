/*
 * Runs a round of the three card find game. Initialize deals one winning face (the player's
 * celebrity) and two losing faces (opponents) into a shuffled pending list, then resets the chips
 * and card backs. CanAddMoney keeps bets to one card. RevealMe asks ThreeCardFindController for
 * the outcome, weighted by how much of the player's gold is staked. The chosen card gets a face
 * matching that outcome and the others get what remains. SelectedCardFlip then awards gold, shows
 * the score, may prompt the training step, and starts the next round by calling Initialize.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Welrinor;
using System.Collections.Generic;
using GoogleAnalytics;

public class WinPanelUI : MonoBehaviour
{
	/// <summary>
	/// Animation durations and pauses in seconds for the flip coroutines.
	/// </summary>
	private const float FLIP_OPEN = 1.2f;
	private const float FLIP_CLOSE = 0.8f;
	private const float SHOW_COIN_DELAY = 3f;
	private const float COIN_MOVE_DELAY = 1f;
	private const float HIDE_ACTIVE_CARD = 3f;
	private const float CLOSE_ANIMATION_DELAY = 2f;
	private const float HIGH_SCORE_ANIM_DELAY = 2f;

	private const float SHOW_DEAD_CARD = 1f;
    private const float HIDE_DEAD_CARD = 2.2f;

	public CardUI[] cards;
	public CoinsUI coinsUIPrefab;
	public Sprite winForegroundBg;
	public Sprite loseForegroundBg;
	public Text helpText;
	public BottomText bottomText;
	public LeaderboardButton leaderboardButton;
    public Chip[] chips;

    public TweenMe headingTweener;
    public TweenMe chipTweener;

    public PrefabSpawner highScoreAnim;
    public Image winImage;

    /// <summary>
    /// Reloaded from ScoreManager on every Initialize, so the zero set in Start is overwritten
    /// immediately.
    /// </summary>
    private int highScore;
    /// <summary>
    /// FirstChipAdded returns true only on its first call for this panel, because nothing resets
    /// this flag.
    /// </summary>
    private bool firstChipAdded = false;
	/// <summary>
	/// Wins since the panel started; this is the value submitted as the score after each reveal.
	/// </summary>
	private int sessionQueenCount = 0;
	private bool iWin = false;
    private CardUI moneyCard;

	private void Start()
	{
		leaderboardButton.Initialize("ThreeCardFind");
		highScore = 0;
		Initialize();
	}

    public bool FirstChipAdded()
    {
        if(!firstChipAdded)
        {
            firstChipAdded = true;
            return true;
        }
        return false;
    }

	public void RevealMe(CardUI me, int goldOnMe)
    {
		// The stake is the bet's percentage of the player's total gold. For example, 30 on the
		// card with 70 coins left gives 100 * 30 / 100 = 30, so the stake factor is 1.
		iWin = ThreeCardFindController.Instance.GetResult(100f * goldOnMe / (goldOnMe + GoldManager.Instance.GetCoins()));

        // Closing the chip tray and disabling chip dragging ends betting for this round.
        chipTweener.Close();
        foreach(var chip in chips)
        {
            chip.dragGameObj.enabled = false;
        }

	    SetScoreText();

		// The chosen card takes its face first so it can get the face matching iWin. On a loss it
		// takes a losing face, and the other two split the winning face and the other losing face
		// at random.
		for(int i = 0; i < cards.Length; i++)
		{
			if(cards[i] == me)
			{
				cards[i].InitializeFront(GetFrontCard(iWin));
			}
		}

		for(int i = 0; i < cards.Length; i++)
		{
			if(cards[i] != me)
			{
				cards[i].InitializeFront(GetFrontCard(null));
			}
		}

		for(int i = 0; i < cards.Length; i++)
		{
			var card = cards[i];
			card.AnimationStarting();
			if(me == card)
			{
				me.PlayAnim(iWin);
				StartCoroutine(SelectedCardFlip(card));
			}
			else
			{
				StartCoroutine(RejectedCarFlip(card));
			}
		}

        if(iWin)
        {
			sessionQueenCount++;
            HostCanvas.Instance.ShowAnim(HostTriggerNames.Hello);
            ManaManager.Instance.Add(AppConfig.ThreeCardFind.ManaBonus.Win);
			AudioManager.Instance.ThreeCardFindHit();
        }
        else
        {
            HostCanvas.Instance.ShowAnim(HostTriggerNames.GameOver);
            ManaManager.Instance.Add(AppConfig.ThreeCardFind.ManaBonus.Lose);
            AudioManager.Instance.ThreeCardFindMiss();
        }
        // The score is submitted after every reveal, losses included.
        ScoreManager.Instance.SubmitScore("ThreeCardFind", sessionQueenCount);
        Client.SendEventHit("Game", "ThreeCardFind", string.Empty, iWin ? 1 : 0);
    }

    /// <summary>
    /// Timeline: the card opens at once, gold is given at 3 s and the card closes at 6 s. A new
    /// high score adds 2 s, then 2 more before the next step. Rejected cards open at 1 s and close
    /// at 3.2 s.
    /// </summary>
    private IEnumerator SelectedCardFlip(CardUI cardUI)
	{
		cardUI.FlipOpen(FLIP_OPEN);
		yield return new WaitForSeconds(SHOW_COIN_DELAY);
		cardUI.GiveGold(iWin);
		yield return new WaitForSeconds(HIDE_ACTIVE_CARD);
		cardUI.FlipClose(FLIP_CLOSE);

		// highScore is not raised here; the next Initialize reloads it from ScoreManager.
		if(sessionQueenCount > highScore) 
		{
			bottomText.SetText("New High Score: " + sessionQueenCount);
            highScoreAnim.Spawn();
			yield return new WaitForSeconds(HIGH_SCORE_ANIM_DELAY);
		}
		else
		{
			SetScoreText();
		}
		yield return new WaitForSeconds(CLOSE_ANIMATION_DELAY);

        HelpScreenConfig.Instance.CompletedThreeCardFind();
		// While training can be shown, the bedroom step is not done and there are at least two
		// session wins, the host points the player elsewhere. A new round is dealt only under four
		// wins.
		if(HelpScreenConfig.Instance.CanShowTraining && !HelpScreenConfig.Instance.UserTraining.Bedroom && sessionQueenCount >= 2)
        {
            HostCanvas.Instance.ShowAnim(HostTriggerNames.Talk);
			HostCanvas.Instance.Talk("You can gamble anytime later, let's checkout other landmarks first. Tap vehicle to go back.", HostPosition.RIGHT, 
				AnimCharacter.HOST);
			HeadingCanvas.Instance.home.ShowHelp(true);
			if(sessionQueenCount < 4)
				Initialize();
        }
        else
        {
            Initialize();
        }
	}

	private IEnumerator RejectedCarFlip(CardUI cardUI)
	{
		yield return new WaitForSeconds(SHOW_DEAD_CARD);
		cardUI.FlipOpen(FLIP_OPEN);
		yield return new WaitForSeconds(HIDE_DEAD_CARD);
		cardUI.FlipClose(FLIP_CLOSE);
	}

    public void Initialize()
    {
        // ShowAnim with None sets the host back for a new round.
        HostCanvas.Instance.ShowAnim(HostTriggerNames.None);

        highScore = (int)ScoreManager.Instance.GetHighScore("ThreeCardFind");

		foreach(Chip chip in chips)
		{
			chip.Refresh();
		}

		chipTweener.Show();
		headingTweener.Show();
        
        moneyCard = null;
		// The same random photo is used for winImage and the winning face.
		var celebrityPhoto = WelrinorRandom.pickRandom<Sprite>(CardSprites.Instance.GetSprites(AppData.Instance.MyCelebrity));
		winImage.sprite = celebrityPhoto;

        pendingValues = new List<FrontCard>();
        pendingValues.Add(new FrontCard(winForegroundBg, celebrityPhoto, true));

        var opponents = AppData.Instance.GetOpponents(Celebrity.NONE);
        // With fewer than two opponents the round stops here, leaving only the winning face
        // pending and the card backs untouched.
        if(opponents.Count < 2)
        {
            WelrinorLog.Error("Team not selected and playind the card game");
            return;
        }
        pendingValues.Add(new FrontCard(loseForegroundBg, WelrinorRandom.pickRandom<Sprite>(CardSprites.Instance.GetSprites(opponents[0])), false));
        pendingValues.Add(new FrontCard(loseForegroundBg, WelrinorRandom.pickRandom<Sprite>(CardSprites.Instance.GetSprites(opponents[1])), false));

        pendingValues.Shuffle();

		// One randomly chosen back sprite is shared by all cards.
		Sprite bgSprite = WelrinorRandom.pickRandom<Sprite>(CardSprites.Instance.GetBgSprites());
		for(int i = 0; i < cards.Length; i++)
		{
			cards[i].Initialize(bgSprite);
		}

        // Players whose best is under 3 see the betting instruction instead of the score.
        if(highScore < 3)
        {
            bottomText.SetText("Place Bets: Drag chips on card");
        }
        else
        {
			SetScoreText();
        }

		AudioManager.Instance.ThreeCardFindGameStart();
	}

	/// <summary>
	/// Accepts chips when no money card is recorded or it is this same card. It then disables
	/// dropping on the other cards so the bet stays on one card.
	/// </summary>
	public bool CanAddMoney(CardUI me)
	{
		if(moneyCard == null || moneyCard == me)
		{
			bottomText.SetText("Tap money card to see");
			foreach(var card in cards)
			{
				if(card != me)
				{
					card.DisableDropping();
				}
			}
			return true;
		}
		return false;
	}

    /// <summary>
    /// With a value, removes and returns the first pending face whose isWinning matches it. With
    /// null, or with no match, it takes a random pending face instead.
    /// </summary>
    private FrontCard GetFrontCard(bool? win)
    {
        if(win.HasValue)
        {
            foreach(var card in pendingValues)
            {
                if(card.isWinning == win.Value)
                {
                    pendingValues.Remove(card);
                    return card;
                }
            }
        }

        if(pendingValues == null)
        {
			WelrinorLog.Error(" No card left to give ");
        }

        var newCard = WelrinorRandom.pickRandom<FrontCard>(pendingValues);
        pendingValues.Remove(newCard);
        return newCard;
    }

    private void SetScoreText()
    {
        bottomText.SetText("Score: " + sessionQueenCount + "   Best: " + highScore);
    }

    /// <summary>
    /// One card face: background sprite, photo sprite and whether it is the winning card.
    /// </summary>
    public class FrontCard
    {
        public Sprite bground;
        public Sprite value;
        public bool isWinning;

        public FrontCard(Sprite bground, Sprite value, bool isWinning)
        {
            this.bground = bground;
            this.value = value;
            this.isWinning = isWinning;
        }
    }
    /// <summary>
    /// Replaced by a fresh list on each Initialize and emptied as faces are dealt.
    /// </summary>
    private List<FrontCard> pendingValues = new List<FrontCard>();
}
