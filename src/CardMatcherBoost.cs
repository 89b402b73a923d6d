/*
 * Sells a one-use extra-time boost for a card matching round. GameStarting shows the gold price
 * and re-enables the button. A paid click extends the game manager's timer and disables the button
 * until the next GameStarting.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;
using CardMatchNewGUI;

public class CardMatcherBoost : MonoBehaviour
{
    public Button addTimeButton;

    public Text addTimeGold;

    public CardMatcherGameManager gameManager;

    public void GameStarting()
    {
        this.addTimeGold.text = WelrinorStringLib.getNumberString(AppConfig.CardMatcher.BoostCost.AddTimeGold, true);
        this.addTimeButton.interactable = true;
    }

    void Start()
    {
        this.addTimeButton.onClick.AddListener(this.AddTime);
    }

    void AddTime()
    {
        // If Subtract fails, the button stays enabled and a dialog offers more gold instead.
        if (GoldManager.Instance.Subtract(AppConfig.CardMatcher.BoostCost.AddTimeGold))
        {
            this.gameManager.timer.AddTime(AppConfig.CardMatcher.ADD_TIME);
            this.addTimeButton.interactable = false;
        }
        else
        {
            BuyDialog.Instance.AddGoldDialog(true, null, null, true, true);
        }
    }
}
