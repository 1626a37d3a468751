/*
 * Tests scene 2 through a scripted host: each test loads the scene with Scene2, drives it with key
 * and wait commands, and reads positions by object name through Position. The runner test logs
 * each new platform the runner stands on, with the z of that platform's first Path child. The coin
 * test places thirty hurdles and matches coin sets to them by x. The mover and effect tests check
 * lane steps, path bindings and timed visual changes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests
{
    /// <summary>
    /// Passes the seed to Launch.Start and loads level 2. It asserts that the load took effect
    /// before returning, so every caller starts in that scene.
    /// </summary>
    static Host Scene2(int seed = 2)
    {
        Host host = Launch.Start(seed: seed);
        host.Run("load 2");
        Assert.Equal(2, Application.loadedLevel);
        return host;
    }

    /// <summary>
    /// The object is looked up again on each call, so the result is always the current transform.
    /// </summary>
    static Vector3 Position(string name) => Launch.Find(name).transform.position;

    [Fact]
    public void RunnerFollowsPathsOntoPooledPlatformsAndShiftsLanes()
    {
        Host host = Scene2();
        PathFollowScrpt runner = Launch.Get<PathFollowScrpt>("Runner");
        host.Run("wait 1");
        Assert.Equal(30, Position("Runner").z, 0);
        host.Run("key d");
        host.Run("wait 1");
        Assert.Equal(5, Position("Runner").x, 1);
        // Pressing d must move every Path-tagged object to x 5 as well, not just the runner.
        Assert.All(GameObject.FindGameObjectsWithTag("Path"), p => Assert.Equal(5, p.transform.position.x));
        var platforms = new List<GameObject>();
        var starts = new List<float>();
        // Samples forty times at 0.25 s intervals, ten seconds in all. A platform is recorded only
        // when it differs from the last one recorded, so runs of the same platform collapse into
        // one entry.
        for (int i = 0; i < 40; i++)
        {
            host.Run("wait 0.25");
            if (platforms.LastOrDefault() != runner.platform)
            {
                platforms.Add(runner.platform);
                starts.Add(runner.platform.GetComponentsInChildren<Transform>().First(t => t.tag == "Path").position.z);
            }
        }
        Assert.True(Position("Runner").z > 280);
        Assert.Equal(1, Position("Runner").y, 1);
        Assert.True(platforms.Count >= 4);
        // The first platform is exempt from the name check; every later one must be named
        // Platform.
        Assert.All(platforms.Skip(1), p => Assert.StartsWith("Platform", p.name));
        for (int i = 1; i < platforms.Count; i++)
            Assert.NotSame(platforms[i - 1], platforms[i]);
        // The first four recorded path starts must be exactly 100 apart, beginning at 0.
        Assert.Equal(new[] { 0f, 100, 200, 300 }, starts.Take(4));
        // The null-conditional keeps parentless objects in Loop.objects from throwing. A matching
        // hurdle must sit under a HurdlePoint child of the last platform.
        Assert.Contains(Loop.objects, o => o.tag == "Hurdle" && o.transform.parent?.gameObject.name == "HurdlePoint"
            && o.transform.parent.parent.gameObject == platforms.Last());
    }

    [Fact]
    public void CoinSetsFollowTheHurdleNameAndLaneAndQuadsSpawnAndRemoveTheirs()
    {
        Host host = Scene2(7);
        var placed = new List<(GameObject hurdle, string name)>();
        // Hurdle types cycle Car, Slide, Wall, placed 100 apart from x 1000. isLeft is true on
        // even indices. For example, i = 4 is a SlideHurdle at x 1400 with isLeft true.
        for (int i = 0; i < 30; i++)
        {
            string name = new[] { "CarHurdle", "SlideHurdle", "WallHurdle" }[i % 3];
            GameObject hurdle = Launch.Spawn(name, 1000 + i * 100, 0, 500);
            hurdle.GetComponent<CoinGenerator>().isLeft = i % 2 == 0;
            placed.Add((hurdle, name));
        }
        host.Run("wait 0.1");
        int sets = 0;
        foreach (var (hurdle, name) in placed)
        {
            float x = hurdle.transform.position.x;
            // A set counts for a hurdle when its x is within 50 of it. Since hurdles are 100
            // apart, no set is counted twice.
            foreach (GameObject set in Loop.objects.Where(o => o.name.StartsWith("Coins") && o.transform.position.x > x - 50 && o.transform.position.x < x + 50))
            {
                Vector3 d = set.transform.position - hurdle.transform.position;
                sets++;
                // Slide gives straight coins 1 below and 1 ahead. Wall gives inclined coins 1
                // above and 20 behind. Car gives straight coins 2.5 above, at x offset 3 or 6 when
                // isLeft, otherwise 3 or -3.
                if (name == "SlideHurdle")
                    Assert.True(set.name == "CoinsStraight(Clone)" && d.y == -1 && d.z == 1 && new[] { -6.5f, -2f, 2.5f }.Contains(d.x));
                else if (name == "WallHurdle")
                    Assert.True(set.name == "CoinsInclined(Clone)" && d.y == 1 && d.z == -20 && new[] { -5f, 0f, 5f }.Contains(d.x));
                else
                    Assert.True(set.name == "CoinsStraight(Clone)" && d.y == 2.5f && (hurdle.GetComponent<CoinGenerator>().isLeft ? new[] { 3f, 6f } : new[] { 3f, -3f }).Contains(d.x));
            }
        }
        // Not every hurdle needs a set, but between 5 and 25 of the 30 must have one.
        Assert.InRange(sets, 5, 25);

        GameObject quad = Launch.Find("Quad");
        GameObject quadCoins = quad.transform.GetComponentsInChildren<Transform>().Select(t => t.gameObject).First(o => o.name == "CoinsStraight(Clone)");
        // Relative to x 12, the quad's set must sit at one of three lanes.
        Assert.Contains(quadCoins.transform.position.x - 12, new[] { -5.5f, 0f, 5.5f });
        quad.SetActive(false);
        host.Run("wait 0.05");
        // Unity objects convert to false once destroyed, so deactivating the quad must remove its
        // coin set.
        Assert.False(quadCoins);
    }

    [Fact]
    public void MoversKeepTheirLanesStepsAndPaths()
    {
        Host host = Scene2();
        host.Run("key a");
        host.Run("wait 0.5");
        // The first a moves Mover to -48, and a second a leaves it there. The later d reaches -40,
        // so one step is 8.
        Assert.Equal(-48, Position("Mover").x);
        Assert.InRange(Position("Child").x, 79.1f, 79.2f);
        host.Run("key a");
        host.Run("wait 0.5");
        Assert.Equal(-48, Position("Mover").x);
        float child = Position("Child").x;
        host.Run("key d");
        host.Run("wait 0.5");
        Assert.Equal(-40, Position("Mover").x);
        Assert.InRange(Position("Child").x - child, 0.8f, 0.9f);
        // 0.1 × 94 = 9.4, compared to one decimal place.
        Assert.Equal(0.1f * 94, Position("Parent").z, 1);

        host.Run("wait 1");
        Controller car = Launch.Get<Controller>("Car");
        Assert.Same(Launch.Find("RightPath"), car.rightPath);
        Assert.Same(Launch.Find("LeftPath"), car.leftPath);
        Assert.Same(Launch.Find("CenterPath2"), car.centerPath);
        Assert.True(car.transform.rotation == Launch.Find("CenterPath2").transform.rotation);
        Vector3 before = Position("Car");
        host.Run("wait 0.2");
        Vector3 step = Position("Car") - before;
        // The car's x/z displacement ratio over 0.2 s must match to two decimal places, so it
        // moves on a slanted line.
        Assert.Equal(0.176f, step.x / step.z, 2);

        child = Position("Child").x;
        host.Run("key d");
        host.Run("wait 0.1");
        host.Run("key a");
        host.Run("wait 0.5");
        // The a pressed 0.1 s after d does not bring Mover back. It ends one step right of -40,
        // and Child barely moves.
        Assert.Equal(-32, Position("Mover").x);
        Assert.InRange(Position("Child").x - child, -0.2f, 0);
    }

    [Fact]
    public void EffectsSpinPopFlyAndMarkJumps()
    {
        Host host = Scene2();
        host.Run("wait 0.1");
        Assert.True(Launch.Find("PowerUpText"));
        // The text exists at 0.1 s and is gone by 1.15 s. JumpDown is then absent until 1.35 s,
        // true then, and false again 0.25 s later.
        host.Run("wait 1.05");
        Assert.DoesNotContain(Loop.objects, o => o.name == "PowerUpText");
        Animator avatar = Launch.Get<Animator>("RunnerAvatar");
        Assert.False(avatar.bools.ContainsKey("JumpDown"));
        host.Run("wait 0.2");
        Assert.True(avatar.bools["JumpDown"]);
        host.Run("wait 0.25");
        Assert.False(avatar.bools["JumpDown"]);

        // A fresh game is launched: the magnet must be rotated within 0.1 s, and the explosion
        // grown past 0.5 and then destroyed by 0.6 s.
        host = Launch.Game();
        GameObject magnet = Launch.Spawn("Magnet", 50, 0, 50);
        GameObject explosion = Launch.Spawn("Explosion", 50, 0, 60);
        host.Run("wait 0.1");
        Assert.NotEqual(Quaternion.identity, magnet.transform.rotation);
        Assert.True(explosion.transform.localScale.x > 0.5f);
        host.Run("wait 0.5");
        Assert.False(explosion);
    }
}
