/*
 * Loads the scene at build index 1 in the background after a one-second wait and shows its
 * progress, from 0 to 1, on loadingSlider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour {

	public Slider loadingSlider;
	AsyncOperation async;

	// Use this for initialization
	void Start () {

		loadingSlider.maxValue = 1;
		loadingSlider.value = 0;
		StartCoroutine (loadScene ());
	}
	
	// Update is called once per frame
	void Update () {
		// async stays null until the wait ends; the exception this raises is caught, which leaves
		// the slider at 0.
		try{
			Debug.Log (async.progress);
		loadingSlider.value = async.progress;
		}catch(System.Exception e){
			
		}
	}


		IEnumerator loadScene(){
		yield return new WaitForSeconds (1);
		async =SceneManager.LoadSceneAsync (1);

		while(!async.isDone){
			yield return null;
		}

	
	}




}
