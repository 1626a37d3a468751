// Scene 1 of the example: the game, built in code. Art is blank: the characters, pickups and cars
// are named placeholders with boxes for colliders. The road's top is at y 0 and the runner's
// collider sits in the lanes x = -6, -0.5 and 5 (the Player's lanes plus 3).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public static partial class Scenes
{
    /// <summary>
    /// The order of these names is shared: the avatars, magnets, grenades and carousel models below
    /// are each built from this array, so index i in each of those arrays belongs to the same
    /// character.
    /// </summary>
    static readonly string[] characterNames = { "Harry", "Sarah", "Tonny" };

    /// <summary>
    /// Adds one more BoxCollider each call, so calling it twice on an object leaves two boxes. The
    /// centre is raised by cy along y only, and the collider is returned so a caller can change it
    /// further or reach its gameObject.
    /// </summary>
    static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger, float cy = 0)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.center = new Vector3(0, cy, 0);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A kinematic body is moved only by scripts; the one non-kinematic body here, on the
    /// PlayerCube, is the one that physics pushes and lets fall.
    /// </summary>
    static Rigidbody Body(GameObject go, bool kinematic)
    {
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.isKinematic = kinematic;
        return rb;
    }

    static Text Label(string name, Transform parent) => Make<Text>(name, parent);

    /// <summary>
    /// The Image is stored in button.image so that callers can later set its sprite through the
    /// button, as the sound button does below.
    /// </summary>
    static Button Press(string name, Transform parent)
    {
        Button button = Make<Button>(name, parent);
        button.image = button.gameObject.AddComponent<Image>();
        return button;
    }

    /// <summary>
    /// Returns the object it was given, so the call can wrap a Make inline and the result can still
    /// be assigned.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The sprite carries only a name; that name is what the show command prints for an Image's
    /// sprite.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// A pickup is placed 4 above its hurdle; its box reaches down to the runner.
    /// </summary>
    static GameObject Pickup(string name, Transform parent)
    {
        // The tag is the pickup's own name, so the Magnet pickup is tagged "Magnet". Its 3-high
        // box is centred 3 below the pivot, spanning -4.5 to -1.5; with the pivot 4 above the
        // hurdle's base, that is 0.5 below to 2.5 above that base.
        GameObject go = Make(name, parent, tag: name);
        Box(go, 3, 3, 2, true, -3);
        return go;
    }

    /// <summary>
    /// Five coins 3 apart along z, at 0, 3, 6, 9 and 12. For an inclined set each coin rises 0.5
    /// more: with cy -1.5 the heights are -1.5, -1, -0.5, 0 and 0.5.
    /// </summary>
    static GameObject CoinSet(string name, Transform parent, bool inclined, float cy)
    {
        GameObject set = Make(name, parent);
        for (int i = 0; i < 5; i++)
        {
            // The set was made at the origin, so these world coordinates are also each coin's
            // offset from the set.
            GameObject coin = Make("Coin", set.transform, 0, cy + (inclined ? i * 0.5f : 0), i * 3);
            Box(coin, 3, 2, 1.5f, true);
            coin.AddComponent<CoinBehaviour>().coinSound = Clip("coin");
        }
        return set;
    }

    /// <summary>
    /// The ground is 100 long, matching the manager's default chunkSize of 100. Its 1-high box is
    /// centred at y -0.5, which puts its top at y 0.
    /// </summary>
    static GameObject Road(string name, Transform parent, float z, GameObject[] hurdles)
    {
        GameObject chunk = Make(name, parent, 0, 0, z);
        chunk.AddComponent<Runner_Chunk>();
        Box(Make("Ground", chunk.transform, 0, -0.5f, z, "Platform"), 24, 1, 100, false);
        foreach (float dz in new[] { -25f, 25f })
            Make("HurdlePoint", chunk.transform, -0.5f, 0.5f, z + dz).AddComponent<HurdleSpawnnerNew>().hurdles = hurdles;
        return chunk;
    }

    /// <summary>
    /// Scene 1: the menu and the run.
    /// </summary>
    public static void Game()
    {
        // Prefabs, kept under an inactive object.
        Transform prefabs = Inactive(Make("Prefabs")).transform;
        // The straight set keeps every coin at -2.5, while the inclined set climbs from -1.5 to
        // 0.5.
        GameObject straight = CoinSet("CoinSetStraight", prefabs, false, -2.5f);
        GameObject inclined = CoinSet("CoinSetInclined", prefabs, true, -1.5f);
        GameObject gem = Pickup("Gem", prefabs);
        // Pickup tagged the gem "Gem"; this clears it to Untagged, so unlike the power-ups the gem
        // has no tag of its own.
        gem.tag = "Untagged";
        gem.AddComponent<GemBehaviour>().powerUpSound = Clip("gem");
        // Holds six entries: the five tagged power-ups, each with a MagnetBehaviour, and then the
        // gem appended last at index 5.
        GameObject[] powerUps = new[] { "Magnet", "Shield", "Speed", "SUV", "Heli" }.Select(n =>
        {
            GameObject pickup = Pickup(n, prefabs);
            pickup.AddComponent<MagnetBehaviour>();
            return pickup;
        }).Append(gem).ToArray();
        GameObject explosion = Make("Explosion", prefabs);
        explosion.AddComponent<FlashBehaviour>();
        GameObject smoke = Make("Smoke", prefabs);
        // A List, because the two cars are added after the four barriers, for six hurdles in all.
        // Every barrier gets a CoinGeneratorNew that shares the same two coin sets and the same
        // power-up array.
        var hurdles = Enumerable.Range(1, 4).Select(i =>
        {
            GameObject barrier = Make("BarrierHurdle" + i, prefabs, tag: "Hurdle");
            // The 2-high box is centred 1 up, so it runs from the pivot up to 2.
            Box(barrier, 5, 2, 1, true, 1);
            Body(barrier, true);
            barrier.AddComponent<Runner_Hurdle>();
            CoinGeneratorNew coins = barrier.AddComponent<CoinGeneratorNew>();
            coins.coinSetStraight = straight;
            coins.coinSetInclined = inclined;
            coins.powerUps = powerUps;
            return barrier;
        }).ToList();
        foreach (string name in new[] { "Car_2", "Car_6" })
        {
            GameObject car = Make(name, prefabs, tag: "Hurdle");
            // The car's box spans z -2.5 to 2.5. The front bar below, at z -3 and 0.5 deep, sits
            // just past the car's -z end.
            Box(car, 3, 2, 5, true, 1);
            Body(car, true);
            Runner_Car runner = car.AddComponent<Runner_Car>();
            runner.frontBar = Inactive(Make("FrontBar", car.transform, 0, 1, -3, "Raycast"));
            Box(runner.frontBar, 3, 1, 0.5f, true);
            runner.coinSet = Inactive(CoinSet("CarCoins", car.transform, false, 0));
            // Moving the set carries its coins along, so they lie at y 0.5 and z -20 to -8, ahead
            // of the car on the -z side.
            runner.coinSet.transform.position = new Vector3(0, 0.5f, -20);
            hurdles.Add(car);
        }
        // ToArray is called for each chunk, so every chunk gets its own array holding the same six
        // hurdles.
        GameObject chunkPrefab = Road("Chunk", prefabs, 0, hurdles.ToArray());

        // The road: the start chunk under the runner and three chunks ahead.
        Runner_SceneManager manager = Make("Scene Manager").AddComponent<Runner_SceneManager>();
        // There is only one prefab, so the random pick in DestroyChunk always returns it.
        manager.chunks = new[] { chunkPrefab };
        GameObject startChunk = Road("StartChunk", null, 0, hurdles.ToArray());
        startChunk.AddComponent<DestroyAfterTime>().enabled = false;
        // The count and size are the component's defaults, 4 and 100, which puts chunks at z 100,
        // 200 and 300. When the chunk at z 0 is destroyed, DestroyChunk places the new one at 0 +
        // 100 × 4 = 400, just past the farthest.
        for (int i = 1; i < manager.chunkCount; i++)
            Road("Chunk" + i, null, i * manager.chunkSize, hurdles.ToArray());
        // The trigger is 60 wide and 40 high and stands 30 behind the runner's start, across the
        // whole road.
        Box(Make("Destroyer", null, 0, 0, -30), 60, 40, 2, true).gameObject.AddComponent<DestroyerScript>();

        // The runner: the Player takes the lanes, the PlayerCube follows it and meets the road.
        GameObject player = Make("Player", null, -3.5f, 0, 0);
        Box(player, 1, 1, 1, false);
        Body(player, true);
        GameObject[] avatars = characterNames.Select(n =>
        {
            // The Player is at x -3.5, so avatars placed at -0.5 end up 3 to its right, where the
            // PlayerCube stands.
            GameObject avatar = Make(n, player.transform, -0.5f, 0, 0);
            avatar.AddComponent<Animator>();
            Make(n + "Mesh", avatar.transform).AddComponent<SkinnedMeshRenderer>();
            return avatar;
        }).ToArray();
        Runner_Player runnerPlayer = player.AddComponent<Runner_Player>();
        runnerPlayer.characters = avatars;

        // The box is 0.99 high around y 0.5, so its bottom is at 0.005, just over the road's top
        // at 0. The 0.99 depth keeps it a little smaller than the 1-unit Player box.
        GameObject cube = Make("PlayerCube", null, -0.5f, 0.5f, 0, "Player");
        Box(cube, 1, 0.99f, 0.99f, false);
        Body(cube, false);
        cube.AddComponent<AudioSource>();
        // Each effect starts inactive as a child of the cube, at the cube's own position.
        GameObject Effect(string name, string tag = null) => Inactive(Make(name, cube.transform, -0.5f, 0.5f, 0, tag));
        GameObject suv = Effect("SUVPowerUp", "carSUV");
        Box(suv, 3, 2, 4, true);
        GameObject camera = Make("Main Camera", null, 0, 6, -10, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>().clip = Clip("music");
        // The camera follows the cube, not the Player object.
        camera.AddComponent<CameraFollow>().player = cube;

        // The canvas.
        Transform canvas = Ui("Canvas", null).transform;
        GameObject startPanel = Ui("StartPanel", canvas);
        Transform hud = Ui("HUDPanel", canvas, false).transform;
        // Make<Slider> creates the slider active, so it is switched off afterward and its Slider
        // is fetched again from the returned object.
        Slider Bar(string name) => Inactive(Make<Slider>(name, hud).gameObject).GetComponent<Slider>();
        Transform gameOver = Ui("GameOverPanel", canvas, false).transform;
        Transform saveMe = Ui("SaveMePanel", canvas, false).transform;
        GameObject exitPanel = Ui("ExitPanel", canvas, false), ratePanel = Ui("RatePanel", canvas, false);
        GameObject coinError = Ui("CoinErrorPanel", canvas, false), gemError = Ui("GemErrorPanel", canvas, false);
        GameObject PowerUpText(string name)
        {
            // These texts are parented to hud.parent, the canvas, rather than to the HUD itself,
            // so turning the HUD off does not hide them.
            GameObject text = Ui(name, hud.parent, false);
            text.AddComponent<Animator>();
            return text;
        }
        // The enemy starts inactive, 6 behind the start and in the lane at x 1.5.
        GameObject enemy = Inactive(Make("Enemy", null, 1.5f, 0.5f, -6));
        enemy.AddComponent<AudioSource>();
        GameObject audioManager = Make("AudioManager");
        audioManager.AddComponent<AudioSource>();
        GameObject highScore = Make("HighScore", null, 0, 4, 8);
        highScore.AddComponent<TextMesh>();

        CharacterController controller = cube.AddComponent<CharacterController>();
        controller.jumpForce = 1000;
        controller.magnetPowerUp = Effect("MagnetPowerUp");
        controller.shieldParticle = Effect("ShieldParticle");
        controller.speedParticle = Effect("SpeedParticle");
        controller.SUVPowerUp = suv;
        controller.heliPowerUp = Effect("HeliPowerUp");
        controller.sceneManager = manager.gameObject;
        controller.magnetSl = Bar("MagnetSlider");
        controller.shieldSl = Bar("ShieldSlider");
        controller.speedSl = Bar("SpeedSlider");
        controller.SUVSlider = Bar("SUVSlider");
        controller.HeliSlider = Bar("HeliSlider");
        // Unlike the five power-up bars, this slider stays active.
        controller.stationarySlider = Make<Slider>("StationarySlider", hud);
        controller.stationarySlider.transform.position = new Vector3(60, 120, 0);
        controller.loadingBar = Make<Image>("LoadingBar", saveMe).transform;
        controller.saveMePanel = saveMe;
        controller.gemsRequiredText = Label("GemsRequiredText", saveMe).transform;
        controller.gemsAvailableText = Label("GemsAvailableText", saveMe).transform;
        controller.startPanel = startPanel;
        controller.hudPanel = hud.gameObject;
        controller.gameOverPanel = gameOver.gameObject;
        controller.scoreText = Label("ScoreText", hud);
        controller.coinsText = Label("CoinsText", hud);
        controller.goScoreText = Label("GoScoreText", gameOver);
        controller.goCoinText = Label("GoCoinText", gameOver);
        controller.gemsText = Label("GoGemsText", gameOver);
        controller.totalCoinsText = Label("TotalCoinsText", gameOver);
        // Every script given the avatars holds this one array instance, so all of them see the
        // same three avatars in name order.
        controller.characters = avatars;
        controller.exitPanel = exitPanel;
        controller.magnets = characterNames.Select(n =>
        {
            // One inactive field per character, tagged MagneticField, 20 wide and 40 long around
            // the cube.
            GameObject magnet = Inactive(Make(n + "Magnet", cube.transform, -0.5f, 0.5f, 0, "MagneticField"));
            Box(magnet, 20, 6, 40, true);
            return magnet;
        }).ToArray();
        controller.powerUpSound = Clip("powerUp");
        controller.gemSound = Clip("gem");
        controller.tickSound = Clip("tick");
        controller.highScore = highScore.GetComponent<TextMesh>();
        controller.ratePanel = ratePanel;
        controller.player = player;
        controller.wheels = new[] { Make("FrontWheel", suv.transform), Make("BackWheel", suv.transform) };
        // Two inactive platforms 12.5 above the road, at z -25 and 75.
        controller.upperPlatforms = new[] { -25f, 75f }.Select(z => Inactive(Make("UpperPlatform", null, -0.5f, 12.5f, z, "Upper"))).ToArray();
        controller.magnetText = PowerUpText("MagnetText");
        controller.shieldText = PowerUpText("ShieldText");
        controller.speedText = PowerUpText("SpeedText");
        controller.monsterText = PowerUpText("MonsterText");
        controller.heliText = PowerUpText("HeliText");

        // This goes on the same cube as the controller, so both scripts act on one body.
        CollisionDetectiom collision = cube.AddComponent<CollisionDetectiom>();
        collision.pushThrust = 100;
        collision.explosion = explosion;
        collision.enemy = enemy;
        collision.characters = avatars;
        collision.crash = Clip("crash");
        collision.scoreLabel = Label("ScoreLabel", gameOver);

        // The intro: the chaser throws grenades, falls, and the run starts.
        GameObject intro = Make("Intro", null, 1.5f, 0.5f, 6);
        intro.AddComponent<AudioSource>();
        StartAnimationControlller animation = intro.AddComponent<StartAnimationControlller>();
        animation.avatar = Make("Chaser", intro.transform, 1.5f, 0.5f, 6);
        animation.avatar.AddComponent<Animator>();
        animation.player = player;
        animation.characters = avatars;
        animation.smoke = smoke;
        // The pistol stands at x 2 and y 1.5, beside the chaser at the intro's position.
        animation.pistol = Make("Pistol", intro.transform, 2, 1.5f, 6);
        // One right and one left grenade per character, inactive, in the same name order as the
        // avatars.
        animation.rigthGrenade = characterNames.Select(n => Inactive(Make(n + "RightGrenade", intro.transform))).ToArray();
        animation.leftGrenade = characterNames.Select(n => Inactive(Make(n + "LeftGrenade", intro.transform))).ToArray();
        animation.lastPistol = Inactive(Make("LastPistol", intro.transform));
        // This takes the HighScore object itself, whereas the controller gets its TextMesh.
        animation.scoreText = highScore;

        // These two markers have only a name and a position; nothing here keeps a reference to
        // them.
        Make("CoinDest", null, 8, 12, 10);
        Ui("CoinHUD", hud).AddComponent<Animator>();
        Make("GemDest", null, -8, 12, 10);
        // Its Awake sets the static instance that other code reaches.
        Make("GoogleAnalytics").AddComponent<GoogleAnalytics>();

        SaveMeButton saveMeButton = Make<SaveMeButton>("SaveMeButton", saveMe);
        saveMeButton.characters = avatars;
        // The follower is the intro object, the one holding the chaser.
        saveMeButton.follower = intro;
        saveMeButton.audioManager = audioManager;
        saveMeButton.saveMeSound = Clip("saveMe");
        saveMeButton.gemErrorPanel = gemError;

        Menus(canvas, startPanel, hud.gameObject, gameOver.gameObject, exitPanel, ratePanel, coinError, gemError, audioManager, cube, enemy, avatars, player, intro);
    }

    /// <summary>
    /// The menu scripts, made after the runner so that their Start reads the saved defaults.
    /// </summary>
    static void Menus(Transform canvas, GameObject startPanel, GameObject hud, GameObject gameOver, GameObject exitPanel, GameObject ratePanel,
        GameObject coinError, GameObject gemError, GameObject audioManager, GameObject cube, GameObject enemy, GameObject[] avatars, GameObject player, GameObject intro)
    {
        // One click clip is shared by ButtonScript and GUIManager.
        AudioClip click = Clip("click");
        Transform playerPanel = Ui("PlayerPanel", canvas, false).transform;
        Transform shop = Ui("ShopPanel", canvas, false).transform;
        // Inside the inactive shop, the upgrade sub-panel starts active and the store sub-panel
        // starts hidden.
        Transform upgrades = Ui("UpgradeSubPanel", shop).transform, store = Ui("StoreSubPanel", shop, false).transform;
        Transform settings = Ui("SettingsPanel", canvas, false).transform;
        Transform pause = Ui("PausePanel", canvas, false).transform;
        Press("PauseButton", hud.transform);

        // The carousel: models laid out along z, the centre one shown.
        CharacterScroller scroller = Inactive(Make("CharacterScroller", null, 100, 0, 100)).AddComponent<CharacterScroller>();
        scroller.leftPos = Make("LeftPos", null, 100, 0, 95);
        scroller.centerPos = Make("CenterPos", null, 100, 0, 100);
        scroller.rightPos = Make("RightPos", null, 100, 0, 105);
        // The models are 5 apart from z 100: the first is on CenterPos at 100, the second on
        // RightPos at 105, and the third 5 further at 110.
        scroller.characters = characterNames.Select((n, i) => Make(n + "Model", null, 100, 0, 100 + 5 * i)).ToArray();
        scroller.charName = Label("CharName", playerPanel);
        scroller.charPrice = Label("CharPrice", playerPanel);
        scroller.coinsText = Label("CarouselCoins", playerPanel);
        scroller.gemsText = Label("CarouselGems", playerPanel);
        scroller.selectButton = Press("SelectButton", playerPanel);
        scroller.priceButton = Press("PriceButton", playerPanel);
        scroller.priceButton.gameObject.SetActive(false);
        scroller.player = cube;
        scroller.avatar1 = player;
        // The three avatar fields are the Player, the PlayerCube and the intro object, in that
        // order.
        scroller.avatar2 = cube;
        scroller.avatar3 = intro;
        scroller.avatars = avatars;
        scroller.coinErrorPanel = coinError;
        // The scroller holds a reference to its own object.
        scroller.characterScroller = scroller.gameObject;
        scroller.rightSelectButton = Press("RightSelectButton", playerPanel).gameObject;
        scroller.leftSelectButton = Press("LeftSelectButton", playerPanel).gameObject;
        scroller.rightSelectButton.SetActive(false);

        ButtonScript buttons = Make("ButtonManager").AddComponent<ButtonScript>();
        buttons.playerPanel = playerPanel.gameObject;
        buttons.startPanel = startPanel;
        buttons.shopPanel = shop.gameObject;
        buttons.settingsPanel = settings.gameObject;
        buttons.pausePanel = pause.gameObject;
        buttons.gameOverPanel = gameOver;
        buttons.hudPanel = hud;
        buttons.characterScroller = scroller.gameObject;
        buttons.exitPanel = exitPanel;
        buttons.storeSubPanel = store.gameObject;
        buttons.upgradeSubPanel = upgrades.gameObject;
        buttons.coinErrorPanel = coinError;
        buttons.gemErrorPanel = gemError;
        buttons.ratePanel = ratePanel;
        buttons.gemsAvailable = Label("GemsAvailable", playerPanel);
        buttons.coinsAvailable = Label("CoinsAvailable", playerPanel);
        buttons.soundOff = Art("soundOff");
        buttons.soundOn = Art("soundOn");
        buttons.musicOn = Art("musicOn");
        buttons.musicOff = Art("musicOff");
        buttons.musicButton = Press("MusicButton", settings);
        buttons.soundButton = Press("SoundButton", settings);
        // Only the sound button gets a starting sprite here; the music button has none.
        buttons.soundButton.image.sprite = buttons.soundOn;
        buttons.upgradeButton = Press("UpgradeButton", shop);
        buttons.storeButton = Press("StoreButton", shop);
        buttons.pauseMenuSoundButton = Press("PauseSoundButton", pause);
        buttons.pauseMenuMusicButton = Press("PauseMusicButton", pause);
        buttons.audioManager = audioManager;
        buttons.cl = click;
        buttons.player = cube;
        buttons.enemy = enemy;
        buttons.upgradeOff = Art("upgradeOff");
        buttons.upgradeOn = Art("upgradeOn");
        buttons.storeOff = Art("storeOff");
        buttons.storeOn = Art("storeOn");

        GUIManager gui = Make("GUIManager").AddComponent<GUIManager>();
        gui.shopGemText = Label("ShopGemText", shop);
        gui.shopCoinText = Label("ShopCoinText", shop);
        gui.magnetPriceText = Label("MagnetPriceText", upgrades);
        gui.shieldPriceText = Label("ShieldPriceText", upgrades);
        gui.speedPriceText = Label("SpeedPriceText", upgrades);
        gui.storeGemText = Label("StoreGemText", store);
        gui.storeCoinText = Label("StoreCoinText", store);
        gui.firstGemBundlePriceText = Label("FirstBundlePriceText", store);
        gui.secondGemBundlePriceText = Label("SecondBundlePriceText", store);
        gui.thirdGemBundlePriceText = Label("ThirdBundlePriceText", store);
        // Five inactive steps per upgrade, named like MagnetFill1 to MagnetFill5, under the
        // upgrade sub-panel.
        GameObject[] Fills(string name) => Enumerable.Range(1, 5).Select(i => Ui(name + "Fill" + i, upgrades, false)).ToArray();
        gui.magnetFills = Fills("Magnet");
        gui.shieldFills = Fills("Shield");
        gui.speedFills = Fills("Speed");
        gui.player = cube;
        gui.audioManager = audioManager;
        gui.cl = click;
        gui.gemAudio = Clip("gemAudio");
        gui.errorSound = Clip("error");
        gui.coinErrorPanel = coinError;
    }
}
