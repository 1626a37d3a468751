/*
 * Runs the player side of an endless runner. It reads swipe, tap and keyboard input to start the
 * run, jump and slide. It picks up magnet, shield, speed, SUV and heli power-ups on trigger
 * contact, and drives the HUD, save-me and game-over panels. Start resets much of the static
 * Variables run state and seeds it from PlayerPrefs before the first frame. Each pickup in
 * OnTriggerEnter schedules its end method with Invoke, and Update counts its bar down. Active bars
 * share five slot fields: pickups append to the last slot, and the end methods remove a bar
 * through moveToFirstSlot, so the slots stay packed in pickup order.
 */
using UnityEngine;
using System.Linq;
using VacuumShaders.CurvedWorld;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Needs a Rigidbody and an AudioSource on this object and a BoxCollider on it or a child; the
/// first BoxCollider from GetComponentsInChildren is the one resized for slides, SUV and heli.
/// </summary>
public class CharacterController : MonoBehaviour
{
	
	/// <summary>
	/// Kept in step with Variables.grounded; a jump needs it true and clears it, and platform
	/// contact sets it again.
	/// </summary>
	public bool Grounded = true;							// Determines if the player is touching the ground
	/// <summary>
	/// Speed pickups multiply this by 1.5 and speedDown divides it back, so the Inspector value is
	/// the base force; e.g. 300 becomes 450 and returns to 300.
	/// </summary>
	public float jumpForce;									// The force the character jumps with
	public GameObject avatar;								// 3D model container
																	
	public GameObject magnetPowerUp;						// Magnet GameObject in the character
	public GameObject shieldParticle;						// Shield GameObject in the character
	public GameObject speedParticle;						// Speed GameObject in the character
	/// <summary>
	/// Value each bar's timer is reset to when it ends; the Slider clamps it to that bar's maxValue
	/// when it is above it, so the bar reads full the next time it appears.
	/// </summary>
	public float powerUpTime = 30f;							// PowerUps cooldown time
	/// <summary>
	/// Update counts SUVTimer down only while this object is active; disableSUV turns it off.
	/// </summary>
	public GameObject SUVPowerUp;
	/// <summary>
	/// Update counts heliTimer down only while this object is active; disableHeli turns it off.
	/// </summary>
	public GameObject heliPowerUp;
	
	/// <summary>
	/// Seconds the save-me bar takes to empty; activateSaveBar schedules reload at 4 seconds, one
	/// second after the bar runs out.
	/// </summary>
	private float saveMeLoadingTimer = 3f;					// Loading bar timer for save me panel
	
	public bool shieldOn;									// Defines if shield is On


	public GameObject sceneManager;							// SceneManager variable
	public GameObject magnet;								// Magnet of the current character
	public Slider magnetSl;									// Magnets slider
	public Slider shieldSl;									// Shield slider
	public Slider speedSl;									// Speed slider
	public Slider stationarySlider;							// Stationary slider for all powerups
	public Slider SUVSlider;
	public Slider HeliSlider;
	/// <summary>
	/// Bar slots in pickup order: with n bars active, slots one to n hold them and slot n sits at
	/// stationarySlider's position. A new bar goes into slot n after the count is raised, and slots
	/// above n may hold old references that are not read.
	/// </summary>
	private Slider firstSlider, secondSlider, thirdSlider, fourthSlider, fifthSlider;
	/// <summary>
	/// Raised only when a bar that is not yet shown is added and lowered by the end methods; Update
	/// and the slot shifts use it to know how many slots are filled.
	/// </summary>
	public int numberOfActivePowerUps;						// Number of active powerups
	/// <summary>
	/// Seconds left on each bar, counted down in Update while its power-up object is active and
	/// copied into the Slider values every frame.
	/// </summary>
	private float magnetTimer;								// Timer for the Magnet powerup
	private float shieldTimer;								// Timer for the shield powerup
	private float speedTimer;								// Timer for the speed powerup
	private float SUVTimer;
	private float heliTimer;	
	
	public Transform loadingBar;							// Loading bar
	public Transform saveMePanel;							// SaveMe panel
	private float saveMecurrentLoadingTime;					// Curret time on the loading bar
	
	
	public Transform gemsRequiredText;						// Gems required text
	public Transform gemsAvailableText;						// Gems available text
	
	/// <summary>
	/// Bar lengths and Invoke delays for the upgradable power-ups, loaded from PlayerPrefs in
	/// Start; the first launch seeds them with 10.
	/// </summary>
	public float maxMagnetTimer;							// Magnet max timer
	public float maxShieldTimer;							// Shield max timer
	public float maxSpeedTimer;								// Speed max timer
	/// <summary>
	/// SUV and heli lengths are set to a fixed 10 seconds in Start.
	/// </summary>
	public float maxSUVTimer;
	public float maxHeliTimer;
	/// <summary>
	/// True while the save-me bar drains; Update fills the image from saveMecurrentLoadingTime
	/// until it reaches zero.
	/// </summary>
	private bool saveMeBarActive;							// Save me bar active?
	private  RectTransform sliderPosition;					// Stationary slider position

	public GameObject startPanel;							// Start panel on the canvas
	public GameObject hudPanel;								// HUD panel on the canvas
	public GameObject gameOverPanel;						// Game over panel on the canvas


