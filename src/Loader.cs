/*
 * Plays a transition on two animated panels and loads a scene behind it. LoadLevel marks that a
 * load is under way. It then sets each panel's "State" parameter to 1, waits half a second, and
 * loads the named scene asynchronously until the load is done.
 */
using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour {


	public static Loader instance;
	public GameObject sceneLeft;
	public GameObject sceneRight;
	/// <summary>
	/// Both panels start with State 0 each time this object starts.
	/// </summary>
	void Start () {
		instance = this;
		sceneLeft.GetComponent<Animator>().SetInteger ("State", 0);
		sceneRight.GetComponent<Animator>().SetInteger ("State", 0);
	}
	
	public void LoadLevel (string levelName) {
		GLOBAL.isSceneLoading = true;
		// The coroutine is started by name, so StopCoroutine("DynamicLoader") could cancel it.
		StartCoroutine("DynamicLoader", levelName);
	}
	
	IEnumerator DynamicLoader(string level){

		sceneLeft.GetComponent<Animator>().SetInteger ("State", 1);
		sceneRight.GetComponent<Animator>().SetInteger ("State", 1);
		// The short wait gives the State 1 animation time to start before loading begins.
		yield return new WaitForSeconds(.5f);
		AsyncOperation async = Application.LoadLevelAsync (level);
		while (!async.isDone) {
			yield return 0;
		}
		
		Application.LoadLevel (level);
		
	}
	
	IEnumerator DisplayScene(){
		yield return new WaitForSeconds(2f);
		sceneLeft.GetComponent<Animator> ().SetInteger ("State", 2);
		sceneRight.GetComponent<Animator> ().SetInteger ("State", 2);
		sceneLeft.GetComponent<Animator> ().SetInteger ("State", 0);
		sceneRight.GetComponent<Animator> ().SetInteger ("State", 0);
	}
}
