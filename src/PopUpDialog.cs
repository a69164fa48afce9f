/*
 * Drives the end-of-level results popup. It fills the level, score, time-bonus and best-score
 * texts from Variables and PlayerPrefs, picks a praise line from stars or mistakes, and animates
 * the earned stars. It shows an ad button only when ads are available and the current total plus
 * 200 beats the stored best. Awake gathers star objects, images and particle systems into three
 * arrays that StartFillingStars and ResetStars index in parallel. Enabling the popup darkens the
 * main camera background and rechecks ads; disabling it restores the original colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/*  Чтобы PopUpDialog работал, нужен скрипт Variables, который будет содержать следующие значения:
        public int prevBestScore;
        public int mainLevel;
        public int timeBonusScore;
        public int score;*/
public class PopUpDialog : MonoBehaviour {
    
    
    [SerializeField]
    private Text wellDoneText;
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text bestScoreText;
    [SerializeField]
    private Text totalScoreText;
    [SerializeField]
    private Text timeBonusText;
    [SerializeField]
    private Text summScore;
    [SerializeField]
    private GameObject bestScoreParticles;
    [SerializeField]
    private GameObject starField;
    [SerializeField]
    private GameObject allStars;

    /// <summary>
    /// Camera background colours: the dark one is applied on enable and the original one on
    /// disable.
    /// </summary>
    private Color camColorOrig = new Color32 (37,64,91, 255);
    private Color camColorDark = new Color32 (25,40,55, 255);
    
    private GameObject[] starObj;
    private Image[] starImage;
    private ParticleSystem[] starParticle;

    [SerializeField]
    private GameObject adsButton;

    private IEnumerator fillRoutine;
    void Awake() {
       // The three arrays are filled by separate child searches. Index i refers to the same star
       // only if every star carries one SpriteRenderer, one Image and one ParticleSystem, in the
       // same order.
       SpriteRenderer[] arrayOfSpriteRenderers = allStars.GetComponentsInChildren<SpriteRenderer>();
       starImage = allStars.GetComponentsInChildren<Image>();
       starParticle = allStars.GetComponentsInChildren<ParticleSystem>();
        starObj = new GameObject[arrayOfSpriteRenderers.Length];
        for (int i = 0; i < arrayOfSpriteRenderers.Length; i++)
        {
            starObj[i] = arrayOfSpriteRenderers[i].gameObject;
        }
        starField.SetActive(false);
    }

    void DisableAds() {
        if (adsButton != null) {
            adsButton.SetActive(false);
        }
    }
    void EnableAds() {
        if (adsButton != null) {
            adsButton.SetActive(true);
        }
    }
    bool CheckAdsAvail() {
        // The reward type is set before the availability check. Example: score 500 and bonus 100
        // give 500 + 100 + 200 = 800 against a best of 750, so the button shows if ads are
        // available.
        UnityAdsManager.reward = RewardType.Score;
        return UnityAdsManager.CheckAdsAvailability() && (Variables.score + Variables.timeBonusScore + 200) > AllPrefs.getBestScore(Variables.mainLevel);
    }


