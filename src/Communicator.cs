/*
 * Holds user-facing text: the app name and link constants, plus random picks from fixed pools for
 * level-up thanks, sharing posts and gift prompts.
 */
using UnityEngine;
using Welrinor;

public class Communicator
{
    public const string GAME_NAME = "Bollywood Games";
    public const string DOWNLOAD_LINK = "http://download.example/app";
    public const string WEBSITE_LINK = "http://bollywoodgames.example";
    public const string GUEST = "Guest";

    static string[] levelUpThanks = new string[6] { "Congratulations on level up. You are my true fan", "Wow, Keep supporting me. We'll win together. Gift for you", "I like you, we'll meet again soon.Enjoy the gift", "My team will surely win with your support. Thank you gift", "You are a real life hero, keep supporting me", "You are my true fan. Let's beat other two Khan, enjoy the gift" };
    /// <summary>
    /// These strings are built once, when the class's statics are initialized. AppData.Instance
    /// must be available then, and the hero names are fixed at that moment.
    /// </summary>
    static string[] sharingText = new string[7] { "I love Bollywood Games by Pixel Forge Studio #Bollywood", "I support Team " + AppData.Instance.GetHeroName(Celebrity.NONE, true, "Salmann") + " #Bollywood", AppData.Instance.GetHeroName(Celebrity.NONE, false, "Shahukhh") + " will win with my support #Bollywood", "Join me in battle against " + AppData.Instance.GetOpponentsName(Celebrity.NONE, "King & Dabangg Khan") + ". Team " + AppData.Instance.GetHeroName(Celebrity.NONE, false, string.Empty) + " will win #Bollywood", "Team " + AppData.Instance.GetHeroName(Celebrity.NONE, true, "Badshaah Khan") + " is the Best", "Wow, I met " + AppData.Instance.GetHeroName(Celebrity.NONE, true, "Dabangg Khan") + " in #Bollywood Games", "I am " + AppData.Instance.GetHeroName(Celebrity.NONE, true, "Mr. Perfectionist Khan") + " true fan and we'll win together against loser Khans #Bollywood" };
    static string[] sendFbGifts = new string[5] { "Give free gifts to your friends. Your friends will appreciate your gift", "A true friends always willing to help. Give free gold to friends", "Expand your team by inviting your friends", "You are a real life hero, spread your HeroPanti", "You are a true legend. Share your wealth with friends for free" };

    public static string GetSendFbGiftPopupMessage()
    {
        // Each of the three getters returns one entry from its pool through
        // WelrinorRandom.pickRandom.
        return WelrinorRandom.pickRandom(sendFbGifts);
    }

    public static string GetLevelUpThanksMessage()
    {
        return WelrinorRandom.pickRandom(levelUpThanks);
    }

    public static string GetSharingText()
    {
        return WelrinorRandom.pickRandom(sharingText);
    }

    public static string GetUnlockLevelText()
    {
        // These two fixed texts are the toasts CardMatcherLevelButton shows for a click while
        // locked and after an unlock.
        return "Get more famous to unlock new game";
    }

    public static string LevelUnlocked()
    {
        return "New Game Unlocked";
    }
}
