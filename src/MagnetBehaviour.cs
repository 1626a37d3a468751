using UnityEngine;

public class MagnetBehaviour : MonoBehaviour {
	/// <summary>
	/// Turns one degree about the y axis every frame.
	/// </summary>
	float rot = 1;
	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
		this.transform.Rotate (0, rot, 0);
	}
}
