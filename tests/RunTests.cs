/*
 * Drives the main game from the menu through a run. Tests start at the menu with Launch.Game or
 * already running with Launch.Run, then issue tap, swipe, key and wait commands. Assertions read
 * PlayerPrefs, panel activity, animator states through State, static Variables fields and
 * Runner_SceneManager.get.speed. Objects placed with Launch.Spawn or parented to Chunk1 are used
 * to set up pickups and collisions at known times.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using Xunit;

public class RunTests
{
    static Vector3 Position(string name) => Launch.Find(name).transform.position;

    /// <summary>
    /// Returns the current state string of the named Animator.
    /// </summary>
    static string State(string name) => Launch.Get<Animator>(name).state;

    [Fact]
    public void FirstLaunchSavesDefaultsAndShowsTheStartMenu()
    {
        Launch.Game();
        // A first launch must write both prices, the character string, the music and sound flags,
        // and the First flag.
        Assert.Equal(5000, PlayerPrefs.GetInt("mgPrice"));
        Assert.Equal(5000, PlayerPrefs.GetInt("spPrice"));
        Assert.Equal("tff", PlayerPrefs.GetString("charBool"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("First"));
        Assert.True(Launch.Find("StartPanel").activeSelf);
        Assert.False(Launch.Find("HUDPanel").activeSelf);
        Assert.False(Launch.Find("GameOverPanel").activeSelf);
        Assert.Equal("Score: \n0", Launch.Get<TextMesh>("HighScore").text);
        Assert.Contains("Analytics: screen Main Menu", Launch.Output.ToString());
        Assert.Contains("AdMob: load interstitial", Launch.Output.ToString());
    }

    [Fact]
    public void TapPlaysTheIntroThenStartsTheRun()
    {
        Host host = Launch.Game();
        host.Run("tap");
        Assert.False(Launch.Find("StartPanel").activeSelf);
        Assert.True(Launch.Find("HUDPanel").activeSelf);
        // The tap starts the intro at once: Harry punches with a grenade shown. At 0.85 s the
        // chaser falls, the pistol is unparented and the music plays at 0.8.
        Assert.Equal("Punch", State("Harry"));
        Assert.True(Launch.Find("HarryRightGrenade").activeSelf);
        host.Run("wait 0.85");
        Assert.Equal("Fall", State("Chaser"));
        Assert.Null(Launch.Find("Pistol").transform.parent);
        Assert.Equal(0.8f, Camera.main.GetComponent<AudioSource>().volume);
        Assert.True(Camera.main.GetComponent<AudioSource>().playing);
        Assert.False(Variables.start);
        host.Run("wait 0.5");
        // The run starts only between 0.85 and 1.35 s after the tap, at speed 35. One more second
        // must give a score of 9 to 11 and a moved camera.
        Assert.True(Variables.start);
        Assert.Equal(35, Runner_SceneManager.get.speed);
        Vector3 camera = Camera.main.transform.position;
        host.Run("wait 1");
        Assert.InRange(Variables.Score, 9, 11);
        Assert.NotEqual(camera, Camera.main.transform.position);
    }

    [Fact]
    public void LanesChangeByKeysAndSwipesWithinTheOuterLanes()
    {
        Host host = Launch.Game();
        host.Run("swipe right");
        host.Run("wait 1");
        // A right swipe on the menu, before any tap, must leave Player at x -3.5.
        Assert.Equal(-3.5f, Position("Player").x, 1);
        host.Run("tap");
        host.Run("wait 2");
        foreach (string key in new[] { "key d", "key right", "key d" })
            host.Run(key);
        host.Run("wait 1");
        // After three right inputs, Player and PlayerCube sit at different x, 2 and 5. Three left
        // inputs then end at -9.
        Assert.Equal(2, Position("Player").x, 1);
        Assert.Equal(5, Position("PlayerCube").x, 1);
        host.Run("swipe left");
        host.Run("key left");
        host.Run("key a");
        host.Run("wait 1");
        Assert.Equal(-9, Position("Player").x, 1);
        Variables.Lost = true;
        host.Run("key d");
        host.Run("wait 1");
        // Once Variables.Lost is set, a lane key no longer moves Player.
        Assert.Equal(-9, Position("Player").x, 1);
    }

    [Fact]
    public void JumpLandsAgainAndSlideHalvesTheColliderForAMoment()
    {
        Host host = Launch.Run();
        CharacterController runner = Launch.Get<CharacterController>("PlayerCube");
        host.Run("key w");
        // The w press leaves Grounded false at once and sets the jump state. The player rises
        // above 3 by 0.3 s and lands at 0.5 by 1.3 s.
        Assert.False(runner.Grounded);
        Assert.Equal("jump", State("Harry"));
        host.Run("wait 0.3");
        Assert.True(Position("PlayerCube").y > 3);
        host.Run("wait 1");
        Assert.True(runner.Grounded);
        Assert.Equal(0.5f, Position("PlayerCube").y, 1);
        Assert.Equal("standard_run 0", State("Harry"));
        host.Run("key s");
        // A slide cuts the collider height to 0.5 immediately, and it is back at 0.99 after 0.9 s.
        Assert.Equal(0.5f, Launch.Get<BoxCollider>("PlayerCube").size.y);
        host.Run("wait 0.9");
        Assert.Equal(0.99f, Launch.Get<BoxCollider>("PlayerCube").size.y);
    }

    [Fact]
    public void RoadGoesOnWithHurdlesAndFreezesAfterALoss()
    {
        Host host = Launch.Run();
        float chunk = Position("Chunk1").z;
        host.Run("wait 1");
        // Chunk1 moves back 35 in one second, the same as the speed of 35 checked in the intro
        // test.
        Assert.Equal(chunk - 35, Position("Chunk1").z, 0);
        host.Run("wait 7");
        Assert.DoesNotContain(Loop.objects, o => o.name == "StartChunk");
        Assert.Contains(Loop.objects, o => o.name == "Chunk(Clone)" && o.transform.position.z > 100);
        GameObject[] hurdles = GameObject.FindGameObjectsWithTag("Hurdle");
        Assert.NotEmpty(hurdles);
        // Car hurdles must stand only on lanes -6.5, -0.5 or 5.5.
        Assert.All(hurdles.Where(h => h.name.StartsWith("Car")), car => Assert.Contains(car.transform.position.x, new[] { -6.5f, -0.5f, 5.5f }));
        host.Run("wait 3");
        Assert.True(Variables.Lost);
        float frozen = Loop.objects.First(o => o.name == "Chunk(Clone)").transform.position.z;
        host.Run("wait 1");
        // After the loss, the road must not move at all over a further second.
        Assert.Equal(frozen, Loop.objects.First(o => o.name == "Chunk(Clone)").transform.position.z);
    }

    [Fact]
    public void MovingCarStopsBehindAHurdleAndWhatPassesIsRemoved()
    {
        Host host = Launch.Run(seed: 4);
        GameObject barrier = Launch.Spawn("BarrierHurdle2", 5.5f, 0, 150);
        GameObject car = Launch.Spawn("Car_6", 5.5f, 0, 190);
        host.Run("wait 2.5");
        float gap = car.transform.position.z - barrier.transform.position.z;
        host.Run("wait 0.5");
        // The car starts 40 ahead of the barrier in the same lane. It must close to within 13,
        // then hold that gap for 0.5 s, so it has stopped.
        Assert.InRange(gap, 0, 13);
        Assert.Equal(gap, car.transform.position.z - barrier.transform.position.z, 1);
        host.Run("wait 4");
        // Both objects must be destroyed once they have passed.
        Assert.False(barrier);
        Assert.False(car);
    }

    [Fact]
    public void CoinsRunThroughGoToTheCounterAndAreSaved()
    {
        Host host = Launch.Run();
        GameObject coins = Launch.Spawn("CoinSetStraight", -0.5f, 3, 20);
        // Parenting the set to Chunk1 makes it travel with the road into the runner.
        coins.transform.parent = Launch.Find("Chunk1").transform;
        host.Run("wait 1.5");
        // All five coins must reach the run count, the total, the saved Coins value, the HUD text
        // and the CoinHUD animation.
        Assert.Equal(5, Variables.coinsTaken);
        Assert.Equal(5, Variables.totalCoins);
        Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("5", Launch.Get<Text>("CoinsText").text);
        Assert.Equal("Coin", State("CoinHUD"));
    }

    [Fact]
    public void GemIsCountedSavedAndFliesToGemDest()
    {
        Host host = Launch.Run();
        GameObject gem = Launch.Spawn("Gem", -0.5f, 4, 15);
        gem.transform.parent = Launch.Find("Chunk1").transform;
        host.Run("wait 0.5");
        Assert.Equal(1, Variables.gems);
        Assert.Equal(1, PlayerPrefs.GetInt("Gems"));
        // The gem is counted and saved within 0.5 s but still exists, then it is destroyed during
        // the next second.
        Assert.True(gem);
        host.Run("wait 1");
        Assert.False(gem);
    }

    [Fact]
    public void PowerUpsShowBarsStackedAndEndAfterTheirTime()
    {
        Host host = Launch.Run();
        CharacterController runner = Launch.Get<CharacterController>("PlayerCube");
        float jump = runner.jumpForce;
        // Pickups are spawned on the runner itself, so they are taken at once.
        Launch.Spawn("Magnet", -0.5f, 3.5f, 0);
        host.Run("wait 0.1");
        Launch.Spawn("Speed", -0.5f, 3.5f, 0);
        host.Run("wait 0.1");
        Assert.True(Launch.Find("HarryMagnet").activeSelf);
        Assert.True(Launch.Find("SpeedText").activeSelf);
        // Speed raises jumpForce by 1.5 times. Its bar takes the base slot, and the earlier Magnet
        // bar sits 15 above.
        Assert.Equal(jump * 1.5f, runner.jumpForce);
        Vector3 base0 = Position("StationarySlider");
        Assert.Equal(base0.y + 15, Position("MagnetSlider").y);
        Assert.Equal(base0.y, Position("SpeedSlider").y);
        Launch.Spawn("CoinSetStraight", 8, 3, 12);
        host.Run("wait 0.5");
        // These coins lie at x 8, away from the runner's lane, so they are taken while the magnet
        // is active.
        Assert.True(Variables.coinsTaken > 0);
        host.Run("wait 9.5");
        Assert.False(Launch.Find("MagnetSlider").activeSelf);
        Assert.False(Launch.Find("HarryMagnet").activeSelf);
        Assert.Equal(jump, runner.jumpForce);

        Launch.Spawn("SUV", -0.5f, 3.5f, 0);
        host.Run("wait 0.1");
        // The SUV doubles the speed from 35 to 70 and restores it after 10 s. It leaves a shield,
        // whose bar uses the base slot.
        Assert.Equal(70, Runner_SceneManager.get.speed);
        Assert.True(Launch.Find("SUVPowerUp").activeSelf);
        host.Run("wait 10");
        Assert.Equal(35, Runner_SceneManager.get.speed);
        Assert.True(Variables.shieldOn);
        Assert.Equal(base0.y, Position("ShieldSlider").y);

        Launch.Spawn("Heli", -0.5f, 3.5f, 0);
        host.Run("wait 1");
        // The Heli gives 35 × 1.5 = 52.5 and lifts PlayerCube to 14. When it ends, the shield
        // stays on for up to 0.6 s more.
        Assert.Equal(52.5f, Runner_SceneManager.get.speed);
        Assert.Equal(14, Position("PlayerCube").y);
        Assert.True(Launch.Find("UpperPlatform").activeSelf);
        host.Run("wait 9.5");
        Assert.False(Variables.heliActive);
        Assert.True(Variables.shieldOn);
        Assert.Equal(35, Runner_SceneManager.get.speed, 3);
        host.Run("wait 0.6");
        Assert.False(Variables.shieldOn);
        Launch.Spawn("Magnet", -0.5f, 3.5f, 0);
        host.Run("wait 0.1");
        // With no other bars left, a new Magnet bar takes the base slot, and PlayerCube comes back
        // down to 0.5.
        Assert.Equal(base0, Position("MagnetSlider"));
        host.Run("wait 2");
        Assert.Equal(0.5f, Position("PlayerCube").y, 1);
    }
}
