/*
 * Base record shared by levels and nationalities: a name, a numeric ID, description text, a panel
 * ID and a texture path. The setters are empty virtuals that subclasses override, and the getters
 * return the fields directly.
 */
using UnityEngine;

[System.Serializable]
public class GameItem          // base class
{
    public string   name;
    
    public int      ID;
    public string   mainText;

    public int      panelID;
    
    public string   texturePath;


    public virtual void SetID(       int i)
    {}
    public virtual void SetPanelID(  int i)
    {}
    public virtual void SetName(     string n)
    {}
    public virtual void SetIsBought(bool b)
    {}
    public virtual void SetDescription(string n)
    {}
    
    public virtual int GetID()
    {
        return ID;
    }
    public virtual int GetPanelID()
    {
        return panelID;
    }
    
    public virtual string GetName()
    {
        return name;
    }
    
    public virtual string GetDescription()
    {
        return mainText;
    }

}
