using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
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
        Time.time = 0;
        UnityEngine.Random.InitState(seed);
        Output = new StringWriter();
        Console.SetOut(Output);
        return new Host();
    }

    /// <summary>
    /// A saved-data file holding one value, as an earlier run of the program would leave it.
    /// </summary>
    public static string Saved(string key, int value)
    {
        string file = Path.GetTempFileName();
        Start(file);
        PlayerPrefs.SetInt(key, value);
        return file;
    }

    /// <summary>
    /// What the program printed since the last start.
    /// </summary>
    public static StringWriter Output;

    /// <summary>
    /// Starts the program and waits until the loading screen has handed over to the game scene.
    /// </summary>
    public static Host Game(string prefsFile = null, int seed = 3)
    {
        Host host = Start(prefsFile, seed);
        host.Run("wait 1.1");
        Assert.Equal(1, Application.loadedLevel);
        return host;
    }

    /// <summary>
    /// Taps to start and waits until the run is under way.
    /// </summary>
    public static Host Run(string prefsFile = null, int seed = 3)
    {
        Host host = Game(prefsFile, seed);
        host.Run("tap");
        host.Run("wait 1.4");
        Assert.True(Variables.start);
        return host;
    }

    /// <summary>
    /// A copy of one of the scene's prefabs at a place in the world.
    /// </summary>
    public static GameObject Spawn(string prefab, float x, float y, float z)
    {
        GameObject original = Loop.objects.First(o => o.name == prefab && o.transform.parent?.gameObject.name == "Prefabs");
        return (GameObject)Object.Instantiate(original, new Vector3(x, y, z), Quaternion.identity);
    }

    public static GameObject Find(string name) => Loop.objects.First(o => o.name == name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();
}
