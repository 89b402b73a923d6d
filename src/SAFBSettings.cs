/*
 * Holds a static AppId property whose getter always returns an empty string.
 */
using UnityEngine;

public class SAFBSettings
{
    public SAFBSettings()
    {
    }

    public static string AppId
    {
        get{ return string.Empty;}
    }
}
