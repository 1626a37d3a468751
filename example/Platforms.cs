// Scene 2 of the example: the older platform-runner scripts, built in code. The runner follows the
// Path points of 100-long platforms along z; movers, quads and effects stand beside the track.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// A platform whose content runs from z0 to z0 + 100 in its own space: Path points with a
    /// trigger on the last one, a Spawn marker over its last 10 units, a JumpTrigger, a quad and
    /// two hurdle spawners.
    /// </summary>
    static GameObject Platform(string name, float x0, float z0, GameObject[] hurdles, GameObject coinSet)
    {
        // The platform object itself stays at the origin; only its children carry the x0 and z0
        // offsets.
        GameObject platform = Make(name);
        GameObject point = null;
        // This loop places Path points at z0, z0 + 25, z0 + 50, z0 + 75 and z0 + 100. After it,
        // point holds the last of them, so only the one at z0 + 100 gets the trigger box.
        for (int i = 0; i <= 4; i++)
            point = Make("Path", platform.transform, x0, 1, z0 + i * 25, "Path");
        Box(point, 20, 10, 2, true);
        // The new centre replaces the one Box set, shifting the 10-deep box back 5 so it ends at
        // the marker and starts 10 before it.
        Box(Make("Spawn", platform.transform, x0, 0, z0 + 100, "Spawn"), 20, 10, 10, true).center = new Vector3(0, 1, -5);
        Box(Make("JumpTrigger", platform.transform, x0, 1, z0 + 40), 20, 4, 4, true);
        // The quad stands 12 to the side at z0 + 60, and its coin spawn location is 5 further
        // along z.
        GameObject quad = Make("Quad", platform.transform, x0 + 12, 1, z0 + 60);
        QuadCoinSpawn spawn = quad.AddComponent<QuadCoinSpawn>();
        spawn.coinSpawnLocation = Make("CoinSpawnLocation", quad.transform, x0 + 12, 1, z0 + 65);
        spawn.coinSet = coinSet;
        quad.AddComponent<QuadBehaviour>();
        foreach (float dz in new[] { 30f, 70f })
            Make("HurdlePoint", platform.transform, x0, 0, z0 + dz).AddComponent<HurdleSpawner>().hurdles = hurdles;
        return platform;
    }

    /// <summary>
    /// Scene 2: the platform runner.
    /// </summary>
    public static void Platforms()
    {
        // Both coin sets are empty objects with no coins.
        Transform prefabs = Inactive(Make("Prefabs")).transform;
        GameObject straight = Make("CoinsStraight", prefabs);
        GameObject inclined = Make("CoinsInclined", prefabs);
        GameObject[] hurdles = new[] { "CarHurdle", "SlideHurdle", "WallHurdle" }.Select(n =>
        {
            GameObject hurdle = Make(n, prefabs, tag: "Hurdle");
            CoinGenerator coins = hurdle.AddComponent<CoinGenerator>();
            coins.coinSetStraight = straight;
            coins.coinSetInclined = inclined;
            return hurdle;
        }).ToArray();

        GameObject start = Platform("StartPlatform", 0, 0, hurdles, straight);
        // Platform0 and Platform1 cover the same z 0 to 100 as the start. Platform2, at x 0.5 and
        // z0 -100, covers -100 to 0. All three start inactive.
        GameObject[] pool = Enumerable.Range(0, 3).Select(i => Inactive(Platform("Platform" + i, i == 2 ? 0.5f : 0, i == 2 ? -100 : 0, hurdles, straight))).ToArray();

        GameObject runner = Make("Runner", null, 0, 1, 0);
        Body(runner, true);
        GameObject avatar = Make("RunnerAvatar", runner.transform, 0, 1, 0);
        avatar.AddComponent<Animator>();
        Box(avatar, 1, 2, 1, true);
        avatar.AddComponent<AnimTriggers>();
        GameObject trigger = Make("PlatformTrigger", runner.transform, 0, 1, 0);
        PlatformPooling pooling = trigger.AddComponent<PlatformPooling>();
        pooling.platforms = pool;
        // The trigger's own box is handed to the pooling script as its platformGenerator.
        pooling.platformGenerator = Box(trigger, 1, 2, 1, true);
        PathFollowScrpt follow = runner.AddComponent<PathFollowScrpt>();
        follow.platform = start;
        follow.avatar = avatar;

        Make("Mover", null, -40, 0, 0).AddComponent<CharacterMovement>();
        GameObject car = Make("Car", null, 40, 0, 0);
        Box(car, 2, 2, 2, false);
        Body(car, true);
        Controller controller = car.AddComponent<Controller>();
        controller.speed = 0.5f;
        controller.centerPath = Make("CenterPath", null, 40, 0, 0, "Center");
        // Of the path markers only this one is rotated, 10 degrees about y. CenterPath, the one
        // given to the controller, has no collider.
        Box(Make("CenterPath2", null, 40, 0, 20, "Center"), 10, 10, 2, true).transform.Rotate(0, 10, 0);
        Box(Make("RightPath", null, 40, 0, 10, "Right"), 10, 10, 2, true);
        Box(Make("LeftPath", null, 40, 0, 30, "Left"), 10, 10, 2, true);
        GameObject parent = Make("Parent", null, 80, 0, 0);
        parent.AddComponent<ParentMovement>().speed = 0.1f;
        // The child starts at its parent's position, 80 to the side of the track.
        Make("Child", parent.transform, 80, 0, 0).AddComponent<ChildMovement>().turnSpeed = 0.1f;
        Make("GemDest", null, 0, 20, 30);
        Make("PowerUpText", null, 0, 5, 10).AddComponent<PowerUpTextBehaviour>();
    }
}
