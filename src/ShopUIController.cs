/*
 * Builds the shop pages. Start registers the singleton and the first shop page. Init hides every
 * page except one, then creates item objects side by side on each page. Two sponsor items come
 * first, on the free page, followed by each shop item on the page given by its group. Every
 * created item is also added to its page's swipe pane list.
 */
using UnityEngine;

public class ShopUIController : MonoBehaviour {
	
	private const int itemXOffset = 600; //for positioning in prefabs.
	public static ShopUIController instance;
	
	public GameObject shopItemPrefab;
	public GameObject freeItemTapjoyPrefab;
	public GameObject freeItemAdColonyPrefab;
	public GameObject[] shopPages;
	
	public GameObject shopMainPage;
	public ToShopButton toVipPage;
	
	/// <summary>
	/// Index into shopPages of the page left visible after Init.
	/// </summary>
	private int shopActivePage = 2;
	private const int SHOP_GROUP_FREE = 0;
	
	void Start()
	{
		instance = this;
		BasicButton.activePages[1] = shopPages[0];
	}
	
	public void Init()
	{
		for(int i=0; i<shopPages.Length; i++)
		{
			shopPages[i].SetActive(false);
		}
		shopPages[shopActivePage].SetActive(true);
		
		ShopBuyButton.toVipPage = toVipPage;
		
		GameObject go;
		
		//create items for every page...
		//free items first!
		Vector3 newItemPos = shopPages[SHOP_GROUP_FREE].transform.position;
		// g tracks which page is being filled. Items on the same page are spaced itemXOffset apart
		// along x, so the second free item sits 600 units right of the page origin.
		int g = SHOP_GROUP_FREE;
		go = Instantiate(freeItemTapjoyPrefab, newItemPos, Quaternion.identity) as GameObject;
		go.GetComponent<ShopItemUI>().SetupItem(GameDataHolder.instance.tapjoySettings);
		go.transform.parent = shopPages[SHOP_GROUP_FREE].transform;
		shopPages[SHOP_GROUP_FREE].GetComponent<PaneSwipeNew>().panes.Add(go.transform);
		newItemPos.x += itemXOffset;
		go = Instantiate(freeItemAdColonyPrefab, newItemPos, Quaternion.identity) as GameObject;
		go.GetComponent<ShopItemUI>().SetupItem(GameDataHolder.instance.adColonySettings);
		go.transform.parent = shopPages[SHOP_GROUP_FREE].transform;
		shopPages[SHOP_GROUP_FREE].GetComponent<PaneSwipeNew>().panes.Add(go.transform);
		//end of free items.
		newItemPos = shopPages[SHOP_GROUP_FREE].transform.position;
		g++;

		// Reads shopItems by keys 0 to Count-1, so the keys must be contiguous. Items are expected
		// in group order, because a group change restarts x at that page's position. Each group
		// value indexes shopPages and must be below its length.
		for(int i=0; i<GameDataHolder.instance.shopItems.Count; i++)
		{
			ShopItem item = GameDataHolder.instance.shopItems[i];
			//check if it's a new group. that's where new shop page needs to be inited.
			if(item.group != g)
			{
				g = item.group;
				newItemPos = shopPages[g].transform.position;
			}
			//create the button
			go = Instantiate(shopItemPrefab, newItemPos, Quaternion.identity) as GameObject;
			go.GetComponent<ShopItemUI>().SetupItem(item);
			go.transform.parent = shopPages[g].transform;
			shopPages[g].GetComponent<PaneSwipeNew>().panes.Add(go.transform);
			newItemPos.x += itemXOffset;
		}
	}
}
