/*
 * Adds nothing to ShopBuyButton; it only gives it a distinct type.
 */
using UnityEngine;

public class tapJoyButton : ShopBuyButton
{
    
}
