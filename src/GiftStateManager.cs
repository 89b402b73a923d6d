/*
 * Keeps the friend gift records: a list of friend ids, plus, for gold and for diamonds, when each
 * friend's gift was last received or sent. Awake loads every list saved as XML in ObscuredPrefs,
 * and Save rewrites all five and fires GiftStateChanged. The time getters and setters pick the
 * received or sent list by FBAppRequestActionType. The string getters and setters exchange the
 * received lists as whole XML text.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;
using System;
using System.Collections.Generic;

public class GiftStateManager : WelrinorSingleton<GiftStateManager>
{
    public List<string> FriendIdsBonus = new List<string>();

    /// <summary>
    /// Stored key names; changing one leaves data saved under the old name unread.
    /// </summary>
    private const string PP_KEY_FRIEND_GIFT = "FriendGift";

    private const string PP_GOLD_GIFT_RECEIVED = "GoldGiftReceived";
    private const string PP_DIAMOND_GIFT_RECEIVED = "DiamondGiftReceived";

    private const string PP_GOLD_GIFT_SENT = "GoldGiftSent";
    private const string PP_DIAMOND_GIFT_SENT = "DiamondGift";

    /// <summary>
    /// SetItemTime keeps one entry per friend id in these lists.
    /// </summary>
    public List<Item> GoldFbGiftReceived = new List<Item>();
    public List<Item> DiamondFbGiftReceived = new List<Item>();

    public List<Item> GoldFbGiftSent = new List<Item>();
    public List<Item> DiamondFbGiftSent = new List<Item>();


    /// <summary>
    /// Starts as an empty delegate so Save can invoke it without a null check; listeners subscribe
    /// with +=.
    /// </summary>
    public static Action GiftStateChanged = () =>
    {

    };

    void Awake()
    {
        // Singleton setup runs before the lists are loaded.
        base.Awake();
        Read();
    }

    void Read()
    {
        // A missing key keeps the empty list from the field initializer.
        if (ObscuredPrefs.HasKey(PP_KEY_FRIEND_GIFT))
        {
            FriendIdsBonus = WelrinorXmlSerializer.Deserialize<List<string>>(ObscuredPrefs.GetString(PP_KEY_FRIEND_GIFT));
        }

        if (ObscuredPrefs.HasKey(PP_GOLD_GIFT_RECEIVED))
        {
            GoldFbGiftReceived = WelrinorXmlSerializer.Deserialize<List<Item>>(ObscuredPrefs.GetString(PP_GOLD_GIFT_RECEIVED));
        }
        if (ObscuredPrefs.HasKey(PP_DIAMOND_GIFT_RECEIVED))
        {
            DiamondFbGiftReceived = WelrinorXmlSerializer.Deserialize<List<Item>>(ObscuredPrefs.GetString(PP_DIAMOND_GIFT_RECEIVED));
        }
        if (ObscuredPrefs.HasKey(PP_GOLD_GIFT_SENT))
        {
            GoldFbGiftSent = WelrinorXmlSerializer.Deserialize<List<Item>>(ObscuredPrefs.GetString(PP_GOLD_GIFT_SENT));
        }
        if (ObscuredPrefs.HasKey(PP_DIAMOND_GIFT_SENT))
        {
            DiamondFbGiftSent = WelrinorXmlSerializer.Deserialize<List<Item>>(ObscuredPrefs.GetString(PP_DIAMOND_GIFT_SENT));
        }
    }

    protected override void Save()
    {
        // Writes every list, even when only one changed.
        base.Save();
        ObscuredPrefs.SetString(PP_KEY_FRIEND_GIFT, WelrinorXmlSerializer.Serialize(FriendIdsBonus));
        ObscuredPrefs.SetString(PP_GOLD_GIFT_RECEIVED, WelrinorXmlSerializer.Serialize(GoldFbGiftReceived));
        ObscuredPrefs.SetString(PP_DIAMOND_GIFT_RECEIVED, WelrinorXmlSerializer.Serialize(DiamondFbGiftReceived));
        ObscuredPrefs.SetString(PP_GOLD_GIFT_SENT, WelrinorXmlSerializer.Serialize(GoldFbGiftSent));
        ObscuredPrefs.SetString(PP_DIAMOND_GIFT_SENT, WelrinorXmlSerializer.Serialize(DiamondFbGiftSent));
        GiftStateChanged();
    }

    public string GetGoldGiftGiven()
    {

        // Returns the stored XML; when nothing is stored yet, the current in-memory list is
        // serialized as the fallback.
        return ObscuredPrefs.GetString(PP_GOLD_GIFT_RECEIVED, WelrinorXmlSerializer.Serialize(GoldFbGiftReceived));
    }
    public string GetDiamondGiftGiven()
    {
        return ObscuredPrefs.GetString(PP_DIAMOND_GIFT_RECEIVED, WelrinorXmlSerializer.Serialize(DiamondFbGiftReceived));
    }

    public void SetFriendIdsBonus(IList<string> value)
    {
        // A null list is ignored; otherwise the input is copied, so later changes by the caller
        // don't reach the saved list.
        if (value != null)
        {
            FriendIdsBonus = new List<string>(value);
            Save();
        }
    }
    public void SetGoldGiftGiven(string value)
    {
        // Replaces the received list wholesale from XML and saves; null or empty text changes
        // nothing.
        if (!string.IsNullOrEmpty(value))
        {
            GoldFbGiftReceived = WelrinorXmlSerializer.Deserialize<List<Item>>(value);
            Save();
        }
    }
    public void SetDiamondGiftGiven(string value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            DiamondFbGiftReceived = WelrinorXmlSerializer.Deserialize<List<Item>>(value);
            Save();
        }
    }

    /// <summary>
    /// SendTo (a gift received) reads the received list and AskFor reads the sent list; any other
    /// type, or an unknown id, gives DateTime.MinValue.
    /// </summary>
    public DateTime GetDiamondTime(string id, FBAppRequestActionType type)
    {
        if (type == FBAppRequestActionType.SendTo)
        {
            return GetItemTime(id, DiamondFbGiftReceived);
        }
        else if (type == FBAppRequestActionType.AskFor)
        {
            return GetItemTime(id, DiamondFbGiftSent);
        }
        else
        {
            WelrinorLog.Error("GetDiamondTime: Invalid type: " + type);
        }
        return DateTime.MinValue;
    }

    /// <summary>
    /// Same list choice as GetDiamondTime, applied to the gold lists.
    /// </summary>
    public DateTime GetGoldTime(string id, FBAppRequestActionType type)
    {
        if (type == FBAppRequestActionType.SendTo)
        {
            return GetItemTime(id, GoldFbGiftReceived);
        }
        else if (type == FBAppRequestActionType.AskFor)
        {
            return GetItemTime(id, GoldFbGiftSent);
        }
        else
        {
            WelrinorLog.Error("GetGoldTime: Invalid type: " + type);
        }
        return DateTime.MinValue;
    }
    /// <summary>
    /// Stamps the current UTC time for the friend in the chosen list but does not call Save, so the
    /// change is persisted only by the next Save.
    /// </summary>
    public void SetDiamondTime(string id, FBAppRequestActionType type)
    {
        if (type == FBAppRequestActionType.SendTo)
        {
            SetItemTime(id, DiamondFbGiftReceived);
        }
        else if (type == FBAppRequestActionType.AskFor)
        {
            SetItemTime(id, DiamondFbGiftSent);
        }
        else
        {
            WelrinorLog.Error("SetDiamondTime: Invalid type: " + type);
        }
    }

    public void SetGoldTime(string id, FBAppRequestActionType type)
    {
        if (type == FBAppRequestActionType.SendTo)
        {
            SetItemTime(id, GoldFbGiftReceived);
        }
        else if (type == FBAppRequestActionType.AskFor)
        {
            SetItemTime(id, GoldFbGiftSent);
        }
        else
        {
            WelrinorLog.Error("SetGoldTime: Invalid type: " + type);
        }
    }

    /// <summary>
    /// Linear search returning the first match; DateTime.MinValue marks a friend with no record.
    /// </summary>
    DateTime GetItemTime(string id, List<Item> fbGiftGiven)
    {
        foreach (Item item in fbGiftGiven)
        {
            if (item.id == id)
            {
                return item.dateTime;
            }
        }
        return DateTime.MinValue;
    }
    /// <summary>
    /// Updates the first matching entry in place or appends a new one, so repeated calls for the
    /// same id keep a single entry.
    /// </summary>
    void SetItemTime(string id, List<Item> fbGiftGiven)
    {
        foreach (Item item in fbGiftGiven)
        {
            if (item.id == id)
            {
                item.dateTime = DateTime.UtcNow;
                return;
            }
        }
        fbGiftGiven.Add(new Item()
        {
            id = id,
            dateTime = DateTime.UtcNow
        });
    }

    /// <summary>
    /// One friend's record: the id and the UTC time of the last gift received or sent.
    /// </summary>
    public class Item
    {
        public string id;
        public DateTime dateTime;
    }
}