	public Text scoreText;									// HUD score text
	public Text coinsText;									// HUD coins text
	public Text goScoreText;								// GO score text
	public Text goCoinText;									// GO coins text
	public Text gemsText;									// GO gems text
	public Text totalCoinsText;								// GO total coins text
	/// <summary>
	/// Game-over counters: each frame Update shows the value, then steps it toward the real total,
	/// so the numbers roll up.
	/// </summary>
	private int scoreTextIncrement;							// GO score icrement
	private int coinTextIncrement;							// GO coins icrement
	private int gemsTextIncrement;							// GO gems increment
	private int totalCoinsIncrement;						// GO total coins increment
	private bool goPanelActive;								// Has go panel been active

	/// <summary>
	/// Copied into the Variables upgrade prices by Start.
	/// </summary>
	private int magnetPrice = 1;
	private int speedPrice = 1;
	private int shieldPrice = 1;

	public GameObject[] characters;								// Array of characters
																
	public GameObject exitPanel;								// Exit panel on the canvas
	/// <summary>
	/// One magnet per character. The pickup and disableMagnet index it by
	/// Variables.currentCharacterIndex, while Start takes magnet from it by
	/// Variables.selectedIndex.
	/// </summary>
	public GameObject[] magnets;
	public AudioClip powerUpSound;
	public AudioClip gemSound;
	public AudioClip tickSound;
	/// <summary>
	/// Set once in Start from the saved "High" PlayerPrefs value.
	/// </summary>
	public TextMesh highScore;
	public GameObject ratePanel;
	/// <summary>
	/// Object this one follows: while the run is not lost, Update copies its z and its x plus 3.
	/// </summary>
	public GameObject player;
	/// <summary>
	/// Seconds a pickup banner stays before disableText hides every banner.
	/// </summary>
	public float textTime = 0.8f;
	/// <summary>
	/// Rotated about x each frame by the scene manager's speed, in degrees per frame.
	/// </summary>
	public GameObject[] wheels;
	/// <summary>
	/// Turned on by a heli pickup; disableHeli hides whatever active objects carry the Upper tag
	/// rather than walking this list.
	/// </summary>
	public GameObject[] upperPlatforms;
	#region Texts
	public GameObject magnetText;
	public GameObject shieldText;
	public GameObject speedText;
	public GameObject monsterText;
	public GameObject heliText;
	#endregion