    public void SetAllText()
    {
            
            SetLevelText(Variables.mainLevel);
            SetScoreText();
            SetBestScoreText(Variables.mainLevel);
        
        
    }
    public void SetLevelText(int level)
    {
        // Level indices are 0-based and the label is 1-based, so level 0 shows "Level 1 stats:".
        level++;
        levelText.text = "Level " + level + " stats:";
    }
    public void SetAllText(int level, int starsEarned, int starsMax)
    {
        SetWellDoneText(starsEarned, starsMax);
        SetLevelText(level);
        SetScoreText();
        SetBestScoreText(level);
    }
    void SetWellDoneText(int starsEarned, int starsMax) {
        // Single-star levels are graded by mistakes. With a levelMistakes value of 9, 2 wrong
        // answers give 7 > 6, so "Well done!". 3 wrong give 6, which is not above 6 but is above
        // 3, so "Good job!". 6 or more wrong give "Not bad". A value of 0 always gives "Not bad".
        if (starsMax == 1) {
            int totalLevelMistakes = Variables.levelMistakes[Variables.mainLevel];
            int answerMistakes = Variables.answersWrong;
            if (totalLevelMistakes - answerMistakes > totalLevelMistakes * (2f / 3f)) {
                wellDoneText.text = "Well done!";
            }
            else if (totalLevelMistakes - answerMistakes > totalLevelMistakes / (3f)) {
                wellDoneText.text = "Good job!";
            }
            else {
                wellDoneText.text = "Not bad";
            }
        }
        else {
            // Multi-star levels: more than two stars, or every star earned, gives "Well done!"; at
            // least one star gives "Good job!".
            if (starsEarned > 2 || starsMax.Equals(starsEarned)) {
                wellDoneText.text = "Well done!";
            }
            else if (starsEarned > 0) {
                wellDoneText.text = "Good job!";
            }
            else {
                wellDoneText.text = "Not bad";
            }
        }
    }
    void SetScoreText()
    {
        scoreText.text = Variables.score.ToString();
        timeBonusText.text = Variables.timeBonusScore.ToString();
        summScore.text = (Variables.score+Variables.timeBonusScore).ToString();
        
        
    }
    void SetBestScoreText(int level)
    {
        string bestScoreName = "score" + level;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a level with no saved best shows 0.
        bestScoreText.text = PlayerPrefs.GetInt(bestScoreName).ToString();
        totalScoreText.text = PlayerPrefs.GetInt("totalScore").ToString();
        // The particles play only when this run's total is above Variables.prevBestScore.
        bestScoreParticles.SetActive(Variables.score + Variables.timeBonusScore > Variables.prevBestScore);
    }

    public void StartFillingStars(int stars, int maxStars)
    {
        

        starField.SetActive(true);
        float delay = 0f;

        // stars goes up by one for each star of this level that the star manager already shows
        // full, so earlier stars also fill. Example: stars 1 and maxStars 3, with star 0 already
        // full, fills stars 0 and 1. Slots beyond maxStars are hidden.
        for (int i = 0; i < starObj.Length; i++) {
            
            if (i < maxStars) {
                if (Variables.starManager.allLevelStars[Variables.mainLevel][i].fillAmount.Equals(1f))
                    stars++;
                if (i < stars) {
                    starObj[i].SetActive(true);
                    // Each fill waits half the particle lifetime plus its start delay; for
                    // example, a 1 s lifetime and a 0.2 s delay fill after 0.7 s.
                    delay = starParticle[i].startLifetime / 2f + starParticle[i].startDelay;
                    StartCoroutine(FillStar(starImage[i], delay));
                    starParticle[i].Stop();
                }
                else {
                    starObj[i].SetActive(true);
                    starParticle[i].Stop();
                }


            }
            else {
                starObj[i].SetActive(false);
            }
        }
    }
    private IEnumerator FillStar(Image starIm, float delay) {
        yield return new WaitForSeconds(delay);
        // The image may have been destroyed during the wait.
        if (starIm != null) {
            starIm.fillAmount = 1;
        }
    }
    public void ResetStars()
    {
        // starImage is null until Awake has run. Entries are reset by the same index across all
        // three arrays.
        if (starImage == null) {
            return;
        }
        for (int i = 0; i < starImage.Length; i++) {

            if (starImage[i] != null) {

                starImage[i].fillAmount = 0;
                starParticle[i].Stop();
                starObj[i].SetActive(false);
            }
        }
        starField.SetActive(false);
    }

    void OnEnable() {
        // The camera colour is changed only when MainCameraScript.mainCamera is set.
        if (MainCameraScript.mainCamera != null) {
            SetCamColor(true);
        }
        AdsChecker();
    }


    void OnDisable() {
        if (MainCameraScript.mainCamera != null) {
            SetCamColor(false);
        }
    }
    void SetCamColor(bool isItDark)
    {
        if (isItDark)
        {
            MainCameraScript.mainCamera.backgroundColor = camColorDark;
        }
        else
        {
            MainCameraScript.mainCamera.backgroundColor = camColorOrig;
        }
    }

    void AdsChecker() {
        if (CheckAdsAvail()) {
            EnableAds();
        }
        else {
            DisableAds();
        }
    }
}
