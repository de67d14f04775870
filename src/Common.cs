/*
 * Declares shared enums naming ad formats and Unity lifecycle entry points.
 */
using UnityEngine;

public enum AdType
{
    BANNER,
    INTERSTITIAL,
    VIDEO,
}

public enum EnterPoint
{
    Awake,

    Start,

    OnEnable,

    Manual
}
