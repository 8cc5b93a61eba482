/*
 * Holds the bet controls on the game screen. The line count cycles between 1 and 20, and the bet
 * index cycles between 0 and 4. The bet amount is read from CONSTANT.betList for the current
 * theme. Each change updates the line, bet and total bet texts. The auto spin menu sets how many
 * spins to run, shows the stop button and starts the first spin.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {

	public tk2dTextMesh lineText;
	public tk2dTextMesh betText;
	public tk2dTextMesh totalBetText;
	static MenuController instance;
	public static MenuController Instance{
		get{
			return instance;
		}
	}
	public GameObject AutoSpinMenu;
	public List<GameObject> menuButtons;
	public GameObject StopBtn;

	void Awake () {
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// selectedTheme counts from 1, hence the minus one. Theme 2 with index 3 reads
		// betList[1][3].
		GLOBAL.selectedbet = CONSTANT.betList [GLOBAL.selectedTheme - 1][GLOBAL.selectedbetIndex];
		// Each entry to the game scene resets to 10 lines, while the bet index carries over from
		// earlier play.
		GLOBAL.selectedLine = 10;
		DisplayBet ();
		SoundManager.instance.PlayGamePlaySound ();
	}

	public void OnLineIncrease()
	{
		SoundManager.instance.PlayButtonClickSound();
		// Wraps around: pressing increase at 20 lines goes to 1, and OnLineDecrease at 1 goes to
		// 20.
		if(GLOBAL.selectedLine < 20){
			GLOBAL.selectedLine++;
		}else{
			GLOBAL.selectedLine = 1;
		}
		DisplayBet ();
	}

	public void OnLineDecrease()
	{
		SoundManager.instance.PlayButtonClickSound();
		if(GLOBAL.selectedLine > 1){
			GLOBAL.selectedLine--;
		}else{
			GLOBAL.selectedLine = 20;
		}
		DisplayBet ();
	}

	public void OnBetIncrease()
	{
		SoundManager.instance.PlayButtonClickSound();
		// The bet index wraps from 4 back to 0, so each theme's bet list needs at least five
		// entries.
		if(GLOBAL.selectedbetIndex < 4){
			GLOBAL.selectedbetIndex++;
		}else{
			GLOBAL.selectedbetIndex = 0;
		}	
		GLOBAL.selectedbet = CONSTANT.betList [GLOBAL.selectedTheme - 1][GLOBAL.selectedbetIndex];
		DisplayBet ();
	}

	public void OnBetDecrease()
	{
		SoundManager.instance.PlayButtonClickSound();
		if(GLOBAL.selectedbetIndex > 0){
			GLOBAL.selectedbetIndex--;
		}else{
			GLOBAL.selectedbetIndex = 4;
		}
		GLOBAL.selectedbet = CONSTANT.betList [GLOBAL.selectedTheme - 1][GLOBAL.selectedbetIndex];
		DisplayBet ();
	}

	void DisplayBet(){
		lineText.text =""+GLOBAL.selectedLine;
		betText.text =""+GLOBAL.selectedbet;
		// Total stake is bet times lines. A bet of 50 on 10 lines shows 500.
		totalBetText.text =""+(GLOBAL.selectedbet*GLOBAL.selectedLine);
	}

	public void OnAutoSpin(){
		SoundManager.instance.PlayButtonClickSound ();
		if (AutoSpinMenu.activeSelf)  {
			AutoSpinMenu.SetActive (false);
		} else {
			AutoSpinMenu.SetActive (true);
		}
	}

	public void onAutoSpin5(){
		GLOBAL.autoSpin = 5;
		startAutoSpin ();
	}

	public void onAutoSpin10(){
		GLOBAL.autoSpin = 10;
		startAutoSpin ();
	}

	public void onAutoSpin20(){
		GLOBAL.autoSpin = 20;
		startAutoSpin ();
	}
	
	public void onAutoSpin30(){
		GLOBAL.autoSpin = 30;
		startAutoSpin ();
	}
	
	public void onAutoSpin50(){
		GLOBAL.autoSpin = 50;
		startAutoSpin ();
	}

	/// <summary>
	/// Sets the spin count first, then closes the menu and starts the first spin. SlotMachine
	/// handles the remaining spins through GLOBAL.autoSpin.
	/// </summary>
	void startAutoSpin(){
		AutoSpinMenu.SetActive (false);
		StopBtn.SetActive (true);
		SlotMachine.instance.SpinSlotMachine ();
	}

}
