/*
 * Global flags: RunningOK and PlayerCotrolOK start true, PlayerRunPosition starts false.
 */
using UnityEngine;

public static class PublicManager
{
    public static bool PlayerRunPosition
    {
        get;
        set;
    }
    public static bool RunningOK
    {
        get;
        set;
    } = true;
    public static bool PlayerCotrolOK
    {
        get;
        set;
    } = true;
}
