using UnityEngine;

public class ClearPrefs : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Wipes all saved data, including coins, unlocks, high score and selected character.
        PlayerPrefs.DeleteAll();  
    }
}
