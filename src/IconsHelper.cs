/*
 * Maps a reward type to its icon: fixed resources for water and VIP cards, and any other type is
 * treated as a ball type.
 */
using UnityEngine;

public static class IconsHelper {
	
	public static Texture GetRewardIcon(ERewardType reward)
	{
		switch(reward)
		{
			case ERewardType.water:
				return Resources.Load("Textures/UISystem/icons/icon_water", typeof(Texture2D)) as Texture2D;
			
			case ERewardType.vipCard:
				return Resources.Load("Textures/UISystem/icons/icon_vip_card", typeof(Texture2D)) as Texture2D;
			
			default:
				return TextureHelper.GetBallIcon((BallType)reward);
		}
	}
}
