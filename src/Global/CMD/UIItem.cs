/*
 * Describes one node of a data-driven UI tree. It holds the parent and root IDs, visibility,
 * snapping, screen position and size, texture, layout, border, text, click action and list
 * settings. The constructor takes the layout data. The scene object, root ID, list size and
 * position and the child items are filled in later through the setters. Other code reads an item's
 * transform, action and list data through the getters, as UIControl and UIListControl do.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIItem
{
	public int ID;
	public string thisItemName;
	public int posFromID;
	public bool forceDestroy;
	
	/// <summary>
	/// SetChild appends in call order and doesn't check for duplicates.
	/// </summary>
	public List<UIItem> children = new List<UIItem>();
	
	#region list
	/// <summary>
	/// For a list, listObjects are the scrolled entries, and listLastPosition is where the last
	/// entry sits. UIListControl adds the last entry's size to it to measure the content.
	/// </summary>
	public List<UIItem> listObjects = new List<UIItem>();
	public List<float> listPositions = new List<float>();
	public Vector3 listLastPosition;
	#endregion
	
	int parentID;
	/// <summary>
	/// Stays 0 until SetRootID is called.
	/// </summary>
	int rootID;
	bool visible;
	int turnOffID;
	EsnapType snapToParent;
	EsnapType snapToSelf;
	Vector3 screenPosition;
	Vector2 size;
	string sizeString;
	int margin;
	bool encapsulate;
	string textureName;
	Texture2D texture;
	ETextureStyle textureStyle;
	ELayuotChildren childrenLayout;
	UIBorder border;
	UITextItem text;
	UIAction action;
	EActionType newAction = EActionType.none;
	bool isList;
	ElistType listType;
	float listSize;
	/// <summary>
	/// UIListControl divides listPosition by 1000 to pick its listHolder camera, so 2500 selects
	/// listHolder 2.
	/// </summary>
	float listPosition;
	/// <summary>
	/// Null until SetTransform runs, so GetTransform returns null before the scene object exists.
	/// </summary>
	Transform itemTransform;
	
	public UIItem(int id, string itemName, int parent, bool isVisible, int turnOff, EsnapType snapParent, EsnapType snapSelf, 
	              Vector3 screenPos, int positionFromID, Vector2 itemSize, string itemSizeString = "", int itemMargin = 0, 
	              bool encapsulateChildren = false, string itemTextureName = null, Texture2D itemTexture = null, 
	              ETextureStyle itemTextureStyle = ETextureStyle.none, ELayuotChildren layoutChildren = ELayuotChildren.none, 
	              UIBorder itemBorder = null, UITextItem itemText = null, UIAction itemAction = null, UIAction[] itemActions = null, 
	              bool list = false, ElistType itemListType = ElistType.vertical, bool destroyOnLoad = false)
	{
		ID = id;
		// Null names, size strings and texture names become empty strings, so GetSizeInString and
		// GetTextureName never return null.
		thisItemName = itemName ?? string.Empty;
		parentID = parent;
		visible = isVisible;
		turnOffID = turnOff;
		snapToParent = snapParent;
		snapToSelf = snapSelf;
		screenPosition = screenPos;
		posFromID = positionFromID;
		size = itemSize;
		sizeString = itemSizeString ?? string.Empty;
		margin = itemMargin;
		encapsulate = encapsulateChildren;
		textureName = itemTextureName ?? string.Empty;
		texture = itemTexture;
		textureStyle = itemTextureStyle;
		childrenLayout = layoutChildren;
		border = itemBorder;
		text = itemText;
		action = itemAction;
		isList = list;
		listType = itemListType;
		forceDestroy = destroyOnLoad;
	}
	
	#region get
	public int GetID()
	{
		return ID;
	}
	
	public Transform GetTransform()
	{
		return itemTransform;
	}
	
	public Vector2 GetSize()
	{
		return size;
	}
	
	public string GetSizeInString()
	{
		return sizeString;
	}
	
	public Vector3 GetScreenPosition()
	{
		return screenPosition;
	}
	
	public int GetMargin()
	{
		return margin;
	}
	
	public int GetParentID()
	{
		return parentID;
	}
	
	public int GetRootID()
	{
		return rootID;
	}
	
	public EsnapType GetSnapToParent()
	{
		return snapToParent;
	}
	
	public EsnapType GetSnapToSelf()
	{
		return snapToSelf;
	}
	
	public Texture2D GetTexture2D()
	{
		return texture;
	}
	
	public string GetTextureName()
	{
		return textureName;
	}
	
	public ETextureStyle GetTextureStyle()
	{
		return textureStyle;
	}
	
	public ELayuotChildren GetLayoutChildrenType()
	{
		return childrenLayout;
	}
	
	public bool GetEncapsulation()
	{
		return encapsulate;
	}
	
	public bool GetVisibility()
	{
		return visible;
	}
	
	public int GetTurnOff()
	{
		return turnOffID;
	}
	
	public UIBorder GetBorder()
	{
		return border;
	}
	
	public UITextItem GetText()
	{
		return text;
	}
	
	public UIAction GetAction()
	{
		return action;
	}
	
	public EActionType GetNewAction()
	{
		return newAction;
	}
	
	public bool GetListInfo()
	{
		return isList;
	}
	
	public ElistType GetListType()
	{
		return listType;
	}
	
	public float GetListSize()
	{
		return listSize;
	}
	
	public float GetListPosition()
	{
		return listPosition;
	}
	#endregion
	
	#region set
	public void SetTransform(Transform t)
	{
		itemTransform = t;
	}
	
	public void SetSize(Vector2 s)
	{
		size = s;
	}
	
	public void SetScreenPosition(Vector3 p)
	{
		screenPosition = p;
	}
	
	public void SetRootID(int id)
	{
		rootID = id;
	}
	
	public void SetTexture(Texture2D t)
	{
		texture = t;
	}
	
	public void SetChild(UIItem child)
	{
		children.Add(child);
	}
	
	public void SetListSize(float s)
	{
		listSize = s;
	}
	
	public void SetListPosition(float p)
	{
		listPosition = p;
	}
	#endregion
}
