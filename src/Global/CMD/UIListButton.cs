/*
 * Keeps a list button's item ID, its entry and its parent list item.
 */
using UnityEngine;

public class UIListButton : MonoBehaviour
{
	public UIItem parentItem;
	int itemID;
	UIItem item;
	
	public void SetID(int id)
	{
		itemID = id;
	}
	
	public void SetItem(UIItem listItem)
	{
		item = listItem;
	}
}
