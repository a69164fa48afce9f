/*
 * Game-over popup for a lost level. On enable it tints the camera, decides whether lives or time
 * ran out and shows the level number. If ads are available, it offers one rewarded ad button after
 * adsDelay seconds: time when the clock ran out and the time bonus is unused, otherwise lives if
 * that bonus is unused. Disabling it restores the camera colour, and Retry replays the level.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameOverChaptersDialogue : MonoBehaviour {

	[SerializeField]
	private Text _levelText;

	[SerializeField]
	private GameObject adsSecButton;
	[SerializeField]
	private GameObject adsMistakeButton;

	[SerializeField]
	private Text _reasonText;

	private float adsDelay = 0.5f;

	private string _txtNoTime = "Out of time";
	private string _txtNoMistakes = "Out of lives";
	private string _txtLevel = "Level ";

	public void Retry(){
		Variables.gManager.GameButsSwitch (active: true);
		this.gameObject.SetActive (false);
		Variables.levSetup.ReplayLevel ();
		Variables.gManager.GameStart ();
	}

	void OnEnable(){
		//blurCam
		if (MainCameraScript.mainCamera != null) {
			MainCameraScript.SetCamColor (true);
		}

		//if lose for some reason
		CheckReason ();

		//FillSomeText
		FillLevel ();

		//i dont need such a check here, but to be sure, im leave it)
		DisableAds();

		if (CheckAdsAvail ()) {//availability of unityAds
			// The choice compares the reason text that CheckReason set just above, so those
			// strings and this call order must stay in step.
			if (_reasonText.text == _txtNoTime && Variables.levSetup != null &&
				Variables.levSetup.levels [Variables.mainLevel].hasBonusTime == false) {//check if we havent used this bonus before
					// Invoke finds the method by name after 0.5 s, so renaming EnableAdsSec makes
					// the button never appear.
					Invoke ("EnableAdsSec", adsDelay);
			} else if (Variables.levSetup != null &&
				Variables.levSetup.levels [Variables.mainLevel].hasBonusLife == false) {//check if we havent used this bonus before
					Invoke ("EnableAdsMistakes", adsDelay);
			}
		}
	}

	public void DisableAds(){
		adsSecButton.SetActive(false);
		adsMistakeButton.SetActive (false);
	}

	void OnDisable(){
		CancelInvoke ();
        //return camColor back
        if (MainCameraScript.mainCamera != null) {
            MainCameraScript.SetCamColor(false); //returns camColor back
        }
    }

	#region LoseReason
	private void CheckReason(){
		//if level lose for some reason, it could be wrong answers or lack of time
		//LEvel mistakes cleaned only when start of new level >> so it works here
		if (Variables.levelMistakes != null && Variables.levelMistakes [Variables.mainLevel] - Variables.answersWrong <= 0) {
			_reasonText.text = _txtNoMistakes; //out of lives
		} else {//means sec is over
			_reasonText.text = _txtNoTime; //out of time
		}
	}

	private void FillLevel(){
		_levelText.text = _txtLevel + (Variables.mainLevel + 1);
	}
	#endregion

	#region BonusOff
	//check for advertisment (wheather it available)
	private bool CheckAdsAvail(){
		return UnityAdsManager.CheckAdsAvailability ();
	}

	void EnableAdsSec(){
		// The static reward type is set in the same step that shows the button, so it always
		// matches the offer on screen.
		UnityAdsManager.reward = RewardType.Time;
		adsSecButton.SetActive (true);
	}

	void EnableAdsMistakes(){
		UnityAdsManager.reward = RewardType.Life;
		adsMistakeButton.SetActive (true);
	}
	#endregion
}
