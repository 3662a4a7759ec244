/*
 * Abstract base for buttons tied to one level through thisLevelHelper.
 */
using UnityEngine;

public abstract class LevelButton : AbstractButton
{
	public LevelHelper thisLevelHelper;
}
