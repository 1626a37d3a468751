using UnityEngine;

public class QuadBehaviour : MonoBehaviour {

	float rot = 0.5f;


	// Use this for initialization
	void Start () {
	// Integer Random.Range excludes 3, so rot is one of -1.5, -0.5, 0.5, 1.5 or 2.5.
	rot =	Random.Range(-2, 3)+0.5f;	
	}
	
	// Update is called once per frame
	void Update () {

		transform.Rotate (0, 0, rot);
		}
}
