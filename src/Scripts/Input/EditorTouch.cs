/*
 * Minimal touch record: a screen position and a touch phase.
 */
using UnityEngine;

internal struct EditorTouch
{
    public Vector2 position;
    public TouchPhase phase;
}