	/// <summary>
	/// Paired with UnsubscribeEvent in OnDisable and OnDestroy, so a disabled controller gets no
	/// swipe or tap callbacks.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		EasyTouch.On_SimpleTap += On_SimpleTap;
	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}


	/// <summary>
	/// Resets run state and restores saved settings. swapPlayer must run before the playButton tap
	/// at the end, because On_SimpleTap plays its animation on avatar.
	/// </summary>
	void Start()
    {
		// reload sets timeScale to 0 at game over; this puts it back to 1 for the new run.
		Time.timeScale = 1;
		if(UnityEngine.Advertisements.Advertisement.isSupported)
		{
			UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		}
		else
		{
			Debug.Log("Platform not supported");
		}
		// Google Analytics Manager (Calling ActiveScreen)
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen ("Main Menu");
		}
		gameOverPanel.SetActive(false);
		swapPlayer();
		Variables.Score = 0;
		Variables.coinsTaken = 0;
		scoreTextIncrement = 0;
		coinTextIncrement = 0;
		Variables.startAnimationEnded = false;
		Variables.magnetUpgradePrice = magnetPrice;
		Variables.shieldUpgradePrice = shieldPrice;
		Variables.speedUpgradePrice = speedPrice;
		// Holds the world still until the run starts; this speed is also what the wheels turn by
		// and what the SUV and heli scale.
		GameObject.Find("Scene Manager").GetComponent<Runner_SceneManager>().speed = 0;
		// GetInt returns 0 for a missing key, so the first launch takes this branch and writes the
		// defaults once.
		if(PlayerPrefs.GetInt("First") != 1)
		{
			PlayerPrefs.SetFloat("MaxMagnet", 10);
			PlayerPrefs.SetFloat("MaxShield", 10);
			PlayerPrefs.SetFloat("MaxSpeed", 10);
			PlayerPrefs.SetInt("mgUpgrade", 0);
			PlayerPrefs.SetInt("shUpgrade", 0);
			PlayerPrefs.SetInt("spUpgrade", 0);
			PlayerPrefs.SetInt("charIndex", 0);
			PlayerPrefs.SetInt("mgPrice", 5000);
			PlayerPrefs.SetInt("shPrice", 5000);
			PlayerPrefs.SetInt("spPrice", 5000);
			PlayerPrefs.SetInt("Music", 1);
			PlayerPrefs.SetInt("Sound", 1);
			PlayerPrefs.SetString("charBool", "tff");
			PlayerPrefs.SetInt("SelectedIndex", 0);
			PlayerPrefs.SetInt("Rated", 0);
			PlayerPrefs.SetInt("First", 1);
		}
		magnet = magnets[Variables.selectedIndex];


		//Initializing the power-ups
		maxMagnetTimer = PlayerPrefs.GetFloat("MaxMagnet");
		maxShieldTimer = PlayerPrefs.GetFloat("MaxShield");
		maxSpeedTimer = PlayerPrefs.GetFloat("MaxSpeed");
		maxSUVTimer = 10;
		maxHeliTimer = 10;
		Variables.magnetUpgrade = PlayerPrefs.GetInt("mgUpgrade");
		Variables.shieldUpgrade = PlayerPrefs.GetInt("shUpgrade");
		Variables.speedUpgrade = PlayerPrefs.GetInt("spUpgrade");
		// Both lines store Transform references, which follow later movement rather than recording
		// the positions at this moment.
		Variables.startingPosition = this.transform;
		Variables.currentCharacterIndex = PlayerPrefs.GetInt("charIndex");
		Variables.cameraStartingPosition = Camera.main.transform;
		Variables.numberOfTimesSaved = 0;
		Variables.speedUp = false;
		Variables.gems = PlayerPrefs.GetInt("Gems");
		Variables.totalCoins = PlayerPrefs.GetInt("Coins");
		Variables.startAnimationInitiated = false;
		Variables.start = false;
		Variables.startCamera = true;
		// The gem and total-coin counters start from the saved totals, so the game-over roll-up
		// covers only what this run adds.
		gemsTextIncrement = Variables.gems;
		totalCoinsIncrement = Variables.totalCoins;
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			Camera.main.GetComponent<AudioSource>().enabled = false;
		}
		else
		{
			Camera.main.GetComponent<AudioSource>().enabled = true;
		}

		
		// Base position of the bottom bar slot, read from this RectTransform every frame, so
		// moving the stationary slider moves the whole stack.
		sliderPosition = stationarySlider.GetComponent<RectTransform>();
		shieldSl.gameObject.SetActive(false);
		speedSl.gameObject.SetActive(false);
		
		// Shield, magnet and speed start at powerUpTime and SUV and heli at their maximum; each
		// pickup sets its own timer again before its bar shows.
		shieldTimer = powerUpTime;
		magnetTimer = powerUpTime;
		speedTimer = powerUpTime;
		SUVTimer = maxSUVTimer;
		heliTimer = maxHeliTimer;

		speedSl.maxValue = maxSpeedTimer;
		magnetSl.maxValue = maxMagnetTimer;
		shieldSl.maxValue = maxShieldTimer;
		SUVSlider.maxValue = maxSUVTimer;
		HeliSlider.maxValue = maxHeliTimer;

		highScore.text = "Score: \n" + PlayerPrefs.GetInt("High");
		// When the play button led here, the menu is skipped and a synthetic tap plays the opening
		// animation; On_SimpleTap ignores the Gesture it receives.
		if(Variables.playButton)
		{
			Variables.menuActive = false;
			Time.timeScale = 1;
			Variables.Lost = false;
			On_SimpleTap(new Gesture());
		}
    }
	/// <summary>
	/// Runs every frame even while reload has set timeScale to 0. Time.deltaTime is then 0, so
	/// timers and score hold, while the game-over counters, which step per frame, still roll up.
	/// </summary>
	void Update () 
	{
		// Rotate the FrontWheels
		foreach (GameObject wheel in wheels)
		{
			// Turns each wheel by the scene speed in degrees each frame, so the spin rate follows
			// frame rate.
			wheel.transform.Rotate((sceneManager.GetComponent<Runner_SceneManager>().speed) * -1, 0, 0); 
		}
		if (Variables.heliActive)
		{
			// Lifts the player toward height 14 by at most 0.5 units a frame; the heli pickup made
			// the Rigidbody kinematic, so gravity does not pull it back.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 14, transform.position.z), 0.5f);
		}
		if(!Variables.Lost)
		{
			// Tracks player on x, offset by 3, and on z; y is left to jumps and physics.
			transform.position = new Vector3(player.transform.position.x + 3, transform.position.y, player.transform.position.z);
		}
		scoreText.text = "" + (int)Variables.Score;
		coinsText.text = "" + Variables.coinsTaken;
		if(Variables.start)
		{
			startPanel.SetActive(false);
			// Score rises 10 points a second; e.g. 6.5 seconds adds 65, and the HUD shows it
			// truncated to an int.
			Variables.Score += 10 * Time.deltaTime;
		}


		// Save character when shield saveMe
		if(Variables.saved)
		{
			// With no name, CancelInvoke stops every pending Invoke on this component, including
			// disableMagnet, disableSUV, disableHeli, ReSizeCollider, disableText and reload; only
			// endShield is scheduled again here.
			CancelInvoke();


			Variables.saved = false;
			Variables.shieldOn = true;
			shieldParticle.SetActive(true);
			CancelInvoke("endShield");
			Invoke("endShield", 5f);
			shieldTimer = 5f;
			// The bar is appended only if it is not already shown, so a running shield keeps its
			// slot and just gets its timer reset to 5.
			if(!shieldSl.IsActive())
			{
				numberOfActivePowerUps ++;
				if (numberOfActivePowerUps == 1)
				{
					 firstSlider = shieldSl;
				}
				else if (numberOfActivePowerUps == 2)
				{
					
					secondSlider = shieldSl;
				}
				else if (numberOfActivePowerUps == 3)
				{
					thirdSlider = shieldSl;
				}
				else if (numberOfActivePowerUps == 4)
				{
					fourthSlider = shieldSl;
				}
				else if (numberOfActivePowerUps == 5)
				{
					fifthSlider = shieldSl;
				}
			}
			shieldSl.gameObject.SetActive(true);
			CancelInvoke("disableMagnet");
			CancelInvoke("speedDown");
			// Speed ends at once through speedDown, which restores jumpForce and removes its bar.
			if(Variables.speedUp)
			{
				speedDown();
			}
		}
		//Galaxy back navigation
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Variables.menuActive = true;
			exitPanel.SetActive(true);
		}

		// Keyboard jump and slide mirror On_SwipeEnd, but this check tests only the SUV, not the
		// heli or startAnimationEnded.
		if ((!Variables.Lost) && Variables.start && !Variables.suvActive)
		{
			if (Input.GetKeyDown(KeyCode.W) && Grounded)
			{
				// Grounded is cleared first, so a second press before landing on a platform does
				// nothing; the 1-unit Translate lifts the body before the upward force is added.
				Grounded = false;
				Variables.grounded = false;
				avatar.GetComponent<Animator>().Play("jump");
				transform.Translate (new Vector3(0, 1, 0));
				GetComponent<Rigidbody>().AddForce(0, jumpForce, 0);

			}
			if (Input.GetKeyDown(KeyCode.S))
			{
				// The slide halves the collider height and lowers it by 0.2; ReSizeCollider
				// restores it and clears sliding 0.8 seconds later. In the air, the jump force is
				// also applied downward.
				Variables.sliding = true;
				if (!Variables.grounded)
				{
					GetComponent<Rigidbody>().AddForce(0, -jumpForce, 0);
				}
				avatar.GetComponent<Animator>().Play("Slide");
				GetComponentsInChildren<BoxCollider>()[0].size = new Vector3 (1, 0.5f, 0.99f);
				GetComponentsInChildren<BoxCollider>()[0].center = new Vector3 (0, -0.2f, 0);
				Invoke("ReSizeCollider", 0.8f);
			}
			
		}
		else
		{
			// Outside an active run, magnet, shield and heli are ended at once through their
			// normal end methods, so the bar count is kept right. Their scheduled end calls are
			// cancelled, so they cannot run a second time.
			if (magnetPowerUp.activeSelf)
			{
				magnetPowerUp.SetActive(false);
				CancelInvoke("disableMagnet");
				disableMagnet();
			}
			
			if (shieldParticle.activeSelf)
			{
				shieldParticle.SetActive(false);
				CancelInvoke("endShield");
				endShield();
			}
			if (heliPowerUp.activeSelf)
			{
				heliPowerUp.SetActive(false);
				CancelInvoke("disableHeli");
				disableHeli();
			}
			if (Variables.activateSaveBar)
			{
				activateSaveBar();
				Variables.activateSaveBar = false;
			}
			// Fill falls from 1 to 0 over 3 seconds; e.g. 1.5 seconds left gives 0.5.
			if (saveMeBarActive)
			{
				loadingBar.GetComponent<Image>().fillAmount = saveMecurrentLoadingTime / saveMeLoadingTimer;
				saveMecurrentLoadingTime -= Time.deltaTime;
				if (saveMecurrentLoadingTime <= 0)
				{
					saveMePanel.gameObject.SetActive(false);
					saveMeBarActive = false;
				}
			}
		}
		// Each counter steps by a tenth of its target plus one, so it reaches the target within 11
		// frames. E.g. a score of 250 shows 0, 26, 52 up to 234, then 250 once the counter passes
		// it. The tick plays every frame the score climbs, and gems step by 1.
		if (gameOverPanel.activeSelf)
		{
			if (scoreTextIncrement < Variables.Score)
			{
				goScoreText.text = "" + scoreTextIncrement;
				scoreTextIncrement += (int)(Variables.Score / 10) + 1;
				GetComponent<AudioSource>().clip = tickSound;
				GetComponent<AudioSource>().PlayOneShot(tickSound);
			}
			else
			{
				goScoreText.text = "" + (int)Variables.Score;
				
			}
			if (coinTextIncrement < Variables.coinsTaken)
			{
				goCoinText.text = "" + coinTextIncrement;
				coinTextIncrement += (Variables.coinsTaken / 10) + 1;
			}
			else
			{
				goCoinText.text = "" + Variables.coinsTaken;
			}
			if (totalCoinsIncrement < Variables.totalCoins)
			{
				totalCoinsText.text = "" + totalCoinsIncrement;
				totalCoinsIncrement += (Variables.totalCoins / 10) + 1;
			}
			else
			{
				totalCoinsText.text = "" + Variables.totalCoins;
			}
			if (gemsTextIncrement < Variables.gems)
			{
				gemsText.text = "" + gemsTextIncrement;
				gemsTextIncrement  += 1;
			}
			else
			{
				gemsText.text = "" + Variables.gems;
			}
		}
		// Stacks bars upward from the base, 15 units apart, with slot one on top. E.g. with three
		// bars, slot one is 30 above the base, slot two 15 and slot three at the base. With zero
		// bars nothing moves.
		if (numberOfActivePowerUps == 1)
		{
			firstSlider.GetComponent<RectTransform>().position = sliderPosition.position;
		}
		else if (numberOfActivePowerUps == 2)
		{
			firstSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 15, sliderPosition.position.z);
			secondSlider.GetComponent<RectTransform>().position = sliderPosition.position;
		}
		else if (numberOfActivePowerUps == 3)
		{
			firstSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 30, sliderPosition.position.z);
			secondSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 15, sliderPosition.position.z);
			thirdSlider.GetComponent<RectTransform>().position = sliderPosition.position;
		}
		else if (numberOfActivePowerUps == 4)
		{
			firstSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 45, sliderPosition.position.z);
			secondSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 30, sliderPosition.position.z);
			thirdSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 15, sliderPosition.position.z);
			fourthSlider.GetComponent<RectTransform>().position = sliderPosition.position;
		}
		else if (numberOfActivePowerUps == 5)
		{
			firstSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 60, sliderPosition.position.z);
			secondSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 45, sliderPosition.position.z);
			thirdSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 30, sliderPosition.position.z);
			fourthSlider.GetComponent<RectTransform>().position = new Vector3(sliderPosition.position.x, sliderPosition.position.y + 15, sliderPosition.position.z);
			fifthSlider.GetComponent<RectTransform>().position = sliderPosition.position;
		}

		if(magnetPowerUp.active)
		{
			magnetTimer -= Time.deltaTime;
		}
		if(speedParticle.active)
		{
			speedTimer -= Time.deltaTime;
		}
		if(shieldParticle.active)
		{
			shieldTimer -= Time.deltaTime;
		}
		if (SUVPowerUp.activeSelf)
		{
			SUVTimer -= Time.deltaTime;
		}
		if (heliPowerUp.activeSelf)
		{
			heliTimer -= Time.deltaTime;
		}
		// Sliders clamp these to their maxValue, so a timer reset above it shows a full bar.
		speedSl.value = speedTimer;
		shieldSl.value = shieldTimer;
		magnetSl.value = magnetTimer;
		SUVSlider.value = SUVTimer;
		HeliSlider.value = heliTimer;
		




	}

	/// <summary>
	/// Landing on a Platform restores grounding and the run animation unless sliding;
	/// currentPlatform is the collider's parent object when there is one.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Platform")
		{
			Variables.grounded = true;
			Grounded = true;
			if (Variables.start && !Variables.sliding)
			{
				avatar.GetComponent<Animator>().Play("standard_run 0");
			}
			if (other.gameObject.transform.parent != null)
			{
				Variables.currentPlatform = other.gameObject.transform.parent.gameObject;
			}
			else
			{
				Variables.currentPlatform = other.gameObject;
			}

		}
	}
	void OnCollisionExit(Collision other)
	{
	}
	
	/// <summary>
	/// Pickups are matched by tag. Each one destroys the pickup object, plays powerUpSound and
	/// shows its banner for textTime seconds. A Platform trigger also grounds the player, but
	/// stores the object itself, not its parent.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Platform")
		{
			Grounded = true;
			Variables.grounded = true;
			Variables.currentPlatform = other.gameObject;
		}
		if (other.gameObject.tag == "Heli")
		{
			heliText.SetActive(true);
			heliText.GetComponent<Animator>().Play("MagnetTextAnimation");
			Invoke("disableText", textTime);
			// SUV and speed end first: their scheduled calls are cancelled and their end methods
			// called directly, so each is undone once and frees its bar before the heli bar is
			// added.
			if (Variables.suvActive)
			{
				CancelInvoke("disableSUV");
				disableSUV();
			}
			if(Variables.speedUp)
			{
				CancelInvoke("speedDown");
				speedDown();
			}
			GetComponentsInChildren<BoxCollider>()[0].size = new Vector3(6f, 2.5f, 0.9f);
			GetComponentsInChildren<BoxCollider>()[0].center = new Vector3(0f, -0.2f, 0);
			// Kinematic with no gravity lets Update lift the player to height 14; disableHeli
			// restores both.
			GetComponent<Rigidbody>().isKinematic = true;
			GetComponent<Rigidbody>().useGravity = false;
			// Speed is scaled only when no heli is running, so a second pickup does not compound;
			// disableHeli divides by 1.5, e.g. 20 to 30 and back to 20.
			if(!Variables.heliActive)
			{
				sceneManager.GetComponent<Runner_SceneManager>().speed *= 1.5f;
			}
			avatar.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
			foreach (GameObject upperPlatform in upperPlatforms)
			{
				upperPlatform.SetActive(true);
			}
			Variables.heliActive = true;
			GetComponent<AudioSource>().clip = powerUpSound;
			GetComponent<AudioSource>().PlayOneShot(powerUpSound);
			Destroy(other.gameObject);
			heliPowerUp.active = true;
			// Cancelling first makes a repeat pickup restart the full duration instead of ending
			// at the earlier scheduled time.
			CancelInvoke("disableHeli");
			Invoke("disableHeli", maxHeliTimer);
			heliTimer = maxHeliTimer;
			if (!HeliSlider.IsActive())
			{
				numberOfActivePowerUps ++;
				if (numberOfActivePowerUps == 1)
				{
					firstSlider = HeliSlider;
				}
				else if (numberOfActivePowerUps == 2)
				{
					
					secondSlider = HeliSlider;
				}
				else if (numberOfActivePowerUps == 3)
				{
					thirdSlider = HeliSlider;
				}
				else if (numberOfActivePowerUps == 4)
				{
					fourthSlider = HeliSlider;
				}
				else if (numberOfActivePowerUps == 5)
				{
					fifthSlider = HeliSlider;
				}
			}
			HeliSlider.gameObject.SetActive(true);
		}
		if (other.gameObject.tag == "SUV")
		{
			monsterText.SetActive(true);
			monsterText.GetComponent<Animator>().Play("MagnetTextAnimation");
			Invoke("disableText", textTime);
			// The collider stretches to 10 along z while the SUV runs; disableSUV calls
			// ReSizeCollider to restore it.
			GetComponentsInChildren<BoxCollider>()[0].size = new Vector3(1f, 2f, 10f);
			GetComponentsInChildren<BoxCollider>()[0].center = new Vector3(0f, -0.2f, 0);
			avatar.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
			if(Variables.speedUp)
			{
				CancelInvoke("speedDown");
				speedDown();
			}
			GetComponent<AudioSource>().clip = powerUpSound;
			GetComponent<AudioSource>().PlayOneShot(powerUpSound);
			Destroy(other.gameObject);
			// Doubled only when no SUV is running; disableSUV halves it, e.g. 20 to 40 and back.
			if(!Variables.suvActive)
			{
				sceneManager.GetComponent<Runner_SceneManager>().speed *= 2;
			}
			Variables.suvActive = true;
			SUVPowerUp.active = true;
			CancelInvoke("disableSUV");
			Invoke("disableSUV", maxSUVTimer);
			SUVTimer = maxSUVTimer;
			if (!SUVSlider.IsActive())
			{
				numberOfActivePowerUps ++;
				if (numberOfActivePowerUps == 1)
				{
					 firstSlider = SUVSlider;
				}
				else if (numberOfActivePowerUps == 2)
				{
					
					secondSlider = SUVSlider;
				}
				else if (numberOfActivePowerUps == 3)
				{
					thirdSlider = SUVSlider;
				}
				else if (numberOfActivePowerUps == 4)
				{
					fourthSlider = SUVSlider;
				}
				else if (numberOfActivePowerUps == 5)
				{
					fifthSlider = SUVSlider;
				}
			}
			SUVSlider.gameObject.SetActive(true);
		}
		if(other.gameObject.tag == "Magnet")
		{
			magnetText.SetActive(true);
			magnetText.GetComponent<Animator>().Play("MagnetTextAnimation");
			Invoke("disableText", textTime);
			GetComponent<AudioSource>().clip = powerUpSound;
			GetComponent<AudioSource>().PlayOneShot(powerUpSound);
			Destroy(other.gameObject);
			magnetPowerUp.active = true;
			magnets[Variables.currentCharacterIndex].SetActive(true);
			CancelInvoke("disableMagnet");
			Invoke("disableMagnet", maxMagnetTimer);
			magnetTimer = maxMagnetTimer;
			if (!magnetSl.IsActive())
			{
				numberOfActivePowerUps ++;
				if (numberOfActivePowerUps == 1)
				{
					 firstSlider = magnetSl;
				}
				else if (numberOfActivePowerUps == 2)
				{
					
					secondSlider = magnetSl;
				}
				else if (numberOfActivePowerUps == 3)
				{
					thirdSlider = magnetSl;
				}
				else if (numberOfActivePowerUps == 4)
				{
					fourthSlider = magnetSl;
				}
				else if (numberOfActivePowerUps == 5)
				{
					fifthSlider = magnetSl;
				}
			}
			magnetSl.gameObject.SetActive(true);
		}
		if(other.gameObject.tag == "Shield")
		{
			shieldText.SetActive(true);
			shieldText.GetComponent<Animator>().Play("MagnetTextAnimation");
			Invoke("disableText", textTime);
			GetComponent<AudioSource>().clip = powerUpSound;
			GetComponent<AudioSource>().PlayOneShot(powerUpSound);
			Destroy(other.gameObject);
			shieldOn = true;
			Variables.shieldOn = true;
			shieldParticle.active = true;
			CancelInvoke("endShield");
			Invoke("endShield", maxShieldTimer);
			shieldTimer = maxShieldTimer;
			if(!shieldSl.IsActive())
			{
				numberOfActivePowerUps ++;
				if (numberOfActivePowerUps == 1)
				{
					firstSlider = shieldSl;
				}
				else if (numberOfActivePowerUps == 2)
				{
					secondSlider = shieldSl;
				}
				else if (numberOfActivePowerUps == 3)
				{
					thirdSlider = shieldSl;
				}
				else if (numberOfActivePowerUps == 4)
				{
					fourthSlider = shieldSl;
				}
				else if (numberOfActivePowerUps == 5)
				{
					fifthSlider = shieldSl;
				}
			}
			shieldSl.gameObject.SetActive(true);
		}
		// Ignored while the SUV runs; the SUV pickup itself ends any speed boost.
		if(other.gameObject.tag == "Speed" && !Variables.suvActive)
		{
			speedText.SetActive(true);
			speedText.GetComponent<Animator>().Play("MagnetTextAnimation");
			Invoke("disableText", textTime);
			GetComponent<AudioSource>().clip = powerUpSound;
			GetComponent<AudioSource>().PlayOneShot(powerUpSound);
			Destroy(other.gameObject);
			speedParticle.active = true;
			// jumpForce grows only on the first pickup, matching the single division in speedDown.
			if(!Variables.speedUp)
			{
				jumpForce *= 1.5f;
			}
			Variables.speedUp = true;
			CancelInvoke("speedDown");
			Invoke("speedDown", maxSpeedTimer);
			speedTimer = maxSpeedTimer;
			if(!speedSl.IsActive())
			{
				numberOfActivePowerUps ++;
				if (numberOfActivePowerUps == 1)
				{
					firstSlider = speedSl;
				}
				else if (numberOfActivePowerUps == 2)
				{
					
					secondSlider = speedSl;
				}
				else if (numberOfActivePowerUps == 3)
				{
					thirdSlider = speedSl;
				}
				else if (numberOfActivePowerUps == 4)
				{
					fourthSlider = speedSl;
				}
				else if (numberOfActivePowerUps == 5)
				{
					fifthSlider = speedSl;
				}
			}
			speedSl.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Restores the standing collider size and centre and ends the slide; also used to undo the SUV
	/// and heli collider shapes.
	/// </summary>
	void ReSizeCollider()
	{
		Variables.sliding = false;
		GetComponentsInChildren<BoxCollider>()[0].size = new Vector3 (1, 0.99f, 0.99f);
		GetComponentsInChildren<BoxCollider>()[0].center = new Vector3 (0, 0, 0);
	}


	void trueGround()
	{
		Grounded = true;
	}
	/// <summary>
	/// Shows only the character at the saved SelectedIndex and makes it avatar; an index outside
	/// the array hides every character and leaves avatar unchanged.
	/// </summary>
	public void swapPlayer()
	{
		Variables.selectedIndex = PlayerPrefs.GetInt("SelectedIndex");
		for (int i = 0; i < characters.Length; i++)
		{
			if (i == Variables.selectedIndex)
			{
				characters[i].SetActive(true);
				avatar = characters[i];
			}
			else
			{
				characters[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Acts only during a started run that is not lost, after the start animation has ended, with
	/// neither SUV nor heli active. The direction is matched against the text of the swipe value's
	/// name.
	/// </summary>
	void On_SwipeEnd(Gesture gesture)
	{
		Debug.Log("Swipe Ended");
		if ((!Variables.Lost) && Variables.start && Variables.startAnimationEnded && !Variables.suvActive && !Variables.heliActive)
		{
			if (gesture.swipe.ToString().Contains("Up")&& Grounded)
			{
				Grounded = false;
				Variables.grounded = false;
				avatar.GetComponent<Animator>().Play("jump");
				transform.Translate(new Vector3(0, 1, 0));
				GetComponent<Rigidbody>().AddForce(0, jumpForce, 0);

			}
			if (gesture.swipe.ToString().Contains("Down"))
			{
				Variables.sliding = true;
				if (!Variables.grounded)
				{
					GetComponent<Rigidbody>().AddForce(0, -jumpForce, 0);
				}
				avatar.GetComponent<Animator>().Play("Slide");
				GetComponentsInChildren<BoxCollider>()[0].size = new Vector3 (1, 0.5f, 0.99f);
				GetComponentsInChildren<BoxCollider>()[0].center = new Vector3 (0, -0.2f, 0);
				Invoke("ReSizeCollider", 0.8f);
			}
		}
		
	}
	/// <summary>
	/// The first tap outside a menu plays the start animation once. startAnimationInitiated keeps
	/// later taps from starting it again.
	/// </summary>
	void On_SimpleTap(Gesture gesture)
	{
			if (!Variables.menuActive)
			{
				startPanel.SetActive(false);
				if (!Variables.start && !Variables.startAnimationInitiated && !Variables.Lost)
				{
					avatar.GetComponent<Animator>().Play("Punch");
					Variables.startAnimationInitiated = true;
					hudPanel.SetActive(true);
				}
			}
	}
	/// <summary>
	/// The end methods share one pattern: hide the bar, bubble it to slot one with moveToFirstSlot,
	/// lower the count, then shift each slot up one, which drops slot one. E.g. slots A, B, C with
	/// C ending become C, A, B, and after the shift A, B.
	/// </summary>
	void disableMagnet()
	{
		Debug.Log("Disable Magnet");
		magnetPowerUp.active = false;
		magnets[Variables.currentCharacterIndex].SetActive(false);
		magnetSl.gameObject.SetActive(false);
		moveToFirstSlot(magnetSl);
		numberOfActivePowerUps --;
		if (numberOfActivePowerUps == 1)
		{
			firstSlider = secondSlider;
		}
		else if (numberOfActivePowerUps == 2)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
		}
		else if (numberOfActivePowerUps == 3)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
		}
		else if (numberOfActivePowerUps == 4)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
			fourthSlider = fifthSlider;
		}
		// Resets the bar display; the next pickup sets maxMagnetTimer again.
		magnetTimer = powerUpTime;
	}
	/// <summary>
	/// Also reached by name through Invoke from the save branch, the shield pickup and the SUV and
	/// heli end methods.
	/// </summary>
	public void endShield()
	{
		Debug.Log("End Shield");
		Variables.shieldOn = false;
		shieldParticle.active = false;
		shieldTimer = powerUpTime;
		// The heli's shield has no bar, so the count and the slots are left as they are.
		if (!shieldSl.gameObject.activeSelf)
		{
			return;
		}
		shieldSl.gameObject.SetActive(false);
		moveToFirstSlot(shieldSl);
		numberOfActivePowerUps --;
		if (numberOfActivePowerUps == 1)
		{
			firstSlider = secondSlider;
		}
		else if (numberOfActivePowerUps == 2)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
		}
		else if (numberOfActivePowerUps == 3)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
		}
		else if (numberOfActivePowerUps == 4)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
			fourthSlider = fifthSlider;
		}

	}
	/// <summary>
	/// Precondition: speed is active. It divides jumpForce and lowers the count without checking,
	/// and its callers here test Variables.speedUp first or reach it through the Invoke set at
	/// pickup.
	/// </summary>
	void speedDown()
	{
		Debug.Log("Speed Down");
		Variables.speedUp = false;
		speedParticle.active = false;
		jumpForce /= 1.5f;
		speedSl.gameObject.SetActive(false);
		moveToFirstSlot(speedSl);
		numberOfActivePowerUps --;
		if (numberOfActivePowerUps == 1)
		{
			firstSlider = secondSlider;
		}
		else if (numberOfActivePowerUps == 2)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
		}
		else if (numberOfActivePowerUps == 3)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
		}
		else if (numberOfActivePowerUps == 4)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
			fourthSlider = fifthSlider;
		}
		speedTimer = powerUpTime;
	}
	/// <summary>
	/// Ending the SUV grants a 5-second shield with its bar, as a save does; the SUV bar is removed
	/// first, so the shield bar takes the last slot.
	/// </summary>
	void disableSUV()
	{
		Debug.Log("Disable SUV");
		Variables.suvActive = false;
		SUVPowerUp.active = false;
		// Undoes the doubling from the SUV pickup.
		sceneManager.GetComponent<Runner_SceneManager>().speed /= 2;
		ReSizeCollider();
		avatar.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
		SUVSlider.gameObject.SetActive(false);
		moveToFirstSlot(SUVSlider);
		numberOfActivePowerUps --;
		if (numberOfActivePowerUps == 1)
		{
			firstSlider = secondSlider;
		}
		else if (numberOfActivePowerUps == 2)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
		}
		else if (numberOfActivePowerUps == 3)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
		}
		else if (numberOfActivePowerUps == 4)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
			fourthSlider = fifthSlider;
		}
		Variables.shieldOn = true;
		shieldParticle.SetActive(true);
		CancelInvoke("endShield");
		Invoke("endShield", 5f);
		shieldTimer = 5f;
		if(!shieldSl.IsActive())
		{
			numberOfActivePowerUps ++;
			if (numberOfActivePowerUps == 1)
			{
				firstSlider = shieldSl;
			}
			else if (numberOfActivePowerUps == 2)
			{
				secondSlider = shieldSl;
			}
			else if (numberOfActivePowerUps == 3)
			{
				thirdSlider = shieldSl;
			}
			else if (numberOfActivePowerUps == 4)
			{
				fourthSlider = shieldSl;
			}
			else if (numberOfActivePowerUps == 5)
			{
				fifthSlider = shieldSl;
			}
		}
		shieldSl.gameObject.SetActive(true);

		SUVTimer = powerUpTime;
	}
	/// <summary>
	/// Restores physics, speed and the standing collider, then gives a 5-second shield effect that
	/// shows no bar of its own.
	/// </summary>
	void disableHeli()
	{
		Debug.Log("Disable Heli");
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().useGravity = true;
		sceneManager.GetComponent<Runner_SceneManager>().speed /= 1.5f;
		ReSizeCollider();
		Variables.shieldOn = true;
		shieldParticle.SetActive(true);
		CancelInvoke("endShield");
		Invoke("endShield", 5f);
		// FindGameObjectsWithTag returns only active objects, so this hides whichever Upper-tagged
		// objects are showing at that moment.
		GameObject[] uppers = GameObject.FindGameObjectsWithTag("Upper");
		foreach (GameObject upper in uppers)
		{
			upper.SetActive(false);
		}
		Variables.heliActive = false;
		heliPowerUp.active = false;
		ReSizeCollider();
		avatar.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
		HeliSlider.gameObject.SetActive(false);
		moveToFirstSlot(HeliSlider);
		numberOfActivePowerUps --;
		if (numberOfActivePowerUps == 1)
		{
			firstSlider = secondSlider;
		}
		else if (numberOfActivePowerUps == 2)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
		}
		else if (numberOfActivePowerUps == 3)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
		}
		else if (numberOfActivePowerUps == 4)
		{
			firstSlider = secondSlider;
			secondSlider = thirdSlider;
			thirdSlider = fourthSlider;
			fourthSlider = fifthSlider;
		}
		heliTimer = powerUpTime;
	}
	/// <summary>
	/// Moves an ending bar to the first slot and the slots before it up by one, so the shift in the
	/// end methods drops that bar's own slot and the other bars keep their order.
	/// </summary>
	void moveToFirstSlot(Slider ended)
	{
		// Checks run from the last slot upward, so a bar found in slot k is swapped up one step at
		// a time. E.g. with A, B, C, D and B ending, only the slot-two check matches, giving B, A,
		// C, D; the shift then leaves A, C, D. The count guards keep slots beyond the count from
		// matching.
		if (numberOfActivePowerUps == 5 && fifthSlider == ended)
		{
			fifthSlider = fourthSlider;
			fourthSlider = ended;
		}
		if (numberOfActivePowerUps >= 4 && fourthSlider == ended)
		{
			fourthSlider = thirdSlider;
			thirdSlider = ended;
		}
		if (numberOfActivePowerUps >= 3 && thirdSlider == ended)
		{
			thirdSlider = secondSlider;
			secondSlider = ended;
		}
		if (numberOfActivePowerUps >= 2 && secondSlider == ended)
		{
			secondSlider = firstSlider;
			firstSlider = ended;
		}
	}
	/// <summary>
	/// Gem cost doubles with each save this run: 1, then 2, then 4, from 2 raised to
	/// Variables.numberOfTimesSaved. reload runs 4 seconds later unless the save branch in Update
	/// cancels it.
	/// </summary>
	void activateSaveBar()
	{
		gemsRequiredText.GetComponent<Text>().text = "" + Mathf.Pow(2, Variables.numberOfTimesSaved);
		gemsAvailableText.GetComponent<Text>().text = "" + Variables.gems;
		saveMePanel.gameObject.SetActive(true);
		saveMecurrentLoadingTime = saveMeLoadingTimer;
		saveMeBarActive = true;
		Invoke("reload", 4);
	}
	/// <summary>
	/// Shows game over and pauses time. Every 4th loss, such as the 4th or 8th, also shows the rate
	/// panel unless Rated is 1.
	/// </summary>
	void reload()
	{
		Variables.numberOfTimesLost ++;
		if (Variables.numberOfTimesLost % 4 == 0 && PlayerPrefs.GetInt("Rated") != 1)
		{
			ratePanel.SetActive(true);
		}
		Variables.Lost = false;
		gameOverPanel.SetActive(true);
		hudPanel.SetActive(false);
		Time.timeScale = 0;
	}
	/// <summary>
	/// Hides every banner, whichever pickup scheduled the call.
	/// </summary>
	void disableText()
	{
		magnetText.SetActive(false);
		speedText.SetActive(false);
		shieldText.SetActive(false);
		monsterText.SetActive(false);
		heliText.SetActive(false);
	}
}
