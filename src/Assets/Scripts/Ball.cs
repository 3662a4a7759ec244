/*
 * Holds one ball's settings as a serializable game item. The constructor maps its speed, magnetism
 * and ramp arguments onto the speed, fire and rocket fields, and the setters swap texture paths.
 * SetObjTextureFromPath then loads the object texture from the Resources folder textures/UISystem
 * by the stored name.
 */
using System;
using UnityEngine;

[Serializable]
public class Ball : GameItem
{
    #region variables

    public   int           nameID;
    public   int           textID;

    /// <summary>
    /// The constructor doesn't set size, so it stays 1.
    /// </summary>
    public   float         size                = 1f;
    public   float         speed               = 1f;
    public   int           fire                = 0;
    public   int           rocket              = 0;

    public   string        objTextureName;

    public   Texture2D     objTexture          = null;

    #endregion

    public Ball(int ballID, float speedMultiplier, int magnetismForce, int bindToRamp, string objTextureName = null, string textPathName = null, MonoBehaviour colliderScript = null)
    {
        ID                  = ballID;
        speed               = speedMultiplier;
        fire                = magnetismForce;
        rocket              = bindToRamp;
        this.objTextureName = objTextureName;
        texturePath         = textPathName;
    }

    #region set functions
    public override void SetID(int i)
    {
        ID = i;
    }

    public void SetMainTextureFromPath( string p = "" )
    {
        // An empty argument keeps the current path.
        if(p != String.Empty)
        {
            texturePath = p;
        }
    }

    public void SetObjTextureFromPath( string p = "" )
    {
        if(p != String.Empty)
        {
            objTextureName = p;
        }

        // This load runs even when p is empty, reusing the stored name; if no resource matches,
        // objTexture becomes null.
        objTexture = Resources.Load("textures/UISystem/" + objTextureName, typeof(Texture2D)) as Texture2D;
    }
    #endregion
}
