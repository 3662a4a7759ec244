/*
 * Holds the scene's nationality list, numbers each entry by its array index on Start, and finds an
 * entry by type.
 */
using UnityEngine;

public class Nationalities : MonoBehaviour {

    public static Nationalities instance;

    public Nationality[] nationalities;

    void Start()
    {
        instance = this;
        for (int i = 0; i < nationalities.Length; i++)
        {
            nationalities[i].ID = i;
        }
    }

    /// <summary>
    /// With duplicate types the last match wins, and null is returned when none matches.
    /// </summary>
    public Nationality GetNationality(ENationalityType reqNationality)
    {
        Nationality nationality = null;
        for (int i = 0; i < nationalities.Length; i++)
        {
            if (reqNationality == nationalities[i].GetNationalityType())
            {
                nationality = nationalities[i];
            }
        }
        return nationality;
    }

}
