/*
 * Checks the scene flow: the loading slider and level index over time, and a reset scene that
 * clears the prefs stored in a shared file.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingAndResetTests
{
    [Fact]
    public void LoadingScreenFollowsTheLoadIntoTheGameScene()
    {
        Host host = Launch.Start();
        Slider slider = Launch.Get<Slider>("LoadingSlider");
        host.Run("wait 0.5");
        // The slider is 0 at 0.5 s and 0.45 at 1.05 s, still in level 0. Level 1 is loaded by 1.08
        // s.
        Assert.Equal(0, slider.value);
        host.Run("wait 0.55");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0.45f, slider.value);
        host.Run("wait 0.03");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ResetSceneWipesSavedData()
    {
        // Each Launch.Start gets the same file, so values saved in one launch are read by the
        // next.
        string file = System.IO.Path.GetTempFileName();
        Launch.Start(file);
        PlayerPrefs.SetInt("Coins", 40);
        PlayerPrefs.SetString("charBool", "ttf");
        Host host = Launch.Start(file);
        Assert.Equal(40, PlayerPrefs.GetInt("Coins"));
        host.Run("load 3");
        Launch.Start(file);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("", PlayerPrefs.GetString("charBool"));
    }
}
