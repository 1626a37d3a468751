/*
 * Runs a character-selection carousel. Three scene objects for the previous, current and next
 * character sit at left, centre and right anchors. Swipes, or the arrow buttons, which fake a
 * swipe, shift the shared Variables.currentCharacterIndex by one. On_SwipeEnd snaps the objects to
 * their anchors, rotates the three references and sets a move flag, and Update then slides them
 * and shows the name and the select or price button. Unlock state comes from the saved "charBool"
 * string, which buying rewrites along with the coins, and selecting hands the matching avatar to
 * the gameplay objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterScroller : MonoBehaviour
{
    /// <summary>
    /// Neighbours of Variables.currentCharacterIndex in characters; On_SwipeEnd reassigns all three
    /// on every accepted swipe.
    /// </summary>
    public GameObject currentChar, nextChar, prevChar;
    public GameObject leftPos, rightPos, centerPos;
    private bool moveRight, moveLeft;
    public GameObject[] characters;
    public bool[] unlocked;
    public Text charName;
    public Text charPrice;
    /// <summary>
    /// Indexed by currentCharacterIndex in step with characters, so both arrays need an entry for
    /// every character; the first character costs 0.
    /// </summary>
    private string[] nameArray = { "Harry", "Sarah", "Tonny" };
    private int[] priceArray = { 0, 10000, 20000 }; 
    /// <summary>
    /// Copy of the saved "charBool" string; character i is unlocked when its char i is 't'.
    /// </summary>
    private string charBool;
    private char[] tempArray; 
    public Text coinsText;
    public Text gemsText;
    public Button selectButton, priceButton;
    public GameObject player, avatar1, avatar2, avatar3;
    public GameObject[] avatars; 
    public GameObject coinErrorPanel, characterScroller;
    /// <summary>
    /// Gestures with only a swipe direction set, passed by the arrow buttons so they share the
    /// swipe handler's logic.
    /// </summary>
    private Gesture rightGes, leftGes; 
    public GameObject rightSelectButton, leftSelectButton;
    /// <summary>
    /// Subscribes on enable and removes the handler on disable or destroy, so swipes are ignored
    /// while this object is inactive.
    /// </summary>
    void OnEnable()
    {
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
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
    }

    private void Start()
    {

        rightGes = new Gesture();
        leftGes = new Gesture();

        rightGes.swipe = EasyTouch.SwipeDirection.Right;
        leftGes.swipe = EasyTouch.SwipeDirection.Left; 

        charBool = PlayerPrefs.GetString("charBool");
        // Neighbours are only set when they exist; at either end of the list the missing one keeps
        // its inspector value.
        currentChar = characters[Variables.currentCharacterIndex];
        if (Variables.currentCharacterIndex-1 >= 0)
            prevChar = characters[Variables.currentCharacterIndex - 1];
        if (Variables.currentCharacterIndex+1 < characters.Length)
            nextChar = characters[Variables.currentCharacterIndex + 1]; 

        // Entries past the end of charBool stay false. Example: "tft" with three characters gives
        // unlocked = {true, false, true}.
        unlocked = new bool[characters.Length];
        for(int i = 0; i < charBool.Length; i++)
        {
            if (charBool.ToCharArray()[i] == 't')
                unlocked[i] = true; 
            else
                unlocked[i] = false; 
        }

     }


    // Update is called once per frame
    void Update()
    {
        // A right swipe lowers the index and slides nextChar to the right anchor and the new
        // currentChar to the centre at 0.5 units per frame. The move ends once currentChar's z
        // reaches the centre's z, so the anchors are laid out along z.
        if(moveRight)
        {
            nextChar.transform.position = Vector3.MoveTowards(nextChar.transform.position, rightPos.transform.position, 0.5f);
            currentChar.transform.position = Vector3.MoveTowards(currentChar.transform.position, centerPos.transform.position, 0.5f);

            if(currentChar.transform.position.z >= centerPos.transform.position.z)
            {
                charName.text = nameArray[Variables.currentCharacterIndex];
                moveRight = false;

                if (unlocked[Variables.currentCharacterIndex])
                {
                    selectButton.gameObject.SetActive(true);
                    priceButton.gameObject.SetActive(false);
                }
                else
                {
                    selectButton.gameObject.SetActive(false);
                    priceButton.gameObject.SetActive(true);
                    charPrice.text = "" + priceArray[Variables.currentCharacterIndex];

                }
             }

        }

        // Mirror of the right move for a left swipe, which raises the index; it finishes when z
        // drops to the centre's z.
        if(moveLeft)
        {
            prevChar.transform.position = Vector3.MoveTowards(prevChar.transform.position, leftPos.transform.position, 0.5f);
            currentChar.transform.position = Vector3.MoveTowards(currentChar.transform.position, centerPos.transform.position, 0.5f);
            if (currentChar.transform.position.z <= centerPos.transform.position.z)
            {
                charName.text = nameArray[Variables.currentCharacterIndex];
                if (unlocked[Variables.currentCharacterIndex])
                {
                    selectButton.gameObject.SetActive(true);
                    priceButton.gameObject.SetActive(false);
                }
                else
                {
                    selectButton.gameObject.SetActive(false);
                    priceButton.gameObject.SetActive(true);
                    charPrice.text = "" + priceArray[Variables.currentCharacterIndex];

                }
                moveLeft = false;
            }

        }

    }

    /// <summary>
    /// A swipe whose direction name contains "Right" steps back and one containing "Left" steps
    /// forward, and neither step is taken at the ends of the list. Objects are snapped to their
    /// anchors first, so a slide still in progress completes before the references rotate.
    /// </summary>
    void On_SwipeEnd(Gesture gesture)
    {
        if(gesture.swipe.ToString().Contains("Right"))
        {
            if (Variables.currentCharacterIndex - 1 >= 0)
            {
                Variables.currentCharacterIndex--;

                prevChar.transform.position = leftPos.transform.position;
                currentChar.transform.position = centerPos.transform.position;
                    try
                    {
                        nextChar.transform.position = rightPos.transform.position;
            }
                    catch
                    { }
                
                nextChar = currentChar;
                currentChar = prevChar;
                try
                {
                    // At index 0 this lookup throws and is swallowed, leaving prevChar pointing at
                    // the same object as currentChar.
                    prevChar = characters[Variables.currentCharacterIndex - 1];
                }
                catch
                { }
                moveLeft = false;
                moveRight = true;
                Debug.Log(Variables.currentCharacterIndex);
                // rightSelectButton is hidden on the first character and leftSelectButton on the
                // last.
                if (Variables.currentCharacterIndex == 0)
                {
                    rightSelectButton.SetActive(false);
                }
                else
                {
                    leftSelectButton.SetActive(true);
                    rightSelectButton.SetActive(true);
                }
            }
        }

        if (gesture.swipe.ToString().Contains("Left"))
        {
            if (Variables.currentCharacterIndex + 1 < characters.Length)
            {
                Variables.currentCharacterIndex++;
                nextChar.transform.position = rightPos.transform.position;
                currentChar.transform.position = centerPos.transform.position;
                try
                {
                    prevChar.transform.position = leftPos.transform.position;
                }
                catch
                { }
                prevChar = currentChar;
                currentChar = nextChar;
                try
                {
                    nextChar = characters[Variables.currentCharacterIndex + 1];
                }
                catch
                { }
                moveRight = false;
                moveLeft = true;
                Debug.Log(Variables.currentCharacterIndex);
                if (Variables.currentCharacterIndex >= characters.Length - 1)
                {
                    leftSelectButton.SetActive(false);
                }
                else
                {
                    leftSelectButton.SetActive(true);
                    rightSelectButton.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Saves the centred character as the selected one and calls swapPlayer. It then gives
    /// avatars[selectedIndex] to the four components that drive the run. Deactivating this object
    /// afterwards also unsubscribes from swipes via OnDisable.
    /// </summary>
    public void selectButtonFunc()
    {
        Variables.selectedIndex = Variables.currentCharacterIndex;
        PlayerPrefs.SetInt("SelectedIndex", Variables.selectedIndex); 
        player.GetComponent<CharacterController>().swapPlayer();
        avatar1.GetComponent<VacuumShaders.CurvedWorld.Runner_Player>().avatar = avatars[Variables.selectedIndex];
        avatar2.GetComponent<CharacterController>().avatar = avatars[Variables.selectedIndex];
        avatar2.GetComponent<CollisionDetectiom>().avatar = avatars[Variables.selectedIndex];
        avatar3.GetComponent<StartAnimationControlller>().playerAvatar = avatars[Variables.selectedIndex];


        gameObject.SetActive(false); 
    }


    /// <summary>
    /// Buys only when the price is strictly below totalCoins: with 10000 coins a 10000 price opens
    /// the error panel, while 10001 succeeds and leaves 1 coin. Remove then Insert swaps the single
    /// char at the index for 't', so charBool must be longer than the index.
    /// </summary>
    public void buyButtonFunc()
    {
        if (priceArray[Variables.currentCharacterIndex] < Variables.totalCoins)
        {
            charBool = charBool.Remove(Variables.currentCharacterIndex, 1);
            charBool = charBool.Insert(Variables.currentCharacterIndex, "t");
            PlayerPrefs.SetString("charBool", charBool);
            Debug.Log(charBool); 
            unlocked[Variables.currentCharacterIndex] = true;
            Variables.totalCoins -= priceArray[Variables.currentCharacterIndex];
            PlayerPrefs.SetInt("Coins", Variables.totalCoins);
            selectButton.gameObject.SetActive(true);
            priceButton.gameObject.SetActive(false);
            coinsText.text = "" + Variables.totalCoins;

        }
        else
        {
            characterScroller.SetActive(false);
            coinErrorPanel.SetActive(true);
        }

    }

    /// <summary>
    /// The right arrow moves forward like a left swipe, and the left arrow moves back like a right
    /// swipe.
    /// </summary>
    public void rightButton()
    {
        On_SwipeEnd(leftGes);
    }

    public void leftButton ()
    {
        On_SwipeEnd(rightGes);
    }
}
