/*
 * Keeps level lock state and on-screen counters in step with the player and game data held by
 * MainLoader. Init stores the loader and starts UpdateUI, an endless coroutine that walks the
 * training, tournament and challenge levels and writes a countdown into the timer text of each
 * time-locked level. Other methods recheck challenge-level tries, unlock costs and time locks, and
 * save each level through the loader's prefs controller. Redrawing is handed to the
 * ChallengeListUI component found on the loader's GameObject, and score text meshes are refreshed
 * from the player data holder. Init must run before any other method, because every method reads
 * mainLoader.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Timers;

/// <summary>
/// выполняет перерасчет лока уровней и выводит данные на это табло(везде)
/// </summary>
public class UIItemsUpdater : MonoBehaviour
{
	/// <summary>
	/// Set only by Init; every method dereferences it, so a call made before Init throws a
	/// NullReferenceException.
	/// </summary>
	MainLoader mainLoader;
	/// <summary>
	/// Shared scratch value: UpdateUI and UpdateLevelInfo both overwrite it with the time left
	/// until a level's cooldown point.
	/// </summary>
	TimeSpan span;
	/// <summary>
	/// UpdateScores fills slot 0 with the global score, slot 1 with premium points and slot 2 with
	/// water bottles, so all three entries must be assigned.
	/// </summary>
	public TextMesh[] scoreTeexts = new TextMesh[3];

	public void Init(MainLoader lHolder)
	{
		mainLoader = lHolder;
		StartCoroutine(UpdateUI());
	}

	/// <summary>
	/// Sets the tries of each challenge level from its cooldown against the local clock, then saves
	/// the level.
	/// </summary>
	public void FirstRunUpdate()
	{
		foreach (Level l in mainLoader.gameDataHolder.challengeLevels.Values)
		{
			l.TimeLockCheck();							
			// Example: a cooldown point 90 seconds ahead gives TotalSeconds 90 > 0, so no tries
			// remain; a point 5 seconds in the past gives -5, and the full try count comes back.
			if((l.coolDownTimePoint - DateTime.Now).TotalSeconds > 0)
			{				
				l.triesLeft = 0;
			}
			else
			{
				l.triesLeft = l.tries;
			}
			mainLoader.playerPrefsController.SaveLevelData(l);
		}
	}
	
	/// <summary>
	/// Only the challenge case does any work; any other level type leaves everything unchanged.
	/// </summary>
	public void UpdateLevelsCost(ELevelType levelType)
	{
		int tempForInt = 0;
		switch (levelType)
		{
			case ELevelType.challengeLevel:
			int tempForAllCost = 0;
			foreach (Level l in mainLoader.gameDataHolder.challengeLevels.Values)
			{
				// A level counts as unlocked once the global score reaches its required points;
				// the strict greater-than test below selects exactly the other levels.
				if (l.requiredPoints <= mainLoader.playerDataHolder.globalScore)
				{
					tempForInt ++;
				}
				if (l.requiredPoints > mainLoader.playerDataHolder.globalScore)
				{
					// This is a running total of premium costs over the still-locked levels, in
					// dictionary order, so each locked level stores its own cost plus those of the
					// locked levels enumerated before it. Example: locked costs 10, 20 and 30 give
					// 10, 30 and 60.
					tempForAllCost = tempForAllCost + l.costToUnlockPremium;
					l.sumOfCostVip = tempForAllCost;
				}
				l.TimeLockCheck();
				
				mainLoader.playerPrefsController.SaveLevelData(l);
			}
			// Panels are redrawn once, after every level has been rechecked and saved.
			UpdateLevelsOnce(ELevelType.challengeLevel);
			
			break;
		}
	}

	public void UpdateScores()
	{
		// Joining with an empty string turns the number into text.
		scoreTeexts[0].text = string.Empty + mainLoader.playerDataHolder.globalScore;
		scoreTeexts[1].text = string.Empty + mainLoader.playerDataHolder.premiumPoints;
		scoreTeexts[2].text = string.Empty + mainLoader.playerDataHolder.waterBottles;		
	}

	public void UpdateOneLevel(ELevelType levelType, Level level, int levelNumber)
	{
		switch (levelType)
		{
			case ELevelType.challengeLevel:
			// ChallengeListUI is looked up again on each call, so it must be a component on the
			// loader's GameObject.
			ChallengeListUI challengeUIController = mainLoader.GetComponent<ChallengeListUI>();
			challengeUIController.UpdateOneLevel (level, levelNumber);
			break;
		}
	}

	/// <summary>
	/// постоянно обновляет проверяет локи уровней и записывает статус в текстовые метки
	/// должна вызываться в начале меню при загрузке уровней
	/// </summary>
	public void StartCheckingLocks()
	{
		// The coroutine never ends by itself; it runs for as long as this component's GameObject
		// stays active.
		StartCoroutine(CheckAllLevels());
	}



	/// <summary>
	/// Redraws all panels once, then loops forever. In each pass every challenge level has its lock
	/// rechecked, is saved and has its panel refreshed, one level per frame, with a 0.1 second
	/// pause after each full pass.
	/// </summary>
	IEnumerator CheckAllLevels()
	{
		ChallengeListUI challengeUIController = mainLoader.GetComponent<ChallengeListUI>();
		challengeUIController.CheckAllPanels();
		while (true)
		{
			int pointer = 0;
			foreach (Level l in mainLoader.gameDataHolder.challengeLevels.Values)
			{
				l.TimeLockCheck();
				
				mainLoader.playerPrefsController.SaveLevelData(l);
				
				// pointer is the level's position in dictionary enumeration, not its key.
				challengeUIController.UpdateOneLevel(l, pointer);
				pointer++;
				// Yielding inside the foreach spreads the work over frames, but the dictionary
				// must not change while enumeration is paused, or the next step throws
				// InvalidOperationException.
				yield return null;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void UpdateLevelsOnce(ELevelType levelType)
	{
		switch (levelType)
		{
			case ELevelType.challengeLevel:
			ChallengeListUI challengeUIController = mainLoader.GetComponent<ChallengeListUI>();
			challengeUIController.CheckAllPanels();
			break;
		}
	}

	/// <summary>
	/// A call with no arguments matches no case and only refreshes the global score texts;
	/// levelNumber is never read.
	/// </summary>
	public void PostLevelPlayUpdate(ELevelType levelType = ELevelType.none, int levelNumber = -1)
	{
		switch(levelType)
		{
			case ELevelType.challengeLevel:
				ChallengeListUI challengeUIController = mainLoader.GetComponent<ChallengeListUI>();
				challengeUIController.CheckAllPanels();
			break;

			case ELevelType.tournamentLevel:
			break;

			case ELevelType.trainingLevel:
			break;

		}
		
		UpdateGlobalScores();
	}

	/// <summary>
	/// Gives each challenge level's trophy item the bronze, silver or gold cup texture for trophy
	/// counts 1, 2 or 3; any other count leaves the texture as it is. All the work happens before
	/// the single yield.
	/// </summary>
	public IEnumerator FirstButtonsUpdate()
	{
		Debug.Log("Starting updating buttons(locks)");
		
		foreach (Level l in mainLoader.gameDataHolder.challengeLevels.Values)
		{
			// The item is looked up by trophyItemID in the UIItemsController singleton's
			// dictionary, so an ID that is not present throws KeyNotFoundException.
			if(l.scoreTrophies == 1)UIItemsController.Instance.uiItemsDict[l.trophyItemID].GetTransform().renderer.material.mainTexture = Resources.Load("Textures/UISystem/cups/cup_challenge_bronze",typeof(Texture2D)) as Texture2D;
			if(l.scoreTrophies == 2)UIItemsController.Instance.uiItemsDict[l.trophyItemID].GetTransform().renderer.material.mainTexture = Resources.Load("Textures/UISystem/cups/cup_challenge_silver",typeof(Texture2D)) as Texture2D;
			if(l.scoreTrophies == 3)UIItemsController.Instance.uiItemsDict[l.trophyItemID].GetTransform().renderer.material.mainTexture = Resources.Load("Textures/UISystem/cups/cup_challenge_gold",typeof(Texture2D)) as Texture2D;
		}
		UpdateGlobalScores();
		yield return null;
	}

	public IEnumerator UpdateTimeLocks()
	{
		yield return null;
	}

	/// <summary>
	/// With atStart set, ChangeGlobalScores is first called with zeros. Training and challenge
	/// levels then go through UpdateLevelInfo; tournament levels are not visited.
	/// </summary>
	public void UpdateUILevels(bool atStart = false)
	{
		if(atStart)
		{
			Debug.Log ("UIUpdater will update ALL dynamic UI PANELS at Start:");
			mainLoader.playerDataHolder.ChangeGlobalScores(0,0,0);
		}
		foreach (Level l in mainLoader.gameDataHolder.trainingLevels.Values)
		{
			UpdateLevelInfo(l,"trainingLevel");
		}
		foreach (Level l in mainLoader.gameDataHolder.challengeLevels.Values)
		{
			UpdateLevelInfo(l,"challengeLevel");
		}
		Debug.Log ("UIUpdater ended updating.");
	}

	/// <summary>
	/// Loops forever over the three level collections, one level per frame plus one extra frame per
	/// pass. Each collection is read by keys 0 to Count-1, so it needs an entry under every key in
	/// that range.
	/// </summary>
	IEnumerator UpdateUI()
	{
		while (true)
		{
			for (int x = 0; x < mainLoader.gameDataHolder.trainingLevels.Count; x++)
			{
				if (mainLoader.gameDataHolder.trainingLevels[x].isLockedByTime)
				{
					span = mainLoader.gameDataHolder.trainingLevels[x].coolDownTimePoint.Subtract(DateTime.Now);
					
					if (mainLoader.gameDataHolder.trainingLevels[x].GetTimerTM() != null)
					{
						// Example: 3725 seconds left shows Wait with 00d:01h:02m:05s on the next
						// line; at zero or less the text is cleared.
						if (span.TotalSeconds > 0)
						{
							mainLoader.gameDataHolder.trainingLevels[x].GetTimerTM().text = "Wait\n" + ConvertFlotToTime((float)span.TotalSeconds);
						}
						else
						{
							mainLoader.gameDataHolder.trainingLevels[x].GetTimerTM().text = string.Empty;
						}
					}
				}
				yield return null;
			}
			
			for (int x = 0; x < mainLoader.gameDataHolder.tournamentLevels.Count; x++)
			{
				if (mainLoader.gameDataHolder.tournamentLevels[x].isLockedByTime)
				{
					span = mainLoader.gameDataHolder.tournamentLevels[x].coolDownTimePoint.Subtract(DateTime.Now);
					
					if (mainLoader.gameDataHolder.tournamentLevels[x].GetTimerTM() != null)
					{
						if (span.TotalSeconds > 0)
						{
							mainLoader.gameDataHolder.tournamentLevels[x].GetTimerTM().text = "Wait\n" + ConvertFlotToTime((float)span.TotalSeconds);
						}
						else
						{
							mainLoader.gameDataHolder.tournamentLevels[x].GetTimerTM().text = string.Empty;
						}
					}
				}
				yield return null;
			}
			
			for (int x = 0; x < mainLoader.gameDataHolder.challengeLevels.Count; x++)
			{
				if (mainLoader.gameDataHolder.challengeLevels[x].isLockedByTime)
				{
					span = mainLoader.gameDataHolder.challengeLevels[x].coolDownTimePoint.Subtract(DateTime.Now);
					
					if (mainLoader.gameDataHolder.challengeLevels[x].GetTimerTM() != null)
					{
						if (span.TotalSeconds > 0)
						{
							mainLoader.gameDataHolder.challengeLevels[x].GetTimerTM().text = "Wait\n" + ConvertFlotToTime((float)span.TotalSeconds);
						}
						else
						{
							mainLoader.gameDataHolder.challengeLevels[x].GetTimerTM().text = string.Empty;
						}
					}
				}
				yield return null;
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Formats seconds as two-digit day, hour, minute and second fields, dropping any fraction of a
	/// second. Example: 90061 gives 01d:01h:01m:01s.
	/// </summary>
	string ConvertFlotToTime(float time)
	{
		TimeSpan ts = TimeSpan.FromSeconds(time);
		return string.Format ("{0:D2}d:{1:D2}h:{2:D2}m:{3:D2}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
	}
	
	/// <summary>
	/// Writes premium points, water bottles and global score into every text mesh that the player
	/// data holder lists for each value.
	/// </summary>
	public void UpdateGlobalScores()
	{
		foreach (TextMesh tm in mainLoader.playerDataHolder.scoresObjectsPremiumPoints)
		{
			tm.text = string.Empty + mainLoader.playerDataHolder.premiumPoints;
		}

		foreach (TextMesh tm in mainLoader.playerDataHolder.scoresObjectsWaterBottles)
		{
			tm.text = string.Empty + mainLoader.playerDataHolder.waterBottles;
		}

		foreach (TextMesh tm in mainLoader.playerDataHolder.scoresObjectsGlobalScore)
		{
			tm.text = string.Empty + mainLoader.playerDataHolder.globalScore;
		}
		Debug.Log("Global points have chainged");
	}


	/// <summary>
	/// Only training levels get a visible change: their saves and goals counts go into their two
	/// score texts. Each of the three known types stores the remaining cooldown in span, and an
	/// empty or unknown type does nothing.
	/// </summary>
	public void UpdateLevelInfo(Level l, string type="")
	{
		switch (type)
		{
		case "trainingLevel":
		{
			l.GetScoreSavedTM().text = string.Empty + l.scoreSaves;
			l.GetScoreShotsTM().text = string.Empty + l.scoreGoals;
			
			span = l.coolDownTimePoint.Subtract(DateTime.Now);
			break;
		}
		case "tournamentLevel":
		{
			span = l.coolDownTimePoint.Subtract(DateTime.Now);
			break;
		}
		case "challengeLevel":
		{
			span = l.coolDownTimePoint.Subtract(DateTime.Now);
			break;
		}
		}
	}
}
