/*
 * Holds references to the UI items that make up one level's panel. These are three trophy slots, a
 * background image, a trophy, the play, water and VIP buttons, the VIP text, and the name, timer
 * and XP labels. Fields are filled through setters and read through getters, and each stays null
 * until it is set.
 */
using UnityEngine;

public class UIInfoLevel
{
	/// <summary>
	/// Only indexes 0 to 2 exist, so SetTrophies or GetTrophies with any other n throws
	/// IndexOutOfRangeException.
	/// </summary>
	private UIItem[] trophies = new UIItem[3];
	private UIItem bcgImageItem;
	private UIItem trophy;
	private UIItem levelButtonPlay;
	private UIItem levelButtonWater;
	private UIItem levelButtonVipCard;
	private UIItem levelButtonVipText;
	private UIItem levelInfoName;
	private UIItem levelInfoTimer;
	private UIItem levelInfoXP;

	public void SetTrophies(UIItem item, int n)
	{
		trophies[n] = item;
	}

	public UIItem GetTrophies(int n)
	{
		return trophies[n];
	}

	public void SetBCGImageItem(UIItem item)
	{
		bcgImageItem = item;
	}

	public UIItem GetBCGImageItem()
	{
		return bcgImageItem;
	}

	public void SetTrophy(UIItem item)
	{
		trophy = item;
	}

	public UIItem GetTrophy()
	{
		return trophy;
	}

	public void SetLevelButtonPlay(UIItem item)
	{
		levelButtonPlay = item;
	}

	public UIItem GetLevelButtonPlay()
	{
		return levelButtonPlay;
	}

	public void SetLevelButtonLockWater(UIItem item)
	{
		// SetLevelButtonLockWater fills the field that GetLevelButtonWater returns.
		levelButtonWater = item;
	}

	public UIItem GetLevelButtonWater()
	{
		return levelButtonWater;
	}

	public void SetLevelButtonLockVip(UIItem item)
	{
		// SetLevelButtonLockVip fills the field that GetLevelButtonVipCard returns.
		levelButtonVipCard = item;
	}

	public UIItem GetLevelButtonVipCard()
	{
		return levelButtonVipCard;
	}

	public void SetLevelButtonVIpText(UIItem item)
	{
		levelButtonVipText = item;
	}

	public UIItem GetLevelButtonVipText()
	{
		return levelButtonVipText;
	}

	public void SetLevelInfoName(UIItem item)
	{
		levelInfoName = item;
	}

	public void SetLevelInfoTimer(UIItem item)
	{
		levelInfoTimer = item;
	}

	public UIItem GetLevelInfoTimer()
	{
		return levelInfoTimer;
	}

	public void SetLevelInfoXP(UIItem item)
	{
		levelInfoXP = item;
	}

	public UIItem GetLevelInfoXP()
	{
		return levelInfoXP;
	}
}
