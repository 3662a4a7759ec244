/*
 * Pays out the reward of an unlocked achievement once, marks it claimed, saves, and refreshes the
 * player UI.
 */
using UnityEngine;

public class ClaimAchievRewardButton : AbstractButton
{
	public AchievementHelper thisAchievement;

	public override void OnClick ()
	{
		// Clicks on a locked achievement or on one already claimed are ignored.
		if (!thisAchievement.achievement.unlocked ||
		    thisAchievement.achievement.rewardClaimed)
			return;

		Debug.Log ("claiming reward...");

		AnalGooglePlug.SendEventtoGoogle ("Achievements_claimed", thisAchievement.achievement.ID.ToString (), "", 0);
		
		// vipCard rewards add to premiumPoints and water rewards to waterBottles; any other type
		// adds nothing, and the claimed flag below is still set.
		switch (thisAchievement.achievement.reward) {
		case ERewardType.vipCard:
			PlayerDataHolder.instance.premiumPoints +=  thisAchievement.achievement.rewardCount;
			break;

		case ERewardType.water:
			PlayerDataHolder.instance.waterBottles += thisAchievement.achievement.rewardCount;
			break;

		default:
			Debug.LogError ("Achievement reward " + thisAchievement.achievement.reward + " is not implemented yet!");
			break;
		}
		// The flag is set on the entry in achievementInfoDict looked up by ID.
		GameDataHolder.instance.achievementInfoDict [thisAchievement.achievement.ID].rewardClaimed = true;

		// Game data is saved in a coroutine on GameDataHolder, then the VIP, water and score data
		// are saved.
		GameDataHolder.instance.StartCoroutine (GameDataHolder.instance.SaveData ());
		PlayerDataHolder.instance.SaveVIPWaterScoreData ();
		PlayerInfoController.UpdateAll ();

	}

}
