using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example program as a fresh process would: saved data in its own file, the game's
/// static state at its first values, a fixed seed.
/// </summary>
static class Launch
{
    public static Host Start(string prefsFile = null, int seed = 1)
    {
        PlayerPrefs.file = prefsFile ?? Path.GetTempFileName();
        foreach (FieldInfo f in typeof(Variables).GetFields(BindingFlags.Public | BindingFlags.Static))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        typeof(Variables).TypeInitializer.Invoke(null, null);
        Time.timeScale = 1;
        UnityEngine.Random.InitState(seed);
        return new Host();
    }

    public static GameObject Find(string name) => Loop.objects.First(o => o.name == name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();
}
