using UnityEngine;

public class ParentMovement : MonoBehaviour {

	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves speed units along local z every frame, so pace depends on frame rate.
		transform.Translate (0, 0, speed);	
	}
}
