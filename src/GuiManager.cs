/*
 * Scene UI glue for the slot game. It loads saved credit on Awake, opens the double-up panel,
 * shows the bonus win pop-up, resumes the slot machine afterwards and returns to the main menu.
 * instance is assigned in Start, so other scripts can use it only after that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class GuiManager : MonoBehaviour {
	public static GuiManager instance;

	private static string LeaderboardID = "com.slot.credit";
	public GameObject gamePanel, doubleUpPanel, doubleUpButton;
	public Transform highScoreListAnchor;
	public tk2dUIScrollableArea scrollArea;
	public GameObject lineButton;
	public GameObject winPopUp;

	List<GameObject> listClone = new List<GameObject>();
	void Awake() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// On a first run this seeds 4000000 credits, and assigning through GLOBAL.totalCredit at
		// once raises the stored unlocked-theme count from 0 to 1.
		getScoreFromPlayerPrefs ();
	}

	void Start(){
		instance = this;
	}

	public void DisplayTotalWinPopup(int win){
		winPopUp.SetActive (true);
		string message = "Congratulations!!!\n You Win " + win + " Extra Credits";
		winPopUp.transform.FindChild("txtMessage").GetComponent<tk2dTextMesh> ().text = message;
		StartCoroutine (PlayPopUpAnimation (winPopUp.transform));
	}
	
	public IEnumerator PlayPopUpAnimation(Transform targetTransform){
		targetTransform.gameObject.SetActive (true);
		targetTransform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		float myTime = 0.25f;
		float i = 0.0f;
		float rate = 1.0f / myTime;
		Vector3 fromScale = targetTransform.localScale;
		Vector3 toScale = new Vector3(1.2f,1.2f,1.2f);
		while (i < 1.0f) {
			if(!targetTransform)
				break;
			i += rate * Time.deltaTime;
			targetTransform.localScale = Vector3.Lerp(fromScale,toScale,i);
			yield return 0;
		}
		
		yield return new WaitForSeconds (3.0f);
		targetTransform.gameObject.SetActive (false);

		// After the pop-up, control passes back to the slot machine through PrformSpinOverActions.
		SlotMachine.instance.IsGameSceneactive = true;
		SlotMachine.instance.PrformSpinOverActions();

	}

	public void OnShowDoubleUpGamePlay(){
		SoundManager.instance.PlayButtonClickSound ();
		// Activating doubleUpPanel runs CardManager.OnEnable, which takes the win out of credit.
		doubleUpPanel.SetActive (true);
		doubleUpButton.SetActive (false);
		SlotMachine.instance.IsGameSceneactive = false;
		SlotMachine.instance.StopAllCoroutines();
	}

	public void OnTakeWin(){
		SoundManager.instance.PlayButtonClickSound ();
		doubleUpPanel.GetComponent<CardManager> ().HideDoubleUpPanel ();
	}

	public void OnBack(){
		SoundManager.instance.PlayButtonClickSound ();
		GLOBAL.autoSpin = 0;
		GLOBAL.freeSpin = 0;
		PlayerPrefs.SetInt("CurrentPanel",1);
		// GLOBAL is static and survives the scene load, so pending spins are cleared here.
		Application.LoadLevel("MainMenu");
	}

	public void OnLineButton(){
		print ("Clicked!!!");
	}

	public void onLine(){
		Vector3 pos = highScoreListAnchor.position;
		// Each call starts again at the anchor and adds ten more buttons one unit apart, plus
		// 0.232 of scroll length per button; listClone is never cleared.
		for (int i = 0; i < 10; i++) {
			listClone.Add((GameObject)Instantiate(lineButton, pos ,Quaternion.identity));
			listClone[listClone.Count-1].transform.parent = highScoreListAnchor;
			scrollArea.ContentLength +=  0.232f;
			pos.y -= 1;
		}
	}

	void getScoreFromPlayerPrefs(){
		if (!PlayerPrefs.HasKey (CONSTANT.GAME_MONEY_STRING)) {
			PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING,4000000);
		}
		GLOBAL.totalCredit = PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING);
	}
	public void StoreGameMoney(){
		PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING,(int)GLOBAL.totalCredit);
	}

	
}
