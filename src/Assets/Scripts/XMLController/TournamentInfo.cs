/*
 * Holds tournament state: current level, an in-progress flag, four contestant slots and a list of
 * UI containers, each with reward and point arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournamentInfo {

    public int currentLevel;
    public List<TournamentUIContainers> uiItems = new List<TournamentUIContainers>();

    public bool tournamentInProgress;

    public Player[] contestants = new Player[4];

    private int tournamentProgress;


    public void AddUIItemsForPoints(TournamentUIContainers u)
    {
        uiItems.Add(u);
    }


}


public class TournamentUIContainers
{
    /// <summary>
    /// Every slot starts at -1; rewards has 9 entries and points has 32.
    /// </summary>
    public int[] rewards = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    public int[] points = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    public int buttonPlay;
    public int textTries;

}
