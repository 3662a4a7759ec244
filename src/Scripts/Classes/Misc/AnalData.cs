/*
 * Holds a play count, the last played level and the last screen.
 */
using UnityEngine;

public class AnalData {
    public int playedTimes;
    public int lastPlayedLevel;
    public string lastScreen;
}
