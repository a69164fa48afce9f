/*
 * Shows a rewarded ad for the ad buttons of PopUpDialog and GameOverChaptersDialogue and, when it
 * has finished, gives the reward that those dialogues put in reward.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {

	public static RewardType reward;

	[SerializeField]
	private int bonusTime = 15;
	[SerializeField]
	private int bonusLife = 1;
	[SerializeField]
	private int bonusScore = 200;

	void Awake() {
		Variables.unityAds = this;
	}

	public static bool CheckAdsAvailability() {
		return Advertisement.IsReady();
	}

	public void ShowRewardedAd() {
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo", options);
	}

	void HandleShowResult(ShowResult result) {
		if (result != ShowResult.Finished)
			return;
		switch (reward) {
		case RewardType.Time:
			Variables.levSetup.GiveBonusTime(bonusTime);
			break;
		case RewardType.Life:
			Variables.levSetup.GiveBonusLife(bonusLife);
			break;
		case RewardType.Score:
			// ApplyBonusScore closes the stage-end popup, so the player is taken back as by its Back button.
			Variables.levSetup.GiveBonusScore(bonusScore);
			Variables.gManager.PopDownStageEnd();
			break;
		}
	}
}
