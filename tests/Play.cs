using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-ins are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean engine, PlayerPrefs, ads and VariableManager, at scene 0.</summary>
static class Play
{
    public static void Launch()
    {
        Engine.Reset();
        foreach (var field in typeof(VariableManager).GetFields(BindingFlags.Static | BindingFlags.Public))
            field.SetValue(null, field.FieldType.IsValueType ? System.Activator.CreateInstance(field.FieldType) : null);
        typeof(VariableManager).TypeInitializer.Invoke(null, null);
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

    public static T Script<T>() where T : class
    {
        return Engine.Objects.SelectMany(o => o.GetComponents<T>()).First();
    }

    public static GameObject Find(string name) { return Engine.Objects.LastOrDefault(o => o.name == name); }

    public static int Said(string line) { return Engine.Log.Count(l => l == line); }
}
