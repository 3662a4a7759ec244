/*
 * Per-level saved progress: win flag, lock times and lock flags, scores and tries.
 */
using UnityEngine;

public class LevelPP
{
	public int isWon;

	public string lockTime;

	public string playedtime;

	public bool isLockedByTime;

	public bool isLockedByPoints;

	public int scoreGoals;

	public int scoreSaves;

	public int scoreTrophies;

	public int currentTries;
}
