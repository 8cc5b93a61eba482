/*
 * Shows a one-message popup held by a single object that survives scene loads. While it is open in
 * build scene 1, it turns off the slot machine's input through IsGameSceneactive. Hiding it, which
 * only Escape in that scene triggers, turns the input back on.
 */
using UnityEngine;

public class MessagePopupScript : MonoBehaviour {

	public tk2dTextMesh MessageBox;
	static MessagePopupScript instance;
	public static MessagePopupScript Instance {
		get {
			return instance;
		}
	}
	
	void Awake () {
		// Copies made by later scene loads destroy themselves, so Instance always refers to the
		// first popup.
		if(instance != null)
		{
			Destroy(gameObject);
			return ;
		}
		instance=this;
		DontDestroyOnLoad(instance.gameObject);
	}
	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeSelf){
			if(Application.loadedLevel == 1)
			{
				print ("MessagePopup Update");
				HidePopup();
			}
		}
	}
	
	public void DisplayPopupWithMessage(string msg)
	{
		// Other scenes have no SlotMachine, which is why the flag is touched only in scene 1.
		if(Application.loadedLevel == 1){
			SlotMachine.instance.IsGameSceneactive =false;
		}
		this.gameObject.SetActive (true);
		MessageBox.text = msg;
	}
	void HidePopup()
	{
		this.gameObject.SetActive (false);
			if(Application.loadedLevel == 1){
			SlotMachine.instance.IsGameSceneactive =true;
		}
	}
}
