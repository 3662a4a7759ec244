/*
 * Defines the kinds of obstacle a ball can hit (Type) and the ways an obstacle can move. Blocker
 * is a serializable record of one obstacle's ID, kind, point value and movement, plus the
 * Transform that GameTrigger assigns at start.
 */
using UnityEngine;

public enum Type
{
      Wall
    , Trash
    , GateBack
    , Trampoline
    , Baloon
    , Bulb
    , Mirror
    , Gravity
    , WideHoop
    , BoxSmall
    , BoxMedium
    , BoxBig
    , ShieldBig
    , ShieldMedium
    , ShieldSmall
    , BoxTNTBig
    , BoxTNTMedium
    , BoxTNTSmall
}

public enum MovementType
{
    none,
    fromSideToSide,
    circle
}

[System.Serializable]
public class Blocker
{

    public int          ID;
    public Type         blockerType;
    public int          points;
    public MovementType movementType;

    #region movementvariables

    private Vector3      startPosition;
    private float        radiusOfRotation;

    private Vector3      endPosition;

    #endregion

    #region variables and properties

    public Transform     myTransform;

    #endregion

    #region Blocker functions
    private void Start()
    {
    }

    #endregion
}
