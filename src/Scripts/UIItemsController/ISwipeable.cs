/*
 * Contract for items that react to a swipe, given its position delta.
 */
using UnityEngine;

public interface ISwipeable
{
    void OnSwipe(Vector3 deltaPosition);
}
