/*
 * Grows its object from scale 0.1 to 1 by 0.1 each frame, then shrinks it back and destroys it at
 * 0.1, so it plays one pulse and disappears.
 */
using UnityEngine;

public class FlashBehaviour : MonoBehaviour {


	private Vector3 scale;

	private bool zoomIn;
	private bool zoomOut;
	float time = 0.1f;


	// Use this for initialization
	void Start () {
		scale = this.transform.localScale;
		scale.x = 0.1f;
		scale.y = 0.1f;
		scale.z = 0.1f;
		this.transform.localScale = scale;
		zoomIn = true;
	
	}
	
	// Update is called once per frame
	void Update () {


		if (zoomIn) {
			// Unity's Vector3 != compares approximately, so nine steps of 0.1 land close enough to
			// 1 to stop growing.
			if (this.transform.localScale != new Vector3(1, 1, 1)) {
				scale.x += 0.1f;
				scale.y += 0.1f;
				scale.z += 0.1f;
				this.transform.localScale = scale;
			} else {
				zoomIn = false;
			}
		} else {

			scale.x -= 0.1f;
			scale.y -= 0.1f;
			scale.z -= 0.1f;
			this.transform.localScale = scale;
			if (this.transform.localScale == new Vector3(0.1f, 0.1f, 0.1f)) {
				Destroy (gameObject);
			}
		}

	}

	void scaleUp(){
	}
}
