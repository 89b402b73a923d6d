/*
 * Gates the card matching game behind a three-stage unlock whose stage is stored in ObscuredPrefs
 * under one key. Refresh moves LOCKED to READY_TO_UNLOCK and saves it once the player's level
 * reaches the configured threshold or the training gift flag is set. It then sets the sprite, tint
 * and spawned effect for the stage. Clicking a ready button tweens the tint, plays the unlocking
 * effect and a toast, and two seconds later saves UNLCOKED and calls OnClick again.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Image))]
public class CardMatcherLevelButton : LevelButton
{
    const string PP_KEY = "CardMatcherLevelButton";

    public State state;

    public Sprite lockedPhoto;
    public Sprite unlockedPhoto;

    Color lockedColor = Color.white;
    /// <summary>
    /// Grey marks the ready state; locked and unlocked are both white, so only the sprite tells
    /// them apart.
    /// </summary>
    Color readyColor = new Color(0.5f, 0.5f, 0.5f);
    Color unlockedColor = Color.white;

    public PrefabSpawner readyToUnlock;
    public PrefabSpawner unlocking;
    public PrefabSpawner unlocked;

    Image myImg;

    public enum State
    {
        LOCKED = 0,
        READY_TO_UNLOCK = 1,
        UNLCOKED = 2
    }

    void Awake()
    {
        base.Awake();

        this.myImg = this.GetComponent<Image>();

        // A missing key reads as 0, which is LOCKED, so a fresh install starts locked until
        // Refresh promotes it.
        this.state = (State)ObscuredPrefs.GetInt(PP_KEY, 0);

        this.Refresh();
    }

    public void Refresh()
    {
        if (this.state == State.LOCKED)
        {
            if (ManaManager.Instance.Level >= AppConfig.CardMatcher.UNLOCK_LEVEL || HelpScreenConfig.Instance.UserTraining.LocalGift)
            {
                this.state = State.READY_TO_UNLOCK;

                this.Save();
            }
        }

        // Stopping every spawner first leaves only the current state's effect running after a
        // refresh.
        StopAll();
        //Set image
        if (this.state == State.LOCKED)
        {
            this.myImg.sprite = this.lockedPhoto;
            this.myImg.color = this.lockedColor;
        }
        else if (this.state == State.READY_TO_UNLOCK)
        {
            this.myImg.sprite = this.unlockedPhoto;
            this.myImg.color = this.readyColor;
            //Spawn
            if (this.readyToUnlock != null)
            {
                this.readyToUnlock.Spawn();
            }
        }
        else if (this.state == State.UNLCOKED)
        {
            this.myImg.sprite = this.unlockedPhoto;
            this.myImg.color = this.unlockedColor;
            //Spawn
            if (this.unlocked != null)
            {
                this.unlocked.Spawn();
            }
        }
    }

    //Stop all spawns
    void StopAll()
    {
        if (this.readyToUnlock != null)
        {
            this.readyToUnlock.Stop();
        }
        if (this.unlocking != null)
        {
            this.unlocking.Stop();
        }
        if (this.unlocked != null)
        {
            this.unlocked.Stop();
        }
    }

    protected override void OnClick()
    {
        if (this.state == State.UNLCOKED)
        {
            base.OnClick();
        }
        else if (this.state == State.READY_TO_UNLOCK)
        {
            LeanTween.color(this.GetComponent<RectTransform>(), unlockedColor, 1).setOnComplete(
                delegate()
                {
                    StopAll();
                    if (this.unlocking != null)
                    {
                        this.unlocking.Spawn();
                    }
                    WelrinorToast.Instance.Show(Communicator.LevelUnlocked());
                    LeanTween.delayedCall(this.gameObject, 2, delegate()
                    {
                        this.state = State.UNLCOKED;
                        this.Save();
                        // This repeat call now takes the UNLCOKED branch, so the unlock flow ends
                        // by running the base LevelButton click.
                        this.OnClick();
                    });
                }).setUseEstimatedTime(true);
        }
        else
        {
            // Refreshing after the toast lets a player who has just reached the level move to
            // READY_TO_UNLOCK without reopening the screen.
            WelrinorToast.Instance.Show(Communicator.GetUnlockLevelText());
            this.Refresh();
        }
    }

    void Save()
    {
        ObscuredPrefs.SetInt(PP_KEY, (int)this.state);
    }
}
