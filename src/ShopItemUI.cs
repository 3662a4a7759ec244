/*
 * Fills a shop entry's name, description, price and icon from a shop item and hands the item to
 * its buy button.
 */
using UnityEngine;

public class ShopItemUI : MonoBehaviour {
	
	public void SetupItem(ShopItem item)
	{
		transform.Find("name").GetComponent<TextMesh>().text = item.GetName();
		transform.Find("description").GetComponent<TextMesh>().text = item.GetDescription();
		// The price gets "$" for VIP cards and "x" for items paid in cards, so a price of 5 in
		// cards shows as 5x.
		transform.Find("price").GetComponent<TextMesh>().text = item.GetPrice() + (item.GetThisItemType() == ERewardType.vipCard ? "$" : "x");
		if(item.texturePath != null)
		{
			transform.Find("icon").renderer.material.mainTexture = Resources.Load("Textures/UISystem/" + item.texturePath, typeof(Texture2D)) as Texture2D;
		}
		
		GetComponentInChildren<ShopBuyButton>().item = item;
	}
}
