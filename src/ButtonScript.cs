/*
 * Drives the menu and in-game UI. Each public method is a button handler that switches panels,
 * plays a click through the audio manager and updates the static Variables flags that other code
 * reads. Start restores the sound and music choices from PlayerPrefs and sets up ads, and the
 * toggle handlers write those same keys back. Pause freezes Time.timeScale, and every handler that
 * leaves the game sets it back to 1 and reloads the current scene. On several returns to the menu
 * an interstitial is shown, then the next one is requested.
 */
using VacuumShaders.CurvedWorld;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;



public class ButtonScript : MonoBehaviour {

    public GameObject playerPanel;
    public GameObject startPanel;
    public GameObject shopPanel;
    public GameObject settingsPanel;
    public GameObject pausePanel;
    public GameObject gameOverPanel;
    public GameObject hudPanel;
    public GameObject characterScroller;
    public GameObject exitPanel;
    public GameObject storeSubPanel;
    public GameObject upgradeSubPanel;
    public GameObject coinErrorPanel;
    public GameObject gemErrorPanel;
    public GameObject ratePanel;

    public Text gemsAvailable;
    public Text coinsAvailable;

    public Sprite soundOff;
    public Sprite soundOn;
    public Sprite musicOn;
    public Sprite musicOff;

    public Button musicButton;
    public Button soundButton;
    public Button upgradeButton;
    public Button storeButton;
    public Button pauseMenuSoundButton;
    public Button pauseMenuMusicButton;

    /// <summary>
    /// Its AudioSource plays the click clip cl, and deactivating this object is how sound effects
    /// are muted.
    /// </summary>
    public GameObject audioManager;
    public AudioClip cl;

    /// <summary>
    /// The player's and enemy's AudioSources are switched with the sound setting, separately from
    /// the audio manager.
    /// </summary>
    public GameObject player;
    public GameObject enemy;
    



    public Sprite upgradeOff;
    public Sprite upgradeOn;
    public Sprite storeOff;
    public Sprite storeOn;

    void Start ()
	{

     // Loads an interstitial early so one is ready for the first return to the menu.
     AdmobAd.Instance().LoadInterstitialAd(true);
	
     if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
     else
        {
            Debug.Log ("Platform not supported");
        }

        

	// GetInt returns 0 for a missing key, so on first launch sound starts off until the player
	// turns it on. 0 means off and 1 means on, matching what soundButtonScript saves.
	if( PlayerPrefs.GetInt("Sound")==0) 
	{
  	     Variables.soundOn = false;
	     this.soundButton.image.sprite = this.soundOff;
	     this.pauseMenuSoundButton.image.sprite = this.soundOff;
	     this.player.GetComponent<AudioSource>().enabled = false;
             this.enemy.GetComponent<AudioSource>().enabled = false;

             this.audioManager.SetActive(false);
	} 
	else
	{
	     Variables.soundOn = true;
	     this.pauseMenuSoundButton.image.sprite = this.soundOn;
	     this.player.GetComponent<AudioSource>().enabled = true;
             this.enemy.GetComponent<AudioSource>().enabled = true;
	     this.audioManager.SetActive(true);
	}


	// Music follows the same rule: it is the main camera's AudioSource, and a missing key also
	// means off.
	if( PlayerPrefs.GetInt("Music")==0) 
	{
  	     Variables.musicOn = false;
	     this.musicButton.image.sprite = this.musicOff;
	     this.pauseMenuMusicButton.image.sprite = this.musicOff;
	     Camera.main.GetComponent<AudioSource>().enabled = false;

	} 
	else
	{
	     Variables.musicOn = true;
	     this.musicButton.image.sprite = this.musicOn;
	     this.pauseMenuMusicButton.image.sprite = this.musicOn;
	     Camera.main.GetComponent<AudioSource>().enabled = true;
	}

    }

    // Update is called once per frame
    void Update ()
    {
      
    }

    // Player Panel
    public void playerButton()
    {
        Variables.menuActive = true;
        settingsPanel.SetActive(false);
        startPanel.SetActive(false);
        playerPanel.SetActive(true);
	// The gem and coin labels are refreshed from Variables every time this panel opens, so they
	// show the current totals.
	gemsAvailable.text = ""+Variables.gems;
	coinsAvailable.text = ""+Variables.totalCoins;
	characterScroller.SetActive(true);
        playAudio();
    }


