/*
 * Runs the double-up card round on the current slot win. Enabling it takes the win out of credit
 * and deals a card, and each guess flips a random card. A right guess multiplies the stake and
 * deals again, while a wrong one zeroes it. Ending the round by a loss, Escape or
 * GuiManager.OnTakeWin goes through HideDoubleUpPanel, then a pop-up, then DisplayGameScene, which
 * returns totalWin to credit and calls SlotMachine.CheckForNextSpin.
 */
using UnityEngine;
using System.Collections;

public class CardManager : MonoBehaviour {

	public GameObject cardPrefeb;
	public GameObject topCollider;
	public tk2dTextMesh txtWin;
	public Vector3 initPos,toPos;
	public Sprite[] allCards;
	public Transform generatedCardParent;
	public GameObject winPopUp;

	int randomNo,buttonNo;
	bool isRight;
	float totalWin;

	GameObject currentCard;
	// Use this for initialization
	void OnEnable () {
		SoundManager.instance.PlayDoubleUpSceneSound ();
		totalWin = GLOBAL.CurrentWin;
		// The stake comes back only through DisplayGameScene. With CurrentWin 200 and credit 1000,
		// credit drops to 800 here, becomes 1200 if a doubled 400 is taken, and stays 800 after a
		// loss.
		GLOBAL.totalCredit -= (int)GLOBAL.CurrentWin;

		ShowScore ();

		isRight = false;
		topCollider.SetActive (true);
		buttonNo = 0;
		currentCard = null;
		CreateNewCard ();
		SlotMachine.instance.isDoubleUpActivated = true;
	}

	void ShowScore(){
		txtWin.text = string.Empty + totalWin;
	}

	void OnDisable(){
		for (int i = generatedCardParent.childCount-1; i >= 0; i--) {
			Destroy(generatedCardParent.GetChild(i).gameObject);
		}
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(gameObject.activeSelf){
				HideDoubleUpPanel();
			}
		}
	}
	
	/// <summary>
	/// The old card at the centre slides to toPos at half size, and the new one grows to full size
	/// on its way from initPos. This works because MoveCardAnimation picks the target scale by
	/// whether the card starts at initPos.
	/// </summary>
	void CreateNewCard(){
		if (currentCard) {
			StartCoroutine(MoveCardAnimation(currentCard.transform, toPos));
		}
		currentCard = (GameObject)Instantiate (cardPrefeb, initPos, Quaternion.identity);
		currentCard.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		currentCard.transform.parent = generatedCardParent;
		StartCoroutine(MoveCardAnimation(currentCard.transform, new Vector3(0,0,initPos.z)));
	}

	void checkForWinDouble(){
		topCollider.SetActive(true);
		randomNo = UnityEngine.Random.Range (0, 4);
		// The result is settled before the flip shows the card; FlipCard reads isRight only when
		// the flip ends.
		StartCoroutine (FlipCard (currentCard.transform, new Vector3 (0, 1, 1)));
		// randomNo also picks the revealed sprite, so allCards needs four entries. Black (0) wins
		// on even cards and red (1) on odd ones; for example, 3 with red gives 3 % 2 = 1, a win.
		if (randomNo % 2 == buttonNo) {
			totalWin *= 2.0f;
			ShowScore ();
			isRight = true;
		} else {
			isRight = false;
		}
	}

	void checkForWinQuadruple(){
		topCollider.SetActive(true);
		randomNo = UnityEngine.Random.Range (0, 4);
		StartCoroutine (FlipCard (currentCard.transform, new Vector3 (0, 1, 1)));
		// Only an exact match pays here, with Black1, Red1, Black2 and Red2 setting 0, 1, 2 and 3.
		if (randomNo == buttonNo) {
			totalWin *= 4.0f;
			ShowScore ();
			isRight = true;
		} else {
			isRight = false;
		}
		print ("TotalWin=" + totalWin);
	}

	public void OnBlackButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		buttonNo = 0;
		checkForWinDouble ();
	}

	public void OnRedButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		buttonNo = 1;
		checkForWinDouble ();
	}

	public void OnBlack1ButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		buttonNo = 0;
		checkForWinQuadruple ();
	}

	public void OnBlack2ButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		buttonNo = 2;
		checkForWinQuadruple ();
	}

	public void OnRed1ButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		buttonNo = 1;
		checkForWinQuadruple ();
	}

	public void OnRed2ButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		buttonNo = 3;
		checkForWinQuadruple ();
	}

	/// <summary>
	/// The first pass squeezes x to 0, swaps in allCards[randomNo] and starts a second pass back to
	/// full width. Only that second pass acts on isRight: it deals a new card on a win, or waits 2
	/// s, zeroes totalWin and ends the round on a loss.
	/// </summary>
	IEnumerator FlipCard(Transform targetTransform, Vector3 toScale){
		SoundManager.instance.PlayFlipCardSound ();
		float myTime = 0.2f;
		float i = 0.0f;
		float rate = 1.0f / myTime;
		Vector3 fromScale = targetTransform.localScale;
		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			targetTransform.localScale = Vector3.Lerp(fromScale,toScale,i);
			yield return 0;
		}

		if(toScale.x == 0){
			targetTransform.GetComponent<SpriteRenderer>().sprite = allCards[randomNo];
			StartCoroutine(FlipCard(targetTransform, new Vector3(1,1,1)));
		}
		else if(isRight){
			CreateNewCard();
		}else{
			yield return new WaitForSeconds(2f);
			totalWin = 0;
			HideDoubleUpPanel();
		}
	}


	public IEnumerator MoveCardAnimation(Transform targetTransform, Vector3 toPos){
		float myTime = 0.7f;
		float i = 0.0f;
		float rate = 1.0f / myTime;
		Vector3 fromPos = targetTransform.position;
		Vector3 fromScale = targetTransform.localScale;
		Vector3 toScale;
		if(fromPos == initPos){
			toScale = new Vector3(1f,1f,1f);
		}else{
			toScale = new Vector3(0.5f,0.5f,0.5f);
		}
		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			targetTransform.position = Vector3.Lerp(fromPos,toPos,i);
			targetTransform.localScale = Vector3.Lerp(fromScale,toScale,i);
			yield return 0;
		}
		topCollider.SetActive(false);
	}

	public void HideDoubleUpPanel(){
		winPopUp.SetActive (true);
		string message;
		// The loss text quotes GLOBAL.CurrentWin because totalWin is already 0 by then.
		if (totalWin > 0) {
			message = "Congratulations!!!\n You Win " + totalWin + " Extra Credits";
		}else{
			message = "Sorry!!!\n You Loose your initial " + GLOBAL.CurrentWin + " Credits";
		}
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

		DisplayGameScene ();
	}
	void DisplayGameScene(){
		SoundManager.instance.PlayGamePlaySound ();
		// The cast truncates totalWin, and the setter also saves credit and may unlock a theme.
		// Disabling this object then runs OnDisable, which destroys every dealt card.
		GLOBAL.totalCredit += (int)totalWin;
		SlotMachine.instance.txttotalCredits.text = string.Empty+ GLOBAL.totalCredit;
		SlotMachine.instance.txtTotalWin.text = totalWin + string.Empty;
		this.gameObject.SetActive (false);
		SlotMachine.instance.IsGameSceneactive = true;
		SlotMachine.instance.CheckForNextSpin();
	}
}
