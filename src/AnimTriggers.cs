/*
 * Sets the animator's JumpDown flag to true while this object is inside a collider named
 * JumpTrigger, and back to false when it leaves.
 */
using UnityEngine;

public class AnimTriggers : MonoBehaviour {

	Animator animator;

	void Start () {
		animator = gameObject.GetComponent<Animator>();
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "JumpTrigger") {
			animator.SetBool("JumpDown", true);
		}
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.name == "JumpTrigger") {
			animator.SetBool("JumpDown", false);
		}
	}
}
