using UnityEngine;

/// <summary>
/// Persistent singleton for the music and the effects, set up in MainMenu. One looping source plays
/// the music of each screen, one plays the effects and one the reels' rolling loop.
/// </summary>
public class SoundManager : MonoBehaviour {
	public static SoundManager instance;
	public AudioSource musicSource;
	public AudioSource effectSource;
	public AudioSource rollingSource;
	public AudioClip mainSceneSound, themeSelectionSceneSound, gamePlaySound, doubleUpSceneSound, bonusGamePlaySound, instructionSceneSound;
	public AudioClip buttonClickSound, flipCardSound, numberOpenSound, stopReelSound, rollingSound;
	public AudioClip[] popupSounds;

	/// <summary>
	/// Same persistent-singleton pattern as InAppManager. Sound is on unless SLOT_GAME_SOUND is
	/// stored with a value other than 1, as MenuManager reads it.
	/// </summary>
	void Awake () {
		if(instance != null)
		{
			Destroy(gameObject);
			return ;
		}
		instance=this;
		DontDestroyOnLoad(instance.gameObject);
		Mute(PlayerPrefs.HasKey("SLOT_GAME_SOUND") && PlayerPrefs.GetInt("SLOT_GAME_SOUND") != 1);
	}

	public void SetSound(bool isOn)
	{
		PlayerPrefs.SetInt("SLOT_GAME_SOUND", isOn ? 1 : 0);
		Mute(!isOn);
	}

	void Mute(bool isMuted)
	{
		musicSource.mute = isMuted;
		effectSource.mute = isMuted;
		rollingSource.mute = isMuted;
	}

	void PlayMusic(AudioClip clip)
	{
		if(musicSource.clip == clip && musicSource.isPlaying)
			return;
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.Play();
	}

	public void PlayMainSceneSound(){ PlayMusic(mainSceneSound); }
	public void PlayThemeSelectionSceneSound(){ PlayMusic(themeSelectionSceneSound); }
	public void PlayGamePlaySound(){ PlayMusic(gamePlaySound); }
	public void PlayDoubleUpSceneSound(){ PlayMusic(doubleUpSceneSound); }
	public void PlayBonusGamePlaySound(){ PlayMusic(bonusGamePlaySound); }
	public void PlayInstructionSceneSound(){ PlayMusic(instructionSceneSound); }

	public void PlayButtonClickSound(){ effectSource.PlayOneShot(buttonClickSound); }
	public void PlayFlipCardSound(){ effectSource.PlayOneShot(flipCardSound); }
	public void PlayNumberOpenSound(){ effectSource.PlayOneShot(numberOpenSound); }
	public void PlayStopReelSound(){ effectSource.PlayOneShot(stopReelSound); }
	public void PlayPopupSound(int popupNo){ effectSource.PlayOneShot(popupSounds[popupNo]); }

	public void PlayRollingSound()
	{
		rollingSource.clip = rollingSound;
		rollingSource.loop = true;
		rollingSource.Play();
	}

	public void StopRollingSound()
	{
		rollingSource.Stop();
	}
}
