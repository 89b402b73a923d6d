/*
 * A betting card for a card-finding game. Gold chips dropped on it are taken from the player's
 * balance and added to this card's stake, and clicking the card hands that stake to the win panel
 * for the reveal. Initialize resets the back face, rotation and stake for each round, and
 * InitializeFront sets the face sprites. FlipOpen and FlipClose rotate a separate object by tween
 * and swap the face alphas halfway through. GiveGold pays the stake out through the heading canvas
 * coin animation only when its result is true. The drop handler added in Awake is removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Welrinor;

[RequireComponent(typeof(Button))]
public class CardUI : WelrinorButtonInteractable
{
    public CanvasGroup backImageGroup, valueImageGroup;
    public Image backImage;
    public Image frontImageBg;
    public Image frontImage;
    public Transform bonusSpawn;
    public PrefabSpawner heartSpawn;
    public PrefabSpawner skullSpawn;

    public WinPanelUI winPanelUI;

    public GameObject virtualCardToRotate;
    Quaternion cardOrigRotation;

    public DropGameObj dropGameObj;
    public GameObject goldGameObj;
    public Text goldValueText;
    private int goldAdded;

    void Awake()
    {
        base.Awake();
        // Kept so Initialize can put the rotated object back in its starting orientation after a
        // flip.
        cardOrigRotation = virtualCardToRotate.transform.rotation;
        dropGameObj.objectDropped += OnChipDropped;
    }

    void OnDestroy()
    {
        if (dropGameObj != null)
        {
            dropGameObj.objectDropped -= OnChipDropped;
        }
    }

    public void DisableDropping()
    {
        dropGameObj.enabled = false;
    }

    void OnChipDropped(DragGameObj obj)
    {
        // Unity's overloaded equality makes this true for a destroyed component whose handler is
        // still reached through the event.
        if (this == null || obj == null)
        {
            return;
        }

        Chip ch = obj.GetComponent<Chip>();
        if (ch == null)
        {
            WelrinorLog.Error(obj.gameObject.name + " is dropped on card. How?");
            return;
        }

        if (ch.currency == Currency.GOLD)
        {
            // Gold is taken from the player before the bet is added; when the balance is too low
            // the buy-gold dialog opens and nothing changes, and a bet the win panel refuses is
            // given back.
            if (!GoldManager.Instance.Subtract(ch.value))
            {
                BuyDialog.Instance.AddGoldDialog(true, "Not enough gold", null, true, true);
                return;
            }

            if (winPanelUI.CanAddMoney(this))
            {
                goldAdded += ch.value;
                goldValueText.text = WelrinorStringLib.getNumberString(goldAdded, true);
                // The card becomes clickable only once it holds a stake. For example, dropping a
                // 50 chip on an empty card takes goldAdded from 0 to 50, shows 50, enables the
                // button and shows the gold icon.
                button.interactable = (goldAdded > 0);
                goldGameObj.SetActive(goldAdded > 0);
                AudioManager.Instance.ThreeCardFindChipAdded();
            }
            else
            {
                GoldManager.Instance.Add(ch.value);
            }
        }
        else
        {
            WelrinorLog.Error("Only gold is supported in card game for betting");
        }
    }

    protected override void OnClick()
    {
        // The accumulated stake goes to the win panel, which decides the outcome for this card.
        winPanelUI.RevealMe(this, goldAdded);
    }

    public void PlayAnim(bool win)
    {
        if (win)
        {
            if (heartSpawn != null)
            {
                heartSpawn.Spawn();
            }
        }
        else
        {
            if (skullSpawn != null)
            {
                skullSpawn.Spawn();
            }
        }
    }

    public void Initialize(Sprite backBgSprite)
    {
        backImage.sprite = backBgSprite;
        backImageGroup.alpha = 1;
        valueImageGroup.alpha = 0;
        // Without this reset, a card left at 180 degrees from the last flip would show its
        // back-face alpha on a reversed object.
        virtualCardToRotate.transform.rotation = cardOrigRotation;

        // Each round starts with no stake, so the button stays disabled and the gold icon hidden
        // until a chip is dropped.
        goldAdded = 0;
        goldValueText.text = WelrinorStringLib.getNumberString(goldAdded, true);
        button.interactable = false;
        goldGameObj.SetActive(false);
        dropGameObj.enabled = true;
    }

    public void InitializeFront(WinPanelUI.FrontCard front)
    {
        frontImageBg.sprite = front.bground;
        frontImage.sprite = front.value;
    }

    public void GiveGold(bool result)
    {
        // The stake is paid as a coin animation from bonusSpawn; with a false result nothing is
        // given, and the gold subtracted on drop stays spent.
        if (result && HeadingCanvas.HasInstance)
        {
            //Give gold here only
            HeadingCanvas.Instance.globalCoinsUI.AddCoins(Currency.GOLD, bonusSpawn.position, goldAdded, goldAdded, 0, 2, 0, 1.25f, false);
        }
    }

    void OnDisable()
    {
        base.OnDisable();
        if (this != null && virtualCardToRotate != null)
        {
            // Stops a running flip tween so it does not keep rotating an object whose card is
            // disabled.
            LeanTween.cancel(virtualCardToRotate);
        }
    }

    public void AnimationStarting()
    {
        button.interactable = false;
    }

    public void FlipOpen(float animationTime)
    {
        StartCoroutine(FlipOpenCoroutine(animationTime));
    }

    public void FlipClose(float animationTime)
    {
        StartCoroutine(FlipCloseCoroutine(animationTime));
    }

    private IEnumerator FlipOpenCoroutine(float animationTime)
    {
        LeanTween.rotateY(virtualCardToRotate, 180, animationTime).setEase(LeanTweenType.linear);
        // With a linear ease the card is edge-on at half the time, so the face swap is not seen.
        // For example, with animationTime 1 the swap happens at 0.5 seconds, at 90 degrees.
        yield return new WaitForSeconds(0.5f * animationTime);
        backImageGroup.alpha = 0;
        valueImageGroup.alpha = 1;
    }

    private IEnumerator FlipCloseCoroutine(float animationTime)
    {
        // The stake counter is hidden before the card turns back over.
        goldGameObj.SetActive(false);
        LeanTween.rotateY(virtualCardToRotate, 0, animationTime).setEase(LeanTweenType.linear);
        yield return new WaitForSeconds(0.5f * animationTime);
        backImageGroup.alpha = 1;
        valueImageGroup.alpha = 0;
    }
}
