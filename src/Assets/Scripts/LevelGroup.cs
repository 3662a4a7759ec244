/*
 * Describes a level group, its unlock score and the level its page opens on.
 */
using UnityEngine;

public class LevelGroup
{
    public   int           id;
    public   string        name;
    public   string        backgroundPath;
    public   int           pointsToUnlock;
    public   int           firstLevelID;
}
