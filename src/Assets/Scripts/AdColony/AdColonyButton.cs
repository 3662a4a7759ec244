/*
 * A ShopBuyButton subclass that adds no members of its own.
 */
using UnityEngine;

public class AdColonyButton : ShopBuyButton
{

}
