/*
 * Registers itself in Variables.audioManager, plays the game's clips and songs, and maps the
 * volume sliders onto the mixer parameters masterVol, musicVol and sfxVol. Any level below
 * minVolume is forced to -80 so it is silent. When the whole mix becomes silent, audioGroup is
 * switched off and the on/off buttons are swapped, and raising a level again switches them back.
 * Slider values are saved under volMaster, volMusic and volSfx, loaded into the sliders in Start
 * and written back only by SaveSliderPosition.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour {

	public AudioMixer mixer;
	public AudioSource clip_true;
	public AudioSource clip_false;
	public AudioSource song_main;
	public AudioSource song_gameStage;
	public AudioSource clip_time_tick;

	public GameObject audioGroup;

	public GameObject buttonOn;
	public GameObject buttonOff;

	public Slider volMasterSlider;
	public Slider volMusicSlider;
	public Slider volSfxSlider;

	public AudioMixerSnapshot introSS;
	public AudioMixerSnapshot gameplaySS;
	public float transitionTime = 3f;

	/// <summary>
	/// Mixer level in dB: -29 still counts as audible, and anything lower is treated as off.
	/// </summary>
	private float minVolume = -29f;

	/// <summary>
	/// Defaults are written only when the "field_size" key is absent; they set all three saved
	/// levels to 0.
	/// </summary>
	void Awake(){
		//Get saved values from PlayerPrefs
		if(!PlayerPrefs.HasKey("field_size")) //So if we don't have any added prefs, we can use Variables to set voice volume to 0 - max
			SetDefaultVolume();

		Variables.audioManager = this;
	}
		
	void Start(){
		//Set saved volume from PlayerPrefs
		SetSliderPosition();
	}

	#region PLAY METHODS
	public void PlaySoundTrue(){
		clip_true.Play ();
	}

	public void PlaySoundFalse(){
		clip_false.Play ();
	}

	public void PlayMainSong(){
		song_main.Play ();
		// The mixer blends to the intro snapshot over transitionTime seconds (3 by default) while
		// the song starts.
		introSS.TransitionTo (transitionTime);
	}

	public void PlayGameSong(){
		song_gameStage.Play ();
		gameplaySS.TransitionTo (transitionTime);
	}

	public void PlayTimerTick(){
		clip_time_tick.Play ();
	}
	#endregion

	public void SetMasterVolume(float value){
		mixer.SetFloat ("masterVol", value);

		// Example: master at -35 is below -29, so it becomes -80 and everything switches off; at
		// -20 the level is kept and the other channels are checked.
		if (value < minVolume) { //if value < down than 29, meanless to listen >> make it quiet
			mixer.SetFloat ("masterVol", -80);
			DisableAll(); //set the other elements inactive
		} else {
			//anyway this is an optional - no need to do some action
			float sfx, music;
			mixer.GetFloat ("sfxVol", out sfx);
			mixer.GetFloat ("musicVol", out music);
			// The group comes back only if sfx or music is above the threshold; if both sit at
			// -80, raising master leaves it off.
			if (sfx > minVolume || music > minVolume) { //check if SFX or Music still set quiet enough
				if(audioGroup.activeSelf == false){ //if one of this values in !quiet then do active stuff
					EnableAll();
				}
			}
		}
	}

	public void SetMusicVolume(float value){

		//Set volume
		mixer.SetFloat ("musicVol", value);

		//Set button image
		float mainVol;
		if (value < minVolume) { //if value < down than 29, meanless to listen >> make it quiet
			mixer.SetFloat ("musicVol", -80);

			//if another volume is already quiet, so we lister nothing anymore.
			mixer.GetFloat ("sfxVol", out mainVol);
			// mainVol holds the sfx level here, so muting music switches everything off only when
			// sfx is already below the threshold too.
			if (mainVol < minVolume) { //if value < down than 29, meanless to listen >> make it quiet		
				DisableAll();
			}
		} else {
			mixer.GetFloat ("masterVol", out mainVol);
			//anyway this is an optional - no need to do some action
			if (audioGroup.activeSelf == false && mainVol > minVolume) { //if one of this values in !quiet then do active stuff
				EnableAll();
			}
		}
	}
		
	public void SetSfxVolume(float value){

		//Set volume
		mixer.SetFloat ("sfxVol", value);

		float mainVol;
		if (value < minVolume) { //if value < down than 29, meanless to listen >> make it quiet
			mixer.SetFloat ("sfxVol", -80);

			//if another volume is already quiet, so we lister nothing anymore.
			mixer.GetFloat ("musicVol", out mainVol);
			if (mainVol < minVolume) { //if value < down than 29, meanless to listen >> make it quiet		
				DisableAll();
			}
		} else {
			mixer.GetFloat ("masterVol", out mainVol);
			if (audioGroup.activeSelf == false && mainVol > minVolume) { //if one of this values in !quiet then do active stuff
				EnableAll();
			}
		}
	}

	/// <summary>
	/// Changes only objects, not mixer values; buttonOn is shown and buttonOff hidden, and
	/// EnableAll does the reverse, so exactly one of the two is visible.
	/// </summary>
	public void DisableAll(){ //wich mean mixer.SetFloat ("masterVolume", -80);
		audioGroup.SetActive (false);

		buttonOff.SetActive(false);
		buttonOn.SetActive(true);
	}

	public void EnableAll(){ //wich mean mixer.SetFloat ("masterVolume", this or any other value >= -29);
		audioGroup.SetActive (true);

		buttonOn.SetActive(false);
		buttonOff.SetActive(true);
	}

	#region LOADING && SETTING VOLUME SLIDERS STATE
	public void SetDefaultVolume(){
		PlayerPrefs.SetFloat ("volMaster", 0);
		PlayerPrefs.SetFloat ("volMusic", 0);
		PlayerPrefs.SetFloat ("volSfx", 0);
	}

	/// <summary>
	/// Restores only master; music and sfx keep whatever the mixer currently holds.
	/// </summary>
	public void SetLastSavedVolume(){
		mixer.SetFloat ("masterVol", PlayerPrefs.GetFloat ("volMaster"));
	}

	public void SetSliderPosition(){
		volMasterSlider.value = PlayerPrefs.GetFloat ("volMaster");
		volMusicSlider.value = PlayerPrefs.GetFloat ("volMusic");
		volSfxSlider.value = PlayerPrefs.GetFloat ("volSfx");
	}

	/// <summary>
	/// The volume setters never write prefs, so slider changes persist only once this runs.
	/// </summary>
	public void SaveSliderPosition(){
		PlayerPrefs.SetFloat ("volMaster", volMasterSlider.value);
		PlayerPrefs.SetFloat ("volMusic", volMusicSlider.value);
		PlayerPrefs.SetFloat ("volSfx", volSfxSlider.value);
	}
	#endregion
}
