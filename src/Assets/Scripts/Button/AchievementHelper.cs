using UnityEngine;

public class AchievementHelper : MonoBehaviour
{
	public AchievementInfo achievement;

	void Start ()
	{
		//each row is named after its achievement: "Achievement" + id
		achievement = GameDataHolder.instance.achievementInfoDict [int.Parse (name.Substring ("Achievement".Length))];
	}
}
