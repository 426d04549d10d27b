using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-ins are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean engine, PlayerPrefs, ads and VariableManager, at scene 0.</summary>
static class Play
{
    static (FieldInfo, object)[] initial;

    /// <summary>Notes VariableManager's first values when the tests load, before any test sets one.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void NoteFirstValues()
    {
        initial = typeof(VariableManager).GetFields().Select(f => (f, f.GetValue(null))).ToArray();
    }

    public static void Launch()
    {
        Engine.Reset();
        foreach (var (field, value) in initial) field.SetValue(null, value);
        FGAdManager.instance = null;
        Scenes.Register();
        Engine.Load(0);
    }

    /// <summary>Launches, saves the given progress, and waits for the menu that scene 0 loads at 5 s.</summary>
    public static void Menu(params (string key, int value)[] saved)
    {
        Launch();
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Engine.Run(5.1f);
    }

    /// <summary>Reaches the penalty round from the keeper menu's levels or versus list.</summary>
    public static GoalKeeperScene Penalty(int level, bool versus, params (string key, int value)[] saved)
    {
        Menu(saved);
        var menu = Script<LevelSelection>();
        if (versus) menu.VsMode(); else menu.LevelsMode();
        menu.Play(level);
        Engine.Run(0.12f);
        return Script<GoalKeeperScene>();
    }

    public static TimeLaps Timed(params (string key, int value)[] saved)
    {
        Menu(saved);
        Script<LevelSelection>().TimeMode();
        Engine.Run(0.12f);
        return Script<TimeLaps>();
    }

    /// <summary>Picks the team, then reaches the match against opponent, or the latest unlocked one.</summary>
    public static Controller Match(int team = 1, int opponent = 0, params (string key, int value)[] saved)
    {
        Menu(saved);
        Script<CountrySelection>().CountriesButton(team);
        Script<ModeSelection1>().SoccerMatch();
        Engine.Frame();
        if (opponent > 0) Script<LevelSelection2>().Play(opponent);
        Script<LevelSelection2>().Next();
        Engine.Run(0.12f);
        return Script<Controller>();
    }

    /// <summary>A shot as the kit reports it, a save or a goal, then 1.5 s for the reaction to end.</summary>
    public static void Shot(bool saved)
    {
        if (saved) VariableManager.goalstopped++;
        VariableManager.ballsLeft--;
        VariableManager.goalmiss = saved;
        VariableManager.goaldone = !saved;
        VariableManager.doonce = true;
        Engine.Run(1.5f);
    }

    public static string Text(GameObject o) { return o.GetComponent<UnityEngine.UI.Text>().text; }

    public static T Script<T>() where T : class
    {
        return Engine.Objects.SelectMany(o => o.GetComponents<T>()).First();
    }

    public static GameObject Find(string name) { return Engine.Objects.LastOrDefault(o => o.name == name); }

    public static int Said(string line) { return Engine.Log.Count(l => l == line); }
}
