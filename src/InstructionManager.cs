/*
 * Walks the player through a series of instruction screens with Next and Previous buttons. Each
 * opening resets to the first screen and reloads the artwork from the selected theme's folder.
 * Escape goes back one screen, or closes the panel on the first. Closing gives input back to the
 * slot machine and restarts the gameplay sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstructionManager : MonoBehaviour {


	public static InstructionManager instance;

	public GameObject[] instScreens;
	public GameObject nxtButton;
	public GameObject prevButton;
	public SpriteRenderer BG;
	public SpriteRenderer lable;
	public List<SpriteRenderer> InstructionSpriteList = new List<SpriteRenderer>();
	public tk2dSprite insBG;
	/// <summary>
	/// currentScreenNo is the screen shown. oldScreenNo is the one DisplayScreens must hide when
	/// switching.
	/// </summary>
	int currentScreenNo;
	int oldScreenNo;
	/// <summary>
	/// Filled by ChangeInstructionAccordingToTheme. DisplayScreens uses it to load label sprites,
	/// so it must be set before any screen change.
	/// </summary>
	string imgPath;
	
	public void ChangeInstructionAccordingToTheme()
	{
		imgPath = "Theme"+GLOBAL.selectedTheme+"/Instructions/";
		// Replaces each sprite with the resource of the same name under
		// Resources/Theme{selectedTheme}/Instructions/. With theme 2 and a sprite named "page1",
		// the path is "Theme2/Instructions/page1".
		Texture tex = Resources.Load(imgPath+""+BG.sprite.name, typeof(Texture)) as Texture;
		insBG.GetComponent<tk2dSpriteFromTexture>().texture =tex;

		imgPath = "Theme"+GLOBAL.selectedTheme+"/Instructions/";
		foreach(SpriteRenderer sp in InstructionSpriteList)
		{
			Sprite sprite = Resources.Load(imgPath+""+sp.sprite.name, typeof(Sprite)) as Sprite;
			sp.sprite=sprite;
		}
	}

	void OnEnable()
	{
		currentScreenNo =0;
		oldScreenNo=0;
		instScreens [0].SetActive (true);
		nxtButton.SetActive (true);
		prevButton.SetActive (false);
		ChangeInstructionAccordingToTheme ();
	}
	// Use this for initialization
	void Start () {
		// instance is set in Start, not Awake, so other scripts can reach it only after this
		// object has run its first frame.
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeSelf){
			if(currentScreenNo <=0 ){
				OnClose();
			}else{
				OnPrevoius();
			}
		}
	}

	public void OnClose()
	{
		SoundManager.instance.PlayButtonClickSound ();
		instScreens [currentScreenNo].SetActive (false);
		this.gameObject.SetActive(false);
		SlotMachine.instance.IsGameSceneactive=true;
		SoundManager.instance.PlayGamePlaySound ();
	}

	public void OnNext()
	{
		oldScreenNo = currentScreenNo;
		currentScreenNo ++;
		DisplayScreens ();
	}
	
	
	public void OnPrevoius()
	{
		oldScreenNo = currentScreenNo;
		currentScreenNo --;
		DisplayScreens ();
	}
	public void DisplayScreens()
	{
		SoundManager.instance.PlayButtonClickSound ();
		if(currentScreenNo == 0 ){
			prevButton.SetActive(false);
		}else{
			prevButton.SetActive(true);
		}
		
		// On the last screen the Next button is hidden and the label switches to the
		// "ways_to_win_lable" sprite. Every other screen uses the "instruction" label.
		if(currentScreenNo == instScreens.Length-1 ){
			nxtButton.SetActive(false);
			lable.sprite = Resources.Load(imgPath+"ways_to_win_lable", typeof(Sprite)) as Sprite;
		}else{
			lable.sprite = Resources.Load(imgPath+"instruction", typeof(Sprite)) as Sprite;
			nxtButton.SetActive(true);
		}
		instScreens [oldScreenNo].SetActive (false);
		instScreens [currentScreenNo].SetActive (true);
	}

}
