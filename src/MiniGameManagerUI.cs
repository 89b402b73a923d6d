/*
 * Runs the start screen of a mini-game scene and hands control to the game when a play begins.
 * Awake maps the loaded level to a PlayEventManager event and picks the matching manager and
 * controller singletons. Start wires the play-now button and the leaderboard to that manager.
 * Pressing play first tries StartGame; when the manager's Decrement refuses, it charges the
 * diamond cost and goes through StartGameFromEvent. StartGame closes the layover, and when that
 * animation ends it unlocks the game canvas and starts the controller, with or without a
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class MiniGameManagerUI : MonoBehaviour
{
	public CanvasGroup gameCanvasGroup;
	/// <summary>
	/// Set only by SetEventTypeFromLevel in Awake; it is None for any level other than the three
	/// mini-games.
	/// </summary>
	PlayEventManager.Event			eventType;
	public ShowAnimation			layover;
	
	public LeaderboardButton		leaderBoardButton;
	public PlayNowUI				playNowUI;
	
	public Text						waitText;
	public Countdown				countdownUI;
	
	public bool						hideHeadingCanvas;
	public bool						showGoldCoins;
	public bool						showHomeButton;
	
	/// <summary>
	/// Overwritten in Awake for the three mini-game events; for None it keeps whatever value it
	/// had.
	/// </summary>
	public IGameController			gameController;
	
	/// <summary>
	/// Null when the level is none of the three mini-games. Start and OnEnable check for that, but
	/// StartGame and StartGameFromEvent need it set.
	/// </summary>
	IMiniGameManager				miniGameManager;
	
	void Awake()
	{
		SetEventTypeFromLevel();
		
		// PlayEventUI is optional on this object; when present it is given the same event type, so
		// both components agree.
		PlayEventUI playEventUI = GetComponent<PlayEventUI>();
		if(playEventUI != null)
		{
			playEventUI.eventType = eventType;
		}
		
		// There is no default case, so for None both fields keep their earlier values.
		switch (eventType) 
		{
			case PlayEventManager.Event.BalloonPopperBonus:
				miniGameManager = BalloonPopperManager.Instance;
				gameController = BalloonGameController.Instance;
				break;
			case PlayEventManager.Event.QuizBonus:
				miniGameManager = QuizManager.Instance;
				gameController = QuizUI.Instance;
				break;
			case PlayEventManager.Event.CardMatcherBonus:
				miniGameManager = CardMatcherManager.Instance;
				gameController = CardMatchNewGUI.CardMatcherGameManager.Instance;
				break;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// Worked cases: if Decrement returns true, the game starts with no diamonds spent. If it
		// returns false and the diamond cost can be subtracted, StartGameFromEvent runs. If the
		// cost cannot be subtracted, the buy-diamonds dialog opens instead.
		playNowUI.Initialize(miniGameManager, () => 
		{
			if(!StartGame())
			{
				if (DiamondManager.Instance.Subtract(miniGameManager.GetDiamondCost())) 
				{
					StartGameFromEvent();
				}
				else 
				{
					BuyDialog.Instance.AddDiamondDialog(true, null, null, true, true);
				}
			}
		});
		
		// Guarded because a level outside the three mini-games leaves the manager null.
		if(miniGameManager != null)
		{
			leaderBoardButton.Initialize(miniGameManager.GetLeaderboardId());
		}
	}
	
	void OnEnable()
	{
		if(waitText != null && miniGameManager != null)
		{
			waitText.text = miniGameManager.GetWaitText();
		}
		
		// Game input stays blocked from each enable until StartGame's layover-close callback turns
		// it back on.
		if(gameCanvasGroup != null && Application.isPlaying)
		{
			gameCanvasGroup.interactable = false;
			gameCanvasGroup.blocksRaycasts = false;
		}
	}
	
	public void StartGameFromEvent()
	{
		// Increment runs even when the layover is inactive; in that case no game starts and the
		// event is not reset.
		miniGameManager.Increment();
		
		if(layover.gameObject.activeInHierarchy)
		{
			StartGame();
			
			// The event is reset only after StartGame has been called, and StartGame's bool result
			// is ignored here.
			PlayEventManager.Instance[eventType].Reset();
		}
	}
	
	public bool StartGame()
	{
		// Decrement decides whether a play may start. On false nothing here changes, and the
		// caller picks another route.
		if(miniGameManager.Decrement())
		{
			layover.Close(null, () => 
			{
				// The close callback can fire after this object is destroyed; Unity's overloaded
				// == makes a destroyed component compare equal to null.
				if(this == null) { return; }
				
				gameCanvasGroup.interactable = true;
				gameCanvasGroup.blocksRaycasts = true;
				
				//Hide heading canvas
				if (countdownUI != null && miniGameManager.ShowCountDown()) 
				{
					if(hideHeadingCanvas)
					{
						HeadingCanvas.Instance.Hide(showGoldCoins, showHomeButton);
					}
					
					gameController.CounterStarted();
					
					countdownUI.TurnOn(() => 
					{
						gameController.StartGame(true);
					});
				} 
				else 
				{
					if(hideHeadingCanvas)
					{
						HeadingCanvas.Instance.Hide(showGoldCoins, showHomeButton);
					}
					
					gameController.StartGame(false);
				}
			});
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// OnApplicationQuit runs before OnDestroy at shutdown, so this flag stops OnDestroy from
	/// touching HeadingCanvas while the app is closing.
	/// </summary>
	bool quitting;
	void OnApplicationQuit()
	{
		quitting = true;
	}
	
	void OnDestroy()
	{
		if(HeadingCanvas.HasInstance && !quitting) 
		{
			HeadingCanvas.Instance.Show(false);
		}
	}
	
	/// <summary>
	/// Compares the loaded level index with the three mini-game levels; every other index gives
	/// None.
	/// </summary>
	void SetEventTypeFromLevel ()
	{
		if(Application.loadedLevel == Constants.Levels.BALLOON_POPPER)
		{
			eventType = PlayEventManager.Event.BalloonPopperBonus;
		}
		else if(Application.loadedLevel == Constants.Levels.QUIZ)
		{
			eventType = PlayEventManager.Event.QuizBonus;
		}
		else if(Application.loadedLevel == Constants.Levels.CARD_MATCHER)
		{
			eventType = PlayEventManager.Event.CardMatcherBonus;
		}
		else
		{
			eventType = PlayEventManager.Event.None;
		}
	}
}
