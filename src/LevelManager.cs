/*
 * Switches from the menu to a game scene. Load shows the loading screen, LoadScene waits three
 * seconds and then loads asynchronously, and Update afterwards turns off the menu camera.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {

	public Camera mainMenuCamera;
	public GuiScreen loading;
	public GUICtrl ctrl;
	protected bool IsLoaded = false;

	public void Load(string name){

		print ("Load "+name);

		ctrl.HideCurrent ();

		ctrl.Transition ("Level loading");

		// The cast requires loading to be a LevelLoadingScreen.
		if(name == "Championship" && loading != null)
			((LevelLoadingScreen)loading).AnimateChampionship ();
		StartCoroutine (LoadScene (name));
	}

	IEnumerator LoadScene(string name){
		print ("LoadScene "+name);
		yield return new WaitForSeconds (3f);
		AsyncOperation async = Application.LoadLevelAsync (name);
		print ("LoadLevelAsync "+name);
		async.allowSceneActivation = true;

		while (!async.isDone) {
			yield return null;
		}

		IsLoaded = true;

		yield return async;
	}

	void Update(){
		if (IsLoaded && mainMenuCamera.active) {
			mainMenuCamera.gameObject.SetActive (false);
			 // Untagged so that Camera.main stops returning it.
			 mainMenuCamera.tag = "Untagged";
		}
	}
}
