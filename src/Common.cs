/*
 * Shared static integer codes, read through the class rather than through any instance; Start and
 * Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Common : MonoBehaviour
{
    /// <summary>
    /// This field has no initialiser, so its code is 0. The listed values leave gaps between them.
    /// </summary>
    [NonSerialized]
    public static int FIGHT_STATS;
    [NonSerialized]
    public static int PAUSED_STATS = 1;
    [NonSerialized]
    public static int IS_EXIT_STATS = 2;
    [NonSerialized]
    public static int REVIVE_STATS = 4;
    [NonSerialized]
    public static int IS_REVIVE_STATS = 5;
    [NonSerialized]
    public static int DEAD_STATS = 6;
    [NonSerialized]
    public static int SHOW_WEAPON_STATS = 11;
    [NonSerialized]
    public static int CHANGE_WEAPON_STATS = 12;
    [NonSerialized]
    public static int CLOSE_WEAPON_STATS = 13;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
}
