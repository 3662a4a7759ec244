/*
 * Extends GameItem with a nationality enum, a display name, a flag texture and separate male and
 * female suit textures. Each is a private field marked SerializeField, so Unity still stores it,
 * and each is reached through plain getters and setters with no checks.
 * Player.changeNationalitySkin reads the suit textures to dress a model.
 */
using System;
using UnityEngine;

[Serializable]
public class Nationality : GameItem
{
    [SerializeField]
    private ENationalityType nationalityType;
    
    [SerializeField]
    private string           nationaltyName;
    
    [SerializeField]
    private Texture2D        flag;
    
    [SerializeField]
    private Texture2D        suitMale;
 
    [SerializeField]
    private Texture2D        suitFemale;

    /// <summary>
    /// Without SerializeField, this private texture is not stored by Unity serialization.
    /// </summary>
    private Texture2D        texture;

    public void SetNationalityType(ENationalityType e)
    {
        nationalityType = e;
    }

    public ENationalityType GetNationalityType()
    {
        return nationalityType;
    }

    public void SetNationalityName(string s)
    {
        nationaltyName = s;
    }

    public string GetNationalityName()
    {
        return nationaltyName;
    }

    public void SetFlag(Texture2D f)
    {
        flag = f;
    }

    public Texture2D GetFlag()
    {
        return flag;
    }

    public void SetSuitForMale(Texture2D f)
    {
        suitMale = f;
    }

    public Texture2D GetSuitForMale()
    {
        return suitMale;
    }

    public void SetSuitForFemale(Texture2D f)
    {
        suitFemale = f;
    }

    public Texture2D GetSuitForFemale()
    {
        return suitFemale;
    }
}
