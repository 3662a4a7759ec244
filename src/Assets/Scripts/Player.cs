/*
 * Serializable player profile holding a name, nationality, appearance choices, lifetime match
 * totals and a ball inventory keyed by BallType. Nationality is resolved through Nationalities,
 * either by PrepareNationality from the stored enum or by ChangeNationality, which also updates
 * the enum. PreparePlayerObject builds the scene model, swapping in the female model when sex is 1
 * and dressing child renderers with the nationality's suit texture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class Player
{
    #region variables

    public bool                isHumanPlayer = false;

    public string              playerName             = "Player Name";

    public ENationalityType    nationalityType;
    public Nationality         nationality;             // storages the texture(s)

    public int                 nationalityID
    {
        get
        {
            // Reads 0 when no nationality has been resolved yet.
            return nationality != null? nationality.ID :0;
        }set
        {
            // The assigned number is cast straight to ENationalityType and resolved through
            // Nationalities.instance, so it must be a valid enum value.
            ChangeNationality(Nationalities.instance, (ENationalityType)value);
        }
    }

    public int                  sex;

    public int                  shirt;

    public int                  hair;

    public int                  tPlayedMatches;   // OBSOLETE

    public int                  tWon;

    public int                  tLost;

    public int                  tAllShots;

    public int                  tAllGoals;

    public int                  tPoints;

    public int                  cLastLevelPlayed;

    // Balls
    public Dictionary<BallType, int> myBalls      = new Dictionary<BallType, int>();

    
    #endregion
    #region playerSetter functions



    
    public void PrepareNationality(Nationalities source)
    {
        nationality = source.GetNationality(nationalityType);
    }

    /// <summary>
    /// Adds quantity to the stored count and creates the dictionary or entry as needed; with the
    /// default of 0, it just registers the ball type with a count of 0.
    /// </summary>
    public void AddBall( BallType ballID, int quantity = 0 )
    {
        if(myBalls == null)
        {
            myBalls      = new Dictionary<BallType, int>();
        }

        if(myBalls.ContainsKey ( ballID ))
        {
            myBalls [ballID]      += quantity;
        }
        else
        {
            myBalls [ballID]       = quantity;
        }

        Debug.Log("Added " + quantity + " ball(s)(type:" + ballID + ") to player ");
    }

    /// <summary>
    /// Subtracts and clamps at 0; for example, 3 balls minus 5 leaves 0. An unknown type or a null
    /// dictionary is ignored.
    /// </summary>
    public void RemoveBall( BallType ballID, int quantity = 0 )
    {
        if( myBalls == null)
        {
            return;
        }
        if(myBalls.ContainsKey ( ballID ))
        {
            myBalls [ballID] -= quantity;
            if(myBalls [ballID] < 0)
            {
                myBalls [ballID] = 0;
            }
        }
    }

    // change 
    public void ChangeNationality(Nationalities source, ENationalityType newNationalityType)
    {
        nationality     = source.GetNationality(newNationalityType);
        nationalityType = newNationalityType;

    }
    
    public void changeNationalitySkin(Transform t, int sex)
    {
        if(t.renderer == null)
        {
            return ;
        }
        if(t.renderer.material == null)
        {
            return ;
        }
        // Only sex 0 or 1 changes the texture; other values leave the model as it is, and only the
        // first material is replaced.
        if(sex == 0)
        {
            t.renderer.materials[0].mainTexture = nationality.GetSuitForMale();
        }
        else if(sex == 1)
        {
            t.renderer.materials[0].mainTexture = nationality.GetSuitForFemale(); 
        }
    }

    public Transform PreparePlayerObject(GameObject t, GameObject[] models)     // prepate for physics, and male or famele bodies
    {
        Quaternion bufferRotation  = t.transform.rotation;
        Vector3    bufferPos       = t.transform.position;
        
        GameObject instanceGameObj = t;

        if(sex == 1)
        {
            // For sex 1, the passed object is destroyed at once and models[2] is spawned at its
            // saved position and rotation, so the caller must use the returned transform rather
            // than t.
            GameObject.DestroyImmediate(t.gameObject);
            instanceGameObj            = GameObject.Instantiate(models[2], bufferPos, bufferRotation) as GameObject;

            instanceGameObj.transform.rotation = bufferRotation;
            instanceGameObj.transform.position = bufferPos;
        }

        // Only direct children with exactly two materials are reskinned.
        foreach( Transform child in instanceGameObj.transform)          // Charged suit 
        {
            if(child.renderer != null && child.renderer.materials.Length == 2)
            {
                changeNationalitySkin(t: child, sex:sex);
            }
        }
        return instanceGameObj.transform;
    }
    #endregion
}
