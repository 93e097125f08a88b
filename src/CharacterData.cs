/*
 * Holds a serializable player profile: id, display name, level, avatar address, flag code and the
 * ids of equipped items. The string-list constructors rebuild a real player from stored values by
 * splitting a comma-separated item list. The level/isBot constructor instead invents a random
 * guest or bot from the name, icon and item pools. Equipped ids are resolved to ItemStatic entries
 * through ItemStatic.dict, either by item type directly or by first mapping a game mode to its
 * item type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CharacterData
{
    public string id;
    public bool isBot;
    public string name;
    public int level;
    public string avatarURL;
    public List<string> equippedItemList;
    public string flagCode;

    private string[] firstName = new string[]
    { "Vegetable", "Apartment", "Cassette", "Umbrella", "Board", "Bright", "Tomorrow", "Summer", "Plane", "Heart", "Wandering", "Optimistic", "Pretentious", "Impossible", "Cherry", "Whimpering", "Francesco", "Chrome", "Jolly", "Opposing", "NonStop", "ThreeToed", "Tense", "Whimsical", "Engrossing", "Poser", "Bronze", "Stinging", "Glamourous", "Unusual", "Open", "Scary", "Gruff", "StirCrazy", "Adjunct", "Monocled" };
    private string[] lastName = new string[]
    { "Vacation", "Smoke", "Stone", "Rose", "Glove", "Night", "Rainbow", "Chopstick", "Duck", "Bread", "Cornball", "Artist", "Mage", "Enigma", "Knight", "Beetle", "Cavaliere", "Legend", "Master", "Specter", "Npc", "Wrecker", "Centipede", "Sorcerer", "Jester", "Medusa", "Doge", "Cow", "Coin", "Nerd", "Fish", "Nimrod", "Toucan", "Zombie", "Scorpio" };


    /// <summary>
    /// Avatar addresses from which the random constructor picks one.
    /// </summary>
    private string[] iconURL = new string[]
    { "http://lh3.googleusercontent.com/dMI6qLoLXh9OD8heJly23vdqRJ25sToSfT04-j5LsxJUz2fSIDjiwlt-j07NVSB5uqs=s96-ns",
        "http://lh3.googleusercontent.com/4xKyR2m7cv2i3eMq-4B8tZpud0785b5jyHmQE7zLYE84ifQsAwWLyb6BWD_0OaA0Kow=s96-ns",
        "http://lh3.googleusercontent.com/5sKNBO62RREO3T5ZMc0JuP0EVj7eL24X_LMaQgMznTj6NEG2fvKm8eSE-i-bq2cHqyM=s96-ns",
        "http://lh3.googleusercontent.com/tQh13vhR8Ll6dFcjCzc_hsniMR9z9ez5e3RM2uEriqbn0WdXl65zbi28g5zXhVD5RsJU=s96-ns",
        "http://lh3.googleusercontent.com/natAaTJqH8o8n952ui0MAyA6SfZCN5izU4l9iLvC7pvaE6ysFmDepyq7RP7OyPm8Fnk=s96-ns",
        "http://lh3.googleusercontent.com/xFIMthae1b7I5wcxWI6_8JQvBivrZqm038xazvQ3y9KN_crHQ69FkaufBpwB88lN3JL6Tg=s96-ns",
        "http://lh3.googleusercontent.com/XGMGc4QzvOYO06MXEh2VhtLMWSN3tCgjHmJw3hAokHawdxMfjzghnUIbp0Feq4YPsy7m=s96-ns",
        "http://lh3.googleusercontent.com/63DeYxR8bq_gycRthNjXINo3viD3hvcTxVRTADk3itX7-tNsX1Zicw_nJ24y5ZiBr5A=s96-ns",
        "http://lh3.googleusercontent.com/nKDUvCrPnYqQrN2EfKrGNOjxpQD0SVWtdaLGSNhH9iqQu02X-PT16NRq-jXqXOxdgNfjCw=s96-ns",
        "http://lh3.googleusercontent.com/Xxy9_NiWFu_ww6Fy4fFrmc3CzJDUrgeOOZQpEVE2S2uOeMHhoWLOD5t0-SLocnm--Mvo=s96-ns",
        "http://lh3.googleusercontent.com/3NjXZV4b4ls0is6MQKk4Bokpofws1PhFCWQrlk_HJGR8SMg1T3JF1-Sro-BvE5Qz09QtpQ=s96-ns"
    };

    /// <summary>
    /// Fallback equipment of five ids, used when a supplied list does not split into five or six
    /// parts.
    /// </summary>
    private string[] equipData = new string[] { "b-Item01", "l-Item01", "s-Item01", "p-Item01", "u-Item01" };

    /// <summary>
    /// Leaves the item list empty and the flag code set to "undefined"; ReplayMetaData uses this to
    /// fill its slots.
    /// </summary>
    public CharacterData()
    {
        equippedItemList = new List<string>();
        flagCode = "undefined";
    }

    public CharacterData(string id, string name, int level, string avatarURL, string flagCode, string list)
    {
        this.isBot = false;
        this.id = id;
        this.name = name;
        this.level = level;
        this.avatarURL = avatarURL;
        this.flagCode = flagCode;
        this.equippedItemList = new List<string>(GetStrngToArray(list));
    }

    /// <summary>
    /// Same as the int overload, but the level is cast to int, which truncates values outside the
    /// int range.
    /// </summary>
    public CharacterData(string id, string name, long level, string avatarURL, string flagCode, string list)
    {
        this.isBot = false;
        this.id = id;
        this.name = name;
        this.level = (int)level;
        this.avatarURL = avatarURL;
        this.flagCode = flagCode;
        this.equippedItemList = new List<string>(GetStrngToArray(list));
    }

    public CharacterData(int level, bool isBot)
    {
        this.isBot = isBot;
        // The id is "Guest_" followed by a number from 1111111 to 9999998, because the integer
        // Random.Range excludes its upper bound.
        this.id = "Guest_" + UnityEngine.Random.Range(1111111, 9999999);
        // Joins a random first word and last word, then adds a number from 10000 to 99998.
        this.name = firstName[Random.Range(0, firstName.Length)] + lastName[Random.Range(0, lastName.Length)] + Random.Range(10000, 99999);
        // Keeps the level within five of the given level, bounded below by 0 to 20 and above by 0
        // to 29 (exclusive). Examples: level 10 gives 5 to 14, level 0 gives 0 to 4, and level 30
        // gives 20 to 28.
        this.level = Random.Range(Mathf.Clamp(level - 5, 0, 20), Mathf.Clamp(level + 5, 0, 29));
        this.avatarURL = iconURL[Random.Range(0, iconURL.Length)];
        // Picks an enum value from 1 to 91 and stores its name.
        this.flagCode = ((FlagCodeEnum)Random.Range(1, 92)).ToString();        
        this.equippedItemList = new List<string>(GetStringToBotArray());
    }


    /// <summary>
    /// The list must not be null. When the split yields five or six parts, a fresh split is
    /// returned; any other count returns the shared equipData array, which the callers copy into a
    /// new List.
    /// </summary>
    string[] GetStrngToArray(string list)
    {
        string[] temp = list.Split(',');
        if (temp.Length != 5 && temp.Length != 6)
        {
            return equipData;
        }
        return list.Split(',');
    }

    /// <summary>
    /// Builds five ids, one per prefix, each ending in a random digit from 1 to 9, for example
    /// "b-Item03".
    /// </summary>
    string[] GetStringToBotArray()
    {
        string tempString = string.Format("b-Item0{0},l-Item0{1},s-Item0{2},p-Item0{3},u-Item0{4}",
                                            Random.Range(1, 10),
                                            Random.Range(1, 10),
                                            Random.Range(1, 10),
                                            Random.Range(1, 10),
                                            Random.Range(1, 10)
                                            );

        string[] result = tempString.Split(',');
        return result;
    }

    /// <summary>
    /// Returns the first equipped item whose type matches, or null when the list is null or no
    /// entry matches.
    /// </summary>
    public ItemStatic GetItemStaticOf(DCItemType itemType)
    {
        if (equippedItemList == null)
            return null;

        for (int i = 0; i < equippedItemList.Count; i++)
        {
            if (ItemStatic.dict[equippedItemList[i]].itemType == itemType)
                return ItemStatic.dict[equippedItemList[i]];
        }

        return null;
    }

    public ItemStatic GetItemStaticOf(DCGameMode modeType)
    {
        if (equippedItemList == null)
            return null;

        var itemType = ModeTypeToItemType(modeType);

        for (int i = 0; i < equippedItemList.Count; i++)
        {
            if (ItemStatic.dict[equippedItemList[i]].itemType == itemType)
                return ItemStatic.dict[equippedItemList[i]];
        }

        return null;
    }

    /// <summary>
    /// Luge and Skeleton map to the item types of the same name; every other mode falls back to
    /// Bobsleigh.
    /// </summary>
    DCItemType ModeTypeToItemType(DCGameMode modeType)
    {
        var result = DCItemType.Bobsleigh;

        if (modeType == DCGameMode.Luge)
            result = DCItemType.Luge;
        else if (modeType == DCGameMode.Skeleton)
            result = DCItemType.Skeleton;
            
        return result;
    }
}
