/*
 * Runs the main menu and theme selection. On start it shows a cached Chartboost interstitial and
 * keeps the screen awake. A first run gets 250000 starting coins. If "CurrentPanel" is 1, it jumps
 * straight to theme selection and sets the key back to 0, so the jump happens once. Choosing an
 * unlocked theme stores it in GLOBAL.selectedTheme and loads GameScene through Loader. A locked
 * theme instead shows the coin total needed to unlock it. The leaderboard button signs the player
 * in first on iPhone.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MenuManager : MonoBehaviour {

	public static MenuManager instance;

	public GameObject mainMenu;
	public GameObject themeSelection;
	public GameObject confirmationPanel;

	public tk2dUIToggleButton soundButton;

	int panelNo;

	void Awake () {
		// Caching in Awake gives the ad the most time to be ready before Start tries to show it.
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}

	// Use this for initialization
	void Start () {
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if(!PlayerPrefs.HasKey(CONSTANT.GAME_MONEY_STRING))
		{
			// Written only when the key is absent, so saved coins are never overwritten.
			PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING,250000);
		}

		// Without the key, panelNo keeps its default 0 and the main menu stays in front.
		if(PlayerPrefs.HasKey("CurrentPanel"))
		{
			panelNo = PlayerPrefs.GetInt ("CurrentPanel");
		}

		if(panelNo==1){
			PlayerPrefs.SetInt ("CurrentPanel", 0);
			OnPlay();
		}
		SetSoundButton ();
		SoundManager.instance.PlayMainSceneSound ();
	}

	const string LeaderboardID = "com.slot.credit";
	
	void SetSoundButton()
	{
		// Sound counts as on unless the saved value exists and is something other than 1.
		if(PlayerPrefs.HasKey("SLOT_GAME_SOUND")){
			if(PlayerPrefs.GetInt("SLOT_GAME_SOUND") == 1){
				soundButton.IsOn = true;
			}else{
				soundButton.IsOn = false;
			}
		}else{
			soundButton.IsOn = true;
		}
	}

	public void OnPlay()
	{
		SoundManager.instance.PlayButtonClickSound ();
		mainMenu.SetActive (false);
		themeSelection.SetActive (true);
		SoundManager.instance.PlayThemeSelectionSceneSound ();
	}

	public void OnBack()
	{
		SoundManager.instance.PlayButtonClickSound ();
		mainMenu.SetActive (true);
		themeSelection.SetActive (false);
		SoundManager.instance.PlayMainSceneSound ();
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
	}

	public void OnTheme1(){
		SelectTheme (1);
	}

	public void OnTheme2(){
		SelectTheme (2);
	}

	public void OnTheme3(){
		SelectTheme (3);
	}

	public void OnTheme4(){
		SelectTheme (4);
	}

	/// <summary>
	/// Theme n is unlocked once UnlockedThemesForSlot reaches n-1. A locked theme shows its price.
	/// </summary>
	void SelectTheme(int theme){
		SoundManager.instance.PlayButtonClickSound ();
		// Theme 1 is never locked, because GetInt returns 0 for a missing key. Theme 3 is locked
		// while the saved unlock count is below 2, and its message uses THEME_PRICES[1].
		if(PlayerPrefs.GetInt(CONSTANT.UNLOCKE_THEME_STRING) < theme-1){
			MessagePopupScript.Instance.DisplayPopupWithMessage ("Reach "+CONSTANT.THEME_PRICES[theme-2]+" coins to unlock this theme");
			return;
		}
		GLOBAL.selectedTheme = theme;
		Loader.instance.LoadLevel ("GameScene");
	}

	void OnSound()
	{
		SoundManager.instance.PlayButtonClickSound ();
		SoundManager.instance.SetSound (soundButton.IsOn);
	}
	public void OnInApp()
	{
		InAppManager.Instance.gameObject.SetActive (true);
	}
	
	public void ShowConfirmationWindow()
	{
		confirmationPanel.SetActive (true);
	}
	
	public void HideConfirmationWindow()
	{
		confirmationPanel.SetActive (false);
	}
	
	public void OnOkButtonClick()
	{
		Application.Quit ();
	}

	/// <summary>
	/// On iPhone a player who is not signed in is authenticated first. Authentication completes
	/// asynchronously, so the leaderboard is shown from its callback.
	/// </summary>
	public void LeaderBoard ()
	{
		Debug.Log("leaderbord");
		// Only iPhone needs sign-in here. Other platforms go straight to ShowLeaderboard.
		if (Application.platform == RuntimePlatform.IPhonePlayer && !Social.localUser.authenticated)
		{
			authenticationUser ();
			return;
		}
		ShowLeaderboard();
	}
	void authenticationUser( )
	{
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On failure nothing is shown and the player must press the button again.
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					Debug.Log ("Authentication successful");
					string userInfo = "Username: " + Social.localUser.userName + 
						"\nUser ID: " + Social.localUser.id + 
							"\nIsUnderage: " + Social.localUser.underage;
					Debug.Log (userInfo);
					Loadleaderboard();
					ShowLeaderboard();

				}
				else
					Debug.Log ("Authentication failed");
			});
		}
	}

	static void Loadleaderboard()
	{

		// Load scores 

				Social.LoadScores(LeaderboardID, (IScore[] success) => {
					ProcessLoadedScores (success);
					
				});

	}

	static void ProcessLoadedScores(IScore[] scores) {



		Debug.Log ("load scores");
		  	
	}
	void ShowLeaderboard()

	{
	// Sets the id on a new leaderboard object before opening the platform's leaderboard screen.
	Social.CreateLeaderboard ().id = LeaderboardID;
	// show leaderboard UI
	Social.ShowLeaderboardUI();
	}
	void ShowAchievements()
	{
	Social.ShowAchievementsUI();

	// show Achievement UI
		
	}
}
