/*
 * Stores what a UI item's click does: an action type, its target, second, level and option values,
 * and an owner transform. UIControl.RunAction reads these through the getters.
 */
using UnityEngine;

public class UIAction
{
	EMainActionType actionType;
	int targetID;
	int secondID;
	string levelType;
	int levelID;
	Transform owner;
	int optionID;
	
	public UIAction(EMainActionType type, int target = 0, int second = 0, string level = "", int levelNumber = 0, 
	                Transform ownerTransform = null, string methodName = "", int option = -1, object parameter = null)
	{
		actionType = type;
		targetID = target;
		secondID = second;
		levelType = level;
		levelID = levelNumber;
		owner = ownerTransform;
		// optionID defaults to -1, which RunAction reads as "open no shop group" for OpenShop.
		optionID = option;
	}
	
	public EMainActionType GetActionType()
	{
		return actionType;
	}
	
	public int GetTargetID()
	{
		return targetID;
	}
	
	public int GetSecondID()
	{
		return secondID;
	}
	
	public string GetLevelType()
	{
		return levelType;
	}
	
	public int GetLevelID()
	{
		return levelID;
	}
	
	public Transform GetOwner()
	{
		return owner;
	}
	
	public int GetOptionID()
	{
		return optionID;
	}
}
