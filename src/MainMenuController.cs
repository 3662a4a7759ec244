/*
 * Routes main-menu pointer input. A press and release that stays within a dead zone is a tap and
 * clicks the buttons under the pointer. A longer drag becomes a swipe sent to swipeable components
 * under the press point. Escape closes an open popup, or otherwise goes back. Start registers the
 * singleton, then sets up the shop, the player info and the banner over successive frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuController : MonoBehaviour {

	private const int swipeSpeed = 1;
	public static bool canShowBanner = false;

	public static MainMenuController instance;
	public Camera UICamera;
	
	private Vector3 swipeStart;
	private Vector3 swipeEnd;
	private static int swipeDeadZone;
	private bool swipeStarted = false;

	public static bool inputEnabled = true;
	public static bool escapeEnabled = true;
	private static bool activePagesSetUp = false;

	// Use this for initialization
	IEnumerator Start () {
		instance = this;
		// The dead zone is one twentieth of the screen width. For example, a 1080-pixel-wide
		// screen gives 54 pixels.
		swipeDeadZone = Screen.width / 20;
		UICamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
		yield return new WaitForEndOfFrame();
		// The flag is static, so the play page is registered only once per app run, even when this
		// menu starts again.
		if(!activePagesSetUp)
		{
			BasicButton.activePages[0] = GameObject.Find("PlayMenu");
			activePagesSetUp = true;
		}
		ShopUIController.instance.Init();
		yield return new WaitForEndOfFrame();
		PlayerInfoController.UpdateAll();
		if(canShowBanner)
			AdManager.Instance.TryShowBanner();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Input is handled only in the scenes with build index 0 or 6. Escape is skipped there as
		// well.
		if(Application.loadedLevel != 6 && Application.loadedLevel != 0) return;
		if(inputEnabled)
		{
			if(Input.GetMouseButtonDown(0))
			{
				swipeStart = Input.mousePosition;
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				swipeEnd = Input.mousePosition;
				// A release counts as a click only if the drag never left the dead zone. The swipe
				// flag is then cleared, ready for the next press.
				if(!swipeStarted)
				{
					RaycastHit[] hits;
					Ray ray = UICamera.ScreenPointToRay(swipeEnd);
					hits = Physics.RaycastAll(ray, 50f, 16384);
					
					for(int i=0; i<hits.Length; i++)
					{
						IClickable cl = hits[i].collider.GetComponent<AbstractButton>();
						if(cl != null)
						{
							cl.OnClick();
						}
					}
				}
				swipeStarted = false;
			}
			
			if(Input.GetMouseButton(0))
			{
				// The first frame beyond the dead zone only switches into swipe mode. Later frames
				// raycast at the original press point and pass the total offset from that point,
				// not a per-frame delta.
				if(!swipeStarted && Vector3.Distance(swipeStart,Input.mousePosition) > swipeDeadZone)
				{
					swipeStarted = true;
				}
				else if(swipeStarted)
				{
					RaycastHit[] hits;
					Ray ray = UICamera.ScreenPointToRay(swipeStart);
					hits = Physics.RaycastAll(ray, 10f, 16384);
					
					for(int i=0; i<hits.Length; i++)
					{
						MonoBehaviour mb = hits[i].collider.GetComponent(typeof(ISwipeable)) as MonoBehaviour;
						if(mb is ISwipeable)
						{
							(mb as ISwipeable).OnSwipe( (Input.mousePosition - swipeStart) * swipeSpeed );
						}
					}
				}
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape) && escapeEnabled)
		{
			if(PopupHelper.PopupIsActive())
			{
				PopupHelper.ClosePopup();
			}
			else
			{
				BackButton.Back();
			}
		}
	}
}
