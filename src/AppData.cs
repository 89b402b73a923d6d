/*
 * Holds the player's four saved choices (celebrity, host, theme, vehicle) in a singleton, loads
 * them from ObscuredPrefs in Initialize and writes each one back as soon as its setter runs.
 * Loading and every setter raise the static OnAppDataChanged event so listeners can refresh. The
 * lookup methods map a celebrity, vehicle or host to display names and to sprites held in public
 * fields, and each takes an optional argument whose DEFAULT value means the current selection. The
 * badge methods turn ManaManager's level into a rank name and the next rank to reach.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using Welrinor;

public class AppData : WelrinorSingleton<AppData>
{
    /// <summary>
    /// One preference key per saved choice; renaming a key leaves values saved under the old name
    /// unread, so Read falls back to its defaults.
    /// </summary>
    private class Keys
    {
        public const string ppKeyCeleb = "AppDataMyCelebrity";
        public const string ppKeyHost = "AppDataMyHost";
        public const string ppKeyTheme = "AppDataMyTheme";
        public const string ppKeyVehicle = "AppDataMyVehicle";
    }

    /// <summary>
    /// Starts as an empty delegate so Invoke in Read and the setters does not throw when nobody has
    /// subscribed; listeners attach with +=.
    /// </summary>
    public static Action OnAppDataChanged = () => { };

    public bool TestDialog
    {
        get { return AppConfig.DEV; }
    }
    public Celebrity MyCelebrity;
    public Host MyHost;
    public Theme MyTheme;
    public Vehicle MyVehicle;
    public bool TransitionWelcomeJumpToHost;//Kind of state variable

    //==========================HERO UI SPRITES==================================================
    //READ FROM DOWNLOADER
    public Sprite clanIconSalman;
    public Sprite clanIconAamir;
    public Sprite clanIconShahrukh;

    public Sprite balloonSalman;
    public Sprite balloonAamir;
    public Sprite balloonShahrukh;

    //==========================VEHICLE UI SPRITES==================================================
    //READ FROM DOWNLOADER
    public Sprite auto;
    public Sprite redSportsCar;
    public Sprite bike;

    //=============================HOST UI SPRTIES===============================================
    //READ FROM DOWNLOADER
    public Sprite katrinaButton;
    public Sprite deepikaButton;
    public Sprite kareenaButton;
    public Sprite sunnyButton;

    private void Read()
    {
        // GetInt returns the fallback when the key was never saved, so a fresh install starts with
        // no celebrity or host chosen (DEFAULT), the RED_SWEET theme and the RED_SPORTS_CAR
        // vehicle.
        MyCelebrity = (Celebrity)ObscuredPrefs.GetInt(Keys.ppKeyCeleb, (int)Celebrity.DEFAULT);
        MyHost = (Host)ObscuredPrefs.GetInt(Keys.ppKeyHost, (int)Host.DEFAULT);
        MyTheme = (Theme)ObscuredPrefs.GetInt(Keys.ppKeyTheme, (int)Theme.RED_SWEET);
        MyVehicle = (Vehicle)ObscuredPrefs.GetInt(Keys.ppKeyVehicle, (int)Vehicle.RED_SPORTS_CAR);

        OnAppDataChanged.Invoke();
    }

    /// <summary>
    /// Read is reached only through here, so the four selection fields reflect saved values only
    /// after this has been called.
    /// </summary>
    public void Initialize()
    {
        Read();
    }


    public void SetMyTheme(Theme newTheme)
    {
        // DEFAULT is replaced by RED_SWEET, the same fallback Read uses, so this setter never
        // stores DEFAULT as the theme; the other setters store whatever they are given, DEFAULT
        // included.
        if (newTheme == Theme.DEFAULT)
            newTheme = Theme.RED_SWEET;

        MyTheme = newTheme;
        ObscuredPrefs.SetInt(Keys.ppKeyTheme, (int)MyTheme);
        OnAppDataChanged.Invoke();
    }

    public void SetMyHost(Host newhost)
    {
        MyHost = newhost;
        ObscuredPrefs.SetInt(Keys.ppKeyHost, (int)MyHost);

        OnAppDataChanged.Invoke();
    }

    public void SetMyCelebrity(Celebrity celeb)
    {
        MyCelebrity = celeb;
        ObscuredPrefs.SetInt(Keys.ppKeyCeleb, (int)MyCelebrity);


        OnAppDataChanged.Invoke();
    }

    public void SetMyVehicle(Vehicle vehicle)
    {
        MyVehicle = vehicle;
        ObscuredPrefs.SetInt(Keys.ppKeyVehicle, (int)MyVehicle);
        OnAppDataChanged.Invoke();
    }

    #region MyHero
    /// <summary>
    /// DEFAULT resolves to the current celebrity before the switch; if that is still DEFAULT or an
    /// unlisted value, defaultVal is returned. For example SALMAN with firstNameOnly true gives
    /// Sallu.
    /// </summary>
    public string GetHeroName(Celebrity myCelebrity = Celebrity.DEFAULT, bool firstNameOnly = false, string defaultVal = "")
    {
        if (myCelebrity == Celebrity.DEFAULT)
            myCelebrity = MyCelebrity;

        switch (myCelebrity)
        {
            case Celebrity.AAMIR:
                return firstNameOnly ? "Ace" : "Mr. Perfectionist";
            case Celebrity.SALMAN:
                return firstNameOnly ? "Sallu" : "Chulbul Dabbang Pandey";
            case Celebrity.SHAHRUKH:
                return firstNameOnly ? "King" : "Baadshah King Khan";
        }
        return defaultVal;
    }

    /// <summary>
    /// Returns a new list on each call holding the two other heroes, or an empty list when neither
    /// the argument nor the current selection is one of the three.
    /// </summary>
    public List<Celebrity> GetOpponents(Celebrity myCelebrity = Celebrity.DEFAULT)
    {
        if (myCelebrity == Celebrity.DEFAULT)
            myCelebrity = MyCelebrity;

        switch (myCelebrity)
        {
            case Celebrity.AAMIR: return new List<Celebrity> { Celebrity.SALMAN, Celebrity.SHAHRUKH };
            case Celebrity.SALMAN: return new List<Celebrity> { Celebrity.AAMIR, Celebrity.SHAHRUKH };
            case Celebrity.SHAHRUKH: return new List<Celebrity> { Celebrity.AAMIR, Celebrity.SALMAN };
            default: return new List<Celebrity> { };
        }
    }

    public string GetOpponentsName(Celebrity myCelebrity = Celebrity.DEFAULT, string defaultVal = "")
    {
        if (myCelebrity == Celebrity.DEFAULT)
            myCelebrity = MyCelebrity;

        var list = GetOpponents(myCelebrity);
        // Only a full pair is named, and with full names: for AAMIR the result is Salman's full
        // name followed by Shahrukh's; an empty opponent list gives defaultVal.
        if (list.Count == 2)
        {
            return GetHeroName(list[0]) + " and  " + GetHeroName(list[1]);
        }
        return defaultVal;
    }

    public enum HeroSpriteType
    {
        CLAN_ICON,
        BALLOON,
    }

    /// <summary>
    /// Returns whatever the matching sprite field holds, which may be unset, and null for a
    /// celebrity outside the three heroes.
    /// </summary>
    public Sprite GetHeroSprite(Celebrity myCelebrity = Celebrity.DEFAULT, HeroSpriteType heroSpriteType= HeroSpriteType.CLAN_ICON)
    {
        if (myCelebrity == Celebrity.DEFAULT)
            myCelebrity = MyCelebrity;

        switch (myCelebrity)
        {
            case Celebrity.AAMIR:
                if (heroSpriteType == HeroSpriteType.CLAN_ICON)
                    return clanIconAamir;
                else if (heroSpriteType == HeroSpriteType.BALLOON)
                    return balloonAamir;
                break;
            case Celebrity.SALMAN:
                if (heroSpriteType == HeroSpriteType.CLAN_ICON)
                    return clanIconSalman;
                else if (heroSpriteType == HeroSpriteType.BALLOON)
                    return balloonSalman;
                break;
            case Celebrity.SHAHRUKH:
                if (heroSpriteType == HeroSpriteType.CLAN_ICON)
                    return clanIconShahrukh;
                else if (heroSpriteType == HeroSpriteType.BALLOON)
                    return balloonShahrukh;
                break;
        }
        return null;
    }

    /// <summary>
    /// Builds a new two-element array, or an empty one for an unlisted celebrity. For SHAHRUKH the
    /// order is Salman then Aamir while GetOpponents lists Aamir then Salman, so indexes of the two
    /// results line up only for AAMIR and SALMAN.
    /// </summary>
    public Sprite[] GetOpponentSprite(Celebrity myCelebrity = Celebrity.DEFAULT, HeroSpriteType heroSpriteType = HeroSpriteType.CLAN_ICON)
    {
        if (myCelebrity == Celebrity.DEFAULT)
            myCelebrity = MyCelebrity;

        switch (myCelebrity)
        {
            case Celebrity.AAMIR:
                if (heroSpriteType == HeroSpriteType.CLAN_ICON)
                    return new Sprite[] { clanIconSalman, clanIconShahrukh };
                else if (heroSpriteType == HeroSpriteType.BALLOON)
                    return new Sprite[] { balloonSalman, balloonShahrukh };
                break;
            case Celebrity.SALMAN:

                if (heroSpriteType == HeroSpriteType.CLAN_ICON)
                    return new Sprite[] { clanIconAamir, clanIconShahrukh };
                else if (heroSpriteType == HeroSpriteType.BALLOON)
                    return new Sprite[] { balloonAamir, balloonShahrukh };
                break;
            case Celebrity.SHAHRUKH:

                if (heroSpriteType == HeroSpriteType.CLAN_ICON)
                    return new Sprite[] { clanIconSalman, clanIconAamir };
                else if (heroSpriteType == HeroSpriteType.BALLOON)
                    return new Sprite[] { balloonSalman, balloonAamir };
                break;
        }
        return new Sprite[] { };
    }
    #endregion MyHero

    #region MyVehicle

    /// <summary>
    /// DEFAULT resolves to MyVehicle; a value with no case returns null.
    /// </summary>
    public Sprite GetVehicleSprite(Vehicle myVehicle = Vehicle.DEFAULT)
    {
        if (myVehicle == Vehicle.DEFAULT)
            myVehicle = MyVehicle;

        switch (myVehicle)
        {
            case Vehicle.AUTO:
                return auto;
            case Vehicle.RED_SPORTS_CAR:
                return redSportsCar;
            case Vehicle.BIKE:
                return bike;
            default:
                return null;
        }
    }
    #endregion

    #region MyHost
    public Sprite GetHostButtonSprite(Host myHost = Host.DEFAULT)
    {
        if (myHost == Host.DEFAULT)
            myHost = MyHost;

        switch (myHost)
        {
            case Host.DEEPIKA:
                return deepikaButton;
            case Host.KAREENA:
                return kareenaButton;
            case Host.KATRINA:
                return katrinaButton;
            case Host.SUNNY:
                return sunnyButton;
            default:
                return null;
        }
    }

    /// <summary>
    /// Falls back to Bollywood when neither the argument nor MyHost is one of the four hosts, for
    /// example before any host has been chosen.
    /// </summary>
    public string GetHostName(Host myHost = Host.DEFAULT)
    {
        if (myHost == Host.DEFAULT)
            myHost = MyHost;

        switch (myHost)
        {
            case Host.DEEPIKA:
                return "Deepu";
            case Host.KAREENA:
                return "Beboo";
            case Host.KATRINA:
                return "Kat";
            case Host.SUNNY:
                return "BabyDoll";
            default:
                return "Bollywood";
        }
    }
    #endregion

    #region Badges
    public string GetMyBadgeText()
    {
        return GetBadgeText(ManaManager.Instance.Level);
    }

    /// <summary>
    /// Each check is an exclusive upper bound tried in ascending order: 0 to 3 Rookie, 4 to 9
    /// Follower, 10 to 19 Fan, 20 to 39 Supporter, 40 to 99 RisingStar, 100 and up Star. Level 15
    /// passes the first two checks and returns Fan; negative levels return Rookie.
    /// </summary>
    public string GetBadgeText(int level)
    {
        if (level < 4)
            return "Rookie";
        if (level < 10)
            return "Follower";
        if (level < 20)
            return "Fan";
        if (level < 40)
            return "Supporter";
        if (level < 100)
            return "RisingStar";
        return "Star";
    }

    /// <summary>
    /// Uses the same bands as GetBadgeText and returns the next badge with the level that reaches
    /// it, so level 15 gives Supporter at 20. From level 100 on it returns SuperStar at 1000, a
    /// name GetBadgeText never produces.
    /// </summary>
    public ManaCanvasUI.Objective GetNextBadgeObjective()
    {
        if (ManaManager.Instance.Level < 4)
            return new ManaCanvasUI.Objective("Follower", 4);
        if (ManaManager.Instance.Level < 10)
            return new ManaCanvasUI.Objective("Fan", 10);
        if (ManaManager.Instance.Level < 20)
            return new ManaCanvasUI.Objective("Supporter", 20);
        if (ManaManager.Instance.Level < 40)
            return new ManaCanvasUI.Objective("RisingStar", 40);
        if (ManaManager.Instance.Level < 100)
            return new ManaCanvasUI.Objective("Star", 100);
        return new ManaCanvasUI.Objective("SuperStar", 1000);
    }
    #endregion
}
