/*
 * Drives the shop and store screens. Start fills the price, coin and gem labels from PlayerPrefs,
 * and the public buy methods, called from UI buttons, spend coins on upgrades or gem bundles.
 * Coins, gems, upgrade levels and upgrade prices live in static Variables fields and are written
 * to PlayerPrefs after each purchase. Each upgrade has up to five levels shown as fill objects,
 * costs double after each purchase, and adds 10 seconds to a matching timer on the player's
 * CharacterController. A failed purchase shows coinErrorPanel and plays errorSound.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour {

	public Text shopGemText;
	public Text shopCoinText;
	public Text magnetPriceText;
	public Text shieldPriceText;
	public Text speedPriceText;
	public Text storeGemText;
	public Text storeCoinText;
	public Text firstGemBundlePriceText;
	public Text secondGemBundlePriceText;
	public Text thirdGemBundlePriceText;

	public GameObject[] magnetFills;
	public GameObject[] shieldFills;
	public GameObject[] speedFills;


	public GameObject player;
	public GameObject audioManager;


	public AudioClip cl;
	public AudioClip gemAudio;
	public AudioClip errorSound;

	int magnetPrice = 1;
	int shieldPrice = 1;
	int speedPrice = 1;
	/// <summary>
	/// Coin price and gem yield of the three store bundles, paired by position: 5000 coins buy 1
	/// gem, 13000 buy 3, 22000 buy 5.
	/// </summary>
	int firstGemBundlePrice = 5000;
	int secondGemBundlePrice = 13000;
	int thirdGemBundlePrice = 22000;
	int firstBundleAmount = 1;
	int secondBundleAmount = 3;
	int thirdBundleAmount = 5;


	public GameObject coinErrorPanel;




	// Use this for initialization
	void Start () {
		
		// Labels show the saved PlayerPrefs values, while purchases check Variables.totalCoins.
		shopGemText.text = "" + PlayerPrefs.GetInt ("Gems");
		shopCoinText.text = "" + PlayerPrefs.GetInt ("Coins");

		// Prices come from PlayerPrefs. A missing key reads as the first-run price of 5000, so a
		// price is never 0 and doubling raises it.
		Variables.magnetUpgradePrice = PlayerPrefs.GetInt ("mgPrice", 5000);
		Variables.shieldUpgradePrice = PlayerPrefs.GetInt ("shPrice", 5000);
		Variables.speedUpgradePrice = PlayerPrefs.GetInt ("spPrice", 5000);

		shopButtonFiller ();

		// A level of 5 is the cap, matching the < 5 guard in the buy methods, so the label reads
		// FULL instead of a next price.
		if (PlayerPrefs.GetInt ("mgUpgrade") < 5) {
			magnetPriceText.text = "" + Variables.magnetUpgradePrice;
		} else {
			magnetPriceText.text = "FULL";
		}
		if (PlayerPrefs.GetInt ("shUpgrade") < 5) {
			shieldPriceText.text = "" + Variables.shieldUpgradePrice;
		} else {
			shieldPriceText.text = "FULL";
		}
		if(PlayerPrefs.GetInt("spUpgrade")<5){
			speedPriceText.text="" + Variables.speedUpgradePrice;
		}else{
			speedPriceText.text = "FULL";
		}


		storeGemText.text = "" + PlayerPrefs.GetInt ("Gems");
		storeCoinText.text = "" + PlayerPrefs.GetInt ("Coins");

		firstGemBundlePriceText.text = "" + firstGemBundlePrice;
		secondGemBundlePriceText.text = "" + secondGemBundlePrice;
		thirdGemBundlePriceText.text = "" + thirdGemBundlePrice;





	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Turns on the first N fill objects of each row and turns off the rest, where N is the saved
	/// level. With mgUpgrade at 3 and five fills, indices 0 to 2 show and 3 and 4 hide, and a level
	/// of 0 hides every fill. It reads PlayerPrefs, so the buy methods save the new level before
	/// calling it.
	/// </summary>
	void shopButtonFiller(){
		for (int i = 0; i < magnetFills.Length; i++) {
			if (i < PlayerPrefs.GetInt ("mgUpgrade") && PlayerPrefs.GetInt ("mgUpgrade") != 0) {
				magnetFills [i].SetActive (true);
			} else {
				magnetFills [i].SetActive (false);
			}
		}
		for (int i = 0; i < shieldFills.Length; i++) {
			if (i < PlayerPrefs.GetInt ("shUpgrade") && PlayerPrefs.GetInt ("shUpgrade") != 0) {
				shieldFills [i].SetActive (true);
			} else {
				shieldFills [i].SetActive (false);
			}

		}
		for (int i = 0; i < speedFills.Length; i++) {
			if (i < PlayerPrefs.GetInt ("spUpgrade") && PlayerPrefs.GetInt ("spUpgrade") != 0) {
				speedFills [i].SetActive (true);
			} else {
				speedFills [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Plays the click sound on every press, then buys one magnet level if the saved level is below
	/// 5 and Variables.totalCoins covers the price. Shield and speed follow the same steps with
	/// their own keys and timers.
	/// </summary>
	public void MagnetBuyButton(){
		audioManager.GetComponent<AudioSource>().clip = cl;
		audioManager.GetComponent<AudioSource> ().PlayOneShot (cl);
		if (PlayerPrefs.GetInt("mgUpgrade")<5) {
			// Equal coins are enough: with 5000 coins and a price of 5000 the purchase goes
			// through and leaves 0.
			if (Variables.magnetUpgradePrice <= Variables.totalCoins) {
				Variables.magnetUpgrade++;
				// The level is raised in Variables and then saved, because the guard above and
				// shopButtonFiller read the saved value.
				PlayerPrefs.SetInt ("mgUpgrade", Variables.magnetUpgrade);
				Variables.totalCoins -= Variables.magnetUpgradePrice;
				PlayerPrefs.SetInt ("Coins", Variables.totalCoins);
				shopCoinText.text = "" + Variables.totalCoins;
				// Each level adds 10 seconds to the magnet timer, and the new maximum is saved
				// under MaxMagnet.
				player.GetComponent<CharacterController>().maxMagnetTimer += 10f;
				PlayerPrefs.SetFloat("MaxMagnet",player.GetComponent<CharacterController>().maxMagnetTimer);
				// The price doubles after each purchase: the five levels cost 5000, 10000, 20000,
				// 40000 and 80000, so the saved mgPrice is 160000 once the row is full, when the
				// label shows FULL instead.
				Variables.magnetUpgradePrice *= 2;
				PlayerPrefs.SetInt ("mgPrice", Variables.magnetUpgradePrice);
				shopButtonFiller ();
				// Reads back the price just written, so the label shows the doubled price.
				magnetPriceText.text = "" + PlayerPrefs.GetInt ("mgPrice");
				audioManager.GetComponent<AudioSource> ().clip=cl;
				audioManager.GetComponent<AudioSource> ().PlayOneShot (cl);
			} else {
				// Nothing is charged or saved on this path; only the panel and the error sound
				// respond.
				coinErrorPanel.SetActive (true);
				audioManager.GetComponent<AudioSource>().clip = errorSound;
				audioManager.GetComponent<AudioSource> ().PlayOneShot (errorSound);
				//ERROR MESSAGE FOR INSUFFICIENT AMOUNT OF COINS
			}
		}
		// Also checked after a purchase, so the label switches to FULL on the same press that buys
		// the fifth level.
		if (PlayerPrefs.GetInt ("mgUpgrade") == 5) {
			magnetPriceText.text = "FULL";
		}
	}

	/// <summary>
	/// Same flow as MagnetBuyButton using shUpgrade, shPrice and MaxShield.
	/// </summary>
	public void ShieldBuyButton(){
		audioManager.GetComponent<AudioSource>().clip = cl;
		audioManager.GetComponent<AudioSource> ().PlayOneShot (cl);
		if (PlayerPrefs.GetInt ("shUpgrade") < 5) {
			if (Variables.shieldUpgradePrice <= Variables.totalCoins) {
				Variables.shieldUpgrade++;
				PlayerPrefs.SetInt ("shUpgrade", Variables.shieldUpgrade);
				Variables.totalCoins -= Variables.shieldUpgradePrice;
				PlayerPrefs.SetInt ("Coins", Variables.totalCoins);
				shopCoinText.text = "" + Variables.totalCoins;
				player.GetComponent<CharacterController>().maxShieldTimer += 10f;
				PlayerPrefs.SetFloat("MaxShield",player.GetComponent<CharacterController>().maxShieldTimer);
				Variables.shieldUpgradePrice *= 2;
				PlayerPrefs.SetInt ("shPrice", Variables.shieldUpgradePrice);
				shopButtonFiller ();
				shieldPriceText.text = "" + PlayerPrefs.GetInt ("shPrice");
				audioManager.GetComponent<AudioSource> ().clip = cl;
				audioManager.GetComponent<AudioSource> ().PlayOneShot (cl);
			} else {
				coinErrorPanel.SetActive (true);
				//ERROR MESSAGE FOR INSUFFICIENT AMOUNT OF COINS
				audioManager.GetComponent<AudioSource>().clip = errorSound;
				audioManager.GetComponent<AudioSource> ().PlayOneShot (errorSound);
			}
		}
		if (PlayerPrefs.GetInt ("shUpgrade") == 5) {
			shieldPriceText.text = "FULL";
		}
	}


	/// <summary>
	/// Same flow as MagnetBuyButton using spUpgrade, spPrice and MaxSpeed.
	/// </summary>
	public void SpeedBuyButton(){
		audioManager.GetComponent<AudioSource>().clip = cl;
		audioManager.GetComponent<AudioSource> ().PlayOneShot (cl);
		if (PlayerPrefs.GetInt ("spUpgrade") < 5) {
			if (Variables.speedUpgradePrice <= Variables.totalCoins) {
				Variables.speedUpgrade++;
				PlayerPrefs.SetInt ("spUpgrade", Variables.speedUpgrade);
				Variables.totalCoins -= Variables.speedUpgradePrice;
				PlayerPrefs.SetInt ("Coins", Variables.totalCoins);
				shopCoinText.text = "" + Variables.totalCoins;
				player.GetComponent<CharacterController>().maxSpeedTimer += 10f;
				PlayerPrefs.SetFloat("MaxSpeed",player.GetComponent<CharacterController>().maxSpeedTimer);
				Variables.speedUpgradePrice *= 2;
				PlayerPrefs.SetInt ("spPrice", Variables.speedUpgradePrice);
				shopButtonFiller ();
				speedPriceText.text = "" + PlayerPrefs.GetInt ("spPrice");
				audioManager.GetComponent<AudioSource> ().clip = cl;
				audioManager.GetComponent<AudioSource> ().PlayOneShot (cl);


			} else {
				coinErrorPanel.SetActive (true);
				//ERROR MESSAGE FOR INSUFFICIENT AMOUNT OF COINS
				audioManager.GetComponent<AudioSource>().clip = errorSound;
				audioManager.GetComponent<AudioSource> ().PlayOneShot (errorSound);
			}
		}
		if (PlayerPrefs.GetInt ("spUpgrade") == 5) {
			speedPriceText.text = "FULL";
		}
	}
	/// <summary>
	/// Swaps firstGemBundlePrice coins for firstBundleAmount gems with no cap, so it can be bought
	/// again and again; both totals are saved and the shop labels refreshed. For example, 6000
	/// coins and 2 gems become 1000 coins and 3 gems.
	/// </summary>
	public void firstBundleButton(){
		if (firstGemBundlePrice <= Variables.totalCoins) {
			Variables.totalCoins -= firstGemBundlePrice;
			Variables.gems +=firstBundleAmount;
			PlayerPrefs.SetInt ("Gems", Variables.gems);
			PlayerPrefs.SetInt ("Coins", Variables.totalCoins);
			shopCoinText.text=""+Variables.totalCoins;
			shopGemText.text=""+Variables.gems;
			audioManager.GetComponent<AudioSource>().clip = gemAudio;
			audioManager.GetComponent<AudioSource> ().PlayOneShot (gemAudio);
		} else {
			coinErrorPanel.SetActive (true);
			//ERROR MESSAGE FOR INSUFFICIENT AMOUNT OF COINS
			audioManager.GetComponent<AudioSource>().clip = errorSound;
			audioManager.GetComponent<AudioSource> ().PlayOneShot (errorSound);
		}
	}
	/// <summary>
	/// Same exchange as firstBundleButton, with 13000 coins for 3 gems.
	/// </summary>
	public void secondBundleButton(){
		if (secondGemBundlePrice <= Variables.totalCoins) {
			Variables.totalCoins -= secondGemBundlePrice;
			Variables.gems +=secondBundleAmount;
			PlayerPrefs.SetInt ("Gems", Variables.gems);
			PlayerPrefs.SetInt ("Coins", Variables.totalCoins);
			shopCoinText.text=""+Variables.totalCoins;
			shopGemText.text=""+Variables.gems;
			audioManager.GetComponent<AudioSource>().clip = gemAudio;
			audioManager.GetComponent<AudioSource> ().PlayOneShot (gemAudio);
		} else {
			coinErrorPanel.SetActive (true);
			//ERROR MESSAGE FOR INSUFFICIENT AMOUNT OF COINS
			audioManager.GetComponent<AudioSource>().clip = errorSound;
			audioManager.GetComponent<AudioSource> ().PlayOneShot (errorSound);
		}
	}
	/// <summary>
	/// Same exchange, with 22000 coins for 5 gems.
	/// </summary>
	public void thirdBundleButton(){
		if (thirdGemBundlePrice <= Variables.totalCoins) {
			Variables.totalCoins -= thirdGemBundlePrice;
			Variables.gems +=thirdBundleAmount;
			PlayerPrefs.SetInt ("Gems", Variables.gems);
			PlayerPrefs.SetInt ("Coins", Variables.totalCoins);
			shopCoinText.text=""+Variables.totalCoins;
			shopGemText.text=""+Variables.gems;
			audioManager.GetComponent<AudioSource>().clip = gemAudio;
			audioManager.GetComponent<AudioSource> ().PlayOneShot (gemAudio);
		} else {
			coinErrorPanel.SetActive (true);
			//ERROR MESSAGE FOR INSUFFICIENT AMOUNT OF COINS
			audioManager.GetComponent<AudioSource>().clip = errorSound;
			audioManager.GetComponent<AudioSource> ().PlayOneShot (errorSound);
		}
	}




}
