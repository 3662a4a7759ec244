/*
 * Dispatches a purchase by item type; only water is handled, and it calls CheckResources, which
 * returns false for any input.
 */
using UnityEngine;

public class ShopControl : MonoBehaviour {

    public void Buy(EItemType itemToBuy)
    {
        
        switch (itemToBuy) // Which type item is to buy
        {
            case EItemType.water:
                {

                    if (CheckResources(EItemType.water, 0))
                    {
                    }
                }break;
        }


    }

    public void BuyBall()
    {

    }

    private bool CheckResources(EItemType resourceNeeded, int neededCount)
    {
        return false;
    }


	
}