    // Shop Panel
    public void shopButton()
    {
        Variables.menuActive = true;
        settingsPanel.SetActive(false);
        startPanel.SetActive(false);
        shopPanel.SetActive(true);
        playAudio();
    }

    // Settings Panel
    public void settingsButton()
    {
        Variables.menuActive = true;
        settingsPanel.SetActive(true);
        playAudio();
    }

    // Home Button
    public void homeButton()
    {
  	settingsPanel.SetActive(false);
        playerPanel.SetActive(false);
        shopPanel.SetActive(false);
        startPanel.SetActive(true);
	characterScroller.SetActive(false);
        // menuActive stays true for another half second after the start panel appears, then
        // MenuNotActive clears it. Invoke runs on scaled time.
        Invoke("MenuNotActive",0.5f);
        playAudio();
	// Shows the interstitial that is loaded, then requests the next one so a later call has one
	// ready.
	AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
    }


    // PausePanel Button
    public void pauseButton()
    {
        Variables.menuActive = true;
        // A time scale of 0 stops physics and time-driven movement while the pause panel is up.
        // The resume and exit paths set it back to 1.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
        playAudio();
    }

    // Pause Panel Home Button
    public void pauseMenuHomeButton()
    {
        // timeScale is global and survives a scene load, so it is reset before the reload below.
        Time.timeScale = 1;
        Variables.Lost = false;
        Variables.start = false;
        hudPanel.SetActive(false);
        startPanel.SetActive(true);
        Variables.menuActive = false;
        playAudio();
      	// Variables.playButton is set to true only by playButtonExtraProperty, just before its
      	// reload. While it is true, going home from pause shows no interstitial.
      	if(!Variables.playButton)
	{
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	// Reloads the running scene by its index and discards the level state. Static Variables
	// values, such as the flags set above, carry over.
	SceneManager.LoadScene (Application.loadedLevel);
    }

    // Pause Panel Resume Button
    public void pauseMenuResumeButton()
    {
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        Variables.menuActive = false;
        playAudio();
    }

    // Play Button After PlayerDie (Game Over Panel)
    public void playButtonExtraProperty()
    {
        Time.timeScale = 1;
        Variables.Lost = false;
        Variables.start = false;
        hudPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        startPanel.SetActive(true);
        Variables.menuActive = false;
        playAudio();
	// Set before the reload so that pauseMenuHomeButton in the next run skips its interstitial.
	Variables.playButton = true;
	SceneManager.LoadScene (Application.loadedLevel);
	
	
    }

    // Home Button After PlayerDie (Game Over Panel)
    public void homeButtonExtraProperty()
    {
        Time.timeScale = 1;
        Variables.Lost = false;
        Variables.start = false;
        hudPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        startPanel.SetActive(true);
        Variables.menuActive = false;
        playAudio();
	// Differs from playButtonExtraProperty only in leaving Variables.playButton unchanged.
	SceneManager.LoadScene (Application.loadedLevel);
	
    }

    // Function So that MenuActive show false
    void MenuNotActive()
    {
        Variables.menuActive = false;
    }

    // Sound Button
    public void soundButtonScript()
    {
	// Toggles sound effects. The flag, both sound button sprites, the saved Sound key and the
	// player, enemy and audio manager sources change together, so Start restores the same state on
	// the next launch.
	if(Variables.soundOn)
	{
	     this.soundButton.image.sprite = this.soundOff;
	     this.pauseMenuSoundButton.image.sprite = this.soundOff;
  	     Variables.soundOn = false;
	     PlayerPrefs.SetInt("Sound",0);
	     this.player.GetComponent<AudioSource>().enabled = false; 
             this.enemy.GetComponent<AudioSource>().enabled = false; 
	     this.audioManager.SetActive(false);
	}
	else
	{
	     this.soundButton.image.sprite = this.soundOn;
	     this.pauseMenuSoundButton.image.sprite = this.soundOn;
  	     Variables.soundOn = true;
  	     PlayerPrefs.SetInt("Sound",1);
             this.player.GetComponent<AudioSource>().enabled = true; 
             this.enemy.GetComponent<AudioSource>().enabled = true; 
	     this.audioManager.SetActive(true);
             // The click plays only when sound is turned on, because the other branch has just
             // deactivated the audio manager.
             playAudio();

	}
	
    }

    // Music Button
    public void musicButtonScript()
    {
	if(Variables.musicOn)
	{
	     this.musicButton.image.sprite = this.musicOff;
	     this.pauseMenuMusicButton.image.sprite = this.musicOff;
  	     Variables.musicOn = false;
  	     PlayerPrefs.SetInt("Music",0);
	     // Music is only the camera's AudioSource. The click plays in both branches because it
	     // goes through the audio manager, which this toggle does not touch.
	     Camera.main.GetComponent<AudioSource>().enabled = false;
  	     playAudio();
	}
	else
	{
	     this.musicButton.image.sprite = this.musicOn;
	     this.pauseMenuMusicButton.image.sprite = this.musicOn;
  	     Variables.musicOn = true;
  	     PlayerPrefs.SetInt("Music",1);
 	     Camera.main.GetComponent<AudioSource>().enabled = true;
  	     playAudio();
	}
	
    }

    // Upgrade Button
    public void upgradeButtonScript()
    {
	// The upgrade and store sub-panels are shown one at a time, and the tab sprites swap to mark
	// the open one.
	this.upgradeSubPanel.SetActive(true);
	this.storeSubPanel.SetActive(false);
	this.upgradeButton.image.sprite = this.upgradeOn;
	this.storeButton.image.sprite = this.storeOff;
        playAudio();
    }

    // Store Button
    public void storeButtonScript()
    {
	this.storeSubPanel.SetActive(true);
	this.upgradeSubPanel.SetActive(false);
	this.upgradeButton.image.sprite = this.upgradeOff;
	this.storeButton.image.sprite = this.storeOn;
        playAudio();
    }

    // ExitPanelYesButton
    public void exitYesButton()
    {
	Application.Quit();
    }

    // ExitPanelNOButton
    public void exitNoButton()
    {
	this.exitPanel.SetActive(false);
	// Uses the same half-second delay as homeButton before menuActive is cleared.
	Invoke("MenuNotActive",0.5f);
	playAudio();
	AdmobAd.Instance().ShowInterstitialAd();
 	AdmobAd.Instance().LoadInterstitialAd(true);
    }

    // Play Audio
    public void playAudio()
    {
	     // PlayOneShot plays cl without stopping other sounds on this source. A source on an
	     // inactive object does not play, so this is silent while sound is off.
	     audioManager.GetComponent<AudioSource>().clip = cl;
	     audioManager.GetComponent<AudioSource>().PlayOneShot(cl);
    }


    public void coinErrorCrossButtonScript()
    {
	playAudio();
        coinErrorPanel.SetActive(false);
	gemErrorPanel.SetActive(false);
	// The character scroller is restored only when the error appeared over the player panel.
	if(this.playerPanel.activeSelf)
	{
		characterScroller.SetActive(true);
	}
        // Sets time back to normal speed whether or not it was paused.
        Time.timeScale = 1;
    }

    public void rateButtonScript()
    {
	// Only this path saves Rated; the later option just hides the panel and stores nothing.
	PlayerPrefs.SetInt("Rated",1);
	playAudio();
	this.ratePanel.SetActive(false);
	Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.subway.bus.run.city.surf&hl=en");
    }

    public void rateLaterButtonScript()
    {
	this.ratePanel.SetActive(false);
	playAudio();
    }

    public void moreGamesButtonScript()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=EXAMPLE+STUDIO");
	playAudio();
    }

    public void playUnityAd()
    {
	// Shows a Unity ad when one is ready; otherwise it falls back to an interstitial and requests
	// the next one.
	if (Advertisement.isReady()) 
	{
            Advertisement.Show();
        } 

	else
	{
	      AdmobAd.Instance().ShowInterstitialAd();
 	      AdmobAd.Instance().LoadInterstitialAd(true);
	}
    }
}
