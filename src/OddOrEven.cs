/*
 * Runs an odd-or-even bonus game. A guess rolls a new number every 0.2 seconds, and after two
 * seconds the last roll is kept and checked half a second later. Each correct guess raises the
 * award. A wrong guess, the twelfth win or Escape ends the game. Ending adds the award to the
 * credits, saves the money and hands control back to the slot machine.
 */
using UnityEngine;
using System.Collections;

public class OddOrEven : MonoBehaviour {

	public tk2dTextMesh displayNo;
	public tk2dTextMesh bonusText;
	int rndNo;
	int clickedButton;
	bool isStop;
	int counter=0;
	int bonusMoney = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable(){
		counter = 0;
		bonusMoney = 0;
		bonusText.text =""+bonusMoney;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeSelf){
			HideOddOrEvenPanel();
		}
	}
	
	public void OnOdd()
	{
		// 1 stands for odd and 0 for even, so it can be compared directly with rndNo % 2.
		clickedButton = 1;
		isStop = false;
		StartCoroutine ("GenrateRandNumber");
		StartCoroutine ("WaitForStop");
	}
	
	public void OnEven()
	{
		clickedButton = 0;
		isStop = false;
		StartCoroutine ("GenrateRandNumber");
		StartCoroutine ("WaitForStop");
	}
	
	IEnumerator GenrateRandNumber()
	{
		yield return new WaitForSeconds(0.2f);
		// The integer overload excludes 99, so rolls run from 0 to 98.
		rndNo = Random.Range (0,99);
		displayNo.text = rndNo.ToString ();
		// Each roll starts the next one until WaitForStop sets isStop. The number on screen at
		// that moment is the one checked.
		if (!isStop) 
		{
			StartCoroutine ("GenrateRandNumber");
		} 
		else 
		{
			yield return new WaitForSeconds(0.5f);
			CheckGeneratedNum();
		}
	}
	
	IEnumerator WaitForStop()
	{
		yield return new WaitForSeconds(2f);
		isStop = true;
	}
	
	void CheckGeneratedNum()
	{
		
		StopCoroutine ("GenrateRandNumber");
		if(rndNo%2 == clickedButton )
		{
			print("You win");
			counter ++;
			// The award replaces the previous one: the first win gives 2000, the third 4000, and
			// the twelfth, which ends the game, 13000.
			bonusMoney = (counter*1000)+(1000);
			bonusText.text =""+bonusMoney;
			if(counter >= 12){
				HideOddOrEvenPanel();
			}
		}else{
			print("Loose...  Game Over!!!!");
			// A loss keeps the award from earlier wins, because bonusMoney is not cleared before
			// crediting.
			HideOddOrEvenPanel();
		}
	}

	public void HideOddOrEvenPanel()
	{
		StopAllCoroutines ();
		GLOBAL.totalCredit +=bonusMoney;
		SlotMachine.instance.txttotalCredits.text =""+GLOBAL.totalCredit ;
		GuiManager.instance.StoreGameMoney ();
		this.gameObject.SetActive (false);
		SlotMachine.instance.IsGameSceneactive = true;
		SlotMachine.instance.PrformSpinOverActions ();
	}
}
