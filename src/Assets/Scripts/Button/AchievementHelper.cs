using UnityEngine;

public class AchievementHelper : MonoBehaviour
{
	public AchievementInfo achievement;
}
