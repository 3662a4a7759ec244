/*
 * Builds screen-space UI panels as textured quads seen by an orthographic camera, and keeps a
 * registry of them by ID and by name. CreateUIItem is the single entry point: it instantiates a
 * plane prefab, then runs a fixed pipeline of steps that resolve size, margin, parent offset and
 * snapping in screen pixels, apply texture, scale and registration, convert to a world position,
 * parent the transform, re-lay out siblings, and add border, text, list camera and button
 * components. Every step after registration looks parents up through uiItemsDict, so a parent must
 * be created before its children for any parent-relative behaviour. The controller is a lazily
 * created singleton that persists across scene loads, and so do the top-level panels it builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIItemsController:MonoBehaviour
{
	/// <summary>
	/// Backing field for Instance; only the Instance getter assigns it.
	/// </summary>
	static UIItemsController _instance;
	/// <summary>
	/// Camera used by MoveToPosition for screen-to-world conversion; PrepareUICamera instantiates
	/// it from a prefab when it is not already set.
	/// </summary>
	public Camera uiCamera;
	public Vector2 screenSize;
	/// <summary>
	/// Number of list cameras created by AdjustForList2; it sets their depth and their z band of
	/// 1000 units per camera.
	/// </summary>
	public int camerasCount;
	
			
	#region public collections
	
	/// <summary>
	/// Incremented once at the start of every CreateUIItem call.
	/// </summary>
	public int currentID;
	/// <summary>
	/// ID of the first item ever registered; -1 means nothing has been registered yet, and
	/// AddToCollection only sets it while it is still -1.
	/// </summary>
	public int activeItemID =-1;
	/// <summary>
	/// Registry of every created item by ID. An item whose parent ID is not a key here is treated
	/// as top-level by every parent-relative step.
	/// </summary>
	public Dictionary<int,UIItem> uiItemsDict = new Dictionary<int, UIItem>();
	/// <summary>
	/// Maps item names to IDs. The first item registered under a name keeps it.
	/// </summary>
	public Dictionary<string,int> uiItemsNames = new Dictionary<string,int>();

	#endregion
	
	#region singleton pattern

	/// <summary>
	/// Any access creates the controller on a new GameObject, named and marked to survive scene
	/// loads, if it does not exist yet.
	/// </summary>
	public static UIItemsController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (new GameObject()).AddComponent<UIItemsController>();
                _instance.name = "UIItemsController";
 				_instance.DontDestroy();
			}
			return _instance;
		}
	}
	#endregion	
	
	/// <summary>
	/// Keeps the given transform's GameObject alive across scene loads, or the controller's own
	/// GameObject when no transform is passed.
	/// </summary>
	void DontDestroy(Transform t= null){
		if(t != null)
			DontDestroyOnLoad(t.gameObject);
		else
			DontDestroyOnLoad(transform.gameObject);	
	}
	
	/// <summary>
	/// Instances are obtained only through AddComponent in Instance.
	/// </summary>
	private UIItemsController() {}
	
	#region create camera
	/// <summary>
	/// Creates the UI camera once under a "camerasHolder" child, but resets orthographicSize on
	/// every call. Half the screen height makes one world unit equal one pixel. For example,
	/// Screen.height 768 gives size 384, so the view is 768 units tall. The division is integer
	/// division, so a height of 767 gives 383.
	/// </summary>
	void PrepareUICamera()
	{
		if(!uiCamera)
		{
			GameObject camHolder = new GameObject("camerasHolder");
			GameObject uiCameraGo = Instantiate(Resources.Load("prefabs/panelsCamera",typeof(GameObject))) as GameObject;
			camHolder.transform.parent = transform;
			uiCameraGo.transform.parent = camHolder.transform;			
			uiCamera = uiCameraGo.GetComponent(typeof(Camera)) as Camera;
		}
		uiCamera.orthographicSize = Mathf.FloorToInt(Screen.height/2);
	}
	#endregion
	
	#region existing item manipulation
	/// <summary>
	/// Replaces the item stored under an existing ID. An unknown ID is ignored, and the name map is
	/// left unchanged.
	/// </summary>
	public void SwapUIItem(int ID, UIItem item)
	{
		if(uiItemsDict.ContainsKey(ID))
		{
			uiItemsDict[ID] = item;
		}
	}
	
	/// <summary>
	/// Returns null and logs a warning when the ID is not registered.
	/// </summary>
	public UIItem GetUIItem(int ID)
	{
		if(uiItemsDict.ContainsKey(ID))
		{
			return uiItemsDict[ID];
		}
		else
		{
			Debug.LogWarning("NO ID("+ID+") in UI dictionary!");
			return null;
		}
	}
	
	/// <summary>
	/// Returns null silently for an unknown name. It also returns null, with a warning, when the
	/// name maps to an ID that is no longer in uiItemsDict.
	/// </summary>
	public UIItem GetUIItem(string iName)
	{
		if(uiItemsNames.ContainsKey(iName))
		{
			int ID = uiItemsNames[iName];
			if(uiItemsDict.ContainsKey(ID))
			{
				return uiItemsDict[ID];
			}
			else
			{
				Debug.LogWarning("NO ID("+ID+") in UI dictionary!");
			}
		}
		return null;
	}
	#endregion
	#region create new item!
	/// <summary>
	/// Builds a slash-separated path from this transform up to the root, child first, such as
	/// "child/parent/root".
	/// </summary>
	string GetParents(Transform t)
	{
		string s = "";
		s += t.name;
		if(t.parent != null)
		{
			s+="/"+GetParents(t.parent);			
		}
		return s;
	}
	/// <summary>
	/// The order of these steps matters. Size and margin are resolved before snapping because
	/// snapping uses the final size. SetActualSize runs after SetTextureOptions, so size changes
	/// made by texture styles reach the scale. AddToCollection runs before SetChildrenSnapLayout,
	/// so the new item is already among its parent's children. MoveToPosition sets localPosition
	/// before SetParentTransform, while the transform still has no parent. Returns the item's ID.
	/// </summary>
	public int CreateUIItem(UIItem newItem)
	{
		currentID++;
		
		PrepareUICamera();
		CreateUIGameObject(newItem);
		
		SaveItemName(newItem);
		ConvertStringSize(newItem);
		AdjustForMargin(newItem);
		AdjustForParentPosition(newItem);
		AdjustForSnapToParent(newItem);
		AdjustForSnapToSelf(newItem);
		
		SetTexture(newItem);
		SetTextureOptions(newItem);
		
		SetActualSize(newItem);

        AddToCollection(newItem);
			
		MoveToPosition(newItem);			
				
		SetParentTransform(newItem);
		SetChildrenSnapLayout(newItem);
		
		EncapsulateChildren(newItem);	
		SetVisibility(newItem);
		
		ApplyBorder(newItem);		
		AddText(newItem);
		TurnOffPanel(newItem);
		AdjustForList2(newItem);
		SetActions(newItem);
		
		// Top-level panels persist across scene loads unless the item asks to be destroyed with
		// the scene.
		if(newItem.GetTransform().parent == null && !newItem.forceDestroy)
			DontDestroy(newItem.GetTransform());		

		// A hidden panel with no action only serves as a container, so its renderer and mesh
		// filter are removed. SetVisibility has already disabled the renderer.
		if(!newItem.GetVisibility() && newItem.GetAction() == null && newItem.GetTransform().renderer != null)
		{
		
			Destroy(newItem.GetTransform().renderer);
			MeshFilter mf = newItem.GetTransform().GetComponent<MeshFilter>();
			Destroy(mf);
		}
		return newItem.GetID();
	}	

	/// <summary>
	/// Each panel is an instance of the plane prefab on the "panels" layer, named "panel " followed
	/// by its ID.
	/// </summary>
	void CreateUIGameObject(UIItem newItem)
	{
		GameObject cGO = Instantiate(Resources.Load("prefabs/basePlane3",typeof(GameObject))) as GameObject;
		cGO.layer = LayerMask.NameToLayer("panels");
		newItem.SetTransform(cGO.transform);
		cGO.transform.name = "panel "+newItem.GetID();
	}
	
	/// <summary>
	/// Items with an empty name are not registered by name. A name that is already taken keeps its
	/// earlier ID.
	/// </summary>
	void SaveItemName(UIItem newItem)
	{
		if(newItem.thisItemName.Length == 0)
			return;
		if(!uiItemsNames.ContainsKey(newItem.thisItemName))
		{
			uiItemsNames[newItem.thisItemName]= newItem.GetID();			
		}
	}
	/// <summary>
	/// Parses a "width,height" string in which each part is either pixels or a percentage.
	/// Percentages are taken of the parent's size; of the screen when the parent is not registered;
	/// or of the item's own size when the parent ID is -1. For example, a parent of 800x600 and the
	/// string "50%, 100" give 400x100. Spaces are stripped, the string must contain two
	/// comma-separated parts, and an empty string keeps GetSize unchanged.
	/// </summary>
	void ConvertStringSize(UIItem newItem)
	{
		
		Vector2 newItemSize = newItem.GetSize();
	
		string strSize = newItem.GetSizeInString();
		
		Vector2 parentSize = new Vector2();
		UIItem parentItem = null;			
		if(uiItemsDict.ContainsKey(newItem.GetParentID()))
		{
			parentItem = uiItemsDict[newItem.GetParentID()];
			parentSize = parentItem.GetSize();
		}
		else
		{
			parentSize = new Vector2(Screen.width,Screen.height);
			if(newItem.GetParentID()==-1)
				parentSize = newItem.GetSize();
		}		

		if(strSize != string.Empty)
		{
			
			string[] tempStr = strSize.Replace(" ",string.Empty).Split (',');
			
			if(tempStr[0].Contains("%"))
			{
				tempStr[0] = tempStr[0].Replace("%",string.Empty);
				newItemSize.x = (parentSize.x) /100 * float.Parse(tempStr[0]);
			}
			else
				newItemSize.x = float.Parse(tempStr[0]);
			

			if(tempStr[1].Contains("%"))
			{
				tempStr[1] = tempStr[1].Replace("%",string.Empty);
				newItemSize.y = parentSize.y /100  * float.Parse(tempStr[1]);
			}
			else
				newItemSize.y = float.Parse(tempStr[1]);		
		}	
		
		newItem.SetSize(newItemSize);
	}
	
	/// <summary>
	/// The margin m is removed from both sides and the position is pushed inward. For example, size
	/// 100x50 at (10,20) with m=5 becomes 90x40 at (15,25). The z value is untouched.
	/// </summary>
	void AdjustForMargin(UIItem newItem)
	{
		float itemMargin = newItem.GetMargin();
		Vector2 itemSize = newItem.GetSize();
		Vector3 itemPos = newItem.GetScreenPosition();
		newItem.SetSize(new Vector2(itemSize.x-(itemMargin+itemMargin),itemSize.y-(itemMargin+itemMargin)));		
		newItem.SetScreenPosition(new Vector3(itemPos.x+itemMargin,itemPos.y+itemMargin,itemPos.z));
	}
	
	/// <summary>
	/// Turns the item's position into an absolute one by adding the x and y of its parent's screen
	/// position. A non-zero posFromID that is registered replaces the parent as the anchor. Parent
	/// z is not added.
	/// </summary>
	void AdjustForParentPosition(UIItem newItem)
	{		
		Vector3 newItemPos = newItem.GetScreenPosition();
		Vector3 parentPos = new Vector3();	
		
		if(uiItemsDict.ContainsKey(newItem.GetParentID()))
		{
			parentPos = uiItemsDict[newItem.GetParentID()].GetScreenPosition();
		}	
		if(newItem.posFromID != 0)
		{
			if(uiItemsDict.ContainsKey(newItem.posFromID))
			{
				parentPos = uiItemsDict[newItem.posFromID].GetScreenPosition();
			}
		}
		newItemPos.x += parentPos.x;
		newItemPos.y += parentPos.y;		
		newItem.SetScreenPosition(newItemPos);
	}
	
	/// <summary>
	/// Moves the item's origin to one of nine anchor points of the reference rectangle: the
	/// posFromID item, the parent, or the screen. Screen y grows downward, so the lower anchors add
	/// the full height. The posFromID branch indexes uiItemsDict directly, so that ID must be
	/// registered. For example, middleCenter in an 800x600 parent adds (400,300).
	/// </summary>
	void AdjustForSnapToParent(UIItem newItem)
	{
		Vector2 ParentSize = new Vector2();
		Vector3 newItemPos = newItem.GetScreenPosition();		
		int parentID = newItem.GetParentID();
		
		if(newItem.posFromID != 0)
		{
			parentID =newItem.posFromID;
			ParentSize = uiItemsDict[parentID].GetSize();
		}
		else if(uiItemsDict.ContainsKey(parentID))
		{
			ParentSize = uiItemsDict[parentID].GetSize();
		}
		else 
		{
			ParentSize.x = Screen.width;
			ParentSize.y = Screen.height;
		}
			
		switch(newItem.GetSnapToParent())
		{
		case EsnapType.upperLeft:break;
		case EsnapType.upperCenter:
			newItemPos.x +=ParentSize.x/2;
			break;
		case EsnapType.upperRight:
			newItemPos.x +=ParentSize.x;
			break;
		case EsnapType.middleLeft:
			newItemPos.y +=ParentSize.y/2;
			break;
		case EsnapType.middleCenter:
			newItemPos.x +=ParentSize.x/2;
			newItemPos.y +=ParentSize.y/2;
			break;
		case EsnapType.middleRight:
			newItemPos.x +=ParentSize.x;
			newItemPos.y +=ParentSize.y/2;
			break;
		case EsnapType.lowerLeft:
			newItemPos.y +=ParentSize.y;
			break;
		case EsnapType.lowerCenter:
			newItemPos.x +=ParentSize.x/2;
			newItemPos.y +=ParentSize.y;
			break;		
		case EsnapType.lowerRight:
			newItemPos.x +=ParentSize.x;
			newItemPos.y +=ParentSize.y;
			break;			
		}
		
		newItem.SetScreenPosition(newItemPos);
	}
	/// <summary>
	/// Shifts the item by its own size so that its chosen point sits on the anchor. Combined with
	/// AdjustForSnapToParent, a 200x100 item with both snaps set to middleCenter in an 800x600
	/// parent at (0,0) ends at (300,250), which centres it.
	/// </summary>
	void AdjustForSnapToSelf(UIItem newItem)
	{
		Vector3 newItemPos = newItem.GetScreenPosition();		
		Vector2 itemSize = newItem.GetSize();
		switch(newItem.GetSnapToSelf())
		{
		case EsnapType.upperLeft:break;
		case EsnapType.upperCenter:
			newItemPos.x -=itemSize.x/2;
			break;
		case EsnapType.upperRight:
			newItemPos.x -=itemSize.x;
			break;
		case EsnapType.middleLeft:
			newItemPos.y -=itemSize.y/2;
			break;
		case EsnapType.middleCenter:
			newItemPos.x -=itemSize.x/2;
			newItemPos.y -=itemSize.y/2;
			break;
		case EsnapType.middleRight:
			newItemPos.x -=itemSize.x;
			newItemPos.y -=itemSize.y/2;
			break;
		case EsnapType.lowerLeft:
			newItemPos.y -=itemSize.y;
			break;
		case EsnapType.lowerCenter:
			newItemPos.x -=itemSize.x/2;
			newItemPos.y -=itemSize.y;
			break;		
		case EsnapType.lowerRight:
			newItemPos.x -=itemSize.x;
			newItemPos.y -=itemSize.y;
			break;			
		}
		newItem.SetScreenPosition(newItemPos);
	}
	
	/// <summary>
	/// Sets the quad's x and y scale to the item's pixel size. With asChild, the transform is
	/// detached first, so the scale is applied in world terms. Reassigning the parent then keeps
	/// that world scale, so the parent's own scale does not distort it.
	/// </summary>
	void SetActualSize(UIItem newItem, bool asChild =false)
	{
		Vector2 newScale = newItem.GetSize();
		
		if(!asChild)
		{
			newItem.GetTransform().localScale = new Vector3(newScale.x,newScale.y,1.0f);
		}
		else
		{
			Transform moddedParent = newItem.GetTransform().parent;
			newItem.GetTransform().parent = null;
			
			newItem.GetTransform().localScale = new Vector3(newScale.x,newScale.y,1.0f);	
			newItem.GetTransform().parent = moddedParent;			
		}
	}

	/// <summary>
	/// Converts a top-down screen pixel position to a world position through uiCamera. For example,
	/// with Screen.height 768, y 100 becomes 668 before conversion. With asChild, the transform is
	/// detached so localPosition acts as a world position, its current z is kept, and it is then
	/// reattached with its world placement preserved.
	/// </summary>
	void MoveToPosition(UIItem newItem, bool asChild=false)
	{							
		Vector3 newScreenPosition = newItem.GetScreenPosition();
			
		newScreenPosition.y = Screen.height -newScreenPosition.y;		
		Vector3 newPosition = uiCamera.ScreenToWorldPoint(newScreenPosition);		
		
		// When the graphics device version string contains "Direct", the world position is shifted
		// by half a unit, which is half a pixel at this camera size, in x and y.
		string dxVersion = SystemInfo.graphicsDeviceVersion;
		
		if(dxVersion.Contains("Direct"))
		{
			newPosition.x +=0.5f;
			newPosition.y +=0.5f;
		}
		
		newPosition.z*=-1;
		
		if(asChild)
		{			
			Transform moddedParent = newItem.GetTransform().parent;
			newItem.GetTransform().parent = null;			
			newPosition.z =  newItem.GetTransform().localPosition.z;
			newItem.GetTransform().localPosition = newPosition;
			newItem.GetTransform().parent = moddedParent;
		}
		else
		{
			// Top-level placement adds a z value taken from the parent's position, transformed
			// through the controller's transform. The transform has no parent yet, so
			// localPosition is in world space here.
			if(uiItemsDict.ContainsKey(newItem.GetParentID()))
			{
				newPosition.z+=base.transform.TransformPoint(uiItemsDict[newItem.GetParentID()].GetTransform().position).z;
			}		
			newItem.GetTransform().localPosition = newPosition;
		}
	}
	
	/// <summary>
	/// A child is appended to its parent's children and inherits the parent's root ID; a top-level
	/// item is its own root. Registration overwrites any item already stored under the same ID.
	/// </summary>
	void AddToCollection(UIItem newItem)
	{
		if(uiItemsDict.ContainsKey(newItem.GetParentID()))
		{
			uiItemsDict[newItem.GetParentID()].SetChild(newItem);
			newItem.SetRootID(uiItemsDict[newItem.GetParentID()].GetRootID());
		}
		else
		{
			newItem.SetRootID(newItem.GetID());
		}	
		uiItemsDict[newItem.ID] = newItem;
		if(activeItemID ==-1)
		{
			activeItemID = newItem.GetID();
		}
	}
	
	/// <summary>
	/// Runs after MoveToPosition, so setting the parent keeps the world position already computed.
	/// </summary>
	void SetParentTransform(UIItem newItem)
	{
		if(uiItemsDict.ContainsKey(newItem.GetParentID()))
		{
			newItem.GetTransform().parent = uiItemsDict[newItem.GetParentID()].GetTransform();
		}
	}
	/// <summary>
	/// When the parent encapsulates its children and this child's height plus both margins is below
	/// the parent's height, the parent's height becomes child height + 2×child margin + parent
	/// margin. For example, a child of 40 with margin 5 in a parent with margin 10 gives 60. The
	/// children are detached while the parent is rescaled so that the new scale does not stretch
	/// them, then reattached. The texture mapping is then recomputed for the new size. The int cast
	/// truncates fractional heights.
	/// </summary>
	void EncapsulateChildren(UIItem newItem)
	{
		UIItem parentItem = null;
		if(uiItemsDict.ContainsKey(newItem.GetParentID()))
		{
			if(uiItemsDict[newItem.GetParentID()].GetEncapsulation())
			{
				parentItem = uiItemsDict[newItem.GetParentID()];

				float newitemHeight = newItem.GetSize().y +(newItem.GetMargin()*2);
				if(newitemHeight < parentItem.GetSize().y)
				{
					int newParentHeight = (int)newItem.GetSize().y +(newItem.GetMargin()*2);
					Vector2 parentSize = parentItem.GetSize();
					parentSize.y = newParentHeight + parentItem.GetMargin();
					parentItem.SetSize(parentSize);
					
					List<Transform> childrenList = new List<Transform>();
					foreach(Transform child in parentItem.GetTransform())
					{
						childrenList.Add(child);
					}
					parentItem.GetTransform().DetachChildren();
					SetActualSize(parentItem,true);
					
					foreach(Transform child in childrenList)
					{
						child.parent = parentItem.GetTransform();						
					}		
					
					SetTextureOptions(parentItem);							
				}
			}
		}
	}
	#region texturing
	/// <summary>
	/// An explicit Texture2D takes priority; otherwise the texture named "textures/&lt;name&gt;" is
	/// loaded from Resources and stored back on the item. When neither yields a texture, the
	/// material keeps the prefab's texture.
	/// </summary>
	void SetTexture(UIItem newItem)
	{
		Texture2D tex = null;
		if(newItem.GetTexture2D() != null)
		{
			tex = newItem.GetTexture2D();
		}
		else if(newItem.GetTextureName() != string.Empty)
		{
			tex = Resources.Load("textures/"+newItem.GetTextureName(),typeof(Texture2D)) as Texture2D;
		}
		if(tex!=null)
		{
			newItem.GetTransform().renderer.material.mainTexture = tex;			
			newItem.SetTexture(tex);
		}		
	}

	/// <summary>
	/// Reads the width and height of the material's current main texture, so the renderer must have
	/// a texture. Depending on the style, it sets the texture scale and offset, or changes the
	/// item's size to match the texture.
	/// </summary>
	void SetTextureOptions(UIItem newItem)
	{
		Vector2 textureRepeat = new Vector2(1.0f,1.0f);
		Vector2 textureOffset = new Vector2(0.0f,0.0f);
		
		Vector2 tiling = new Vector2(1.0f,1.0f);
		int imgHeigth = newItem.GetTransform().renderer.material.mainTexture.height;
		int imgWidth = newItem.GetTransform().renderer.material.mainTexture.width;
		
		float scaleX=1.0f;
		float scaleY=1.0f;
		float sizeRatio;
		
		
		Transform itemTransform = newItem.GetTransform();
		Vector2 textureSize =new Vector2(itemTransform.renderer.material.mainTexture.width,itemTransform.renderer.material.mainTexture.height);
		Vector2 textureScale = itemTransform.renderer.material.mainTextureScale;
		
		switch(newItem.GetTextureStyle())
		{		
		case ETextureStyle.v2_retainAspectRatio:
			// The y scale is the texture aspect ratio divided by the item aspect ratio. For
			// example, a 256x128 texture on a 200x200 item gives y = 2.
			textureScale = new Vector2(1.0f,textureSize.x/textureSize.y*(1/newItem.GetSize().x)/(1/newItem.GetSize().y));
			itemTransform.renderer.material.mainTextureScale = textureScale;
			break;
		case ETextureStyle.v2_retainAspectRatioCrop:
			scaleX=1.0f;
			// Cropping keeps the ratio at most 1 on each axis. A ratio of 2 gives scaleY 2, so
			// scaleX becomes 0.5 and scaleY is clamped to 1, which yields (0.5,1). A ratio of 0.5
			// gives (1,0.5).
			scaleY = textureSize.x/textureSize.y*(1/newItem.GetSize().x)/(1/newItem.GetSize().y);
			if(scaleY>1.0f)
			{
				scaleX = 1/scaleY;
			}
			else
			{
				scaleX = 1.0f;
			}
			scaleX = Mathf.Clamp(scaleX,-1,1);
			scaleY = Mathf.Clamp(scaleY,-1,1);
			textureScale = new Vector2(scaleX,scaleY);
			itemTransform.renderer.material.mainTextureScale = textureScale;
			break;	
			
		case ETextureStyle.v2_retainAspectRatioCropToCenter:
			scaleX=1.0f;
			scaleY = textureSize.x/textureSize.y*(1/newItem.GetSize().x)/(1/newItem.GetSize().y);
			
			// Same crop as above, with the crop window centred by offset = 0.5 − scale/2. For
			// example, a scale of (0.5,1) gives an offset of (0.25,0).
			if(scaleY>=1.0f)
			{
				scaleX = 1/scaleY;
			}
			else
			{
				scaleX = 1.0f;
			}
			scaleX = Mathf.Clamp(scaleX,-1,1);
			scaleY = Mathf.Clamp(scaleY,-1,1);
			textureScale = new Vector2(scaleX,scaleY);
			itemTransform.renderer.material.mainTextureScale = textureScale;
			itemTransform.renderer.material.mainTextureOffset = new Vector3(0.5f - textureScale.x/2,0.5f - textureScale.y/2);
			break;
	
		case ETextureStyle.tile:
			// 1 + (size − img)/img simplifies to size/img, which keeps texture pixels at one pixel
			// each. For example, a 512-wide item with a 128-wide texture repeats 4 times.
			tiling.x = 1.0f+ (1.0f/ imgWidth)  * (newItem.GetSize().x-imgWidth);
			tiling.y = 1.0f + (1.0f/imgHeigth) * (newItem.GetSize().y-imgHeigth);	
			newItem.GetTransform().renderer.material.mainTextureScale = tiling;
			break;
			
		case ETextureStyle.tileToFitParent:
			Vector2 parentSize;
			// The parent must be registered, because GetUIItem returns null otherwise. The item
			// first takes the parent's size, then tiles over it.
			parentSize = GetUIItem(newItem.GetParentID()).GetSize();
			
			newItem.SetSize(new Vector2(parentSize.x,parentSize.y));
			tiling.x = 1.0f+ (1.0f/ imgWidth)  * (newItem.GetSize().x-imgWidth);
			tiling.y = 1.0f + (1.0f/imgHeigth) * (newItem.GetSize().y-imgHeigth);	
			newItem.GetTransform().renderer.material.mainTextureScale = tiling;
			break;
		
		case ETextureStyle.tileX:
			tiling.x = 1.0f+ (1.0f/ imgWidth)  * (newItem.GetSize().x-imgWidth);
			tiling.y = 1.0f;
			newItem.GetTransform().renderer.material.mainTextureScale = tiling;
			break;
		
		// Resizes the item to the texture's aspect ratio. For a tall or square texture the item's
		// height is kept; otherwise its width is kept. For example, a 100x200 texture with item
		// height 300 gives width 150.
		case ETextureStyle.streachToRatio:
			if(imgHeigth >=imgWidth)
			{
				sizeRatio = 1.0f/imgHeigth *  newItem.GetSize().y;
				newItem.SetSize(new Vector2(imgWidth*sizeRatio,newItem.GetSize().y));
			}
			else
			{
				sizeRatio = 1.0f/imgWidth *  newItem.GetSize().x;
				newItem.SetSize(new Vector2(newItem.GetSize().x,imgHeigth *sizeRatio));
			}
			break;
		
		// Fits the texture inside the parent while keeping its aspect ratio, using the smaller of
		// the two scale factors. For example, a 400x200 texture in an 800x600 parent gives factors
		// 2 and 3, so the item becomes 800x400.
		case ETextureStyle.forceRatioStreachToFillParent:
			newItem.SetSize(new Vector2(imgWidth,imgHeigth));
			Vector2 currSize = GetUIItem(newItem.GetParentID()).GetSize();
			scaleX = currSize.x / newItem.GetSize().x;
			scaleY = currSize.y / newItem.GetSize().y;
			if(scaleX<=scaleY)
				newItem.SetSize(new Vector2(imgWidth*scaleX,imgHeigth*scaleX));
			else
				newItem.SetSize(new Vector2(imgWidth*scaleY,imgHeigth*scaleY));
			break;
			
			case ETextureStyle.autoFil:
			scaleX=1;
			scaleY=1;
			
			Debug.Log("texture size:"+imgWidth+","+imgHeigth+", item size: "+newItem.GetSize()+" scales: "+scaleX+","+scaleY);
			
			// The texture is fitted to the item's width and repeated vertically by its scaled
			// height over the item height. For example, a 100x200 texture on a 100x100 item gives
			// a y repeat of 2.
			float unitRatio = newItem.GetSize().x / imgWidth;
			float scaledHeight = imgHeigth * unitRatio;
			
			float heightRatio = scaledHeight / newItem.GetSize().y;
			
			textureRepeat.y *= heightRatio;
			
			newItem.GetTransform().renderer.material.mainTextureScale = textureRepeat;
			newItem.GetTransform().renderer.material.mainTextureOffset = textureOffset;
			
			break;
		case ETextureStyle.streachToNearestRatio:
			imgWidth = newItem.GetTransform().renderer.material.mainTexture.width;
			imgHeigth = newItem.GetTransform().renderer.material.mainTexture.height;
			
			// Shows a centred window of the texture at one texture pixel per item pixel. For
			// example, a 256-wide texture on a 128-wide item gives an offset of 0.25 and a tiling
			// of 0.5.
			textureOffset.x += (1.0f/imgWidth) * (imgWidth - newItem.GetSize().x)/2;
			textureOffset.y += (1.0f/imgHeigth) * (imgHeigth - newItem.GetSize().y)/2;
			
			tiling.x = 1.0f+ (1.0f/ imgWidth)  * (newItem.GetSize().x-imgWidth);
			tiling.y = 1.0f + (1.0f/imgHeigth) * (newItem.GetSize().y-imgHeigth);
			
			newItem.GetTransform().renderer.material.mainTextureOffset = textureOffset;
			newItem.GetTransform().renderer.material.mainTextureScale = tiling;
			break;
		case ETextureStyle.streachToFitRatio:
			imgWidth = newItem.GetTransform().renderer.material.mainTexture.width;
			imgHeigth = newItem.GetTransform().renderer.material.mainTexture.height;
			
			// item is bigger then texture on BOTH sides
			bool isItemBiggerThanTexture = false;
			
			// When the item exceeds the texture on both axes, one tiling axis is reduced by a
			// tenth of the other axis's relative excess. For example, a 300x400 item with a
			// 100x100 texture has x excess 200 < y excess 300, so tiling.x becomes 1 − 0.3 = 0.7.
			if(imgWidth < newItem.GetSize().x &
			imgHeigth < newItem.GetSize().y)
			{
				isItemBiggerThanTexture = true;
			}
			
			if(isItemBiggerThanTexture)
			{
				//scale down while maintaining aspect ratio
				if(newItem.GetSize().x - imgWidth < newItem.GetSize().y - imgHeigth)
				{
					tiling.x -= ((newItem.GetSize().y - imgHeigth)/imgHeigth)/10;
				}
				else
				{
					// scale down
					tiling.y -= ((newItem.GetSize().x - imgWidth)/imgWidth)/10;
				}
			}
			else
			{
				//scale up while maintaining aspect ratio
				if(newItem.GetSize().x > newItem.GetSize().y)
				{
					// The shorter side's tiling becomes short/long. For example, a 200x100 item
					// gets tiling.y 0.5 and offset.y −0.5.
					tiling.y = 1.0f - ((newItem.GetSize().x - newItem.GetSize().y)*100/newItem.GetSize().x)/100;
					textureOffset.y = -tiling.y;
				}
				else
				{
					tiling.x = 1.0f - ((newItem.GetSize().y - newItem.GetSize().x)*100/newItem.GetSize().y)/100;
					textureOffset.x = -tiling.x;
				}
			}
			newItem.GetTransform().renderer.material.mainTextureOffset = textureOffset;
			newItem.GetTransform().renderer.material.mainTextureScale = tiling;
			break;		
		}
		
	}
	
	#endregion
	/// <summary>
	/// Repositions every child of the parent, not just the new one, according to the parent's
	/// layout type. It returns early for unregistered parents and for a layout of none. Child
	/// positions are in absolute screen pixels starting from the parent's position.
	/// </summary>
	void SetChildrenSnapLayout(UIItem newItem)
	{
		ELayuotChildren parentLayoutType = ELayuotChildren.none;		
		UIItem parentItem = null;		
		if(uiItemsDict.ContainsKey(newItem.GetParentID()))
		{
			parentItem = uiItemsDict[newItem.GetParentID()];
			parentLayoutType = parentItem.GetLayoutChildrenType();
			if(parentLayoutType == ELayuotChildren.none)
				return;
		}
		else
			return;
		
		
		int itemMargin = newItem.GetMargin();
		Vector3 parentPos = parentItem.GetScreenPosition();
		Vector2 parentSize = parentItem.GetSize();
		
		Vector3 newItemPos = newItem.GetScreenPosition();		
			
		float childrenSize = 0;
		int childrenStaticSize = 0;
		int childemSeperator =0;
		
				
		switch(parentLayoutType)
		{
		case ELayuotChildren.leftHorizontal:
			// Children are packed left to right, starting at the new item's margin and advancing
			// by each child's width plus its margin.
			newItemPos.x = parentPos.x +itemMargin;
			break;
			case ELayuotChildren.centerHorizontal:
			foreach(UIItem cItem in parentItem.children)
			{
				childrenStaticSize += (int)cItem.GetSize().x;
			}
			// Centred layout splits the leftover width into count+1 equal gaps. For example, a
			// 500-wide parent with two 100-wide children gets gaps of 100, so the children sit at
			// x 100 and 300 relative to the parent.
			childemSeperator = (int)((parentSize.x-childrenStaticSize)/(parentItem.children.Count+1));
			break;
			case ELayuotChildren.rightHorizontal:
			// Children are packed left to right so that the last one ends at the parent's right
			// edge. For example, a parent at x 0 with width 500 and children 100 and 150 starts at
			// 250, putting them at 250 and 350.
			newItemPos.x =  parentPos.x +parentSize.x;
			foreach(UIItem cItem in parentItem.children)
			{
				childrenSize += cItem.GetSize().x;
			}
			newItemPos.x -=childrenSize;		
			break;
		case ELayuotChildren.upVertical:
			// Vertical counterpart of leftHorizontal, stacking children downward from the new
			// item's margin.
			newItemPos.y = parentPos.y + itemMargin;
			break;
			case ELayuotChildren.centerVertical:
			foreach(UIItem cItem in parentItem.children)
			{
				childrenStaticSize += (int)cItem.GetSize().y;
			}
			childemSeperator = (int)((parentSize.y-childrenStaticSize)/(parentItem.children.Count+1));
			
			break;
		case ELayuotChildren.downVertical:
			// Vertical counterpart of rightHorizontal, so the last child ends at the parent's
			// bottom edge.
			newItemPos.y = parentPos.y + parentSize.y;
			foreach(UIItem cItem in parentItem.children)
			{
				childrenSize += cItem.GetSize().y;
			}
			newItemPos.y -=childrenSize;
			break;
		}
		
		for(int i=0;i<parentItem.children.Count;i++)
		{
			UIItem cItem = parentItem.children[i];
			// Each child keeps its own z, and only the layout axis changes. MoveToPosition in
			// child mode then moves the existing transform.
			newItemPos.z = cItem.GetScreenPosition().z;
			
			switch(parentLayoutType)
			{
			case ELayuotChildren.leftHorizontal:
				newItemPos.y = cItem.GetScreenPosition().y;
				cItem.SetScreenPosition(newItemPos);
				MoveToPosition(cItem,true);
				newItemPos.x += cItem.GetSize().x +cItem.GetMargin();
				break;
			case ELayuotChildren.centerHorizontal:
			// The x position is parent x plus i+1 gaps plus the widths of all earlier children.
			newItemPos.x =childemSeperator*(i+1) + parentPos.x;
			for(int j=i;j>0;j--)
			{
				newItemPos.x+=parentItem.children[j-1].GetSize().x;
			}
			cItem.SetScreenPosition(newItemPos);
			MoveToPosition(cItem,true);
				break;
			case ELayuotChildren.rightHorizontal:
				newItemPos.y = cItem.GetScreenPosition().y;
				cItem.SetScreenPosition(newItemPos);
				MoveToPosition(cItem,true);
				newItemPos.x += cItem.GetSize().x;
				break;
			case ELayuotChildren.upVertical:
				newItemPos.x = cItem.GetScreenPosition().x;				
				cItem.SetScreenPosition(newItemPos);
				MoveToPosition(cItem,true);
				newItemPos.y += cItem.GetSize().y +cItem.GetMargin();
				break;
				case ELayuotChildren.centerVertical:
				newItemPos.y =childemSeperator*(i+1) + parentPos.y;
					for(int j=i;j>0;j--)
					{
						newItemPos.y+=parentItem.children[j-1].GetSize().y;
					}
			cItem.SetScreenPosition(newItemPos);
			MoveToPosition(cItem,true);
				break;
			case ELayuotChildren.downVertical:
				newItemPos.x = cItem.GetScreenPosition().x;				
				cItem.SetScreenPosition(newItemPos);
				MoveToPosition(cItem,true);
				newItemPos.y += cItem.GetSize().y;
				break;			
			}
			
		}
	}
	
	/// <summary>
	/// Also deactivates the GameObject of the item whose ID is given by GetTurnOff, if that ID is
	/// registered and is not -1.
	/// </summary>
	void SetVisibility(UIItem newItem)
	{
		newItem.GetTransform().renderer.enabled = newItem.GetVisibility();
		
		//turn off off items
		if(uiItemsDict.ContainsKey(newItem.GetTurnOff()) && newItem.GetTurnOff()!=-1)
		{
			uiItemsDict[newItem.GetTurnOff()].GetTransform().gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Builds a new ARGB32 texture of the item's pixel size from a nine-slice border texture, using
	/// point filtering. Texture pixel coordinates start at the bottom left, so slots 0–3 are the
	/// bottom-left, bottom-right, top-right and top-left corners, and slots 4–7 are the left,
	/// bottom, right and top edges. Only border pixels are written here.
	/// </summary>
	void ApplyBorder(UIItem newItem)
	{
		if(newItem.GetBorder() != null)
		{
			Debug.Log("[BORDER]: size of texture will be: "+newItem.GetSize());
			Rect[] sourceRects = new Rect[8];
			Rect[] destRects = new Rect[8];
			
			int borderSize = newItem.GetBorder().GetSize();
			Texture2D borderTexture = (Texture2D)Resources.Load("textures/"+newItem.GetBorder().GetTexture(),typeof(Texture2D));
			Texture2D finalTex = new Texture2D((int)newItem.GetSize().x,(int)newItem.GetSize().y,TextureFormat.ARGB32,false);
			
			finalTex.filterMode = FilterMode.Point;
			
			sourceRects[0] = new Rect(0,0,borderSize,borderSize);
			sourceRects[1] = new Rect(borderTexture.width-borderSize,0,borderSize,borderSize);
			sourceRects[2] = new Rect(borderTexture.width-borderSize,borderTexture.height-borderSize,borderSize,borderSize);
			sourceRects[3] = new Rect(0,borderTexture.height-borderSize,borderSize,borderSize);
			
			sourceRects[4] = new Rect(0,borderSize,borderSize,borderTexture.height-borderSize*2);
			sourceRects[5] = new Rect(borderSize,0,borderTexture.width-borderSize*2,borderSize);
			sourceRects[6] = new Rect(borderTexture.width-borderSize,borderSize,borderSize,borderTexture.height-borderSize*2);
			sourceRects[7] = new Rect(borderSize,borderTexture.height-borderSize,borderTexture.width-borderSize*2,borderSize);
			
			destRects[0] = new Rect(0,0,borderSize,borderSize);
			destRects[1] = new Rect(finalTex.width-borderSize,0,borderSize,borderSize);
			destRects[2] = new Rect(finalTex.width-borderSize,finalTex.height-borderSize,borderSize,borderSize);
			destRects[3] = new Rect(0,finalTex.height-borderSize,borderSize,borderSize);
			
			destRects[4] = new Rect(0,borderSize,borderSize,borderTexture.height-borderSize*2);
			destRects[5] = new Rect(borderSize,0,borderTexture.width-borderSize*2,borderSize);
			destRects[6] = new Rect(finalTex.width-borderSize,borderSize,borderSize,borderTexture.height-borderSize*2);
			destRects[7] = new Rect(borderSize,finalTex.height-borderSize,borderTexture.width-borderSize*2,borderSize);
			
			Color[] colorData;
			
			// Corners are copied one-to-one.
			for(int i=0;i<4;i++)
			{
				colorData = borderTexture.GetPixels((int)sourceRects[i].x,(int)sourceRects[i].y,(int)sourceRects[i].width,(int)sourceRects[i].height);
				finalTex.SetPixels((int)destRects[i].x,(int)destRects[i].y,(int)destRects[i].width,(int)destRects[i].height,colorData);				
			}			
			bool vertical = false;
			int iterations =0;
			Vector2 placeOffset= new Vector2();
			//finished with corners, will copy lines next
			for(int i=4;i<8;i++)
			{
				// calculate num of rows / columns
				if(i%2==0)
				{
					// Even slots repeat their strip vertically and odd slots horizontally, and the
					// operands are ints, so the count is already floored. For example, a final
					// height of 100 with a 32-pixel source and border 8 gives 84/16 = 5 copies
					// ending at y 88, and the remaining 100 − (88+8) = 4 rows are then copied from
					// the start of the strip.
					iterations = Mathf.FloorToInt((finalTex.height-2*borderSize)/(borderTexture.height - 2*borderSize));
					vertical = false;
				}
				else
				{					
					iterations = Mathf.FloorToInt((finalTex.width-2*borderSize)/(borderTexture.width - 2*borderSize));	
					vertical = true;
				}
				colorData = borderTexture.GetPixels((int)sourceRects[i].x,(int)sourceRects[i].y,(int)sourceRects[i].width,(int)sourceRects[i].height);
				placeOffset = new Vector2(destRects[i].x,destRects[i].y);
				
				for(int j=0;j<iterations;j++)
				{
					finalTex.SetPixels((int)placeOffset.x,(int)placeOffset.y,(int)destRects[i].width,(int)destRects[i].height,colorData);
					if(i%2==0)
						placeOffset.y+=destRects[i].height;
					else if(i%2==1)
						placeOffset.x+=destRects[i].width;
				}
				
				if(!vertical)
				{
					colorData = borderTexture.GetPixels((int)sourceRects[i].x,(int)sourceRects[i].y,(int)sourceRects[i].width,(int)(finalTex.height-(placeOffset.y+borderSize)));
					finalTex.SetPixels((int)placeOffset.x,(int)placeOffset.y,(int)sourceRects[i].width,(int)(finalTex.height-(placeOffset.y+borderSize)),colorData);
				}
				else
				{
					colorData = borderTexture.GetPixels((int)sourceRects[i].x,(int)sourceRects[i].y,(int)(finalTex.width-(placeOffset.x+borderSize)),(int)sourceRects[i].height);
					finalTex.SetPixels((int)placeOffset.x,(int)placeOffset.y,(int)(finalTex.width-(placeOffset.x+borderSize)),(int)sourceRects[i].height,colorData);
				}
			}
			
			// Uploads the pixels and resets the scale so the border texture maps once over the
			// quad, replacing any tiling set earlier.
			finalTex.Apply(false);
			newItem.GetTransform().renderer.material.mainTexture = finalTex;
			newItem.GetTransform().renderer.material.mainTextureScale = new Vector2(1,1);
		}
	}

	/// <summary>
	/// Adds a TextMesh child placed at one of nine anchor points of the panel. Font and material
	/// are both loaded from "Fonts/&lt;style&gt;/&lt;style&gt;". The colour is applied only when
	/// its alpha is non-zero, so a fully transparent colour leaves the material's colour.
	/// </summary>
	void AddText(UIItem newItem)
	{
		if(newItem.GetText()==null)
			return;
	
		UITextItem newText = newItem.GetText();
				
		GameObject textGO = new GameObject("TextGO");
		textGO.layer = LayerMask.NameToLayer("panels");
		TextMesh textMesh = textGO.AddComponent<TextMesh>();

		if(textGO.renderer == null)
		{
			 textGO.AddComponent<MeshRenderer>();
		}

		float fontMargin = 0.0f;
		
		// Offsets start from the panel's world position. World y points up, so the lower anchors
		// subtract the height, unlike the screen-space snapping above.
		Vector3 textPosition = transform.TransformPoint(newItem.GetTransform().position);
		
		TextAlignment textAlign = TextAlignment.Left;
		TextAnchor textAnchor = TextAnchor.UpperLeft;
		
		switch(newText.GetParentSnap())
		{
		case EsnapType.upperLeft:break;
		case EsnapType.upperCenter:
			textPosition.x += newItem.GetSize().x/2;
			textAlign = TextAlignment.Center;	
			textAnchor = TextAnchor.UpperCenter ;break;
		case EsnapType.upperRight:
			textPosition.x += newItem.GetSize().x;
			textAlign = TextAlignment.Right;
			textAnchor = TextAnchor.UpperRight ; break;
		case EsnapType.middleLeft:
			textPosition.y -= newItem.GetSize().y/2;
			textAnchor =TextAnchor.MiddleLeft; break;
		case EsnapType.middleCenter:
			textPosition.x += newItem.GetSize().x/2;
			textPosition.y -= newItem.GetSize().y/2;
		    textAlign = TextAlignment.Center;
			textAnchor = TextAnchor.MiddleCenter; break;
		case EsnapType.middleRight:
			textPosition.x += newItem.GetSize().x;
			textPosition.y -= newItem.GetSize().y/2;
		    textAlign = TextAlignment.Right;
			textAnchor = TextAnchor.MiddleRight; break;
		case EsnapType.lowerLeft:
			textPosition.y -= newItem.GetSize().y;
			textAnchor = TextAnchor.LowerLeft; break;
		case EsnapType.lowerCenter:
			textPosition.x += newItem.GetSize().x/2;
			textPosition.y -= newItem.GetSize().y;
			textAlign = TextAlignment.Center;
			textAnchor = TextAnchor.LowerCenter; break;
		case EsnapType.lowerRight:
			textPosition.x += newItem.GetSize().x;
			textPosition.y -= newItem.GetSize().y;
			textAlign = TextAlignment.Right;
			textAnchor = TextAnchor.LowerRight; break;
		}	
		
		newText.SetTextMesh(textMesh);
				
		// The z computed here is overridden after parenting, when local z is forced to −1 so the
		// text sits in front of the panel.
		textGO.transform.localPosition = new Vector3(textPosition.x+fontMargin,textPosition.y-fontMargin,textPosition.z+textPosition.z-0.5f);
		float textSize = newText.GetSize();
		textGO.transform.localScale = new Vector3(textSize,textSize,1);
		newText.SetTransform(textGO.transform);
		
		textGO.transform.parent = newItem.GetTransform();
		
		Vector3 localPos = textGO.transform.localPosition;
		localPos.z = -1;
		textGO.transform.localPosition = localPos;
		
		textMesh.font = Resources.Load("Fonts/"+newItem.GetText().GetFontStyle()+"/"+newItem.GetText().GetFontStyle(),typeof(Font)) as Font;
		    
		textGO.transform.renderer.material = Resources.Load("Fonts/"+newItem.GetText().GetFontStyle()+"/"+newItem.GetText().GetFontStyle(),typeof(Material)) as Material;
		
		// Either scales the text down to fit the panel or word-wraps it to the panel's pixel
		// width.
		if(newItem.GetText().scaletoFit != ETextScaleType.none)
		{
			textMesh.text = newText.GetTextString();
			ResizeString(textMesh.text,textMesh,newItem);
		}
		else
		{
			//replace string with proper word-wrapping
			textMesh.text = FormatTextString(newText.GetTextString(),textMesh,newItem.GetSize().x);
		}
			
		textMesh.alignment = textAlign;
		textMesh.anchor = textAnchor;
		if(newText.GetColor().a !=0)
		{
			textMesh.color = newText.GetColor();	
		}
			
	}
		
	
	/// <summary>
	/// Measures the text's renderer bounds, temporarily detaching and activating the text if it is
	/// inactive in the hierarchy. If the panel is narrower than the text, the text scale is
	/// multiplied by panelWidth/textWidth, so a 200-wide panel halves 400-wide text. Height is
	/// handled the same way, using the height measured before any width scaling. Active state and
	/// parent are restored afterwards.
	/// </summary>
	void ResizeString(string textToFormat, TextMesh textObj, UIItem newItem)
	{
		bool isActivatedIfNot = false;
		bool isActive =  textObj.transform.gameObject.activeSelf;
		Transform moddedParent = textObj.transform.parent;
		
		if(!textObj.transform.gameObject.activeInHierarchy)
		{
			textObj.transform.parent = null;
			textObj.transform.gameObject.SetActive(true);
			isActivatedIfNot = true;
		}
		
		float maxWidth = textObj.renderer.bounds.size.x;
		float maxHeight = textObj.renderer.bounds.size.y;
		if(newItem.GetTransform().renderer == null)
		{
			Debug.LogWarning(" item("+newItem.GetID()+") has no renderer! not scaling :(");
			return;
		}
				
		Vector3 originalScale = new Vector3();
		float heightRatio = 0.0f;
		//scale in width
		if(newItem.GetTransform().renderer.bounds.size.x < maxWidth)
		{
			if(newItem.GetText().scaletoFit == ETextScaleType.scaleX || newItem.GetText().scaletoFit ==ETextScaleType.scaleXY)
			{
				originalScale = textObj.transform.localScale;
				heightRatio = newItem.GetTransform().renderer.bounds.size.x/maxWidth;
				textObj.transform.localScale = new Vector3(heightRatio*originalScale.x,heightRatio*originalScale.y,heightRatio*originalScale.z);
			}
		}		
		
		if(newItem.GetTransform().renderer.bounds.size.y < maxHeight)
		{
			if(newItem.GetText().scaletoFit == ETextScaleType.scaleY || newItem.GetText().scaletoFit ==ETextScaleType.scaleXY)
			{
				originalScale = textObj.transform.localScale;
				heightRatio = newItem.GetTransform().renderer.bounds.size.y/maxHeight;
				textObj.transform.localScale = new Vector3(heightRatio*originalScale.x,heightRatio*originalScale.y,heightRatio*originalScale.z);
			}
		}
		
		if(isActivatedIfNot)
		{
			if(!isActive)
				textObj.transform.gameObject.SetActive(false);
			textObj.transform.parent = moddedParent;
		}
		
	}
	
	/// <summary>
	/// Greedy word wrap. Each word is appended and the rendered width of the current line is
	/// measured; when the width is exceeded, that word starts a new line. Splitting uses single
	/// spaces, and every word keeps a trailing space. For example, "aa bb cc" can become "aa bb
	/// \ncc ". A word wider than the limit still gets its own line. The mesh is left holding the
	/// last line, which the caller then overwrites.
	/// </summary>
	string FormatTextString(string textToFormat, TextMesh textObj, float desiredWithOfMesh)
	{
		string[] tempStr = textToFormat.Split(' ');
		string textString =string.Empty;		
		string textStringRaw =string.Empty;
		
		for(int i=0;i<tempStr.Length;i++)
		{
			textStringRaw = textStringRaw+ tempStr[i]+" ";
			textObj.text = textStringRaw;
			float actualMeshWidth = textObj.renderer.bounds.size.x;
			if( actualMeshWidth >desiredWithOfMesh)
			{
				textStringRaw = tempStr[i]+ " ";
				textString = textString + "\n"+tempStr[i]+ " ";
			}
			else
			{
				textString = textString + tempStr[i]+ " ";
			}			
		}
		return textString;
	}
	
	void TurnOffPanel(UIItem newItem)
	{
	}
	
	/// <summary>
	/// Either adds the item to a parent that is a list, or creates a list camera for an item that
	/// is itself a list. Both paths require the parent to be registered.
	/// </summary>
	void AdjustForList2(UIItem newItem)
	{
		//only append item!
		bool toCreate = false;
		if(uiItemsDict.ContainsKey(newItem.GetParentID()))
		{
			//if able to pull List
			if(uiItemsDict[newItem.GetParentID()].GetListInfo())
			{	
				//fetch parent - append parentItem
				uiItemsDict[newItem.GetParentID()].listObjects.Add(newItem);				
				// The parent's list size grows by the item's absolute screen y, and the running
				// total is recorded as this entry's position. A UIListButton and the collider then
				// make the entry clickable.
				uiItemsDict[newItem.GetParentID()].SetListSize(uiItemsDict[newItem.GetParentID()].GetListSize() + newItem.GetScreenPosition().y);
				uiItemsDict[newItem.GetParentID()].listPositions.Add(uiItemsDict[newItem.GetParentID()].GetListSize());				
				uiItemsDict[newItem.GetParentID()].listLastPosition = newItem.GetScreenPosition();
				
				UIListButton lb = newItem.GetTransform().gameObject.AddComponent<UIListButton>();
				lb.parentItem = GetUIItem(newItem.GetParentID());
				lb.SetID(newItem.GetID());
				lb.SetItem(newItem);
				Collider coll = (Collider)newItem.GetTransform().GetComponent(typeof(Collider));
				coll.enabled = true;
			}
			else if(newItem.GetListInfo()) //create new list object
			{
				toCreate = true;
			}
		}
		if(toCreate)
		{
			//Create camera			
			GameObject camHolder = new GameObject("listHolder "+(camerasCount+1));
			
			// Each list gets its own orthographic camera, copying the UI camera's size and culling
			// mask. It clears nothing, so it draws over earlier cameras. Its depth is the count
			// before increment, and it sits at z 1000×count+100. For the first list that is z
			// 1100, which with clip planes −500 to 1 covers world z 600 to 1101.
			Camera cam = camHolder.AddComponent(typeof(Camera)) as Camera;
			DontDestroy(camHolder.transform);
			cam.orthographic = true;
			cam.orthographicSize = uiCamera.orthographicSize;
			cam.cullingMask = uiCamera.cullingMask;
			cam.clearFlags = CameraClearFlags.Nothing;
			cam.nearClipPlane = -500;
			cam.farClipPlane = 1;
			cam.depth = camerasCount;
			camerasCount++;
			
			camHolder.transform.localPosition = new Vector3(0,0,1000*camerasCount+100);
			
			//store such container in list obj listCameraPosition
			newItem.SetListPosition(1000*camerasCount);
			
			// The scissor rectangle is the item's rectangle in normalized viewport coordinates
			// with y measured from the bottom. For example, a 1000x800 screen and an item at
			// (100,200) of size 300x400 give (0.1, 0.25, 0.3, 0.5).
			Vector2 scissorPos = new Vector2((1.0f/Screen.width) * (newItem.GetScreenPosition().x),
											(1.0f/Screen.height) * (Screen.height-(newItem.GetScreenPosition().y+newItem.GetSize().y)));
			
			Vector3 scissorSize = new Vector2((1.0f/Screen.width) * (newItem.GetSize().x),
											(1.0f/Screen.height) * (newItem.GetSize().y));
			
			ScissorHelper sh = 	camHolder.AddComponent(typeof(ScissorHelper)) as ScissorHelper;		
			sh.scissorRect = new Rect(scissorPos.x,scissorPos.y,scissorSize.x,scissorSize.y);

			// Detaches the item so it can be pushed 1000×count along world z into its camera's
			// band, then reattaches it. The recorded screen position is shifted by the same local
			// z.
			Transform moddedParent = newItem.GetTransform().parent;
			newItem.GetTransform().parent = null;
			Vector3 localPosition =newItem.GetTransform().localPosition;
			localPosition.z += 1000*camerasCount;
			newItem.GetTransform().localPosition =localPosition;
			newItem.GetTransform().parent = moddedParent;
			Vector3 itemScreenPos = newItem.GetScreenPosition();
			itemScreenPos.z+=(localPosition.z);
			newItem.SetScreenPosition(itemScreenPos);
			
			newItem.GetTransform().gameObject.AddComponent<UIListControl>();
			
		}
	}
	
	/// <summary>
	/// An item with either an action object or an action type other than none gets a UIButton
	/// carrying its ID. Its Collider is enabled, so a Collider must exist on the panel's
	/// GameObject.
	/// </summary>
	void SetActions(UIItem newItem)
	{
		if(newItem.GetAction()!=null)
		{		
			UIButton butt = newItem.GetTransform().gameObject.AddComponent<UIButton>();
			butt.SetID(newItem.GetID());
			Collider coll = (Collider)newItem.GetTransform().GetComponent(typeof(Collider));
			coll.enabled = true;
		}
		else if(newItem.GetNewAction() != EActionType.none)
		{
			UIButton butt = newItem.GetTransform().gameObject.AddComponent<UIButton>();
			butt.SetID(newItem.GetID());
			Collider coll = (Collider)newItem.GetTransform().GetComponent(typeof(Collider));
			coll.enabled = true;
		}	
	}
	#endregion
}
