/*
 * Persists game state in Unity PlayerPrefs, building each key from a fixed prefix plus an ID, so a
 * save and its load must form the same key. Level groups, achievements and the main counters are
 * stored as ints and strings. Balls, shop items, nationalities, levels, the player and analytics
 * data are turned into strings by GlobalHelper and parsed back by it. Several loaders return null
 * when their key is absent, while the achievement and level loaders work on objects held by
 * GameDataHolder.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class PlayerPrefsController : MonoBehaviour {
    /// <summary>
    /// Only the name key is checked, and any other missing key reads back as 0 or empty. For ID 3
    /// the keys are LevelGroupName3, LevelGroupID3 and so on.
    /// </summary>
    public LevelGroup LoadLevelGroup(int ID)
    {
        LevelGroup l=null;
        if (PlayerPrefs.HasKey("LevelGroupName"+ID))
        {
            l = new LevelGroup();
            l.name = PlayerPrefs.GetString("LevelGroupName" + ID);
            l.id = PlayerPrefs.GetInt("LevelGroupID" + ID);
            l.backgroundPath = PlayerPrefs.GetString("LevelGroupBG" + ID);
            l.firstLevelID = PlayerPrefs.GetInt("LevelGroupFirst" + ID);
            l.pointsToUnlock = PlayerPrefs.GetInt("LevelGroupPoints" + ID);
        }
        return l;
    }

    public void SaveAchievementInfo(AchievementInfo acI)
    {
        PlayerPrefs.SetInt("AchievementInfo.unlocked." + acI.ID, acI.unlocked ? 1 : 0);
        PlayerPrefs.SetInt("AchievementInfo.claimed." + acI.ID, acI.rewardClaimed ? 1 : 0);
    }

    /// <summary>
    /// Writes the stored flags into the existing GameDataHolder entry and returns that object. A
    /// flag that was never saved reads as 0 and becomes false.
    /// </summary>
    public AchievementInfo LoadAchievementInfo(int id)
    {
        
        GameDataHolder.instance.achievementInfoDict[id].unlocked = (PlayerPrefs.GetInt("AchievementInfo.unlocked." + id) == 0 ? false : true);
        GameDataHolder.instance.achievementInfoDict[id].rewardClaimed = (PlayerPrefs.GetInt("AchievementInfo.claimed." + id) == 0 ? false : true);
        
        return GameDataHolder.instance.achievementInfoDict[id];
    }

    public void SaveLevelGroup(LevelGroup lvGroup)
    {
        PlayerPrefs.SetString("LevelGroupName" + lvGroup.id, lvGroup.name);
        PlayerPrefs.SetString("LevelGroupBG"+lvGroup.id,lvGroup.backgroundPath);
        PlayerPrefs.SetInt("LevelGroupID" + lvGroup.id, lvGroup.id);
        PlayerPrefs.SetInt("LevelGroupPoints" + lvGroup.id, lvGroup.pointsToUnlock);
        PlayerPrefs.SetInt("LevelGroupFirst" + lvGroup.id, lvGroup.firstLevelID);
    }

    /// <summary>
    /// The key is the level type's text followed directly by the ID, the same form LoadLevelData
    /// builds from its type and ID.
    /// </summary>
    public void SaveLevelData(Level l) 
    {
        PlayerPrefs.SetString("" + l.levelType + l.GetID(), GlobalHelper.LevelToString(l));
        
    }

    public Level LoadLevelData(ELevelType type, int ID) 
    {

        // This bound uses the challenge level count for every type, and an ID equal to that count
        // still passes.
        if (ID > GameDataHolder.instance.challengeLevels.Count)
        {
            return null;
        }
        
        Level l;
        switch (type)
        {
            case ELevelType.challengeLevel:
                {
                    // A KeyNotFoundException from the lookup leaves the level null instead of
                    // propagating.
                    try
                    {
                        l = GameDataHolder.instance.challengeLevels[ID];
                    }
                    catch (KeyNotFoundException)
                    {
                        l = null;
                    }
                    break;
                }
            case ELevelType.trainingLevel:
            case ELevelType.tournamentLevel:
                {
                    l = null;
                    Debug.LogError("tournament and training levels not implemented yet!");
                    break;
                }
            default:
                {
                    l = null;
                    Debug.LogError("Wrong level type: " + type);
                    break;
                }
        }
        // With no saved string, the base level (possibly null) is returned unchanged. Otherwise
        // StringToLevel applies the saved text through the ref parameter.
        string savedLevel = PlayerPrefs.GetString("" + type + "" + ID, string.Empty);
        if (savedLevel == string.Empty)
        {
            Debug.LogWarning("level was not in player prefs! " + ID);
            return l;
        }
        GlobalHelper.StringToLevel(ref l, savedLevel);
        return l;
    }

    public void SaveTextData(int ID, string s)
    {

        PlayerPrefs.SetString("Text" + ID, s);
    }

    public string LoadTextData(int ID)
    {
        // Returns an empty string, not null, when nothing was saved.
        string ss = string.Empty;
        if (PlayerPrefs.HasKey("Text" + ID))
        {
            ss = PlayerPrefs.GetString("Text" + ID);
        }
        return ss;
    }

    public void SaveBallData(Ball b)
    {

        PlayerPrefs.SetString("Ball" + b.GetID(), GlobalHelper.BallToString(b));
    }

    public Ball LoadBallData(int ID)
    {
        // The parser receives a null Ball and the caller gets its return value; the shop item and
        // nationality loaders follow the same shape.
        Ball b = null;
        if (PlayerPrefs.HasKey("Ball" + ID))
        {
            string ss = PlayerPrefs.GetString("Ball" + ID);
            b = GlobalHelper.StringToBall(b, ss);
        }
        return b;
    }

    public void SaveShopItemData(ShopItem s)
    {

        PlayerPrefs.SetString("ShopItem"+s.GetID(),GlobalHelper.ShopItemToString(s));
    }
    
    public ShopItem LoadShopItemData(int ID)
    {
        ShopItem s = null;
        if (PlayerPrefs.HasKey("ShopItem"+ID))
        {
            string ss = PlayerPrefs.GetString("ShopItem" + ID);
            s = GlobalHelper.StringToShopItem(s, ss);
        }
        return s;
    }

    public void SaveNationalityData(Nationality n)
    {

        PlayerPrefs.SetString("Nationality" + n.GetID(), GlobalHelper.NationalityToString(n));
    }

    /// <summary>
    /// Unlike the ball and shop item loaders, a missing key is logged as an error before null is
    /// returned.
    /// </summary>
    public Nationality LoadNationalityData(int ID)
    {
        Nationality n=null;
        if (PlayerPrefs.HasKey("Nationality" + ID))
        {
            string ss = PlayerPrefs.GetString("Nationality" + ID);
            n = GlobalHelper.StringToNationality(n, ss);
        }
        else
            Debug.LogError("No nationality in player prefs!");
        return n;
    }

    public GameDataArgs LoadGameData()
    {
        GameDataArgs g = new GameDataArgs();
        // Unsaved values fall back to -1 for updateNumber and 0 for the rest.
        g.updateNumber = PlayerPrefs.GetInt("updateNumber", -1);
        g.globalScore = PlayerPrefs.GetInt("globalScore", 0);
        g.waterBottles = PlayerPrefs.GetInt("waterBottles", 0);
        
        g.premiumPoints = PlayerPrefs.GetInt("premiumPoints", 0);
        Debug.Log("Loaded main data from player prefs:(version:" + g.updateNumber + ", globalScore: " + g.globalScore + ", waterBottles: " + g.waterBottles + ", premiumPoints: " + g.premiumPoints + ")");
        return g;
    }

    public void SaveGameData(GameDataArgs g)
    {
        PlayerPrefs.SetInt("updateNumber", g.updateNumber);
        PlayerPrefs.SetInt("globalScore", g.globalScore);

        // If waterBottles has never been stored, the first save writes 10 instead of the passed
        // count and also changes the caller's object. A first save with 0 bottles stores 10; later
        // saves keep the passed value.
        if (PlayerPrefs.GetInt("waterBottles", -1) == -1)
            g.waterBottles = 10;

        PlayerPrefs.SetInt("waterBottles", g.waterBottles);
        PlayerPrefs.SetInt("premiumPoints", g.premiumPoints);
        Debug.Log("Main data saved to player prefs:(version:" + g.updateNumber + ", globalScore: " + g.globalScore + ", waterBottles: " + g.waterBottles + ", premiumPoints: " + g.premiumPoints + ")");
    }

    public void SavePlayerData(Player p)
    {
        PlayerPrefs.SetString("PlayerData", GlobalHelper.PlayerToString(p));
    }

    public Player LoadPlayerData()
    {
        
        Player p = null;
        if (PlayerPrefs.HasKey("PlayerData"))
        {
            string s = PlayerPrefs.GetString("PlayerData");
            Debug.Log("Got player data string from player prefs. Will insert to player:" + s + "(" + p + ")");
            p = GlobalHelper.StringToPlayer(p,s);

        }
        return p;
    }

    
    
    /// <summary>
    /// Static, so analytics data can be saved and loaded without a controller instance.
    /// </summary>
    public static void SaveAnalitycsData(AnalData p)
    {
        PlayerPrefs.SetString("AnalyticsData", GlobalHelper.AnalDataToString(p));
    }

    public static AnalData LoadAnalyticsData()
    {
        AnalData p = null;
        if (PlayerPrefs.HasKey("AnalyticsData"))
        {
            string s = PlayerPrefs.GetString("AnalyticsData");
            p = GlobalHelper.StringToAnalData(s);

        }
        return p;
    }

}

/// <summary>
/// updateNumber starts at -1, the same value LoadGameData returns when nothing was saved.
/// </summary>
public class GameDataArgs
{
    public int globalScore;
    public int waterBottles;
    public int premiumPoints;
    public int updateNumber = -1;
}
