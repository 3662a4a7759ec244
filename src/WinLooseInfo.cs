/*
 * Fills the end-of-level screen in Awake from GameDataHolder.instance.lastResults. It shows cups
 * for the best score and the aim and shot counts. On a win it shows up to three rewards, merged by
 * type, with a Claim or Continue label; on a loss it hides the rewards. It always reports the
 * level end to analytics.
 */
using UnityEngine;

public class WinLooseInfo : MonoBehaviour {
	
	public Texture cupGold, cupGray;
	public TextMesh winlooseText;
	public TextMesh aimsText, inShotsText;
	public Renderer[] cups;

	public Renderer reward1, reward2, reward3;
	public TextMesh reward1num, reward2num, reward3num;
	public TextMesh claimContinueText;
	
	public GameObject rewards, gained;
	
	private ERewardType _reward1Type;
	private ERewardType _reward2Type;
	private ERewardType _reward3Type;
	private int _reward1num;
	private int _reward2num;
	private int _reward3num;
	
	// Use this for initialization
	void Awake () {
		LevelResults res = GameDataHolder.instance.lastResults;
		// Cups light up in order. For example, bestScore 2 gives gold, gold and gray.
		cups[0].material.mainTexture = res.bestScore > 0 ? cupGold : cupGray;
		cups[1].material.mainTexture = res.bestScore > 1 ? cupGold : cupGray;
		cups[2].material.mainTexture = res.bestScore > 2 ? cupGold : cupGray;
		
		aimsText.text = res.aims.ToString();
		inShotsText.text = string.Format("/ {0} shots", res.shots);
		
		if(res.won)
		{
			winlooseText.text = "You Won !";
			
			// Counts are summed per reward type. Gold is assigned first, and silver and bronze are
			// added on top. For example, gold 5 and silver 3 of the same type show as one slot
			// with 8.
			int[] rewardsMax = new int[(int)ERewardType.REWARD_TYPES_COUNT];
			if(res.rewardGoldNum > 0)
			{
				rewardsMax[(int)res.rewardGoldType] = res.rewardGoldNum;
			}
			if(res.rewardSilverNum > 0)
			{
				rewardsMax[(int)res.rewardSilverType] += res.rewardSilverNum;
			}
			if(res.rewardBronzeNum > 0)
			{
				rewardsMax[(int)res.rewardBronzeType] += res.rewardBronzeNum;
			}
			
			if(reward1) reward1.transform.parent.gameObject.SetActive(false);
			if(reward2) reward2.transform.parent.gameObject.SetActive(false);
			if(reward3) reward3.transform.parent.gameObject.SetActive(false);
			
			int rc = 0;
			int rewardSum = 0;
			// Types are shown in enum order in the first free slot. Types with a zero count are
			// skipped, and a fourth nonzero type only logs an error.
			for(int i=0; i<rewardsMax.Length; i++)
			{
				if(rewardsMax[i] > 0)
				{
					rewardSum += rewardsMax[i];
					switch(rc)
					{
						case 0:
							reward1.transform.parent.gameObject.SetActive(true);
							reward1.material.mainTexture = IconsHelper.GetRewardIcon((ERewardType)i);
							reward1num.text = rewardsMax[i].ToString();
						break;
				
						case 1:
							reward2.transform.parent.gameObject.SetActive(true);
							reward2.material.mainTexture = IconsHelper.GetRewardIcon((ERewardType)i);
							reward2num.text = rewardsMax[i].ToString();
						break;
				
						case 2:
							reward3.transform.parent.gameObject.SetActive(true);
							reward3.material.mainTexture = IconsHelper.GetRewardIcon((ERewardType)i);
							reward3num.text = rewardsMax[i].ToString();
						break;
				
						default:
							Debug.LogError("number of rewards exceeded 3!");
						break;
					}
					rc++;
				}
			}
			
			// Claim appears only when there is something to collect. Otherwise the gained object
			// is shown and the button reads Continue.
			if(rewardSum > 0)
			{
				claimContinueText.text = "Claim";
				gained.SetActive(false);
			}
			else
			{
				claimContinueText.text = "Continue";
				gained.SetActive(true);
			}
		}
		else
		{
			winlooseText.text = "You Lost !";
			rewards.SetActive(false);
			claimContinueText.text = "Continue";
		}
		
		AnalGooglePlug.SendLevelsEndEvent(res.levelID, res.score);
		
	}
}
