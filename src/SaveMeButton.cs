/*
 * Handles the save-me button. A revive costs 2 to the power of the number of earlier saves, paid
 * in gems from the shared Variables counters and stored in PlayerPrefs. With enough gems, it plays
 * a sound, hides the save panel, cancels the player controller's pending Invoke calls and resets
 * the player, camera and follower positions. It then sets the flags that resume the run. Otherwise
 * it shows an error panel and pauses time.
 */
using UnityEngine;

public class SaveMeButton : MonoBehaviour {

	private CharacterController ch;
	private GameObject avatar;
    public GameObject[] characters;
    public GameObject follower;
    public GameObject audioManager;
    public AudioClip saveMeSound;
    public GameObject gemErrorPanel;

	
	void Start () {

        avatar = characters[Variables.selectedIndex];
	}
	
	
	void Update () {
		
	}

	public void SaveMeButtonFunction () {
		// The price is read before numberOfTimesSaved is raised at the end, so successive saves
		// cost 1, 2, 4, then 8 gems.
		if (Variables.gems >= Mathf.Pow(2, Variables.numberOfTimesSaved)) {
            audioManager.GetComponent<AudioSource>().clip = saveMeSound;
            audioManager.GetComponent<AudioSource>().PlayOneShot(saveMeSound);
            Variables.Lost = false;
            ch = GameObject.Find("PlayerCube").GetComponent<CharacterController>();
            ch.saveMePanel.gameObject.SetActive(false);
            ch.CancelInvoke();
            avatar.GetComponent<Animator>().Play("standard_run 0");
            GameObject.Find("Player").transform.position = new Vector3(0, 0, 0);
            ch.gameObject.transform.position = new Vector3(ch.gameObject.transform.position.x, 20, 0);
            ch.gameObject.transform.rotation = Variables.startingPosition.rotation;
            Camera.main.transform.position = Variables.cameraStartingPosition.position;
            Camera.main.transform.rotation = new Quaternion(0.2f, 0, 0, 1);
            Variables.saved = true;
            Variables.gems -= (int)Mathf.Pow(2, Variables.numberOfTimesSaved);
            PlayerPrefs.SetInt("Gems", Variables.gems);
            Variables.numberOfTimesSaved += 1;
            Variables.start = true;
            follower.transform.position = new Vector3(-0.51f, 2.5f, -21.1f);
        }
        else
        {
            gemErrorPanel.SetActive(true);
            Time.timeScale = 0;
        }
	}
}
