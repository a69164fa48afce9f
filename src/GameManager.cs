/*
 * Runs one round of the pairs game in Unity. Awake copies the scene objects and text fields into
 * the static Variables holder. GameStart resets the score and combo, builds the field through
 * FieldMaker, and launches a countdown coroutine that animates the task cubes before the timer
 * starts. Update advances Variables.currentTime, and the UpdateRate coroutine redraws the clock
 * and, on timeout, opens a fail dialog, a practice-end dialog or the end scene depending on the
 * game mode. AddScore handles answers, combo bonuses, mistake indicators and PlayerPrefs best
 * scores. Variables.stopCounters gates the timer, the scoring path and the popup glow.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;

//Главный класс управляющий процессом игры
public class GameManager : MonoBehaviour {

    /// <summary>
    /// Taken from this same GameObject in Awake; UpdateRate uses it for the low-time tick sound.
    /// </summary>
    public static AudioManager Sounds;

    //таймер и процент

    private float updateRate = 100f;
    /// <summary>
    /// Lets the tick sound play only once per round. ResetTimer and GameOver set it back to true.
    /// </summary>
    private bool playTick = true;
    /// <summary>
    /// Seconds of remaining time below which the tick sound plays.
    /// </summary>
    private float tick_at = 5f;

	/// <summary>
	/// These three texts are published through Variables in Awake, so the rest of this class mostly
	/// reaches them through Variables rather than these fields.
	/// </summary>
	public Text timeText;
	public Text scoreText;
	public Text levelText;

    /// <summary>
    /// Both components are fetched from this GameObject in Awake. uChapters receives the earned
    /// stars and effects drives the colour flashes.
    /// </summary>
    private UnlocableChapters uChapters;

    private Effects effects;


    public GameObject startScene;
    public GameObject gameScene;
    public GameObject endScene;

    /// <summary>
    /// Its PopUpDialog is cached in stageEndDialog, which fills the star display when a stage ends.
    /// </summary>
    public GameObject popUp_stageEnd;

    [SerializeField]
    private GameObject stageFailObj;

    [SerializeField]
    private GameObject stagePracticeObj;

    public GameObject resetSettingsDialogue;


    //Countdown/Литерален отброяващ модул
    public GameObject counterObj;
    public GameObject gButtons;
    private Text counterText;
    
    /// <summary>
    /// Holds the enumerator started by DrawLevel, so that ShowCountdown(false) can stop that same
    /// running instance.
    /// </summary>
    private IEnumerator coroutineCountdown;


    [Header("PopUp Stage End")]
    private int currentLevel;

    public RectTransform stageEndTextGlow;
    public float rotationSpeed;
    /// <summary>
    /// Accumulated by UpdateRate only while the counters are stopped and popUpRotate is true. It is
    /// never reset, so the glow continues from its last angle.
    /// </summary>
    private float stageEndRotAng = 0.0f;
    PopUpDialog stageEndDialog;
    private bool popUpRotate = false;

    [Space(10)]
    [Header("Game Stage elements")]
    public Text currentLevelValue;
    public GameObject chaptersGamestageElements;
    [SerializeField]
    private Text practiceMistakes;
    /// <summary>
    /// One indicator per allowed mistake. CalcMistakes marks the entry at answersWrong - 1, and
    /// SetupStageElements shows or hides entries by the level's mistake limit.
    /// </summary>
    public ColorChanger[] mistakeIndicator;

    [Space(6)]
    [SerializeField]
    private GameObject bonusChaptersObj;
    [SerializeField]
    private Text bonusChaptersText;

    [Space(6)]
    [SerializeField]
    private GameObject bonusPracticeObj;
    [SerializeField]
    private Text bonusPracticeText;

    /* Animation colliders system */
    private Image[] animFill, animFillChild, animFillHider;
    /// <summary>
    /// The countdown lowers its alpha each step, and DrawCoLevel resets it to opaque white at the
    /// end.
    /// </summary>
    private Color counterCol = Color.white;
    /// <summary>
    /// These arrays are reallocated to the task count in DrawCoLevel. An entry stays null for any
    /// task without an AnimFillReader, and every loop skips those entries.
    /// </summary>
    private AnimFillReader[] animFillR;

    /* Difficulty control */
    public int maxAnswerStart = 6;
    /// <summary>
    /// Of these difficulty values, only minAnswerStart and minAnswerIncrement are read here, by
    /// MinReset and MinIncrease.
    /// </summary>
    public int minAnswerStart = 1;
    public int maxAnswerIncrement = 3;
    public int minAnswerIncrement = 1;
    public int maxAnswerSpecialIncrement = 2;
    /// <summary>
    /// Length in seconds of the red or green flash applied to the score and time texts.
    /// </summary>
    private float effectsDuration = 0.3f;

	/// <summary>
	/// Score thresholds for the end-scene rank. CalculateLevel returns the first index whose
	/// threshold is at or above the score, and that index selects from levelRankEN, which has the
	/// same 12 entries.
	/// </summary>
	private int[] level = new int[] { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1500, 5000 };
	private string[] levelRankEN = new string[] {"absolute zero", "chicken", "awkward", "newbie", "less than avarage", "avarage", "smart enough", "badass", "connoisseur", "monster", "Master", "Insane!" };

    private void Awake()
    {
		//Getting the time and score for the update functions
		Variables.timeText = timeText;
		Variables.levelText = levelText;
		Variables.scoreText = scoreText;
		//Getting the Start/Game/End
		Variables.startScene = startScene;
		Variables.gameScene = gameScene;
		Variables.endScene = endScene;
		
        // Other methods play music through Variables.audioManager or GetComponent<AudioManager>(),
        // but the tick sound goes through this static field.
        Sounds = gameObject.GetComponent<AudioManager>();

        // Publishes this manager so other scripts can reach it through Variables.gManager.
        Variables.gManager = this;

		// The first Text under counterObj is the label the countdown writes "Get Ready", "3", "2"
		// and "1" into.
		counterText = counterObj.GetComponentInChildren<Text> ();

        stageEndDialog = popUp_stageEnd.GetComponent<PopUpDialog>();

        uChapters = gameObject.GetComponent<UnlocableChapters>();

        effects = gameObject.GetComponent<Effects>();
    }


    // Use this for initialization
    void Start () {
		// Shows whatever score Variables holds before the first round begins.
		Variables.scoreText.text = "" + Variables.score;

        // 1 / 100 gives a 0.01 s wait between display passes. Actual passes are limited by the
        // frame rate.
        StartCoroutine(UpdateRate(1/ updateRate));
    }
    #region Update Rates

    /// <summary>
    /// Loops for the object's lifetime. It only draws the clock and reacts to timeout, because the
    /// time itself is advanced in Update.
    /// </summary>
    private IEnumerator UpdateRate(float waitTime)
    {
        // The Text reference is cached once when the coroutine starts, so a later reassignment of
        // Variables.timeText is not picked up here.
        Text timeText = Variables.timeText;

        while (true)
        {
            
            if (!Variables.stopCounters)
            {
                // Update stops adding time once levelTime is reached, so >= catches the timeout.
                // Each of the three handlers calls StopCounters, so this branch runs only once per
                // timeout.
                if (Variables.currentTime >= Variables.levelTime)
                {
                    timeText.text = "0";

                    if (Variables.gameMode == GameMode.Chapters)
                    {
                        // When player start level of CHAPTERS
                        ShowGameFailDialogue();
                    }
                    else if(Variables.gameMode == GameMode.Practice)
                    {
                        ShowPracticeEnd();
                    }
                    else
                    {
                        GameOver();
                    }
                }
                else
                {
                    // Shows the remaining seconds with two decimals; for example, levelTime 60 and
                    // currentTime 12.5 display "47.50".
                    timeText.text = (Variables.levelTime - Variables.currentTime).ToString("F2");

                    // Fires once per round when fewer than tick_at (5) seconds remain. playTick
                    // blocks any repeat until the timer is reset.
                    if((Variables.levelTime - Variables.currentTime) < tick_at && playTick)
                    {
                        Sounds.PlayTimerTick();
                        playTick = false;
                    }
                }
                
            }
            else
            {
                // While the counters are stopped and the stage-end popup is open, the glow turns
                // about the Y axis by rotationSpeed + waitTime degrees per pass; rotationSpeed 2
                // gives 2.01 degrees.
                if (popUpRotate)
                {
                    stageEndRotAng += (rotationSpeed + waitTime);
                    stageEndTextGlow.rotation = Quaternion.Euler(0, stageEndRotAng, 0);
                }
            }
            yield return new WaitForSeconds(waitTime);
        }
    }

	// Update is called once per frame
	void Update () {
        //Incrementing timer
        
        if (!Variables.stopCounters && Variables.currentTime < Variables.levelTime)
        {
            // Adds the frame's delta time, which can carry currentTime slightly past levelTime on
            // the last frame. The UpdateRate coroutine handles the timeout.
            Variables.currentTime += Time.deltaTime;
        }

        
    }
    #endregion

    private void OnEnable()
    {
    }
    #region addScore

    /// <summary>
    /// Called on every correct answer once the streak has reached comboForBonus, so each further
    /// correct answer in the streak adds comboBonus again. The "+N" label goes to the Chapters
    /// label, or to the practice label for any other mode.
    /// </summary>
    private void AddComboBonus()
    {
        Variables.score += Variables.comboBonus;
        effects.SetTextToColor(Variables.scoreText, Color.green, effectsDuration);
        if(Variables.gameMode == GameMode.Chapters)
        {
            bonusChaptersText.text = "+" + Variables.comboBonus;
        }
        else
        {
            bonusPracticeText.text = "+" + Variables.comboBonus;
        }
        
    }

    /// <summary>
    /// Hiding turns off both mode labels. Showing turns on only the label for the current mode, so
    /// modes other than Chapters and Practice show neither.
    /// </summary>
    private void ComboVisible(bool isVisible)
    {
        if (!isVisible)
        {
            bonusChaptersObj.SetActive(isVisible);
            bonusPracticeObj.SetActive(isVisible);
        }
        else
        {
            if(Variables.gameMode == GameMode.Chapters)
            {
                bonusChaptersObj.SetActive(isVisible);
            }
            else if(Variables.gameMode == GameMode.Practice)
            {
                bonusPracticeObj.SetActive(isVisible);
            }
        }
    }

    /// <summary>
    /// A correct answer adds Variables.scoreToAdd and a wrong one subtracts Variables.scorePenalty.
    /// </summary>
    public void AddScore(bool plus_sign)
    {
        if (plus_sign)
        {
            AddScore(Variables.scoreToAdd, plus_sign);
        }
        else
        {
            AddScore(Variables.scorePenalty, plus_sign);
        }
    }

	/// <summary>
	/// While counters run, this updates streaks, penalties and mistakes. While they are stopped, it
	/// only adds or subtracts the raw amount, with no clamping, and saves the best score in
	/// Chapters.
	/// </summary>
	public void AddScore(int amount, bool plus_sign){

        #region Drawing additional score stats

        // Increase combo
        if (!Variables.stopCounters)
        {
            if (plus_sign)
            {

                // Update answers stats for practice thus if player loose, he would see his results

                if (Variables.gameMode == GameMode.Practice)
                {
                    Variables.answersCorrect++;
                }
                Variables.score += amount;

                Variables.comboAnswer++;

                // With comboForBonus 5, the fourth correct answer in a row shows the bonus label,
                // the fifth and later ones add the bonus, and shorter streaks hide the label.
                if(Variables.comboAnswer >= Variables.comboForBonus)
                {
                    AddComboBonus();
                }
                else if(Variables.comboAnswer == Variables.comboForBonus - 1){
                    ComboVisible(true);
                }
                else
                {
                    ComboVisible(false);
                }
            }
            // if false
            else
            {
                // When the score is already 0 or below, a wrong answer also costs time.
                // currentTime is capped at levelTime, so a large penalty leads UpdateRate to take
                // the timeout branch on its next pass.
                if (Variables.score <= 0)
                {
                    effects.SetTextToColor(Variables.timeText, Color.red, effectsDuration);
                    Variables.currentTime += Variables.timePenalty;

                    if (Variables.currentTime > Variables.levelTime)
                    {
                        Variables.currentTime = Variables.levelTime;
                    }
                }
                

                effects.SetTextToColor(Variables.scoreText, Color.red, effectsDuration);

                // The score is floored at zero; for example, score 3 with penalty 5 ends at 0.
                Variables.score -= amount;

                if(Variables.score < 0)
                {
                    Variables.score = 0;
                }

                // Incremented before CalcMistakes runs, which keeps the indicator index
                // answersWrong - 1 at zero or above.
                Variables.answersWrong++;

                // Reset combo
                if (Variables.comboAnswer != 0)
                {
                    Variables.comboAnswer = 0;
                    ComboVisible(false);
                }

                CalcMistakes();

            }
        }
        else
        {
            if (plus_sign)
            {
                Variables.score += amount;
                
            }
            else
            {
                Variables.score -= amount;
            }

            if(Variables.gameMode == GameMode.Chapters)
            {
                CheckBestScore();
            }
        }

        #endregion

        // The display is refreshed on both the running and the stopped paths.
        Variables.scoreText.text = "" + Variables.score;

    }

    /// <summary>
    /// In Chapters mode, with a limit of 3 and 5 indicators, wrong answers 1 and 2 mark indicators
    /// 0 and 1. The third fails the 3 &gt; 3 test, so it marks indicator 2 and opens the fail
    /// dialog. Other modes only show the count.
    /// </summary>
    private void CalcMistakes()
    {
        if (Variables.gameMode == GameMode.Chapters)
        {
            if (mistakeIndicator.Length > Variables.answersWrong && Variables.levelMistakes[Variables.mainLevel] > Variables.answersWrong)
            {
                mistakeIndicator[Variables.answersWrong - 1].SetColFalse();
            }
            else
            {
                // Guards the index, so once answersWrong exceeds the number of indicators, only
                // the fail dialog is shown.
                if(mistakeIndicator.Length >= Variables.answersWrong)
                    mistakeIndicator[Variables.answersWrong - 1].SetColFalse();

                ShowGameFailDialogue();
            }
            
        }
        else
        {
            practiceMistakes.text = Variables.answersWrong.ToString();
        }
    }

    /// <summary>
    /// The per-level key is "score" plus mainLevel, and the candidate is score plus timeBonusScore.
    /// prevBestScore is saved before the comparison, and a missing key reads as 0.
    /// </summary>
    private void CheckBestScore()
    {


        string scoreKey = "score" + Variables.mainLevel;

        int totalScore = 0;
        int currSc = Variables.score + Variables.timeBonusScore;
        Variables.prevBestScore = PlayerPrefs.GetInt(scoreKey);
        // Only an improvement is stored, and totalScore grows by the gain; for example, stored
        // 120, new 150 and total 1000 give a total of 1030 and a level best of 150.
        if (currSc > PlayerPrefs.GetInt(scoreKey))
        {
            totalScore = PlayerPrefs.GetInt("totalScore") + currSc - PlayerPrefs.GetInt(scoreKey);

            PlayerPrefs.SetInt(scoreKey, currSc);
            PlayerPrefs.SetInt("totalScore", totalScore);
        }
        
    }
    #endregion

    #region GameStart and GameScene

    /// <summary>
    /// Resets the round state, builds the field and equations, resets the timer, colours and
    /// labels, and then starts the countdown. The counters begin only when DrawCoLevel finishes,
    /// because it calls StopCounters at its start and StartCounters at its end.
    /// </summary>
    public void GameStart()
    {       

        if(Variables.gameMode == GameMode.Practice)
        {
            Variables.fullRangeAns = true;
        }
        Variables.startScene.SetActive(false);
        Variables.gameScene.SetActive(true);

        Variables.currentScore = 0;

		Variables.score = 0;
        Variables.comboAnswer = 0;
		ComboVisible(false);

		scoreText.text = "0";

		Variables.manager.GetComponent<FieldMaker> ().MakeField ();

		Variables.manager.GetComponent<FieldMaker> ().SetEquations ();

		ResetTimer ();
        Variables.audioManager.PlayGameSong();
        ResetColors();

        Variables.pairsDone = 0;

        // Shows the task about to be answered against the level total; with 0 correct of 10 it
        // shows "1/10".
        levelText.text = (Variables.answersCorrect + 1) + "/" + Variables.currentLevelTasks[Variables.mainLevel];

        practiceMistakes.text = "0";

        GameButsSwitch(true);
        SetupStageElements();
        DrawLevel();
    }

    /// <summary>
    /// The level number is shown 1-based. Indicators are rebuilt only when the level allows 1 to 5
    /// mistakes; with 3 allowed, indicators 0 to 2 are shown and reset, and the rest are hidden.
    /// Any other limit leaves them as they were.
    /// </summary>
    private void SetupStageElements()
    {
        if(Variables.gameMode == GameMode.Chapters)
        {
            chaptersGamestageElements.SetActive(true);
        }
        else
        {
            chaptersGamestageElements.SetActive(false);
        }
        currentLevelValue.text = (Variables.mainLevel+1).ToString();


        int num = Variables.levelMistakes[Variables.mainLevel];

        for(int i = 0; i < mistakeIndicator.Length; i++)
        {
            if (0 < num && 6 > num)
            {
                if (mistakeIndicator[i] == null)
                {
                    continue;
                }

                if (num <= i)
                {

                    mistakeIndicator[i].gameObject.SetActive(false);
                }
                else
                {
                    mistakeIndicator[i].gameObject.SetActive(true);
                    mistakeIndicator[i].SetColTrue();
                }
            }
        }
        
    }
    #endregion

    /// <summary>
    /// Turns the texts white, resets the checker on each task that has one, and restores the normal
    /// colour only on active tasks. With no task array, only the texts are reset.
    /// </summary>
    public void ResetColors()
    {
        Variables.timeText.color = Color.white;
        Variables.scoreText.color = Color.white;

        if (Variables.gameTasks == null)
        {
            return;
        }

        foreach (GameObject task in Variables.gameTasks)
        {
            if (task == null)
            {
                continue;
            }

            EquationChecker check = task.GetComponent<EquationChecker>();

            if (check == null)
            {
                continue;
            }

            check.ResetCheckers();

            if (task.activeSelf)
            {
                task.GetComponent<AnimFillReader>().SetColNormal();
            }
        }
        return;
    }

    #region GameTimerScore
    /// <summary>
    /// Clears the time and score accumulator and keeps the screen awake during play. StopCounters
    /// puts back the system sleep setting.
    /// </summary>
    private void StartCounters()
    {
        Variables.stopCounters = false;
        Variables.currentTime = 0;
        Variables.currentScore = 0;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void StopCounters()
    {
        Variables.stopCounters = true;
        if(Screen.sleepTimeout != SleepTimeout.SystemSetting)
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// Shows the full level time and re-arms the tick sound. It leaves stopCounters unchanged.
    /// </summary>
    public void ResetTimer()
    {
        Variables.timeText.text = Variables.levelTime.ToString("F2");

        Variables.currentTime = 0f;
        playTick = true;
    }
    #endregion

    #region MinMaxCount

    // Update the list of the answers
    public void UpdateAnswersArraySize()
    {

        // Values 1 to 3 are used as the array size directly. Value 4 is replaced by field_size - 2
        // (field_size 5 gives 3) and needs more than 2 fields. Any other value leaves the array
        // unchanged.
        switch(Variables.sameAnswers){
            case 1:                
            case 2:
            case 3:
                SetAnswersArraySize(Variables.sameAnswers);
                break;
            
            case 4:              
                if (Variables.field_size > 2)
                {
                    Variables.sameAnswers = Variables.field_size - 2;
                    SetAnswersArraySize(Variables.sameAnswers);
                }
                else
                {                    
                    Debug.Log("Error, amount of fields is too low for this mode!");
                }
                break;
        }
    }

    /// <summary>
    /// Allocates a new zero-filled array on each call. A size of zero or less is only logged, and
    /// the previous array is kept.
    /// </summary>
    private void SetAnswersArraySize(int length)
    {       
        if(length > 0)
        {
            Variables.checkAnswer = new int[length];                      
        }
        else
        {
            Debug.Log("Error, can't make array with size less or equal Zero");
        }
    }

    // Clean the List of the answer
    public void ClearAnswersList()
    {
        // Replaces the array with a fresh zero-filled one of the current sameAnswers length.
        Variables.checkAnswer = new int[Variables.sameAnswers];
    }
    #endregion    

    #region Level Difficulty
    /// <summary>
    /// Reached on timeout in modes other than Chapters and Practice. It switches to the end scene,
    /// fills in the results, then clears the score, resets the task checkers, rereads the options,
    /// repositions the field and stops the counters.
    /// </summary>
    private void GameOver()
    {
        float delay = 0.5f;

        HideScene(Variables.gameScene);
        ShowScene(Variables.endScene);
        // Must run before the score is zeroed below, because ShowScore and CalculateLevel read
        // Variables.score.
        ShowScore(delay);

        Variables.score = 0;
        scoreText.text = "0";
        playTick = true;

        foreach (GameObject task in Variables.gameTasks)
        {
            EquationChecker check = task.GetComponent<EquationChecker>();

            if (check == null)
            {
                continue;
            }
            check.ResetCheckers();
            
        }

        Variables.options.ReadOptions();
        Variables.manager.GetComponent<FieldMaker> ().SetPositions (false);
        StopCounters ();
    }

    #endregion

    #region Scene Manager

    private void HideScene(GameObject gameSc)
    {
        gameSc.SetActive(false);
    }

    private void ShowScene(GameObject endSc)
    {
        endSc.SetActive(true);
    }

    #endregion

    #region Scores
    //Activates text, calculates the level and shows the rank
    private void ShowScore(float delay)
    {
        // The three texts come from the end scene's EndSceneManager and are switched on before
        // being filled.
        Text scorePanel = Variables.endScene.GetComponent<EndSceneManager>().endScore;
        Text bestScorePanel = Variables.endScene.GetComponent<EndSceneManager>().bestScore;
        Text rank = Variables.endScene.GetComponent<EndSceneManager>().rankText;

        scorePanel.gameObject.SetActive(true);
        scorePanel.text = "" + Variables.score;

        bestScorePanel.gameObject.SetActive(true);
        // The best score shown is read from the "score" key, not from the per-level keys written
        // by CheckBestScore.
        bestScorePanel.text = "" + PlayerPrefs.GetInt("score");

        rank.gameObject.SetActive(true);
        rank.text = levelRankEN[CalculateLevel()];
    }

    //returns and sets the current level
    private int CalculateLevel()
    {
            
		//go through level array, compare with current score
		//if the current score is greater than the level  it will continue looping till the correct level is found
		currentLevel = level.Length - 1;
		// For a score of 250, the first threshold at or above it is 300 at index 3, giving
		// "newbie". A score of 100 gives index 1, and anything over 5000 keeps the default last
		// index, 11.
		for (int i = 0; i < level.Length; i++)
        {
            if (Variables.score <= level[i])
            {
                currentLevel = i;
				break;
			}
		}

		return currentLevel;
    }
    #endregion
    #region Game Stage End

    public void DifficultyChange()
    {        
        // Each branch, including the default, ends in DoIncrease, so the equation type does not
        // change the result.
        switch (Variables.equationsType)
        {
            case EquationType.Mix01:
                IncreaseMix01();
                break;
            case EquationType.Mix02:
                IncreaseMix02();
                break;
            case EquationType.Mix03:
                IncreaseFullMix();
                break;
            default:
                DoIncrease();
                break;
        }
    }


    private void IncreaseFullMix()
    {
        DoIncrease();
    }

    private void IncreaseMix01()
    {
        DoIncrease();
    }
    private void IncreaseMix02()
    {
        DoIncrease();
    }

    private void DoIncrease()
    {
        // Once the correct answers reach the level's task count, the stage ends; otherwise the
        // progress label advances, for example to "4/10" after 3 correct answers.
        if (Variables.answersCorrect >= Variables.currentLevelTasks[Variables.mainLevel])
        {
            // The popup must come before the counts are zeroed, because CalcStars inside it reads
            // answersWrong.
            PopUpStageEnd();
            this.StopCounters();

            Variables.answersWrong = 0;
            Variables.answersCorrect = 0;
        }
        else
        {
                levelText.text = (Variables.answersCorrect + 1) + "/" + Variables.currentLevelTasks[Variables.mainLevel];
            
        }
        
    }

    /// <summary>
    /// Saves the best score in Chapters mode, shows the popup without the game buttons, computes
    /// and animates the stars, starts the glow rotation, and then credits each earned star to
    /// uChapters one at a time.
    /// </summary>
    public void PopUpStageEnd()
    {
        // Here, get score from the stage
        if (Variables.gameMode == GameMode.Chapters)
        {
            CheckBestScore();
        }
        popUp_stageEnd.SetActive(true);
        GameButsSwitch(false);

        // Computed before AddStarAt runs, so CalcStars compares against the stars stored before
        // this stage.
        int starsEarned = CalcStars();
        int maxStars = Variables.starManager.levelSize[Variables.mainLevel];

        stageEndDialog.SetAllText(Variables.mainLevel, starsEarned, maxStars);
        stageEndDialog.StartFillingStars(starsEarned, maxStars);
        popUpRotate = true;

        if (starsEarned > 0)
        {
            for(int i = 0; i < starsEarned; i++)
            {
                uChapters.AddStarAt(Variables.mainLevel);
            }
        }
    }

    /// <summary>
    /// All or nothing: with 3 stars possible and 1 stored, a limit of 3 and 1 wrong answer gives 2
    /// stars, while 3 wrong answers give 0. A level whose stars are already full gives 0.
    /// </summary>
    private int CalcStars()
    {
        int stCurr = AllPrefs.GetLevelStars(Variables.mainLevel);
        int stMax = Variables.starManager.levelSize[Variables.mainLevel];

        if (stCurr < stMax)
        {
            return (stMax - stCurr) - ((Variables.levelMistakes[Variables.mainLevel] - Variables.answersWrong) > 0 ? 0 : stMax - stCurr);
        }
        else return 0;
    }

    /// <summary>
    /// Clears the star display, hides the popup, stops the glow and returns to the start scene
    /// through GoBack.
    /// </summary>
    public void PopDownStageEnd()
    {
        stageEndDialog.ResetStars();

        popUp_stageEnd.SetActive(false);
        popUpRotate = false;
        GoBack();
    }

    public void GameButsSwitch(bool active)
    {
        gButtons.SetActive(active);
    }

    /// <summary>
    /// Closes the popup and advances through levSetup. A new round starts only while mainLevel + 1
    /// is below AllPrefs.GetStarsCount; otherwise the game buttons are restored without a round
    /// starting.
    /// </summary>
    public void PopDownStageEndNext()
    {
        stageEndDialog.ResetStars();

        GameButsSwitch(true);
        popUpRotate = false;
        popUp_stageEnd.SetActive(false);

        Variables.levSetup.SetNextLevel();

        if(Variables.mainLevel + 1 < AllPrefs.GetStarsCount)
            GameStart();
    }


    /// <summary>
    /// Raises the minimum answer and mirrors the new value into saved_min.
    /// </summary>
    private void MinIncrease()
    {
        Variables.min_answer += minAnswerIncrement;

        Variables.saved_min = Variables.min_answer;
    }

    /// <summary>
    /// Puts the minimum answer back to minAnswerStart and mirrors it into saved_min.
    /// </summary>
    private void MinReset()
    {
        Variables.min_answer = minAnswerStart;

        Variables.saved_min = Variables.min_answer;
    }
    #endregion



    #region GameRestart

    /// <summary>
    /// Stopping first ends the previous countdown and restores the cubes before GameStart launches
    /// a new one.
    /// </summary>
    public void GameRestart()
    {
        GameStop();
        GameStart();
    }

	/// <summary>
	/// Resets the answers through the Variables component, then the colours and field positions. It
	/// hides the countdown, which also stops its coroutine and refills the cubes.
	/// </summary>
	public void GameStop(){
		gameObject.GetComponent<Variables> ().ResetAnswers ();
        ResetColors();
        gameObject.GetComponent<FieldMaker> ().SetPositions (false);
        ShowCountdown(false);
    }
    #endregion

    #region Changing Scenes
    public void SwapGameToStart()
    {
        // Stopping the counters here keeps the timer and the awake screen from running in the
        // menu.
        gameScene.SetActive(false);
        this.StopCounters();
        startScene.SetActive(true);
    }

    #endregion
    
    //Countdown Numbers
    public void DrawLevel()
    {
        // The enumerator is stored before it is started, so ShowCountdown(false) can stop exactly
        // this instance.
        coroutineCountdown = DrawCoLevel(Variables.gameTasks, 5f);
        StartCoroutine(coroutineCountdown);
    }


    #region Countdown Coroutine function

    private void ShowCountdown(bool active)
    {
        // Passing true only shows the counter. Passing false also stops the stored coroutine and
        // restores the label and cube fills.
        counterObj.SetActive(active);

        if (!active)
            StopCoroutine(coroutineCountdown);
        if (!active)
            CounterValuesReset(Variables.gameTasks);
    }

    private void CounterValuesReset(GameObject[] tasks)
    {
        // Puts back the label's starting text, size and colour.
        counterText.text = "Get Ready";
        counterText.fontSize = 56;
        counterText.color = Color.white;


        // Fills each cube and its coloured child completely and empties the hider. It uses the
        // arrays that DrawCoLevel allocated for the same task array.
        for (int i = 0; i < tasks.Length; i++)
        {
            if (tasks[i].GetComponent<AnimFillReader>() == null)
            {
                continue;
            }

            animFill[i] = tasks[i].GetComponent<Image>();
            animFillChild[i] = tasks[i].GetComponent<AnimFillReader>().fillImage;
            animFillHider[i] = tasks[i].GetComponent<AnimFillReader>().fillHider;

            animFill[i].fillAmount = 1;
            animFillChild[i].fillAmount = 1;
            animFillHider[i].fillAmount = 0;
        }
    }

    //GameManager/Go Back to start scene from game scene
    public void GoBack()
    {

        // Rebuilds the progress label from answersCorrect before ResetAnswers runs.
        levelText.text = (Variables.answersCorrect + 1) + "/" + Variables.currentLevelTasks[Variables.mainLevel];

        gameObject.GetComponent<Variables>().ResetAnswers();

        // GameStop runs only when a game type is set. SwapGameToStart then stops the counters and
        // shows the start scene.
        if (Variables.gameType != null)
        {
            GameStop();
        }

        SwapGameToStart();

        // Switches the music back to the main song and restores the game buttons.
        gameObject.GetComponent<AudioManager>().PlayMainSong();
        GameButsSwitch(true);
        
    }

    /* FAIL DIALOG WHEN STAGE START */
    public void ShowGameFailDialogue()
    {
        // Reached on timeout in Chapters mode and from CalcMistakes. Clearing the counts and
        // stopping the counters keeps UpdateRate from entering the timeout branch again.
        stageFailObj.SetActive(true);
        GameButsSwitch(false);

        Variables.answersCorrect = 0;
        Variables.answersWrong = 0;
        StopCounters();
    }

    public void HideGameFailDialogue()
    {
        stageFailObj.SetActive(false);
        // Closing the dialog always returns to the start scene.
        GoBack();
    }

    public void ShowPracticeEnd()
    {
        // Reached on timeout in Practice mode. It clears the counts and stops the counters, just
        // like the fail dialog.
        stagePracticeObj.SetActive(true);
        GameButsSwitch(false);

        Variables.answersCorrect = 0;
        Variables.answersWrong = 0;
        StopCounters();
    }

    public void HidePracticeEnd()
    {
        stagePracticeObj.SetActive(false);
        GoBack();
    }


    //Drawing the countdown and filling the cubes with an effect
    IEnumerator DrawCoLevel(GameObject[] tasks, float delay){

        // With no task array the whole animation is skipped, so this coroutine does not restart
        // the counters.
        if (tasks != null)
        {
            // If tutorial mode
            if (Variables.gameType == "tf" || Variables.gameType == "mle")
            {
                // For the "tf" and "mle" game types, the third task is hidden during the countdown
                // and shown again after it.
                if (tasks[2] != null)
                    tasks[2].SetActive(false);
            }


            // Stops the counters so no time passes during the countdown; StartCounters at the end
            // resets the time to zero.
            this.StopCounters();
            animFill = new Image[tasks.Length];
            animFillChild = new Image[tasks.Length];
            animFillHider = new Image[tasks.Length];
            animFillR = new AnimFillReader[tasks.Length];

            ShowCountdown(true);
            counterText.fontSize = 56;

            float iterator = 0.0f;
            float alpha = 0.0f;
            int speed = 30;
            // 1.5 / 30 gives 0.05 per step, so a fill reaches 1 after about 20 of a phase's 30
            // steps.
            float iSpeed = 1.5f / speed;


            counterText.text = "Get Ready";


            //setting all the items and filling and making them invisible
            for (int i = 0; i < tasks.Length; i++)
            {
                // Tasks without an AnimFillReader keep null entries and are skipped here and in
                // every later loop.
                animFillR[i] = tasks[i].GetComponent<AnimFillReader>();

                

                if (animFillR[i] == null)
                {
                    continue;
                }

                animFill[i] = tasks[i].GetComponent<Image>();
                animFillChild[i] = animFillR[i].fillImage;
                animFillHider[i] = animFillR[i].fillHider;
                animFillR[i].butText.SetActive(false);


                // All fills start at zero and the button labels are hidden, so the cubes begin
                // invisible.
                animFill[i].fillAmount = 0;
                animFillChild[i].fillAmount = 0;
                animFillHider[i].fillAmount = 0;

            }
            // "Get Ready" stays on screen for one second before the numbers start.
            yield return new WaitForSeconds(1f); //at the start (delay) the getready that sets everything appears

            counterText.text = "3";
            // Size 1 lets the "3" grow from almost nothing in the first phase.
            counterText.fontSize = 1;



            // Each phase takes 30 steps of at least 0.015 s plus a 0.25 s pause. The label shows
            // "3", "2" and "1" in turn while the cubes appear, take their colour and then lose
            // their cover.
            for (int n = 0; n < 3; n++) //when text appears until it disapears 3 stages  first fills the cube with gray second turns it to the actual pair color then hides cube
            {
                for(int i = 0; i < speed; i++)
                {
                    for (int m = 0; m < tasks.Length; m++)
                    {
                        if (animFillR[m] == null)
                        {
                            continue;
                        }
                        
                        if (n.Equals(0))
                        {
                            //make all cubes fill
                            animFillHider[m].fillAmount += iSpeed;
                            // Snaps the hider and base image to full once nearly filled, and shows
                            // the cube's label.
                            if (animFillHider[m].fillAmount > 0.98f)
                            {
                                animFill[m].fillAmount = 1;
                                animFillHider[m].fillAmount = 1;
                                animFillR[m].butText.SetActive(true);
                            }
                                
                        }
                        else if (n.Equals(1))
                        {
                            // set the color of the fill to the correct color of the pair
                            animFillChild[m].fillAmount += iSpeed;
                        }
                        else if (n.Equals(2))
                        {
                            // hide the cubes once they are filled
                            animFillHider[m].fillAmount -= iSpeed;
                        }
                        else{
                            //do nothing
                        }

                    }

                    // The first speed / 5 = 6 steps grow the size by 20 each, up to 120. The
                    // remaining 24 steps shrink it by 5 each, back to about 0, and a negative
                    // value is clamped to 0.1, which casts to 0.
                    if (i < speed / 5)
                    {
                        iterator += speed / 1.5f;
                    }
                    else
                    {
                        iterator -= iSpeed * 100;
                    }

                    if(iterator < 0)
                    {
                        iterator = 0.1f;
                    }

                    counterText.fontSize = (int)iterator;

                    // The alpha goes from 0.9 at the first step down to 0.9 - 29/30 at the last,
                    // so each number fades out within its phase.
                    alpha = (float)i / speed;
                    counterCol.a = 0.9f - alpha;
                    counterText.color = counterCol;

                    yield return new WaitForSeconds(0.015f);
                }

                yield return new WaitForSeconds(0.25f);
                
                // After phases 0 and 1, the next number is shown and iterator restarts at 0 so it
                // grows again.
                if (n.Equals(0))
                {
                    counterText.text = "2";
                    counterText.fontSize = 0;
                    iterator = 0;

                }
                if (n.Equals(1))
                {
                    counterText.text = "1";
                    counterText.fontSize = 0;
                    iterator = 0;
                }
            }


            // If tutorial mode
            if (Variables.gameType == "tf" || Variables.gameType == "mle")
            {
                if (tasks[2] != null)
                    tasks[2].SetActive(true);
            }


            // Restores the font size and opaque white colour that the next countdown starts from.
            counterText.fontSize = 0;
            counterCol = Color.white;

            // Hiding the counter also reapplies the final fill state through CounterValuesReset.
            // StartCounters then zeroes the time and begins the round.
            ShowCountdown(false);
            this.StartCounters();

        }

    }
    #endregion

   
}
