/*
 * A serializable shop entry built on GameItem. Setter hooks fill the ID, name, description, group,
 * reward type and price, and getters return the texture path, reward type and price.
 * SetMainTextureFromPath ignores an empty path, so an earlier texturePath stays.
 */
using UnityEngine;

[System.Serializable]
public class ShopItem : GameItem
{
    public int group;
    public int typeID;
    public int quantity;
    public int price;
    public int nameID;
    public int textID;
    public ERewardType itemShopType;
    public string shopIdString;
    
    // Hooks

    public override void SetID(int i)
    {
        ID = i;
    }

    public override void SetName(string n)
    {
        this.name = n;
    }

    public override void SetDescription(string n)
    {
        this.mainText = n;
    }

    public void SetGroupNumber(int i)
    {
        this.group = i;
    }

    public void SetMyType(ERewardType i)
    {
        this.itemShopType = i;
    }

    public void SetPrice(int p)
    {
        price = p;
    }

    /// <summary>
    /// When called with no argument, p is empty, and only the log runs.
    /// </summary>
    public void SetMainTextureFromPath(string p = "")
    {
        Debug.Log("setting texture as : " + p);

        if (p != string.Empty)
        {
            texturePath = p;
        }
    }

    //Getters

    public string GetLevelTextureAsString()
    {
        return texturePath;
    }

    public ERewardType GetThisItemType()
    {
        return itemShopType;
    }

    public int GetPrice()
    {
        return price;
    }
}
