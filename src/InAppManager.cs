/*
 * Shows a coin purchase panel held by a single object that survives scene loads. Each purchase
 * button shows a "Loading..." message and asks IAPComboUI for product 0, 1 or 2. Closing the
 * panel, by Back, Escape or a reported purchase, can resume a pending auto spin in scene 1.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour {
	public GameObject InternetConnPopup;
	public GameObject IapPurchased;
	static InAppManager instance;
	public static InAppManager Instance {
		get {
			return instance;
		}
	}

	void Awake () {
		// A later copy, for example one made when the scene loads again, destroys itself so that
		// Instance keeps pointing at the first object.
		if(instance != null)
		{
			Destroy(gameObject);
			return ;
		}
		instance=this;
		DontDestroyOnLoad(instance.gameObject);
		InternetConnPopup.SetActive(false);
	}
	
	void OnEnable(){
		InternetConnPopup.SetActive(false);
		IapPurchased.SetActive(false);
	}
	
	void OnDisable(){

	}
	
	/// <summary>
	/// The panel starts hidden. Callers such as MenuManager.OnInApp turn the object on to show it.
	/// </summary>
	void Start () {
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeSelf){
			// Escape is handled only in build scene 1. There it closes the panel and gives input
			// back to the slot machine.
			if(Application.loadedLevel == 1)
			{
				print ("InAppManager Update");
				OnBack();
				SlotMachine.instance.IsGameSceneactive=true;
			}
		}
	}
	
	public void Purchase25000Coins()
	{
		print ("Purchase25000Coins");
		ShowConnectionPopupWithMessage ("Loading...");
		IAPComboUI.purchaseProductWithId(0);
	}
	
	public void Purchase75000Coins()
	{
		print ("Purchase75000Coins");
		ShowConnectionPopupWithMessage ("Loading...");
		IAPComboUI.purchaseProductWithId(1);
	}
	
	public void Purchase150000Coins()
	{
		print ("Purchase150000Coins");
		ShowConnectionPopupWithMessage ("Loading...");
		IAPComboUI.purchaseProductWithId(2);
	}

	public void OnBack()
	{
		// Zeroing autoSpin before hiding means leaving by Back never restarts spinning. After a
		// purchase, hideInappPanel is called without this reset.
		GLOBAL.autoSpin = 0;
		hideInappPanel ();
	}
	
	public void moneyPurchasedSuccessfully()
	{
		IapPurchased.SetActive (true);
		hideInappPanel ();
	}

	public void hideInappPanel()
	{
		this.gameObject.SetActive(false);
		// A purchase made while auto spins remain resumes spinning straight away.
		if(Application.loadedLevel == 1 && GLOBAL.autoSpin >0){
			SlotMachine.instance.SpinSlotMachine();
		}
	}
	
	public void ShowConnectionPopupWithMessage(string msg)
	{
		InternetConnPopup.SetActive (true);
		InternetConnPopup.transform.GetChild (0).GetComponent<tk2dTextMesh>().text =msg;
	}
}
