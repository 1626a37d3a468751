/*
 * Drives a running game into barriers and checks what follows a crash: the lost state, the save-me
 * offer and its gem price, the shield and SUV pickups that absorb a hit, and the delayed game-over
 * screen. Each test starts a fresh run with Launch.Run, places prefab copies in the runner's lane
 * with Launch.Spawn, advances the game with host.Run commands, and then asserts on the static
 * Variables, the saved data and which panels are shown. The waits add up, so changing one wait
 * shifts every later assertion in that test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrashTests
{
    static bool Shown(string name) => Launch.Find(name).activeSelf;

    static string Text(string name) => Launch.Get<Text>(name).text;

    [Fact]
    public void CrashLosesTheRunOffersSaveMeThenCountsUpTheGameOver()
    {
        Host host = Launch.Run();
        Variables.numberOfTimesLost = 3;
        // A barrier at z 10 in the runner's lane at x -0.5 is expected to be hit within the next
        // 0.4 s.
        Launch.Spawn("BarrierHurdle2", -0.5f, 0, 10);
        host.Run("wait 0.4");
        Assert.True(Variables.Lost);
        Assert.Equal("FallBack", Launch.Get<Animator>("Harry").state);
        Assert.True(Shown("Enemy"));
        Assert.Equal((int)Variables.Score, PlayerPrefs.GetInt("High"));
        Assert.Equal("New HighScore", Text("ScoreLabel"));
        host.Run("wait 0.5");
        Assert.True(Shown("SaveMePanel"));
        // With no saves used yet, the first save-me costs 1 gem; the last test expects 2 once one
        // save has been spent.
        Assert.Equal("1", Text("GemsRequiredText"));
        host.Run("wait 1.5");
        // The offer appears about 0.9 s after the crash. After another 1.5 s the bar should be
        // near half, and after 1.6 s more the panel is gone, which fits a window of roughly 3 s.
        Assert.InRange(Launch.Get<Image>("LoadingBar").fillAmount, 0.4f, 0.6f);
        host.Run("wait 1.6");
        Assert.False(Shown("SaveMePanel"));
        Assert.False(Shown("GameOverPanel"));
        host.Run("wait 1");
        Assert.True(Shown("GameOverPanel"));
        Assert.True(Shown("RatePanel"));
        // The game-over screen sets the time scale to 0, yet the next wait still expects the score
        // text to have finished counting up.
        Assert.Equal(0, Time.timeScale);
        host.Run("wait 0.5");
        Assert.Equal("" + (int)Variables.Score, Text("GoScoreText"));
        Assert.Equal("0", Text("TotalCoinsText"));
    }

    [Fact]
    public void LowerScoreKeepsTheHighScore()
    {
        // The saved high score of 5000 is far above anything reached in 0.4 s of running.
        Host host = Launch.Run(Launch.Saved("High", 5000));
        Launch.Spawn("BarrierHurdle2", -0.5f, 0, 10);
        host.Run("wait 0.4");
        Assert.True(Variables.Lost);
        Assert.Equal("Score", Text("ScoreLabel"));
        Assert.Equal(5000, PlayerPrefs.GetInt("High"));
    }

    [Fact]
    public void ShieldAndSuvTakeTheHit()
    {
        Host host = Launch.Run();
        // Pickups are placed at the player's z 0 and height 3.5, so the following 0.1 s wait is
        // enough to collect them.
        Launch.Spawn("Shield", -0.5f, 3.5f, 0);
        host.Run("wait 0.1");
        GameObject barrier = Launch.Spawn("BarrierHurdle2", -0.5f, 0, 10);
        host.Run("wait 0.4");
        Assert.False(Variables.Lost);
        Assert.False(Variables.shieldOn);
        // A destroyed object converts to false, so this checks that the barrier was removed.
        Assert.False(barrier);

        Launch.Spawn("SUV", -0.5f, 3.5f, 0);
        host.Run("wait 0.1");
        barrier = Launch.Spawn("BarrierHurdle3", -0.5f, 0, 20);
        GameObject car = Launch.Spawn("Car_2", -0.5f, 0, 40);
        host.Run("wait 0.6");
        Assert.False(Variables.Lost);
        Assert.False(barrier);
        // The SUV knocks the car loose instead of ending the run, and the car then removes itself
        // within about 2.1 s.
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.NotNull(car.GetComponent<DestroyAfterTime>());
        host.Run("wait 2.1");
        Assert.False(car);
    }

    [Fact]
    public void SaveMeSpendsGemsOrShowsTheGemError()
    {
        Host host = Launch.Run(Launch.Saved("Gems", 1));
        Launch.Spawn("Magnet", -0.5f, 3.5f, 0);
        host.Run("wait 7.7");
        Launch.Spawn("BarrierHurdle2", -0.5f, 0, 10);
        host.Run("wait 2.5");
        host.Run("click SaveMeButton.SaveMeButtonFunction");
        Assert.False(Variables.Lost);
        Assert.True(Variables.start);
        // The save spends the single saved gem and grants a shield.
        Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
        Assert.Equal(1, Variables.numberOfTimesSaved);
        Assert.True(Variables.shieldOn);
        Assert.False(Shown("SaveMePanel"));
        host.Run("wait 1");
        Launch.Spawn("Magnet", -0.5f, 3.5f, 0);
        host.Run("wait 0.1");
        // With the save's shield still on, this expects the shield slider to sit 15 units above
        // the stationary slider.
        Assert.Equal(Launch.Find("StationarySlider").transform.position.y + 15, Launch.Find("ShieldSlider").transform.position.y);
        host.Run("wait 4.1");
        Assert.False(Shown("GameOverPanel"));
        Assert.False(Variables.shieldOn);
        // Once the shield ends, the player is expected back at a height of 0.5, compared to one
        // decimal place.
        Assert.Equal(0.5f, Launch.Find("PlayerCube").transform.position.y, 1);

        Launch.Spawn("BarrierHurdle2", -0.5f, 0, 10);
        host.Run("wait 1");
        Assert.Equal("2", Text("GemsRequiredText"));
        host.Run("click SaveMeButton.SaveMeButtonFunction");
        Assert.True(Shown("GemErrorPanel"));
        // Opening the gem error pauses the game, and closing it restores the time scale to 1.
        Assert.Equal(0, Time.timeScale);
        host.Run("click ButtonScript.coinErrorCrossButtonScript");
        Assert.False(Shown("GemErrorPanel"));
        Assert.Equal(1, Time.timeScale);
    }
}
