/*
 * Holds game state shared across scripts as static fields, so every script reads and writes one
 * copy without needing a reference to an instance. Static fields are not reset when a scene
 * reloads, so these values keep their contents unless code assigns them again.
 */
using UnityEngine;

public class Variables : MonoBehaviour {

	public static bool Lost;
	public static GameObject currentPlatform;
	public static bool shieldOn;
	public static bool speedUp;
	public static bool sliding;
	public static bool grounded;
	public static bool startCamera = true;
	public static int gems;
	/// <summary>
	/// SaveMeButton uses this as the exponent of the revive price, 2 to this power, and raises it
	/// by one after each save.
	/// </summary>
	public static int numberOfTimesSaved;
	public static bool activateSaveBar;
	public static Transform startingPosition;
	public static Transform cameraStartingPosition;
	public static bool saved;
	public static bool start;


    public static bool startAnimationInitiated;
    public static bool playLastAnim;

	public static float Score;
	public static float currentSpeed;

	public static int coinsTaken;
	public static int totalCoins;

	public static int magnetUpgrade;
	public static int shieldUpgrade;
	public static int speedUpgrade;

	public static int currentCharacterIndex;

	public static int magnetUpgradePrice = 1;
	public static int shieldUpgradePrice = 1000;
	public static int speedUpgradePrice = 1000;

	public static int selectedIndex;


	public static bool menuActive;

	public static bool playButton;
    public static bool startAnimationEnded;

    public static bool soundOn = true;
    public static bool musicOn = true;

    public static int numberOfTimesLost;

    public static bool suvActive;
    public static bool heliActive;

    public static bool onInclinedPlane;
}
