/*
 * Global game state held in static fields, so the values survive scene loads and are shared by
 * every script. Nothing here resets them, so each mode sets what it needs, as TimeLaps.Start does
 * for the goal flags, score and save count.
 */
using UnityEngine;

public static class VariableManager {

    public static bool CarParked;
	public static bool CarHit;
	public static bool levelcomplete;
    public static bool levelfail;
    public static float score;
    public static int CarSelected = 1;
    public static int ballsLeft = 12;
    public static int CountrySelected = 1;
    public static int LevelMode = 2;
    public static int HalfTime = 1;
    public static int TimeSpeed = 2;

    
    public static bool goaldone;
    public static bool goalmiss;
    public static int numberOfShoots = 0;
    public static int goals = 0;
    public static bool onesec;
    public static bool twosec;
    public static bool threesec;
    /// <summary>
    /// TimeLaps handles a goaldone or goalmiss result only while this is true, and clears it after
    /// handling one.
    /// </summary>
    public static bool doonce = false;
    public static bool timerhit;
    public static int goalstopped;
    public static int GKscore = 0;
    public static bool showscore = false;
    public static bool InMainMenu = false;
    public static bool youwin = false;
    public static bool youloose = false;
    public static bool matchtie = false;
    public static bool QuickPlay = false;
    public static bool Sprint = false;
    public static bool loadingonce = true;

}
