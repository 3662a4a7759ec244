/*
 * Holds the game's loaded content (levels of three kinds, balls, nationalities, shop items, texts,
 * players, achievements and level groups) in dictionaries on one static instance that survives
 * scene loads. Init must run first, because instance and mainLoader are set only there.
 * LoadAllData always fills the dictionaries from XML. On a first run it then writes them to
 * PlayerPrefs; otherwise it replaces achievements, texts, challenge levels and balls with the
 * saved copies. SaveData writes every dictionary back and flushes PlayerPrefs. The
 * sessionPerfectScores counter unlocks two achievements and saves at once, and PrepareTournament
 * attaches tournament state and four random contestants to a tournament level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region AchievementInfo class

/// <summary>
/// One achievement's definition and progress. sessionPerfectScores reads and sets unlocked on the
/// entries keyed 200 and 201, and SaveData persists each record through SaveAchievementInfo.
/// </summary>
public class AchievementInfo
{
	public int ID;
	public string name;
	public string description;
	
	public ERewardType reward;
	public int rewardCount;
	
	public int points;
	
	public bool unlocked;
	public bool rewardClaimed;
}

#endregion

public class GameDataHolder : MonoBehaviour {
	
	public const string adColonyAppVersion = "version:1.0,store:google";
	//AdColony id.
	public const string adColonyAppID = "ADCOLONY_APP_ID"; //android aplikacija
	//AdColony v4vc zone id.
	public const string adColonyZoneID = @"ADCOLONY_ZONE_ID";//android video zona
	//v4vc currency name. not relevant right now. AdColony.GetVirtualCurrencyName(). we're not using server-side v4vc.
	public const string adColonyV4VC_ID = "ADCOLONY_V4VC_ID";
	
	public LevelHelper currentLevelHelper;
	/// <summary>
	/// Read by WinLooseInfo.Awake to build the end-of-level screen, so it must be filled before
	/// that screen is created.
	/// </summary>
	public LevelResults lastResults;
	
	//levels validation
	public Dictionary<int, Level> trainingLevels = new Dictionary<int, Level>();
	public Dictionary<int, Level> challengeLevels = new Dictionary<int, Level>();
	public Dictionary<int, Level> tournamentLevels = new Dictionary<int, Level>();
	
	//balls init
	public Dictionary<int, Ball> allBalls = new Dictionary<int, Ball>();
	//nationality init
	public Dictionary<int, Nationality> nationalities = new Dictionary<int, Nationality>();

	public int levelListPosition; //position in horizontal level list.
	private static int _sessionPerfectScores;

	//shop items
	public Dictionary<int, ShopItem> shopItems = new Dictionary<int, ShopItem>();
	
	//texts
	public Dictionary<int, TextItem> texts = new Dictionary<int, TextItem>();
	
	//info class about newly loaded level
	private MainLoader mainLoader;
	
	//names info about newly loaded level
	public ELevelType currentLevelTypePlaying;
	public int currentLevelID;
	
	//players
	public Dictionary<int, Player> players = new Dictionary<int, Player>();
	
	//achievements
	public Dictionary<int, AchievementInfo> achievementInfoDict = new Dictionary<int, AchievementInfo>();
	
	
	//sponsor
	public ShopItem tapjoySettings;
	public ShopItem adColonySettings;
	
	//level groups
	public Dictionary<int,LevelGroup> levelGroups = new Dictionary<int, LevelGroup>();
	
	/// <summary>
	/// Assigned only in Init. The static sessionPerfectScores setter dereferences it, so that
	/// setter fails if it runs before Init.
	/// </summary>
	public static GameDataHolder instance = null;
	
	private static Dictionary<string, int> gj;

	/// <summary>
	/// Perfect scores counted in the current run of the app. Setting this property can unlock an
	/// achievement, and it then resets the count to 0.
	/// </summary>
	public static int sessionPerfectScores
	{
		get { return _sessionPerfectScores; }
		set
		{
			Debug.Log(string.Format("[Achiev] Changing _sessionPerfectScores, old value: {0}, new value: {1}", _sessionPerfectScores, value));
			_sessionPerfectScores = value;
			
			// The value 5 is checked before 3. Entries 200 and 201 must exist in
			// achievementInfoDict, or the lookup throws. Traced from a fresh start, reaching 3
			// unlocks 200 and resets the counter to 0, so 201 needs five further perfect scores.
			// If 200 is already unlocked, the counter keeps climbing past 3 and unlocks 201 when
			// it reaches 5.
			if(_sessionPerfectScores == 5 && !instance.achievementInfoDict[201].unlocked)
			{
				Debug.Log("[Achiev] Sending achievement, id: 201");
				Achievements.Queue(AchievID.SingleSessionGolds2);
				instance.achievementInfoDict[201].unlocked = true;
				// Saves at once so that the unlocked flag persists even if the session ends before
				// any other save.
				instance.StartCoroutine(instance.SaveData());
				AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked",  "201", string.Empty, 0);
				_sessionPerfectScores = 0;
			}
			else if(_sessionPerfectScores == 3 && !instance.achievementInfoDict[200].unlocked)
			{
				Debug.Log("[Achiev] Sending achievement, id: 200");
				Achievements.Queue(AchievID.SingleSessionGolds1);
				instance.achievementInfoDict[200].unlocked = true;
				instance.StartCoroutine(instance.SaveData());
				AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked",  "200", string.Empty, 0);
				_sessionPerfectScores = 0;
			}
		}
	}
	
	/// <summary>
	/// Must be the first call on this object, since the loading and saving coroutines all go
	/// through mainLoader. DontDestroyOnLoad keeps the dictionaries alive across scene changes.
	/// </summary>
	public void Init(MainLoader m)
	{
		instance = this;
		mainLoader = m;
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Three cases for a known tournament level. With no TournamentInfo it creates one and starts.
	/// If the tournament is in progress it leaves everything unchanged. If the tournament has
	/// finished it restarts using the existing TournamentInfo object.
	/// </summary>
	public void PrepareTournament(UIAction action)
	{
		bool startNewTournament = false;
		bool continueOngoingTournament = false;
		
		Debug.Log("Preparing tournament...");
		// An unknown level ID is only logged. Both flags stay false, so nothing below runs.
		if(tournamentLevels.ContainsKey(action.GetLevelID()))
		{
			if(tournamentLevels[action.GetLevelID()].GetTournamentInfo() == null)
			{
				tournamentLevels[action.GetLevelID()].SetTournamentInfo(new TournamentInfo());
				startNewTournament = true;
			}
			else if(tournamentLevels[action.GetLevelID()].GetTournamentInfo().tournamentInProgress)
			{
				continueOngoingTournament = true;
			}
			else
			{
				startNewTournament = true;
			}
		}
		else
		{
			Debug.Log("there is no level " + action.GetLevelID() + " in tournament levels!");
		}
		
		if(startNewTournament)
		{
			// Starting, or restarting, sets the in-progress flag and replaces the contestant list
			// with a new random draw.
			tournamentLevels[action.GetLevelID()].GetTournamentInfo().tournamentInProgress = true;
			Debug.Log("...start new tournament");
			tournamentLevels[action.GetLevelID()].GetTournamentInfo().contestants = ChooseRandomPlayerForTournament();
		}
		else if(continueOngoingTournament)
		{
			Debug.Log("...continue play");
		}
	}
	
	/// <summary>
	/// First pads players with one new Player per nationality, from key players.Count up to the
	/// nationality count. For example, 2 stored players and 6 nationalities add keys 2 to 5, each
	/// with nationalityID equal to its key. The random draw uses indexes 0 to players.Count-1 as
	/// keys, so the keys must be contiguous from 0.
	/// </summary>
	public Player[] ChooseRandomPlayerForTournament()
	{
		int[] indexes = new int[] {-1, -1, -1, -1};
		Player[] selectedPlayers = new Player[4];
		
		for(int n = players.Count; n < Nationalities.instance.nationalities.Length; n++)
		{
			players[n] = new Player() { nationalityID = n };
		}
		
		// Makes at most 100 draws to fill four distinct slots. A draw that matches an index
		// already taken is rejected, and j advances only when a draw is accepted.
		for(int i=100, j=0; j < 4 && i > 0; i--)
		{
			int newIndex = Random.Range(0, players.Count);
			Debug.Log(newIndex);
			bool alreadyFound = false;
			//check if there's anyone already in the tournament with that index...
			for(int m=0; m<4; m++)
			{
				if(m != j && indexes[m] == newIndex)
				{
					alreadyFound = true;
				}
			}
			//all is good
			if(!alreadyFound)
			{
				indexes[j] = newIndex;
				j++;
			}
		}
		
		for(int i=0; i<indexes.Length; i++)
		{
			Debug.Log(indexes[i] + " player: " + players[indexes[i]].nationality.GetName());
			selectedPlayers[i] = players[indexes[i]];
		}
		
		return selectedPlayers;
	}
	
	//get text object from dictionary
	public string GetText(int id)
	{
		if(texts.ContainsKey(id))
		{
		// Concatenating with the empty string turns a null mainText into an empty string. A
		// missing ID returns the literal placeholder "no text!" instead.
		return "" + texts[id].mainText;
		}
		return "no text!";
	}
	
	/// <summary>
	/// The string must exactly match one of the three type names. Any other string, or an ID absent
	/// from the chosen dictionary, returns null, the same as the ELevelType overload.
	/// </summary>
	public Level GetLevel(int id, string type)
	{
		switch(type)
		{
		case "trainingLevel":
			if(trainingLevels.ContainsKey(id))
			{
				return trainingLevels[id];
			}
			break;
			
		case "tournamentLevel":
			if(tournamentLevels.ContainsKey(id))
			{
				return tournamentLevels[id];
			}
			break;
			
		case "challengeLevel":
			if(challengeLevels.ContainsKey(id))
			{
				return challengeLevels[id];
			}
			break;
			
		default: //wrong string...
			break;
		}
		
		return null;
	}
	
	public Level GetLevel(int id, ELevelType type)
	{
		switch(type)
		{
		case ELevelType.trainingLevel:
			if(trainingLevels.ContainsKey(id))
			{
				return trainingLevels[id];
			}
			break;
			
		case ELevelType.tournamentLevel:
			if(tournamentLevels.ContainsKey(id))
			{
				return tournamentLevels[id];
			}
			break;
			
		case ELevelType.challengeLevel:
			if(challengeLevels.ContainsKey(id))
			{
				return challengeLevels[id];
			}
			break;
			
		default:
			break;
		}
		
		return null;
	}

	//get shop item object from dictionary
	public ShopItem GetShopItem(int id)
	{	
		if(shopItems.ContainsKey(id))
		{
			return shopItems[id];
		}
		return null;
	}

	//load all data from XML or PlayerPrefs (if possible)
	public IEnumerator LoadAllData()
	{
		GameDataArgs savedgm = mainLoader.playerPrefsController.LoadGameData();
		int gameXMLVersion = mainLoader.xmlController.GetFilesVersion();
		// The two version numbers are only logged here. The branch below is chosen solely by
		// whether anything was saved, signalled by updateNumber -1.
		Debug.Log("Game data holder loading data... saved version: " + savedgm.updateNumber + ", xml version: " + gameXMLVersion);
		
		yield return StartCoroutine(LoadDataFromXML());
		Loader.instance.UpdateLoadingText();
		//first load everything from XML.
		//check if in PlayerPrefs is anything saved from a previous version
		if(savedgm.updateNumber == -1)
		{
			Debug.Log("no saved data. Loading from XML...");
			//save everything in the same structure in playerprefs
			
			yield return StartCoroutine(SaveData());
			Loader.instance.UpdateLoadingText();
			// On a first run, the XML version is stamped into the record that is saved below, so
			// the next launch takes the PlayerPrefs branch.
			savedgm.updateNumber = gameXMLVersion;
		}
		else
		{
			Debug.Log("Loading data from saved data...");
			//playerprefs appears to be valid. attempt to load everyting from it:
			yield return StartCoroutine(LoadDataFromPlayerPrefs());
		}
		
		//needs to be always!
		mainLoader.playerPrefsController.SaveGameData(savedgm);
		// playerDataHolder receives the record after any first-run stamping, so it never sees -1.
		mainLoader.playerDataHolder.LoadGameData(savedgm);
		//load some player preferences (quick)
		mainLoader.playerDataHolder.LoadPlayerData();
		yield return null;
	}
	
	//load from XML file on project
	private IEnumerator LoadDataFromXML()
	{	
		//texts
		yield return StartCoroutine(mainLoader.xmlController.LoadTexts(texts));
		//levels
		yield return StartCoroutine(mainLoader.xmlController.LoadAllLevels(trainingLevels, tournamentLevels, challengeLevels, shopItems, nationalities, allBalls));

		Debug.Log("Done loading from XML");
		yield return null;
	}
	
	//load previous data from player preferenses
	private IEnumerator LoadDataFromPlayerPrefs()
	{
		Debug.Log("loading data from playerprefs: TEXTS:");
		bool end = false;
		int ID = 0;
		
		// Loads achievement state only for keys already in the dictionary, so an empty dictionary
		// loads none.
		foreach(int id in instance.achievementInfoDict.Keys)
		{
			mainLoader.playerPrefsController.LoadAchievementInfo(id);
		}
		
		Loader.instance.UpdateLoadingText();

		while(!end)
		{
			TextItem t = new TextItem();
			// Texts are read by consecutive IDs from 0 and the loop stops at the first empty
			// string. For example, saved texts 0 to 2 with 3 empty load three items and log 3. A
			// gap or an intentionally empty text ends the load early.
			string text = mainLoader.playerPrefsController.LoadTextData(ID);
			t.ID = ID;
			t.mainText = text;
			if(text == string.Empty)
			{
				end = true;
				break;
			}
			texts[ID] = t;
			ID++;
		}
		yield return null;
		Loader.instance.UpdateLoadingText();
		Debug.Log("Loaded " + ID + " textItem objects");

		end = false;
		ID = 0;
		while(!end)
		{
			// Challenge levels are read by consecutive IDs until the first null, so IDs must be
			// contiguous from 0 for all of them to load.
			Level l = mainLoader.playerPrefsController.LoadLevelData(ELevelType.challengeLevel, ID);
			if(l == null)
			{
				end = true;
				break;
			}
				challengeLevels[ID] = l;
			ID++;
		}
		yield return null;
		Debug.Log("Loaded " + ID + " challenge level objects");
		Loader.instance.UpdateLoadingText();
		
		end = false;
		ID = 0;
		while(!end)
		{
			Ball b = new Ball(2, 1f, 0, 0, null, null, null);
			// Balls are read the same way and stop at the first null.
			b = mainLoader.playerPrefsController.LoadBallData(ID);
			if(b == null)
			{
				end = true;
				break;
			}
			allBalls[ID] = b;
			ID++;
		}
		yield return null;
		Loader.instance.UpdateLoadingText();
		Debug.Log("Loaded " + ID + " ball objects");
		yield return null;
	}
	
	//save all data
	public IEnumerator SaveData()
	{
		Debug.Log("[GameDataHolder] Saving all data to player prefs:");

		foreach(LevelGroup lg in levelGroups.Values)
		{			
			mainLoader.playerPrefsController.SaveLevelGroup(lg);
		}
		
		foreach(TextItem textItem in texts.Values)
		{
			mainLoader.playerPrefsController.SaveTextData(textItem.GetID(), textItem.mainText);
		}
		
		foreach(Level l in tournamentLevels.Values)
		{
			// Each level's type is overwritten from the dictionary that holds it, so the saved
			// record matches the type used when it is loaded back.
			l.levelType = ELevelType.tournamentLevel;
			mainLoader.playerPrefsController.SaveLevelData(l);
		}
		
		foreach(Level l in trainingLevels.Values)
		{
			l.levelType = ELevelType.trainingLevel;
			mainLoader.playerPrefsController.SaveLevelData(l);
		}
		
		foreach(Level l in challengeLevels.Values)
		{
			l.levelType = ELevelType.challengeLevel;
			mainLoader.playerPrefsController.SaveLevelData(l);
		}
		
		foreach(Ball b in allBalls.Values)
		{
			mainLoader.playerPrefsController.SaveBallData(b);
		}
		
		foreach(ShopItem s in shopItems.Values)
		{
			mainLoader.playerPrefsController.SaveShopItemData(s);
		}
		
		Debug.Log("[Achiev] Trying to save achievements...");
		Debug.Log("achievements count: " + achievementInfoDict.Count);
		foreach(AchievementInfo acI in achievementInfoDict.Values)
		{
			mainLoader.playerPrefsController.SaveAchievementInfo(acI);
		}
		
		// Flushes all PlayerPrefs writes above to persistent storage.
		PlayerPrefs.Save();
		
		yield return null;
	}
}

/// <summary>
/// Outcome of the last level played, read by WinLooseInfo. That screen treats bestScore as a cup
/// count from 0 to 3 and merges the three reward type and count pairs by type.
/// </summary>
public class LevelResults {
	public bool won;
	public int score;
	public int bestScore;
	public int aims;
	public int shots;
	
	public ERewardType rewardGoldType;
	public ERewardType rewardSilverType;
	public ERewardType rewardBronzeType;
	
	public int rewardGoldNum;
	public int rewardSilverNum;
	public int rewardBronzeNum;
	
	public int levelID;
}
