/*
 * Holds the player's currency counters, unlocked level-group flags and Player object, and persists
 * them through PlayerPrefs and the playerPrefsController reached via MainLoader. Init must run
 * first: it sets the static instance, stores the MainLoader and starts a coroutine that reads
 * unlock flags once GameDataHolder has level groups. LoadPlayerData loads or creates the Player,
 * while ChangeGlobalScores and ChangeBalls apply deltas and save at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerDataHolder : MonoBehaviour
{
		public static PlayerDataHolder instance;
		public int updateNumber;
		public int premiumPoints;
		public int waterBottles;
		public int globalScore;
		public Player player;
		private MainLoader mainLoader;

		public List<TextMesh> scoresObjectsPremiumPoints = new List<TextMesh>();
		public List<TextMesh> scoresObjectsWaterBottles = new List<TextMesh>();
		public List<TextMesh> scoresObjectsGlobalScore = new List<TextMesh>();

		/// <summary>
		/// One flag per level group, index-aligned with GameDataHolder.instance.levelGroups; stays
		/// null until the coroutine started by Init completes.
		/// </summary>
		public bool[] alreadyUnlockedGroups;

		// Use this for initialization
		public void Init(MainLoader m)
		{
				instance = this;
				mainLoader = m;
				StartCoroutine(AlreadyUnlockedGroupsC());
		}

		/// <summary>
		/// Polls once per frame until GameDataHolder exists and its levelGroups list is non-empty,
		/// so the array length matches the group count.
		/// </summary>
		private IEnumerator AlreadyUnlockedGroupsC()
		{
				while (GameDataHolder.instance == null)
						yield return null;
				while (GameDataHolder.instance.levelGroups == null)
						yield return null;
				while (GameDataHolder.instance.levelGroups.Count <= 0)
						yield return null;

				Loader.instance.UpdateLoadingText();

				alreadyUnlockedGroups = new bool[GameDataHolder.instance.levelGroups.Count];

				for (int i=0; i<alreadyUnlockedGroups.Length; i++)
				{
						// Reads key "player.alreadyUnlockedGroups.<index>"; a missing key returns
						// 0 and counts as locked, and any non-zero value counts as unlocked.
						alreadyUnlockedGroups[i] = (PlayerPrefs.GetInt("player.alreadyUnlockedGroups."+i) == 0 ? false : true);
				}
		}

		public void LoadGameData(GameDataArgs g)
		{
				updateNumber = g.updateNumber;
				premiumPoints = g.premiumPoints;
				waterBottles = g.waterBottles;
				globalScore = g.globalScore;
		}

		/// <summary>
		/// Needs Init first, since it uses mainLoader. A null result means nothing is saved yet, so
		/// a new human Player is created and saved immediately. Either branch then applies the
		/// nationality stored in nationalityID.
		/// </summary>
		public void LoadPlayerData()
		{
				player = mainLoader.playerPrefsController.LoadPlayerData();
				// new player
				if (player == null)
				{
						Debug.Log("player was null in player prefs!");
						player = new Player();
						player.isHumanPlayer = true;
						mainLoader.playerPrefsController.SavePlayerData(player);
				}
				else{
						string myBalls = string.Empty;
						// Keys and Values of one dictionary enumerate in matching order, so bt[i]
						// pairs with qty[i].
						List<BallType> bt = new List<BallType>(player.myBalls.Keys);
						List<int> qty = new List<int>(player.myBalls.Values);
						for (int i=0; i<bt.Count; i++) {
								myBalls = myBalls + string.Empty + i + "ball :" + (int)bt[i] + ", quanity:" + qty[i];
						}
						Debug.Log("Player loaded: Balls: "+myBalls);
				}
				player.PrepareNationality(mainLoader.GetComponent<Nationalities>());
		
				player.ChangeNationality(Nationalities.instance,(ENationalityType)player.nationalityID);
		
		}

	public void AddScorePremiumTextMesh(TextMesh t)
	{
			scoresObjectsPremiumPoints.Add(t);
	}
	public void AddScoreWaterTextMesh(TextMesh t)
	{
			scoresObjectsWaterBottles.Add(t);
	}
	public void AddScoreGlobalTextMesh(TextMesh t)
	{
			scoresObjectsGlobalScore.Add(t);
	}

	public void SaveVIPWaterScoreData()
	{
		PlayerPrefs.SetInt("globalScore", globalScore);
		PlayerPrefs.SetInt("waterBottles", waterBottles);
		PlayerPrefs.SetInt("premiumPoints", premiumPoints);
	}


	/// <summary>
	/// Deltas may be negative and the counters are not clamped, so waterBottles 2 with w = -2 gives
	/// 0.
	/// </summary>
	public void ChangeGlobalScores(int g = 0, int w = 0, int p = 0)
	{
			
			Debug.Log("changing global scores: g:"+g+", w:"+w+", v:"+p);
			
			int lastVIPPremium = premiumPoints;
			int lastVIPBottle = waterBottles;
		
			globalScore += g;
			waterBottles += w;
			premiumPoints += p;
			
			GameDataArgs g1 = new GameDataArgs();
			// updateNumber comes from the saved game data, not the field, so the stored value is
			// kept.
			g1.updateNumber = mainLoader.playerPrefsController.LoadGameData().updateNumber;
			g1.globalScore = globalScore;
			g1.premiumPoints = premiumPoints;
			g1.waterBottles = waterBottles;
			mainLoader.playerPrefsController.SaveGameData(g1);
			

		bool ratingManagerShouldShow = RatingManager.ShouldShow();


		// The full-screen ad is queued only when no rating prompt is due, the current screen is
		// not the shop, and premium points or water bottles have just changed to zero.
		if (!ratingManagerShouldShow && AnalGooglePlug.GetCurrentScreen() != "shop screen") {
						if (g1.premiumPoints != lastVIPPremium) {
								if (g1.premiumPoints == 0 && g1.premiumPoints == 0){
										AdManager.shouldShowFS_7 = true;
										Debug.Log("[BURSTLY] FS 7 show qued. There are 0 VIPs.");
								}
						
						}
						if (g1.waterBottles != lastVIPBottle) {
								if (g1.waterBottles == 0 && g1.waterBottles == 0){
										AdManager.shouldShowFS_7 = true;
										Debug.Log("[BURSTLY] FS 7 show qued. There are 0 water bottles.");
								}
						
						}
		}
	}

	/// <summary>
	/// Adds quantity to the count for ballID, creating the dictionary or entry if needed, clamps at
	/// zero, saves and returns the new count; a count of 3 with quantity -5 returns 0.
	/// </summary>
	public int ChangeBalls(BallType ballID, int quantity = 0)
	{
			if (player.myBalls == null){
					player.myBalls = new Dictionary<BallType, int>();
			}	

	
			if (player.myBalls.ContainsKey(ballID)){
					player.myBalls[ballID] += quantity;
			}
			else{
					player.myBalls.Add(ballID,quantity);
			}
			
			if (player.myBalls[ballID] < 0){
					player.myBalls[ballID] = 0;
			}
			
			mainLoader.playerPrefsController.SavePlayerData(player);
	
		return player.myBalls[ballID];
	}


}
