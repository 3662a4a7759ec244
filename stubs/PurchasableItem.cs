// Stand-in for the billing SDK's product: the store stand-in lists none, so it only carries the price text the shop reads.
public class PurchasableItem
{
	public string localizedPriceString;
}
