/*
 * Checks the menus and shop of the game scene by clicking the methods their buttons call: pausing,
 * the game-over buttons, panel switching and quitting, saved sound and music choices, upgrades,
 * gem bundles, and the character carousel. Each test starts with Launch.Game or Launch.Run,
 * sometimes over a saved-data file written first, and drives the game with host.Run commands such
 * as wait, tap, key, swipe and click Class.method. Calling Launch.Game again over the same file
 * acts as a restart, so a value only survives a restart if it is in PlayerPrefs; Launch resets the
 * static Variables. Ads, store links and quitting are checked only through printed lines and
 * host.quit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static bool Shown(string name) => Launch.Find(name).activeSelf;

    static string Text(string name) => Launch.Get<Text>(name).text;

    /// <summary>
    /// Button states are read from sprite names such as soundOff and storeOn.
    /// </summary>
    static string Sprite(string name) => Launch.Get<Image>(name).sprite.name;

    /// <summary>
    /// A program started with some saved data of its own.
    /// </summary>
    static (Host host, string file) WithSaved(string key, int value)
    {
        // Launch.Saved has already started the program once to write the value. Starting again
        // over the same file makes the value look like data left by an earlier run, and the file
        // is returned for later restarts.
        string file = Launch.Saved(key, value);
        return (Launch.Game(file), file);
    }

    [Fact]
    public void PauseStopsTimeResumesAndHomeReloads()
    {
        Host host = Launch.Run();
        host.Run("click ButtonScript.pauseButton");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausePanel"));
        float score = Variables.Score;
        host.Run("wait 1");
        // While paused, the score must not move during a full second of waiting.
        Assert.Equal(score, Variables.Score);
        host.Run("click ButtonScript.pauseMenuResumeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));
        host.Run("click ButtonScript.pauseButton");
        host.Run("click ButtonScript.pauseMenuHomeButton");
        // Going home from the pause menu prints an interstitial line, reloads the game scene
        // within 0.1 s, leaves the run unstarted and restores the time scale to 1.
        Assert.Contains("AdMob: show interstitial", Launch.Output.ToString());
        host.Run("wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Variables.start);
        Assert.True(Shown("StartPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameOverButtonsPlayAgainRateAndShowAds()
    {
        Host host = Launch.Run();
        Launch.Spawn("BarrierHurdle2", -0.5f, 0, 10);
        // A barrier crash followed by 5 s reaches the game-over panel, matching the crash test's
        // timings.
        host.Run("wait 5");
        Assert.True(Shown("GameOverPanel"));
        foreach (string button in new[] { "rateButtonScript", "moreGamesButtonScript", "playUnityAd" })
            host.Run("click ButtonScript." + button);
        // Rating saves Rated as 1, while the two store links are checked only by their address
        // prefixes.
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", Launch.Output.ToString());
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=", Launch.Output.ToString());
        Assert.Contains("Advertisement: show", Launch.Output.ToString());
        // The panel is shown by hand so that the rate-later button has something to hide.
        Launch.Find("RatePanel").SetActive(true);
        host.Run("click ButtonScript.rateLaterButtonScript");
        Assert.False(Shown("RatePanel"));
        host.Run("click ButtonScript.playButtonExtraProperty");
        host.Run("wait 1.5");
        Assert.True(Variables.start);
        // Playing again is expected to restore the runner speed to 35.
        Assert.Equal(35, VacuumShaders.CurvedWorld.Runner_SceneManager.get.speed);
        Launch.Spawn("BarrierHurdle2", -0.5f, 0, 10);
        host.Run("wait 5");
        host.Run("click ButtonScript.homeButtonExtraProperty");
        host.Run("wait 1.5");
        Assert.True(Shown("StartPanel"));
        Assert.False(Variables.start);
    }

    [Fact]
    public void MenusOpenAndCloseAndExitYesQuits()
    {
        Host host = Launch.Game();
        host.Run("click ButtonScript.playerButton");
        Assert.True(Shown("PlayerPanel"));
        Assert.True(Shown("CharacterScroller"));
        Assert.False(Shown("StartPanel"));
        Assert.Equal("0", Text("CoinsAvailable"));
        host.Run("click ButtonScript.shopButton");
        Assert.True(Shown("ShopPanel"));
        host.Run("click ButtonScript.storeButtonScript");
        Assert.True(Shown("StoreSubPanel"));
        Assert.False(Shown("UpgradeSubPanel"));
        Assert.Equal("storeOn", Sprite("StoreButton"));
        host.Run("click ButtonScript.upgradeButtonScript");
        Assert.True(Shown("UpgradeSubPanel"));
        Assert.Equal("upgradeOn", Sprite("UpgradeButton"));
        host.Run("click ButtonScript.settingsButton");
        Assert.True(Shown("SettingsPanel"));
        host.Run("click ButtonScript.homeButton");
        Assert.True(Shown("StartPanel"));
        Assert.False(Shown("ShopPanel"));
        Assert.False(Shown("CharacterScroller"));
        Assert.Contains("AdMob: show interstitial", Launch.Output.ToString());
        // The menuActive flag stays set briefly after going home and is expected to clear within
        // 0.6 s.
        Assert.True(Variables.menuActive);
        host.Run("wait 0.6");
        Assert.False(Variables.menuActive);
        Launch.Find("CoinErrorPanel").SetActive(true);
        host.Run("click ButtonScript.coinErrorCrossButtonScript");
        Assert.False(Shown("CoinErrorPanel"));
        // Escape opens the exit panel; the yes button later ends in host.quit being set.
        host.Run("key escape");
        Assert.True(Shown("ExitPanel"));
        host.Run("click ButtonScript.exitNoButton");
        Assert.False(Shown("ExitPanel"));
        host.Run("key escape");
        host.Run("click ButtonScript.exitYesButton");
        Assert.True(host.quit);
    }

    [Fact]
    public void SoundAndMusicChoicesAreSavedAndAppliedAtTheNextStart()
    {
        // The test uses its own file so that the second start reads the sound and music choices
        // saved by the first.
        string file = System.IO.Path.GetTempFileName();
        Host host = Launch.Game(file);
        host.Run("click ButtonScript.soundButtonScript");
        host.Run("click ButtonScript.musicButtonScript");
        Assert.Equal("soundOff", Sprite("SoundButton"));
        Assert.Equal("musicOff", Sprite("PauseMusicButton"));
        Assert.False(Launch.Get<AudioSource>("PlayerCube").enabled);
        Assert.False(Shown("AudioManager"));
        Assert.False(Camera.main.GetComponent<AudioSource>().enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        // After the restart, the choices appear on the other set of buttons as well, and the
        // enemy's and camera's sound stays off.
        Launch.Game(file);
        Assert.Equal("soundOff", Sprite("PauseSoundButton"));
        Assert.Equal("musicOff", Sprite("MusicButton"));
        Assert.False(Launch.Get<AudioSource>("Enemy").enabled);
        Assert.False(Camera.main.GetComponent<AudioSource>().enabled);
        host.Run("click ButtonScript.musicButtonScript");
        Assert.True(Camera.main.GetComponent<AudioSource>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void UpgradesSpendCoinsDoubleThePriceAndStopAtFull()
    {
        var (host, file) = WithSaved("Coins", 12000);
        host.Run("click GUIManager.MagnetBuyButton");
        Assert.Equal(1, PlayerPrefs.GetInt("mgUpgrade"));
        // With 12000 coins, the first magnet level costs 5000 (12000 to 7000), the next price
        // doubles to 10000 and the magnet time becomes 20. The shield then also costs 5000 (7000
        // to 2000), and speed cannot be bought with 2000 left.
        Assert.Equal(7000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(10000, PlayerPrefs.GetInt("mgPrice"));
        Assert.Equal(20, PlayerPrefs.GetFloat("MaxMagnet"));
        Assert.Equal("10000", Text("MagnetPriceText"));
        Assert.Equal("7000", Text("ShopCoinText"));
        Assert.True(Shown("MagnetFill1"));
        Assert.False(Shown("MagnetFill2"));
        host.Run("click GUIManager.ShieldBuyButton");
        Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(20, PlayerPrefs.GetFloat("MaxShield"));
        host.Run("click GUIManager.SpeedBuyButton");
        Assert.True(Shown("CoinErrorPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("spUpgrade"));
        // Speed is set one level short of full at a price of 100, then the program restarts.
        PlayerPrefs.SetInt("spUpgrade", 4);
        PlayerPrefs.SetInt("spPrice", 100);
        host = Launch.Game(file);
        Assert.True(Shown("MagnetFill1"));
        Assert.Equal("10000", Text("MagnetPriceText"));
        // The saved magnet time of 20 reaches the player's controller at start.
        Assert.Equal(20, Launch.Get<CharacterController>("PlayerCube").maxMagnetTimer);
        host.Run("click GUIManager.SpeedBuyButton");
        Assert.Equal("FULL", Text("SpeedPriceText"));
        Assert.True(Shown("SpeedFill5"));
        host.Run("click GUIManager.SpeedBuyButton");
        // One purchase takes speed to level 5 and costs 100 (2000 to 1900). The second click at
        // FULL leaves the coins at 1900.
        Assert.Equal(1900, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void GemBundlesTradeCoinsForGems()
    {
        var (host, _) = WithSaved("Coins", 30000);
        host.Run("click GUIManager.firstBundleButton");
        host.Run("click GUIManager.secondBundleButton");
        Assert.Equal(4, PlayerPrefs.GetInt("Gems"));
        // Two bundles cost 18000 together (30000 to 12000) and give 4 gems. The third bundle
        // cannot be afforded from the 12000 left, so the gems stay at 4.
        Assert.Equal(12000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("4", Text("ShopGemText"));
        host.Run("click GUIManager.thirdBundleButton");
        Assert.True(Shown("CoinErrorPanel"));
        Assert.Equal(4, PlayerPrefs.GetInt("Gems"));
    }

    [Fact]
    public void CarouselBrowsesBuysAndSelectsACharacter()
    {
        var (host, _) = WithSaved("Coins", 25000);
        host.Run("click ButtonScript.playerButton");
        host.Run("swipe left");
        host.Run("wait 0.5");
        // A left swipe moves from the default character to Sarah, priced at 10000, and her model
        // is expected at z 100.
        Assert.Equal("Sarah", Text("CharName"));
        Assert.True(Shown("PriceButton"));
        Assert.Equal("10000", Text("CharPrice"));
        Assert.Equal(100, Launch.Find("SarahModel").transform.position.z);
        host.Run("click CharacterScroller.rightButton");
        host.Run("wait 0.5");
        Assert.Equal("Tonny", Text("CharName"));
        host.Run("click CharacterScroller.buyButtonFunc");
        // Tonny costs 20000 (25000 to 5000). The saved string has one letter per character in
        // carousel order, and its third letter, Tonny's index 2 as the later select saves, becomes
        // t.
        Assert.Equal("tft", PlayerPrefs.GetString("charBool"));
        Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
        Assert.True(Shown("SelectButton"));
        host.Run("click CharacterScroller.leftButton");
        host.Run("wait 0.5");
        host.Run("click CharacterScroller.buyButtonFunc");
        // Sarah's 10000 is more than the 5000 left, so the coin error opens and hides the
        // carousel, which the test then reopens by hand.
        Assert.True(Shown("CoinErrorPanel"));
        Assert.False(Shown("CharacterScroller"));
        Launch.Find("CharacterScroller").SetActive(true);
        host.Run("click CharacterScroller.rightButton");
        host.Run("wait 0.5");
        host.Run("click CharacterScroller.selectButtonFunc");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedIndex"));
        Assert.True(Shown("Tonny"));
        Assert.False(Shown("Harry"));
        // Selecting swaps which model is shown and points both the collision script and the intro
        // script at Tonny's object.
        Assert.Same(Launch.Find("Tonny"), Launch.Get<CollisionDetectiom>("PlayerCube").avatar);
        Assert.Same(Launch.Find("Tonny"), Launch.Get<StartAnimationControlller>("Intro").playerAvatar);
        host.Run("click ButtonScript.homeButton");
        host.Run("wait 0.6");
        host.Run("tap");
        // After going home and tapping, the intro is expected to play Tonny's Punch state and show
        // his grenade.
        Assert.Equal("Punch", Launch.Get<Animator>("Tonny").state);
        Assert.True(Shown("TonnyRightGrenade"));
    }
}
