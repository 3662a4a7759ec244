/*
 * Contract for items that react to a click through OnClick.
 */
using UnityEngine;

public interface IClickable
{
    void OnClick();
}
