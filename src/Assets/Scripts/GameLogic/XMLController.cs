/*
 * Builds the game's data tables from XML text assets loaded through Resources. LoadTexts fills
 * text items from XML/texts. LoadAllLevels reads XML/gameItems and, going by the name of each
 * child element, creates levels, shop items, level groups, achievements, balls and reward
 * settings, storing them in the passed dictionaries or on the GameDataHolder singleton. Level
 * descriptions are looked up in gameDataHolder.texts, so Init and LoadTexts must have run before
 * LoadAllLevels. GetFilesVersion parses the same asset again only to read the root's versionID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class XMLController : MonoBehaviour
{
	/// <summary>
	/// Set by Init; LoadAllLevels reads the loaded texts through it.
	/// </summary>
	MainLoader mainLoader;

	public void Init (MainLoader m) {
		mainLoader = m;
	}
	
	/// <summary>
	/// All parsing happens before the single yield, so the whole file is processed in the
	/// coroutine's first step. Entries are stored by key assignment, so a repeated ID replaces the
	/// earlier entry.
	/// </summary>
	public IEnumerator LoadAllLevels (Dictionary<int, Level> dictTraining, Dictionary<int, Level> dictTournament, Dictionary<int, Level> dictChallenge, Dictionary<int, ShopItem> dictShopItems, Dictionary<int, Nationality> dictNationalities, Dictionary<int, Ball> dictBalls) {
		TextAsset tmpTextAsset = (TextAsset)Resources.Load("XML/gameItems");
		XmlDocument xmlDoc = new XmlDocument();
		// A null resolver keeps the parser from fetching external resources such as DTDs.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(tmpTextAsset.text);
		// FirstChild is used as the root element, so the text must not begin with an XML
		// declaration or a comment; either one would become the first child, and its children
		// would be walked instead.
		XmlNode xnod = xmlDoc.FirstChild;
		// Each child is tested against every element name below; a name that matches none is
		// skipped.
		foreach (XmlNode xX in xnod)
		{
			Level newLevel = new Level();
			if (xX.Name == "LevelTraining")
			{
				newLevel = new Level();
				
				// These attributes are optional: a missing one leaves the Level's default in
				// place, while a present but non-numeric value makes int.Parse throw and stops the
				// whole load.
				if(xX.Attributes["id"] != null){newLevel.SetID(int.Parse(xX.Attributes["id"].Value));}
				if(xX.Attributes["name"] != null){newLevel.SetName(xX.Attributes["name"].Value);}
				if(xX.Attributes["descriptionID"] != null)
				{
					string str = string.Empty;
					// An unknown description ID produces the placeholder text instead of an
					// exception.
					if(mainLoader.gameDataHolder.texts.ContainsKey(int.Parse(xX.Attributes["descriptionID"].Value)))
					{
						newLevel.SetDescription(mainLoader.gameDataHolder.texts[int.Parse(xX.Attributes["descriptionID"].Value)].mainText);
					}
					else
					{
						str = "textIdNotFound!";
						newLevel.SetDescription(str);
					}
				}
				// XmlConvert.ToSingle parses independently of culture, so a value such as 1.5
				// reads the same on any device locale.
				if(xX.Attributes["maxPlayTime"] != null){newLevel.SetMaxPlayTime(XmlConvert.ToSingle(xX.Attributes["maxPlayTime"].Value));}
				if(xX.Attributes["coolDownTime"] != null){newLevel.SetCoolDownTime(XmlConvert.ToSingle(xX.Attributes["coolDownTime"].Value));}
				if(xX.Attributes["unlockPoints"] != null){newLevel.SetRequieredPoints(int.Parse(xX.Attributes["unlockPoints"].Value));}
				if(xX.Attributes["levelTexture"] != null){newLevel.SetMainTextureFromPath(xX.Attributes["levelTexture"].Value);}
				if(xX.Attributes["tries"] != null){newLevel.SetMaxTries(int.Parse(xX.Attributes["tries"].Value));}
				if(xX.Attributes["vipToUnlock"] != null){newLevel.SetVipUnlockPoints(int.Parse(xX.Attributes["vipToUnlock"].Value));}
				if(xX.Attributes["waterToUnlock"] != null){newLevel.SetTimerUnlockPoints(int.Parse(xX.Attributes["waterToUnlock"].Value));}
				
				dictTraining[newLevel.GetID()] = newLevel;
			}
			
			// Tournament levels read the common attributes plus group and reward settings.
			if (xX.Name == "LevelTournament")
			{
				newLevel = new Level();

				if(xX.Attributes["id"] != null){newLevel.SetID(int.Parse(xX.Attributes["id"].Value));}
				if(xX.Attributes["name"] != null){newLevel.SetName(xX.Attributes["name"].Value);}
				if(xX.Attributes["descriptionID"] != null)
				{
					string str = string.Empty;
					if(mainLoader.gameDataHolder.texts.ContainsKey(int.Parse(xX.Attributes["descriptionID"].Value)))
					{
						newLevel.SetDescription(mainLoader.gameDataHolder.texts[int.Parse(xX.Attributes["descriptionID"].Value)].mainText);
					}
					else
					{
						str = "textIdNotFound!";
						newLevel.SetDescription(str);
					}
				}
				if(xX.Attributes["maxPlayTime"] != null){newLevel.SetMaxPlayTime(XmlConvert.ToSingle(xX.Attributes["maxPlayTime"].Value));}
				if(xX.Attributes["coolDownTime"] != null){newLevel.SetCoolDownTime(XmlConvert.ToSingle(xX.Attributes["coolDownTime"].Value));}
				if(xX.Attributes["unlockPoints"] != null){newLevel.SetRequieredPoints(int.Parse(xX.Attributes["unlockPoints"].Value));}
				if(xX.Attributes["levelTexture"] != null){newLevel.SetMainTextureFromPath(xX.Attributes["levelTexture"].Value);}
				if(xX.Attributes["tries"] != null){newLevel.SetMaxTries(int.Parse(xX.Attributes["tries"].Value));}
				// Here the unlock costs go only into the public cost fields, without the setter
				// calls used for training levels.
				if(xX.Attributes["vipToUnlock"] != null){newLevel.costToUnlockPremium = int.Parse(xX.Attributes["vipToUnlock"].Value);}
				if(xX.Attributes["waterToUnlock"] != null){newLevel.costToUnlockWater = int.Parse(xX.Attributes["waterToUnlock"].Value);}
				
				// XmlConvert.ToBoolean accepts true, false, 1 or 0 and throws on anything else.
				if(xX.Attributes["groupParent"] != null){newLevel.SetGroupInfo(XmlConvert.ToBoolean(xX.Attributes["groupParent"].Value));}
				if(xX.Attributes["group"] != null){newLevel.SetGroupNumber(int.Parse(xX.Attributes["group"].Value));}
				if(xX.Attributes["rewardType"] != null){newLevel.SetTournamentRewardType(xX.Attributes["rewardType"].Value);}
				if(xX.Attributes["rewardCount"] != null){newLevel.SetTournamentReardCount(int.Parse(xX.Attributes["rewardCount"].Value));}
				
				
				dictTournament[newLevel.GetID()] = newLevel;
			}
			
			// Challenge levels add shot, medal threshold, reward and target settings to the common
			// attributes.
			if (xX.Name == "LevelChallenge")
			{
				newLevel = new Level();
				
				if(xX.Attributes["id"] != null){newLevel.SetID(int.Parse(xX.Attributes["id"].Value));}
				if(xX.Attributes["name"] != null){newLevel.SetName(xX.Attributes["name"].Value);}
				if(xX.Attributes["descriptionID"] != null)
				{
					string str = string.Empty;
					if(mainLoader.gameDataHolder.texts.ContainsKey(int.Parse(xX.Attributes["descriptionID"].Value)))
					{
						newLevel.SetDescription(mainLoader.gameDataHolder.texts[int.Parse(xX.Attributes["descriptionID"].Value)].mainText);
					}
					else
					{
						str = "textIdNotFound!";
						newLevel.SetDescription(str);
					}
				}
				if(xX.Attributes["maxPlayTime"] != null){newLevel.SetMaxPlayTime(XmlConvert.ToSingle(xX.Attributes["maxPlayTime"].Value));}
				if(xX.Attributes["coolDownTime"] != null){newLevel.SetCoolDownTime(XmlConvert.ToSingle(xX.Attributes["coolDownTime"].Value));}
				if(xX.Attributes["unlockPoints"] != null){newLevel.SetRequieredPoints(int.Parse(xX.Attributes["unlockPoints"].Value));}
				if(xX.Attributes["levelTexture"] != null){newLevel.SetMainTextureFromPath(xX.Attributes["levelTexture"].Value);}
				if(xX.Attributes["tries"] != null)
				{
					newLevel.SetMaxTries(int.Parse(xX.Attributes["tries"].Value));
					// A newly loaded challenge level starts with every try available.
					newLevel.triesLeft = newLevel.tries;
				}
				if(xX.Attributes["vipToUnlock"] != null)
				{
					newLevel.SetVipUnlockPoints(int.Parse(xX.Attributes["vipToUnlock"].Value));
					// The setter and the public field get the same number; UIItemsUpdater sums
					// costToUnlockPremium when it works out unlock costs.
					newLevel.costToUnlockPremium = int.Parse(xX.Attributes["vipToUnlock"].Value);
				}
				if(xX.Attributes["waterToUnlock"] != null)
				{
					newLevel.SetTimerUnlockPoints(int.Parse(xX.Attributes["waterToUnlock"].Value));
					newLevel.costToUnlockWater = int.Parse(xX.Attributes["waterToUnlock"].Value);
				}
				
				if(xX.Attributes["groupParent"] != null){newLevel.SetGroupInfo(XmlConvert.ToBoolean(xX.Attributes["groupParent"].Value));}
				if(xX.Attributes["group"] != null){newLevel.SetGroupNumber(int.Parse(xX.Attributes["group"].Value));}
				if(xX.Attributes["shots"] != null){newLevel.SetMaxShots(int.Parse(xX.Attributes["shots"].Value));}
				if(xX.Attributes["pointsForGold"] != null){newLevel.pointsForGold = int.Parse(xX.Attributes["pointsForGold"].Value);}
				if(xX.Attributes["pointsForSilver"] != null){newLevel.pointsForSilver = int.Parse(xX.Attributes["pointsForSilver"].Value);}
				if(xX.Attributes["pointsForBronze"] != null){newLevel.pointsForBronze = int.Parse(xX.Attributes["pointsForBronze"].Value);}
				if(xX.Attributes["rewardGold"] != null){
					// A reward holds a type and a count separated by a comma, for example Name,50
					// for a count of 50. The first part may be an ERewardType member name or a
					// number; with no comma, temp[1] throws IndexOutOfRangeException.
					string[] temp = xX.Attributes["rewardGold"].Value.Split(',');
					newLevel.challengeGoldRewardID = (ERewardType)System.Enum.Parse(typeof(ERewardType),temp[0]);
					newLevel.challengeGoldRewardCount = int.Parse(temp[1]);
				}
				if(xX.Attributes["rewardSilver"] != null){
					string[] temp = xX.Attributes["rewardSilver"].Value.Split(',');
					newLevel.challengeSilverRewardID = (ERewardType)System.Enum.Parse(typeof(ERewardType),temp[0]);
					newLevel.challengeSilverRewardCount = int.Parse(temp[1]);
				}
				if(xX.Attributes["rewardBronze"] != null){
					string[] temp = xX.Attributes["rewardBronze"].Value.Split(',');
					newLevel.challengeBronzeRewardID = (ERewardType)System.Enum.Parse(typeof(ERewardType),temp[0]);
					newLevel.challengeBronzeRewardCount = int.Parse(temp[1]);
				}
				// Read culture-independently, as a float.
				if(xX.Attributes["shieldTurnTime"] != null){newLevel.shieldTurnTime = XmlConvert.ToSingle(xX.Attributes["shieldTurnTime"].Value);}
				
				// targets is the only attribute whose absence is logged as an error; loading goes
				// on with the default value.
				if(xX.Attributes["targets"] != null)
				{
					newLevel.targets = int.Parse(xX.Attributes["targets"].Value);
				}
				else
				{
					UnityEngine.Debug.LogError("atribute 'targets' does not exist in the XML!");
				}
				
				dictChallenge[newLevel.GetID()] = newLevel;
			}

			if (xX.Name == "TapjoySettings")
			{
				// Every attribute of this settings element is required: a missing one throws a
				// NullReferenceException on .Value. The type is read as a number and cast to
				// ERewardType.
				ShopItem tapjoyItem = new ShopItem();
				tapjoyItem.ID = int.Parse(xX.Attributes["id"].Value);
				tapjoyItem.group = int.Parse(xX.Attributes["group"].Value);
				tapjoyItem.name = xX.Attributes["name"].Value;
				tapjoyItem.itemShopType = (ERewardType)int.Parse(xX.Attributes["type"].Value);
				tapjoyItem.quantity = int.Parse(xX.Attributes["quantity"].Value);
				// Plain assignment, so the last such element in the file wins.
				GameDataHolder.instance.tapjoySettings = tapjoyItem;
			}

			if (xX.Name == "AdColonySettings")
			{
				// Same layout as the previous settings element, stored on its own field of
				// GameDataHolder.
				ShopItem adColonyItem = new ShopItem();
				adColonyItem.ID = int.Parse(xX.Attributes["id"].Value);
				adColonyItem.group = int.Parse(xX.Attributes["group"].Value);
				adColonyItem.name = xX.Attributes["name"].Value;
				adColonyItem.itemShopType = (ERewardType)int.Parse(xX.Attributes["type"].Value);
				adColonyItem.quantity = int.Parse(xX.Attributes["quantity"].Value);
				GameDataHolder.instance.adColonySettings = adColonyItem;
			}
			
			
			if (xX.Name == "shopItem")
			{
				ShopItem shopItem = new ShopItem();
				
				if(xX.Attributes["id"] != null){shopItem.SetID(int.Parse(xX.Attributes["id"].Value));}
				if(xX.Attributes["name"] != null){shopItem.SetName(xX.Attributes["name"].Value);}
				// The raw descriptionID string is stored as mainText without any lookup in the
				// texts.
				if(xX.Attributes["descriptionID"] != null){shopItem.mainText = xX.Attributes["descriptionID"].Value;}
				if(xX.Attributes["texture"] != null){shopItem.SetMainTextureFromPath(xX.Attributes["texture"].Value);}
				
				if(xX.Attributes["group"] != null){shopItem.SetGroupNumber(int.Parse(xX.Attributes["group"].Value));}
				// The name is resolved against EShopItemType and the result is cast to
				// ERewardType, so the item keeps the numeric value, not the name.
				if(xX.Attributes["type"] != null){shopItem.SetMyType((ERewardType)System.Enum.Parse(typeof(EShopItemType), xX.Attributes["type"].Value));}
				if(xX.Attributes["price"] != null){shopItem.SetPrice(int.Parse(xX.Attributes["price"].Value));}
				if(xX.Attributes["quantity"] != null){shopItem.quantity = int.Parse(xX.Attributes["quantity"].Value);}
			
				// purchaseID is kept as a string, unparsed.
				if(xX.Attributes["purchaseID"] != null){shopItem.shopIdString = xX.Attributes["purchaseID"].Value;}
				
				dictShopItems[shopItem.GetID()] = shopItem;
			}

			if (xX.Name == "GroupChallenge")
			{
				// Groups go straight into the singleton's levelGroups, keyed by id, replacing any
				// earlier group with the same id.
				LevelGroup lvGroup = new LevelGroup();
				if(xX.Attributes["id"] != null){lvGroup.id = int.Parse(xX.Attributes["id"].Value);}
				if(xX.Attributes["name"] != null){lvGroup.name = xX.Attributes["name"].Value;}
				if(xX.Attributes["texture"] != null){lvGroup.backgroundPath = xX.Attributes["texture"].Value;}
				if(xX.Attributes["pointsToUnlock"] != null){lvGroup.pointsToUnlock = int.Parse(xX.Attributes["pointsToUnlock"].Value);}
				if(xX.Attributes["firstLevel"] != null){lvGroup.firstLevelID = int.Parse(xX.Attributes["firstLevel"].Value);}
				GameDataHolder.instance.levelGroups[lvGroup.id] = lvGroup;
			}

			if(xX.Name == "Achievement")
			{
				AchievementInfo temp = new AchievementInfo();
				// Every attribute is required here; a missing one throws and stops the load.
				temp.ID = int.Parse(xX.Attributes["id"].Value);
				temp.name = xX.Attributes["name"].Value;
				temp.description = xX.Attributes["description"].Value;
				temp.reward = (ERewardType)(int.Parse(xX.Attributes["rewardID"].Value));
				temp.rewardCount = int.Parse(xX.Attributes["rewardCount"].Value);
				temp.points = int.Parse(xX.Attributes["points"].Value);
				// Both flags start false for every loaded achievement.
				temp.unlocked = false;
				temp.rewardClaimed = false;
				GameDataHolder.instance.achievementInfoDict[temp.ID] = temp;
			}

			if (xX.Name == "Ball")
			{
				// Values given by the constructor stay in place unless the element overrides them
				// with attributes.
				Ball newBall = new Ball(2, 1, 0, 0, null, null, null);

				if(xX.Attributes["id"] != null){newBall.SetID(int.Parse(xX.Attributes["id"].Value));}
				if(xX.Attributes["nameID"] != null){newBall.nameID = int.Parse(xX.Attributes["nameID"].Value);}
				if(xX.Attributes["descriptionID"] != null){newBall.textID = int.Parse(xX.Attributes["descriptionID"].Value);}
				// Size and speed are floats parsed independently of culture; fire and rocket are
				// integers.
				if(xX.Attributes["size"] != null){newBall.size = XmlConvert.ToSingle(xX.Attributes["size"].Value);}
				
				if(xX.Attributes["speed"] != null){newBall.speed = XmlConvert.ToSingle(xX.Attributes["speed"].Value);}
				if(xX.Attributes["fire"] != null){newBall.fire = int.Parse(xX.Attributes["fire"].Value);}
				if(xX.Attributes["rocket"] != null){newBall.rocket = int.Parse(xX.Attributes["rocket"].Value);}
				
				if(xX.Attributes["texture"] != null){newBall.SetMainTextureFromPath(xX.Attributes["texture"].Value);}
				if(xX.Attributes["objTexture"] != null){newBall.SetObjTextureFromPath(xX.Attributes["objTexture"].Value);}
				dictBalls[newBall.GetID()] = newBall;
			}
		}
		yield return null;
	}
	/// <summary>
	/// Turns every child of the root into a TextItem stored under GetID(). An element without an id
	/// keeps the TextItem's default ID, and a repeated ID replaces the earlier text.
	/// </summary>
	public IEnumerator LoadTexts (Dictionary<int, TextItem> dict) {
		TextAsset tmpTextAsset = (TextAsset)Resources.Load("XML/texts");
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(tmpTextAsset.text);
		// As in LoadAllLevels, the first child must be the root element.
		XmlNode xnod = xmlDoc.FirstChild;
		foreach (XmlNode xX in xnod)
		{
			TextItem newText = new TextItem();
			if(xX.Attributes["id"] != null){newText.ID = int.Parse(xX.Attributes["id"].Value);}
			if(xX.Attributes["string"] != null){newText.mainText = xX.Attributes["string"].Value;}
		
			dict[newText.GetID()] = newText;
		}
		yield return null;
	}

	/// <summary>
	/// Returns the root's versionID, or -2 when that attribute is absent; a non-numeric value makes
	/// int.Parse throw.
	/// </summary>
	public int  GetFilesVersion()
	{
		int res = -2;
		TextAsset tmpTextAsset = (TextAsset)Resources.Load("XML/gameItems");
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(tmpTextAsset.text);
		XmlNode xnod = xmlDoc.FirstChild;
		if(xnod.Attributes["versionID"] != null) res = int.Parse(xnod.Attributes["versionID"].Value);
		return res;
	}
}
