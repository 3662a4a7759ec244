/*
 * Groups the UI pieces of one category: a list of per-level UI sets, an optional UI set of its
 * own, the category number and the IDs of its buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInfoCategory
{
	/// <summary>
	/// GetSubItems returns this list itself, so changes made by callers show up here.
	/// </summary>
	private List<UIInfoLevel> subItems = new List<UIInfoLevel>();
	private UIInfoLevel thisUIItem;
	private int categoryNumber;
	private int buttonTargetID;
	private int buttonItemID;
	private int buttonBCGItemID;

	public UIInfoCategory(int number, bool makeUIItem)
	{
		categoryNumber = number;
		// Without makeUIItem, GetThisUIItem returns null.
		if (makeUIItem)
		{
			thisUIItem = new UIInfoLevel();
		}
	}

	public List<UIInfoLevel> GetSubItems()
	{
		return subItems;
	}

	public UIInfoLevel GetThisUIItem()
	{
		return thisUIItem;
	}

	public void SetButtonTargetID(int id)
	{
		buttonTargetID = id;
	}

	public int GetButtonTargetID()
	{
		return buttonTargetID;
	}

	public void SetCategoryNumber(int n)
	{
		categoryNumber = n;
	}

	public int GetCategoryNumber()
	{
		return categoryNumber;
	}

	public void SetButtonItem(int id)
	{
		buttonItemID = id;
	}

	public void SetButtonBCGItem(int id)
	{
		buttonBCGItemID = id;
	}
}
