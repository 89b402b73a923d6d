/*
 * Loads every sprite under the Cards resources folder and sorts them by name prefix into lists:
 * one for card backs and one per celebrity and host value. Initialize must run before the getters.
 * They index the dictionary directly, so they throw for any name that has no list. GetAllStars
 * joins all the face lists and leaves out the backs.
 */
using Welrinor;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CardSprites : WelrinorSingleton<CardSprites>
{
    const string RESOURCE_PATH = "Cards/";

    public static string AAMIR = Celebrity.AAMIR.ToString();
    public static string SALMAN = Celebrity.SALMAN.ToString();
    public static string SHAHRUKH = Celebrity.SHAHRUKH.ToString();

    public static string DEEPIKA = Host.DEEPIKA.ToString();
    public static string KAREENA = Host.KAREENA.ToString();
    public static string KATRINA = Host.KATRINA.ToString();
    public static string SUNNY = Host.SUNNY.ToString();

    public const string BG_NAME = "BACK";

    public Dictionary<string, List<Sprite>> spriteDict = new Dictionary<string, List<Sprite>>();

    public void Initialize()
    {
        //1. Load all sprites in the directory
        Sprite[] allSprites = Resources.LoadAll<Sprite>(RESOURCE_PATH);
        // A sprite goes to the first prefix it starts with, in this order, so a name matching two
        // prefixes lands only under the earlier one.
        string[] prefixes = new string[] { BG_NAME, AAMIR, SALMAN, SHAHRUKH, DEEPIKA, KAREENA, KATRINA, SUNNY };
        // sort each sprite into lists in a dictionary
        this.spriteDict = new Dictionary<string, List<Sprite>>();
        foreach (string prefix in prefixes)
        {
            this.spriteDict.Add(prefix, new List<Sprite>());
        }

        foreach (Sprite spr in allSprites)
        {
            bool isSet = false;
            foreach (string prefix in prefixes)
            {
                // Both sides are lowered and the comparison also ignores case, so the match is
                // case-insensitive either way.
                if (spr.name.ToLower().StartsWith(prefix.ToLower(), System.StringComparison.OrdinalIgnoreCase))
                {
                    this.spriteDict[prefix].Add(spr);
                    isSet = true;
                    break;
                }
            }
            if (!isSet)
            {
                // An unmatched sprite is logged and skipped, and loading continues.
                WelrinorLog.Error("Ignoring: Unknown sprite found in cards directory: " + spr.name, null);
            }
        }
    }

    public List<Sprite> GetBgSprites()
    {
        return this.spriteDict[BG_NAME];
    }
    public List<Sprite> GetSprites(Celebrity celeb)
    {
        return this.spriteDict[celeb.ToString()];
    }

    public List<Sprite> GetSprites(Host host)
    {
        return this.spriteDict[host.ToString()];
    }

    public List<Sprite> GetAllStars()
    {
        List<Sprite> result = new List<Sprite>();

        result.AddRange(this.GetSprites(Celebrity.AAMIR));
        result.AddRange(this.GetSprites(Celebrity.SALMAN));
        result.AddRange(this.GetSprites(Celebrity.SHAHRUKH));

        result.AddRange(this.GetSprites(Host.DEEPIKA));
        result.AddRange(this.GetSprites(Host.KAREENA));
        result.AddRange(this.GetSprites(Host.KATRINA));
        result.AddRange(this.GetSprites(Host.SUNNY));

        return result;
    }
}
