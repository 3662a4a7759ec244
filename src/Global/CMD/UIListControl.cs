/*
 * Scrolls a UI list and passes on taps inside it, because the list is drawn by its own camera.
 * Start finds the UI item whose transform is this object, then the listHolder camera and scissor
 * rect for that item. Update follows one touch at a time. Past a distance threshold the touch
 * scrolls the list; otherwise its release raycasts through the list camera to click buttons.
 */
using UnityEngine;

public class UIListControl : MonoBehaviour, ISwipeable
{
	UIItem listItem;
	Camera listCamera;
	ScissorHelper scissor;
	
	float scroll;
	float swipeStartScroll;
	bool swiping;
	
	Vector3 touchStart;
	bool touchInList;
	
	void Start()
	{
		foreach(UIItem item in UIItemsController.Instance.uiItemsDict.Values)
		{
			if(item.GetTransform() == transform)
			{
				// An item must already be registered with this transform; if none is, listItem
				// stays null.
				listItem = item;
			}
		}
		//the list's own camera (UIItemsController.AdjustForList2), 1000 units per list camera
		GameObject listHolder = GameObject.Find("listHolder " + (int)(listItem.GetListPosition()/1000));
		listCamera = listHolder.GetComponent<Camera>();
		scissor = listHolder.GetComponent<ScissorHelper>();
	}
	
	//the list lies in its camera's depth, out of the ui camera's reach: taps and swipes inside it come through the list camera
	void Update()
	{
		if(!MainMenuController.inputEnabled)
		{
			return;
		}
		if(Input.GetMouseButtonDown(0))
		{
			touchStart = Input.mousePosition;
			// Only a touch that begins inside the scissor rect is handled, until its release.
			touchInList = IsInScissor(touchStart);
		}
		if(!touchInList)
		{
			return;
		}
		// A drag becomes a swipe after moving more than a twentieth of the screen width, which is
		// 40 px on an 800 px screen. From then on it follows the finger every frame.
		if(Input.GetMouseButton(0) && (swiping || Vector3.Distance(touchStart, Input.mousePosition) > Screen.width / 20))
		{
			OnSwipe(Input.mousePosition - touchStart);
		}
		if(Input.GetMouseButtonUp(0))
		{
			// A release that ends a swipe clicks nothing.
			if(!swiping)
			{
				ClickButtons(Input.mousePosition);
			}
			swiping = false;
			touchInList = false;
		}
	}
	
	bool IsInScissor(Vector3 screenPoint)
	{
		Rect r = scissor.scissorRect;
		// The point becomes a viewport fraction for the comparison: (400, 300) on an 800x600
		// screen gives (0.5, 0.5).
		float x = screenPoint.x / Screen.width;
		float y = screenPoint.y / Screen.height;
		return x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height;
	}
	
	void ClickButtons(Vector3 screenPoint)
	{
		Ray ray = listCamera.ScreenPointToRay(screenPoint);
		// Rays hit only colliders on this object's layer, and every button hit is clicked, not
		// just the nearest.
		RaycastHit[] hits = Physics.RaycastAll(ray, listCamera.farClipPlane - listCamera.nearClipPlane, 1 << gameObject.layer);
		for(int i=0; i<hits.Length; i++)
		{
			AbstractButton button = hits[i].collider.GetComponent<AbstractButton>();
			if(button != null)
			{
				button.OnClick();
			}
		}
	}
	
	//deltaPosition: finger movement since the swipe started (pixels, y up)
	public void OnSwipe(Vector3 deltaPosition)
	{
		if(!swiping)
		{
			swiping = true;
			swipeStartScroll = scroll;
		}
		bool vertical = listItem.GetListType() == ElistType.vertical;
		// Scroll is measured from its value when the swipe began. Dragging up scrolls a vertical
		// list, and dragging left scrolls a horizontal one.
		float newScroll = swipeStartScroll + (vertical ? deltaPosition.y : -deltaPosition.x);
		newScroll = Mathf.Clamp(newScroll, 0, GetMaxScroll(vertical));
		
		// Entries move by the change since the last frame: going from scroll 30 to 50 moves a
		// vertical list's entries up 20.
		Vector3 step = vertical ? new Vector3(0, newScroll - scroll, 0) : new Vector3(scroll - newScroll, 0, 0);
		foreach(UIItem child in listItem.listObjects)
		{
			child.GetTransform().position += step;
		}
		scroll = newScroll;
	}
	
	//how far the children reach past the list's end (ui cameras: one unit = one pixel)
	float GetMaxScroll(bool vertical)
	{
		// This needs at least one entry. With listLastPosition.y 400, a last entry 100 high, a
		// list y of 0 and a list height of 300, the content is 500 and scrolling stops at 200.
		Vector2 lastSize = listItem.listObjects[listItem.listObjects.Count-1].GetSize();
		Vector3 listPos = listItem.GetScreenPosition();
		float contentSize;
		if(vertical)
		{
			contentSize = listItem.listLastPosition.y + lastSize.y - listPos.y;
			return Mathf.Max(0, contentSize - listItem.GetSize().y);
		}
		contentSize = listItem.listLastPosition.x + lastSize.x - listPos.x;
		return Mathf.Max(0, contentSize - listItem.GetSize().x);
	}
}
