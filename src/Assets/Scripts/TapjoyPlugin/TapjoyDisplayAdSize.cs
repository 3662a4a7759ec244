using UnityEngine;
using System.ComponentModel;

/// <summary>
/// Constants for different banner ad sizes that Tapjoy Display Ads support.
/// </summary>
public enum TapjoyDisplayAdSize
{
    /// <summary>
    /// The 320x50 size (standard Banner ad size for smaller phones).
    /// </summary>
    [Description("320x50")]
    SIZE_320X50,
    /// <summary>
    /// The 640x100 size.
    /// </summary>
    [Description("640x100")]
    SIZE_640X100,
    /// <summary>
    /// The 768x90 size (standard Leaderboard ad size for larger phones and tablets).
    /// </summary>
    [Description("768x90")]
    SIZE_768X90
}
