/*
 * Holds one playable level's loaded settings (play time, cooldown, required points, unlock costs,
 * cup thresholds and rewards) and its runtime state (tries, cooldown deadline, scores, UI IDs and
 * text meshes). Cooldown is tracked by coolDownTimePoint: StartCoolDown sets it to now plus
 * coolDownTime, and TimeLockCheck locks, keeps locked or releases the level against it.
 * WaterUnlock and VipUnlock spend the player's water bottles or premium points, change lock state,
 * save through GameDataHolder and PlayerDataHolder, and refresh PlayerInfoController. The level
 * arrays are indexed by ID, so a level's ID must match its index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



[Serializable]
public class Level : GameItem
{
    #region variables

    public   int          targets             = 0;        // how much aims
    public   ELevelType   levelType;

    #region CommonLevelVariables

    public   float         maxPlayTime;
    public   float         coolDownTime;
    public   int           requiredPoints;            // points that need to open the level

    public   bool          isLockedByPoints    = true;    // points
    
    public   int           costToUnlockPremium;       // rewardID for opening premium
    public   int           costToUnlockWater;         // amount of water needed to skip the cooldown
    
    public   int           rewardID;
    public   int           rewardCount;
    
    public   int           maxShots;
    
    public   int           pointsForGold       = 0;        // needed points for gold cup, 
    public   int           pointsForSilver     = 0;        // needed points for silver cup, 
    public   int           pointsForBronze     = 0;        // needed points for bronze cup, 
    
    public   float         shieldTurnTime      = 0f;


    public   ERewardType   challengeGoldRewardID;
    public   int           challengeGoldRewardCount  = 0;

    public   ERewardType   challengeSilverRewardID;
    public   int           challengeSilverRewardCount= 0;

    public   ERewardType   challengeBronzeRewardID;
    public   int           challengeBronzeRewardCount= 0;


    
    #endregion

    //  End of variables that are saved in file

    public   int           triesLeft           = 0;        // amount of tries left , before coolDown!   // triesLeft
    public   float         playedSeconds       = 0;
    public   float         playedTotalSeconds  = 0;

    #region scores
    public   int           scoreGoals          = 0;
    public   int           scoreSaves          = 0;
    public   int           scoreTrophies       = 0;
    public   float         progresPercent      = 0;
    public   int           sumOfCostVip = 0;

    #endregion
    
    /// <summary>
    /// A default DateTime lies far in the past, so subtracting now from it gives a negative span,
    /// which TimeLockCheck treats as no active cooldown.
    /// </summary>
    public   DateTime      coolDownTimePoint   = new DateTime();

    public   bool          isLockedByTime      = false;
    public   DateTime      playedTime;
    public   int           isWon               = 0;       // 0 - not won, 1 - won, 2 - won and trophy got

    public   TimeSpan      span;

    public   int             tries;                            // amount of tries stored in XML
    public   int             currentTries;                     // amount of tries, that may be changed

    public   Texture2D       texture             = null;

    public   int             buttonPlayID        = 0;              // IDs of Items
    public   int             buttonLockID        = 0;
    public   int             trophyItemID        = 0;
    
    public   bool            isMother            = false;
    
    public   TextMesh        timerTM;                              // Timer text element


    public   TextMesh        scoreShotsTM;
    public   TextMesh        scoreSavedTM;
    
    #region multipleListsOption
    public   bool          isGroupParent       = false;
    public   int           group               = 0;
    public   Dictionary<int, Level>    subLevelsList   = new Dictionary<int, Level>();

    #endregion
    
    #region Challenge Levels   -- preparing vars for settings rewards for ferfoming  on challenge group levels

    public TournamentInfo  tournamentInfo;


    public string           tournamentRewardType;
    public int              tournamentRewardCount;
    #endregion



    #endregion

    public override string ToString()
    {
        return string.Format("Level {0}:{1} - reqPoints={2}, costVip:{3}, costWater:{4}, rewardID:{5}, reqGold:{6}, reqSilver:{7}, reqBronze:{8}, maxShots:{9}, glodRewardNum:{10}, silverRewardNum:{11}. bronzeRewardNum:{12}, texturePath:{13}", ID, name, requiredPoints, costToUnlockPremium, costToUnlockWater, rewardID, pointsForGold, pointsForSilver, pointsForBronze, maxShots, challengeGoldRewardCount, challengeSilverRewardCount, challengeBronzeRewardCount, texturePath);
    }
    
    #region set functions
    public override void SetID(int i)
    {
        ID = i;
    }

    public override void SetName(string n)
    {
        name = n;
    }

    public override void  SetDescription(string n)
    {
        mainText = n;
    }

    public void SetMaxPlayTime(float t)
    {
        maxPlayTime = t;
    }
    
    public void SetCoolDownTime(float t)
    {
        coolDownTime = t;
    }
    
    public void SetRequieredPoints(int p)
    {
        requiredPoints = p;
    }

    /// <summary>
    /// An empty argument keeps the current texturePath, so the call just reloads it. The texture
    /// comes from "textures/UISystem/" plus the path and is null when the asset is missing.
    /// </summary>
    public void SetMainTextureFromPath( string p = "" )
    {
        if(p != String.Empty)
        {
            texturePath = p;
        }

        texture = Resources.Load("textures/UISystem/" + texturePath, typeof(Texture2D)) as Texture2D;
    }

    public void SetMaxTries(int t)
    {
        tries = t;
    }

    public void SetVipUnlockPoints(int t)
    {
        costToUnlockPremium = t;
    }

    public void SetTimerUnlockPoints(int t)
    {
        costToUnlockWater = t;
    }

    public void SetGroupNumber(int i)
    {
        group = i;
    }

    public void SetGroupInfo(bool i)
    {
        isGroupParent = i;
    }

    public void SetTournamentRewardType(string t)
    {
        tournamentRewardType = t;
    }

    public void SetTournamentReardCount(int i)
    {
        tournamentRewardCount = i;
    }

    public void SetMaxShots(int i)
    {
        maxShots = i;
    }

    /// <summary>
    /// Texts that would be filled in menus for dynamic changing
    /// </summary>
    /// <param name="t"></param>
    /// 
    public void SetTimerTM(TextMesh t)
    {
        timerTM = t;
    }

    public void SetButtonPlayID(int i)
    {
        buttonPlayID = i;
    }

    public void SetButtonLockID(int i)
    {
        buttonLockID = i;
    }

    public void SetTrophyItemID(int i)
    {
        trophyItemID = i;
    }

    public void SetScoreShotsTM(TextMesh s)
    {
        scoreShotsTM = s;
    }

    public void SetScoreSavedTM(TextMesh s)
    {
        scoreSavedTM = s;
    }

    public void SetTournamentInfo(TournamentInfo t)
    {
        tournamentInfo = t;
    }
    #endregion
    






    #region get functions
    public TextMesh GetTimerTM()
    {
        return timerTM;
    }
    
    public int GetButtonPlayID()
    {
        return buttonPlayID;
    }

    public int GetButtonLockID()
    {
        return buttonLockID;
    }

    public int GetTrophyItemID()
    {
        return trophyItemID;
    }

    public TextMesh GetScoreShotsTM ()
    {
        return scoreShotsTM;
    }
    
    public TextMesh GetScoreSavedTM ()
    {
        return scoreSavedTM;
    }

    /// <summary>
    /// Returns the cached texture when it is set; otherwise it loads from "Textures/UISystem/" plus
    /// texturePath on each call without storing the result.
    /// </summary>
    public Texture GetTexture()
    {
        if( texture != null )
        {	
		    return texture ;
        }
        else
        {
            return Resources.Load<Texture>("Textures/UISystem/" + texturePath);
        }
    }

    public string GetLevelTextureAsString()
    {
        return texturePath;
    }

    public int GetGroupNumber()
    {
        return group;
    }

    public bool GetGroupInfo()
    {
        return isGroupParent;
    }

    public TournamentInfo GetTournamentInfo()
    {
        return tournamentInfo;
    }

    public int GetTournamentRewardCount()
    {
        return tournamentRewardCount;
    }

    public string GetTournamentRewardName()
    {
        return tournamentRewardType;
    }
    #endregion
    
    /// <summary>
    /// Spends costToUnlockWater bottles to end the cooldown at once: it clears the lock and the
    /// deadline and refills triesLeft from tries. Returns false and changes nothing when the player
    /// has too few bottles.
    /// </summary>
    public bool WaterUnlock()                          // unlock by water
    {
        if(PlayerDataHolder.instance.waterBottles >= costToUnlockWater)
        {
            // The analytics value is the whole number of seconds still left on the cooldown; for
            // example, a deadline 90.4 s away sends "90". It is computed before the deadline is
            // cleared below.
            AnalGooglePlug.SendEventtoGoogle("Levels_unlock_water", "level_" + ID, ( (int)(coolDownTimePoint-DateTime.Now).TotalSeconds ).ToString(), 0);

            isLockedByTime          = false;
            triesLeft               = tries;
            coolDownTimePoint       = new DateTime();
            span                    = TimeSpan.Zero;
            
            PlayerDataHolder.instance.waterBottles     -= costToUnlockWater;

            // The save runs as a coroutine hosted on GameDataHolder, because Level is not a
            // MonoBehaviour and cannot start one itself.
            GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData() );
            PlayerDataHolder.instance.SaveVIPWaterScoreData();

            PlayerInfoController.UpdateAll();
            return true; // success

        }
        return false; // false by default
    }
        
    
    /// <summary>
    /// Recomputes the cost through CalculateVipsToUnlock on every call.
    /// </summary>
    public bool HasEnoughVipsToUnlock()
    {
        return PlayerDataHolder.instance.premiumPoints >= CalculateVipsToUnlock();

    }

    public bool HasEnoughWaterToSkip()
    {
        return PlayerDataHolder.instance.waterBottles >= costToUnlockWater;
    }


    /// <summary>
    /// Spends the premium points that CalculateVipsToUnlock reports and unlocks this level plus the
    /// locked levels before it, walking IDs downward until it reaches one that is already unlocked.
    /// Example: with ID 3, levels 3 and 2 locked and level 1 open, it unlocks 3 and 2 and stops at
    /// 1. Returns false with nothing changed when points are short.
    /// </summary>
    public bool VipUnlock( )
    {
        int currentNeededAmountOfVips = 0;
        // The cost is computed once inside the condition and kept, so the amount checked is the
        // same amount subtracted later.
        if(PlayerDataHolder.instance.premiumPoints >= (currentNeededAmountOfVips = CalculateVipsToUnlock ())) 
        {
            // unlock all precedent levels as well!
            Debug.Log("Trying to unlock levels by VIPs, ID:" + ID + " levelType:" + levelType);
            switch(levelType)
            {
            case ELevelType.trainingLevel:
                for(int i = ID; i>=0; i--)
                {
                    if(!GameDataHolder.instance.trainingLevels[i].isLockedByPoints)
                    {
                        break; // level already open
                    }
                    
                    GameDataHolder.instance.trainingLevels[i].isLockedByPoints = false;;
                }
                break;    
            case ELevelType.challengeLevel:
                {
                    int i = ID;
                    for(;i >= 0;i--)
                    {
                        Debug.Log("unlocking level with ID: " + i);

                        // For challenge levels, the walk also stops at any level whose
                        // requiredPoints is below the player's globalScore.
                        if(!GameDataHolder.instance.challengeLevels[i].isLockedByPoints 
                           || PlayerDataHolder.instance.globalScore > GameDataHolder.instance.challengeLevels[i].requiredPoints)
                        {
                            break; // level already open
                        }

                        GameDataHolder.instance.challengeLevels[i].isLockedByPoints = false;
                    }

                    // i is declared outside the loop so that the level where the walk stopped, or
                    // -1 after passing level 0, can be sent to analytics.
                    AnalGooglePlug.SendEventtoGoogle("Levels_unlock_vip", "level_" + ID, i.ToString(), 0);
                }
                break;    
            case ELevelType.tournamentLevel:
                for(int i = ID;i >= 0;i--)
                {
                    if(!GameDataHolder.instance.tournamentLevels[i].isLockedByPoints)
                    {
                        break; // level already open
                    }
                    
                    GameDataHolder.instance.tournamentLevels[i].isLockedByPoints = false;
                }
                break;    
            default:
                Debug.LogError("Invalid level type: " + levelType);
                break;
            }

            
            // The points are subtracted whichever branch ran, including the invalid-type default.
            PlayerDataHolder.instance.premiumPoints     -= currentNeededAmountOfVips;
            
            GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData() );
            PlayerDataHolder.instance.SaveVIPWaterScoreData();
            
            PlayerInfoController.UpdateAll();
            return true; // success
        }
        return false;
        
    }
    
    /// <summary>
    /// Check if lock needed
    /// </summary>
    /// <param name="forceLock">If set to <c>true</c> skip using tries count.</param>
    public bool TimeLockCheck( bool forceLock =  false )
    {
        // Returns true when the level should show as locked. Example with coolDownTime 600:
        // triesLeft 0 and no lock starts a cooldown ending 600 s from now and returns true. A call
        // 601 s later sees a negative span, takes the isLockedByTime branch, refills triesLeft
        // from tries, clears the deadline and returns false. forceLock restarts the cooldown even
        // while one is running.
        bool result = false;                        // needed for setting up pannel to exact mode

        span   = coolDownTimePoint.Subtract(DateTime.Now);    // compare if should be locked
        
        // A positive span means the deadline is still ahead; this step only sets the lock, and the
        // release happens in the else branch below.
        if(span.TotalSeconds > 0)
        {
            isLockedByTime = true;
        }

        // && binds before ||, so this reads (triesLeft <= 0 && !isLockedByTime) || forceLock.
        if(triesLeft <= 0 &&!isLockedByTime || forceLock) // lock immidiatly after a win, do not count triesNumber
        {
            StartCoolDown();
            
            result = true;
        }
        else if(isLockedByTime )
        {
            span   = coolDownTimePoint.Subtract(DateTime.Now);    // compare if should be locked

            result = true;
            
            if(span.TotalSeconds <= 0)
            {
                coolDownTimePoint           = new DateTime();
                triesLeft                   = tries;
                isLockedByTime              = false;
                span                        = TimeSpan.Zero;

                result                      = false;
            }
        }

        // Every call saves, whatever the outcome.
        GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());

        return result;
    }

    public void StartCoolDown()
    {
        coolDownTimePoint        = DateTime.Now;
        // For example, a coolDownTime of 600 puts the deadline ten minutes after the call.
        coolDownTimePoint        = coolDownTimePoint.AddSeconds(coolDownTime);
        isLockedByTime           = true;

    }
    
    public TimeSpan CompreTimeInLockDown()
    {
        // The result is negative once the deadline has passed, and hugely negative when no
        // cooldown was ever set.
        return coolDownTimePoint - DateTime.Now;
    }
    
    public void SetMaxGamePlayTime( )
    {
        playedTime = DateTime.Now;
        // playedTime becomes a deadline maxPlayTime seconds from now, not an elapsed time.
        playedTime = playedTime.AddSeconds(maxPlayTime);
    }

    /// <summary>
    /// Sums costToUnlockPremium walking from this ID down to 0 while each level is locked and needs
    /// more than the player's globalScore, and stops at the first level that does not meet both.
    /// Example: score 100, level 2 needs 500 and costs 3, level 1 needs 300 and costs 2, level 0
    /// needs 0; the result is 5. Levels are read from the challenge list whatever this level's type
    /// is.
    /// </summary>
    public int CalculateVipsToUnlock()
    {
        int result = 0;
            
        {
            Level tempLevel;
            for(int i = ID;i >= 0;i--)
            {
                tempLevel = GameDataHolder.instance.GetLevel(i, ELevelType.challengeLevel);
            
                if(tempLevel.requiredPoints > PlayerDataHolder.instance.globalScore && tempLevel.isLockedByPoints)
                {
                    result += tempLevel.costToUnlockPremium;
                }
                else
                {
                    break;
                }
            }
        }

        return result;
    }
}
