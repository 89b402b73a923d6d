using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

namespace CardMatchNewGUI
{
	/// <summary>
	/// The card matcher round: pairs of star faces are dealt face down and the player opens two at a
	/// time. Equal faces are a win and stay open, different ones are a lose and close again. A
	/// cleared board deals the next level, and the round ends when the timer runs out.
	/// </summary>
	public class CardMatcherGameManager : WelrinorSingletonScene<CardMatcherGameManager>, IGameController
	{
		/// <summary>
		/// Seconds two different faces stay open, and the pause before the next board.
		/// </summary>
		const float CLOSE_DELAY = 0.6f;

		/// <summary>
		/// Pairs dealt at each level, the wins of CardMatcherManager's table; later levels keep the
		/// last size.
		/// </summary>
		int[] levelMatches = new int[] {5, 5, 7, 7, 8};

		public ProgressTimer timer;
		public CardMatcherBoost boost;
		public GameOverUI gameOverUI;
		public Button cardPrefab;
		public Transform cardParent;

		List<Button> cards = new List<Button>();
		List<Sprite> faces = new List<Sprite>();
		Sprite back;
		bool isGameActive;
		bool closing;
		// The open card waiting for its pair, or -1.
		int opened;
		int pairsLeft;
		int level;
		int wins;
		int loses;

		void Start()
		{
			gameOverUI.gameObject.SetActive(false);
			timer.TimerExpired += GameOver;
		}

		new void OnDestroy()
		{
			base.OnDestroy();
			LeanTween.cancel(gameObject);
		}

		public void CounterStarted()
		{
		}

		public void StartGame(bool countDownOccured)
		{
			wins = 0;
			loses = 0;
			level = 0;
			Deal();
			isGameActive = true;
			timer.Initialize(AppConfig.CardMatcher.PLAY_TIME);
			boost.GameStarting();
		}

		void Deal()
		{
			foreach (Button card in cards)
				Destroy(card.gameObject);
			cards.Clear();

			int pairs = levelMatches[Mathf.Min(level, levelMatches.Length - 1)];
			// With more pairs than star sprites a face repeats; any two equal faces still match.
			List<Sprite> stars = CardSprites.Instance.GetAllStars();
			stars.Shuffle();
			faces.Clear();
			for (int i = 0; i < pairs; i++)
			{
				faces.Add(stars[i % stars.Count]);
				faces.Add(stars[i % stars.Count]);
			}
			faces.Shuffle();
			back = CardSprites.Instance.GetBgSprites()[0];

			for (int i = 0; i < faces.Count; i++)
			{
				Button card = (Button)Instantiate(cardPrefab);
				card.name = "Card" + i;
				card.transform.SetParent(cardParent, false);
				card.GetComponent<Image>().sprite = back;
				int index = i;
				card.onClick.AddListener(() => CardTapped(index));
				cards.Add(card);
			}
			pairsLeft = pairs;
			opened = -1;
			closing = false;
		}

		void CardTapped(int index)
		{
			if (!isGameActive || closing || !cards[index].interactable)
				return;
			Turn(index, true);
			if (opened < 0)
			{
				opened = index;
				return;
			}

			int first = opened;
			opened = -1;
			if (faces[first] == faces[index])
			{
				wins++;
				pairsLeft--;
				if (pairsLeft == 0)
				{
					level++;
					LeanTween.delayedCall(gameObject, CLOSE_DELAY, Deal);
				}
			}
			else
			{
				loses++;
				closing = true;
				LeanTween.delayedCall(gameObject, CLOSE_DELAY, () =>
				{
					Turn(first, false);
					Turn(index, false);
					closing = false;
				});
			}
		}

		/// <summary>
		/// An open card shows its face and takes no taps.
		/// </summary>
		void Turn(int index, bool open)
		{
			cards[index].GetComponent<Image>().sprite = open ? faces[index] : back;
			cards[index].interactable = !open;
		}

		void GameOver()
		{
			isGameActive = false;
			LeanTween.cancel(gameObject);
			AudioManager.Instance.Timeout();
			HeadingCanvas.Instance.Show(false);
			gameOverUI.Show(wins, loses);
		}
	}
}
