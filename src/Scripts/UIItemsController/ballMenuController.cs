/*
 * Ball menu states, including the opening and closing transitions and notBuilded.
 */
using UnityEngine;

public enum EballMenuState
{
    notBuilded,
    closed,
    opened,
    closing,
    opening
}
