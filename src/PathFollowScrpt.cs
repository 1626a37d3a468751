/*
 * Moves this object along the Path-tagged children of platform, one waypoint at a time, at speed
 * units per frame. PlatformPooling swaps platform and sets regeneratePoints, and the next Update
 * rebuilds the waypoint list and starts again from index 0. The a and d keys shift every
 * Path-tagged object 5 units sideways, so the mover drifts into the new lane as it follows them.
 */
using UnityEngine;
using System.Collections;

public class PathFollowScrpt : MonoBehaviour {
	public float speed = 0.5f;

	public float rotationSpeed= 0.1f;

	Transform[] pathPoints;

	ArrayList path;

	public GameObject platform;

	int currentIndex=0;
	float startTime;
	Vector3 prevPos;

	public GameObject avatar;

	string currentPosition="Centre";



	public bool regeneratePoints;

	public bool lost=false;

	// Use this for initialization
	void Start () {
		lost = false;
		path = new ArrayList ();
		// Waypoints come in the child order that GetComponentsInChildren returns, so the
		// platform's hierarchy order sets the route.
		pathPoints = platform.GetComponentsInChildren<Transform>();

		foreach (Transform i in pathPoints) {
			if (i.gameObject.tag == "Path") {
				path.Add (i);
			}
		}
			
		startTime =Time.time; 
		prevPos = this.transform.position;
	}


	// Update is called once per frame
	void Update () {
		
		if (regeneratePoints) {
			path.Clear ();
			pathPoints = platform.GetComponentsInChildren<Transform> ();

			foreach (Transform i in pathPoints) {
				if (i.gameObject.tag == "Path") {
					path.Add (i);
				}
			}
			currentIndex = 0;
			startTime = Time.time;
			regeneratePoints = false;

		} else {

			// Past the last waypoint the index stays on it, so the object keeps heading for the
			// final point.
			if (currentIndex > path.Count - 1) {
				currentIndex = path.Count - 1;
			}

			if (!Variables.Lost) {
				this.transform.position = Vector3.MoveTowards (this.transform.position, ((Transform)path [currentIndex]).position, speed);

			}
			// A waypoint counts as reached once the object's z meets or passes it, even if x and y
			// are still off.
			if (this.transform.position.z >= ((Transform)path [currentIndex]).position.z) {
				currentIndex++;
			}
		}


		if (!Variables.Lost) {
			if (Input.GetKeyDown ("d") && currentPosition != "Right") {
				avatar.GetComponent<Animator> ().Play ("Right");
				foreach (GameObject i in GameObject.FindGameObjectsWithTag ("Path")) {
					i.transform.position = new Vector3 (i.transform.position.x + 5, i.transform.position.y, i.transform.position.z);
				}
			

				// The lane moves one step at a time, Centre to Right or Left to Centre, and
				// pressing d while already Right does nothing.
				if (currentPosition == "Centre") {
					currentPosition = "Right";
				} else if (currentPosition == "Left") {
					currentPosition = "Centre";
				}

			}
			if (Input.GetKeyDown ("a") && currentPosition != "Left") {
				avatar.GetComponent<Animator> ().Play ("Left");
				foreach (GameObject i in GameObject.FindGameObjectsWithTag ("Path")) {
					i.transform.position = new Vector3 (i.transform.position.x - 5, i.transform.position.y, i.transform.position.z);
				}
				if (currentPosition == "Centre") {
					currentPosition = "Left";
				} else if (currentPosition == "Right") {
					currentPosition = "Centre";
				}
			}
		}

	}

	void speedDown(){
		speed--;
	}



}
