/*
 * Runs the egg-pick bonus round. Four random eggs hold 1 and the rest hold random numbers, and the
 * player taps three eggs to win the product of their numbers. Each tap disables that egg's
 * collider and animates a running formula toward bonusText. The third tap reveals every egg and
 * ends the round through OnBack, which Escape also reaches and which pays the bonus and asks
 * GuiManager for the win pop-up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class EggTouchListener : MonoBehaviour {
	public GameObject[] allEggs;
	public tk2dTextMesh bonusText;
	public GameObject AnimatedText;
	public Sprite ParticleSprite, DisplayedSprite,unlockedSprite;

	int bonusMoney, totalClickedEgg;

	// Use this for initialization
	void Start () {
		GenerateAllEggNo ();
	}
	void OnEnable(){
		totalClickedEgg = 0;
		bonusMoney = 0;
		// The delay lets the numbers land after any Egg.OnEnable that resets GeneratedNo to -1.
		Invoke("GenerateAllEggNo", 0.5f);
		bonusText.text = string.Empty + bonusMoney;
		AnimatedText.SetActive (false);
		AnimatedText.GetComponent<Animator> ().enabled = false;
		foreach (GameObject egg in allEggs) {
			egg.GetComponent<SpriteRenderer> ().sprite = unlockedSprite;
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Taps are ignored once three eggs are picked, while DisplayAllEgg runs.
		if (totalClickedEgg < 3)
			detechTouch ();

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(gameObject.activeSelf){
				OnBack();
			}
		}

	}

	void detechTouch(){
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit) && hit.transform.GetComponent<Egg>() ) {
				SoundManager.instance.PlayNumberOpenSound();
				// Disabling the collider keeps the same egg from being counted twice.
				hit.transform.collider.enabled = false;
				totalClickedEgg++;
				hit.transform.GetComponent<SpriteRenderer>().sprite = ParticleSprite;
				StartCoroutine(TextAnimation(hit.transform.gameObject));
				if(totalClickedEgg==3){
					StartCoroutine(DisplayAllEgg());
				}
			}
		}
	}

	IEnumerator TextAnimation(GameObject touchedEgg){

		int generatedNo = touchedEgg.GetComponent<Egg>().GeneratedNo;
		int tempBonus = bonusMoney;

		AnimatedText.GetComponent<tk2dTextMesh> ().text = bonusMoney == 0 ? generatedNo+"" : bonusMoney+"";
		// The bonus is a running product: picks of 5, 1 and 7 give 5, then 5, then 35, while the
		// floating text reads 5, then 5 * 1, then 5 * 7.
		bonusMoney = bonusMoney == 0 ? generatedNo : generatedNo * bonusMoney;

		if (tempBonus == 0) {
			yield return new WaitForSeconds (0.25f);
			touchedEgg.GetComponent<SpriteRenderer> ().sprite = DisplayedSprite;
			touchedEgg.transform.GetComponent<Egg> ().DisplayEggNumber ();
			displayAnimatedText ();
			StartCoroutine(playTextAnimation());
		} else {
			yield return new WaitForSeconds (0.5f);
			touchedEgg.GetComponent<SpriteRenderer> ().sprite = DisplayedSprite;
			touchedEgg.transform.GetComponent<Egg> ().DisplayEggNumber ();
			AnimatedText.GetComponent<tk2dTextMesh> ().text += " * " + generatedNo;
			displayAnimatedText ();
			StartCoroutine(playTextAnimation());
		}
		AnimatedText.transform.position = touchedEgg.transform.position;
		yield return new WaitForSeconds (1f);
		bonusText.text = string.Empty + bonusMoney;
		AnimatedText.SetActive (false);
		AnimatedText.GetComponent<Animator> ().enabled = false;
	}

	void displayAnimatedText(){
		AnimatedText.SetActive (true);
		AnimatedText.GetComponent<tk2dTextMesh>().color = new Color(255,255,255,1);
	}

	void GenerateAllEggNo(){
		List<int> listTemp = new List<int>();
		// Marks four distinct eggs with 1 by rerolling repeated indices, so allEggs needs at least
		// four entries or this loop never ends.
		for (int i = 0; i < 4 ; i++) {
			int index = UnityEngine.Random.Range(0,allEggs.Length);
			if(listTemp.Contains(index)){
				i--;
				continue;
			}
			listTemp.Add(index);
			allEggs[index].GetComponent<Egg>().GeneratedNo = 1;
		}

		foreach (GameObject egg in allEggs) {
			if(egg.transform.GetComponent<Egg>().GeneratedNo == 1)
				continue;
			// Integer Random.Range excludes its upper bound, so the other eggs get 2 to
			// selectedbet - 1.
			int no = UnityEngine.Random.Range (2,GLOBAL.selectedbet);
			egg.transform.GetComponent<Egg>().GeneratedNo = no;
		}
	}

	IEnumerator DisplayAllEgg(){
		yield return new WaitForSeconds (1.0f);
		foreach (GameObject egg in allEggs) {
			egg.transform.GetComponent<SpriteRenderer>().sprite = DisplayedSprite;
			egg.transform.GetComponent<Egg>().DisplayEggNumber();
		}
		yield return new WaitForSeconds (2f);
		OnBack ();
	}
	public void OnBack(){
		// Stopping coroutines first keeps DisplayAllEgg from calling OnBack a second time after an
		// Escape.
		StopAllCoroutines ();
		GLOBAL.totalCredit += bonusMoney;
		SlotMachine.instance.txttotalCredits.text = string.Empty+ GLOBAL.totalCredit;
		GuiManager.instance.StoreGameMoney ();
		this.gameObject.SetActive(false);
		GuiManager.instance.DisplayTotalWinPopup (bonusMoney);
	}


	/// <summary>
	/// Each step waits 0.01 s, moves the text 5% of the remaining gap toward bonusText and lowers
	/// alpha by 0.01, then starts itself again. The chain keeps going while any gap remains, and
	/// OnBack's StopAllCoroutines or disabling this object ends it.
	/// </summary>
	IEnumerator playTextAnimation(){
		Vector3 toPos = bonusText.transform.position;
		float distance = Vector3.Distance(AnimatedText.transform.position,toPos);
		if (distance > (0f)) {
			yield return new WaitForSeconds(0.01f);
			Vector3 diff = AnimatedText.transform.position - toPos;
			AnimatedText.transform.position -= (diff*0.05f);
			Color c = AnimatedText.GetComponent<tk2dTextMesh>().color;
			c.a -= 0.01f;
			AnimatedText.GetComponent<tk2dTextMesh>().color = c;

			StartCoroutine(playTextAnimation());
		} else {
			print("Else");
		}
	}
}
