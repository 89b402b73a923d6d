/*
 * Fills one clan row of the team selection screen from a SelectClanUI.Ranking and decides what its
 * select buttons do. Initialize stores the ranking and writes the icon, name, rank, fans and fame.
 * It also passes the ranking on to the leaderboard button and the top fan profile. SetData sets
 * currentMode, which SelectChangeButtonClicked reads on each click. The click handler is added in
 * OnEnable and removed in OnDisable, so it is attached once per enabled period.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Welrinor;

public class CelebrityClan : MonoBehaviour
{
    public Image clanIcon;
    public Text clanNameText;
    public Text rankText, fanText, fameText;

    public HeroLeaderboardButton leaderboardButton;
    public TopFanProfile topFanProfile;

    public Button[] selectButtons;

    enum Mode
    {
        NONE,
        SELECT,
        CHANGE
    }

    Mode currentMode;

    /// <summary>
    /// Tells a later click which celebrity to select or switch to; it stays unset until Initialize
    /// runs.
    /// </summary>
    SelectClanUI.Ranking myRanking;

    void OnEnable()
    {
        foreach (Button b in this.selectButtons)
        {
            if (b != null)
            {
                b.onClick.AddListener(this.SelectChangeButtonClicked);
            }
        }
    }

    void OnDisable()
    {
        foreach (Button b in this.selectButtons)
        {
            if (b != null && b.onClick != null)
            {
                b.onClick.RemoveListener(this.SelectChangeButtonClicked);
            }
        }
    }

    public void Initialize(SelectClanUI.Ranking ranking)
    {
        this.myRanking = ranking;
        this.SetData(ranking.Celebrity, ranking.Fans, ranking.Fame, ranking.Days, ranking.Rank);
        this.leaderboardButton.Initialize(ranking);
        this.topFanProfile.Initialize(ranking);
    }

    void SetData(Celebrity myCelebrity, long numFans, long fameCount, long days, int rank)
    {
        this.clanIcon.sprite = AppData.Instance.GetHeroSprite(myCelebrity, AppData.HeroSpriteType.CLAN_ICON);
        this.clanNameText.text = AppData.Instance.GetHeroName(myCelebrity, true, string.Empty).ToUpper();
        this.rankText.text = rank.ToString();
        this.fanText.text = WelrinorStringLib.getNumberString(numFans, true);
        this.fameText.text = WelrinorStringLib.getNumberString(fameCount, true);

        // Picks what the buttons do: no team yet means SELECT, another team means CHANGE, and the
        // player's own team disables the buttons (a slot redrawn with another team enables them).
        foreach (Button b in this.selectButtons)
        {
            if (b != null)
            {
                b.interactable = AppData.Instance.MyCelebrity != myCelebrity;
            }
        }
        if (AppData.Instance.MyCelebrity != WelrinorEnumContainer.NO_CELEBRITY)
        {
            if (AppData.Instance.MyCelebrity == myCelebrity)
            {
                this.currentMode = Mode.NONE;
            }
            else
            {
                this.currentMode = Mode.CHANGE;
            }
        }
        else
        {
            this.currentMode = Mode.SELECT;
        }
    }

    void SelectChangeButtonClicked()
    {
        switch (currentMode)
        {
            case Mode.NONE:
                // NONE arises only for the player's own team, whose buttons SetData makes
                // non-interactable; it reloads the BOLLYWOOD level.
                Application.LoadLevel(Constants.Levels.BOLLYWOOD);
                break;
            case Mode.SELECT:
                // A first pick costs nothing: the celebrity is stored and the WELCOME level loads.
                AppData.Instance.SetMyCelebrity(this.myRanking.Celebrity);
                Application.LoadLevel(Constants.Levels.WELCOME);
                break;
            case Mode.CHANGE:
                // The cost rises by one diamond per 5 player levels: levels 0 to 4 cost 1, and
                // level 12 costs 1 + 12 / 5 = 3.
                int diamondCost = 1 + ManaManager.Instance.Level / 5;
                string message = string.Format("Change team from {0} to {1} using {2} Diamond ?", AppData.Instance.GetHeroName(Celebrity.NONE, false, string.Empty), AppData.Instance.GetHeroName(this.myRanking.Celebrity, false, string.Empty), diamondCost);
                string title = "Change Team";
                WelrinorDialog.Instance.ShowYesNo(message, title, null, true, null).Closed += (string buttonText) =>
                {
                    // The team changes only if the dialog closes with a "yes" button text,
                    // compared without regard to case; any other close leaves everything as it
                    // was.
                    if (buttonText.Equals("yes", StringComparison.OrdinalIgnoreCase))
                    {
                        if (DiamondManager.Instance.Subtract(diamondCost))
                        {
                            AppData.Instance.SetMyCelebrity(this.myRanking.Celebrity);
                            Application.LoadLevel(Constants.Levels.BOLLYWOOD);
                        }
                        else
                        {
                            // If the diamonds can't be subtracted, the team stays the same and a
                            // dialog offers more diamonds instead.
                            BuyDialog.Instance.AddDiamondDialog(true, null, null, true, true);
                        }
                    }
                };
                break;
        }
    }
}
