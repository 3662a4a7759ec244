/// <summary>
/// Shop item kinds coded 0 to 2, with none as 0.
/// </summary>
public enum EShopItemType
{
    none = 0,
    shopItemVipCard = 1,
    shopItemWater = 2
}
