/*
 * Groups compile-time constants in nested classes: analytics category and action strings, integer
 * analytics dimension slots, and scene numbers. Nothing here has behaviour. Callers read values
 * such as Constants.Levels.LOADER directly. Because the members are const, their values are copied
 * into the calling code at build time, so changing one means rebuilding every user.
 */
using UnityEngine;

public class Constants
{
    public class Analytics
    {

        /// <summary>
        /// Integer slot numbers for analytics custom dimensions. The values are not contiguous (8
        /// and 9 are not defined here), so a new dimension must not reuse any of 5, 6, 7, 10 or 11.
        /// </summary>
        public class CustomDimensions
        {
            public const int DEVICE_ID = 5;
            public const int ADVERTISTING_ID = 6;
            public const int ADVERTISTING_ID_SMALL = 7;
            public const int PARSE_ID = 10;
            public const int SESSION_COUNT = 11;

        }

        /// <summary>
        /// Game and Training share the same five name strings, so a name alone does not tell the
        /// two groups apart. Only their CATEGORY values differ.
        /// </summary>
        public class Game
        {
            public const string CATEGORY = "Game";
            public const string BalloonPopper = "BalloonPopper";
            public const string Quiz = "Quiz";
            public const string ThreeCardFind = "ThreeCardFind";
            public const string Bedroom = "Bedroom";
            public const string CardMatcher = "CardMatcher";
        }
        public class Training
        {
            public const string CATEGORY = "Training";
            public const string BalloonPopper = "BalloonPopper";
            public const string Quiz = "Quiz";
            public const string ThreeCardFind = "ThreeCardFind";
            public const string Bedroom = "Bedroom";
            public const string CardMatcher = "CardMatcher";

            public const string HeadingCanvas = "HeadingCanvas";

            public const string GameOverShare = "GameOverShare";
            public const string GameOverLeaderboard = "GameOverLeaderboard";
            public const string GameOverBollywood = "GameOverBollywood";

            public const string LocalGift = "LocalGift";
            public const string FinalBye = "FinalBye";
        }

        public class Login
        {
            public const string CATEGORY = "Login";
            public const string PARSE = "Parse";
            public const string FACEBOOK = "Facebook";
            public const string TWITTER = "Twitter";
            public const string NATIVE = "Native";
        }

        public class Buttons
        {
            public const string CATEGORY = "Button";
            public const string RATE_ME = "Rate Me";
            public const string PLUS_ONE = "PlusOne";
            public const string FB_LOGIN = "FacebookLogin";
            public const string GUEST_LOGIN = "GuestLogin";
            public const string BUY_DIALOG = "BuyDialog";
            public const string HERO = "Hero";
            public const string HOST = "Host";
            public const string PROFILE = "Profile";
            public const string TOP_FAN = "TopFan";
            public const string MANA = "Mana";
            public const string FB_GIFT = "FbGift";
            public const string GOLD = "Gold";
            public const string DIAMOND = "Diamond";
        }
    }

    /// <summary>
    /// Raw integers handed to Application.LoadLevel, so each must match the scene's position in the
    /// build list. Reordering that list without updating these numbers loads the wrong scene.
    /// </summary>
    public class Levels
    { // please make sure these are valid scene build index numbers
        public const int LOADER = 0;
        public const int PICK_CELEBRITY = 1;
        public const int WELCOME = 2;
        public const int PRE_BOLLYWOOD = 3;
        public const int BOLLYWOOD = 4;
        public const int BEDROOM = 5;
        public const int BALLOON_POPPER = 6;
        public const int QUIZ = 7;
        public const int CARD_MATCHER = 8;
        public const int THREE_CARD_FIND = 9;
    }
}
