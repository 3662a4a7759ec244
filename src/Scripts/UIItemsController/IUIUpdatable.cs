/*
 * Contract for objects that refresh their UI on an UpdateUI call.
 */
using UnityEngine;

public interface IUIUpdatable
{
    void UpdateUI();
}
