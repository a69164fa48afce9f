/*
 * Holds one level's inspector settings. When RunMyLevel is called, it publishes them to Variables
 * and the LevelSetup base, then starts play through Variables.gManager. Rewarded bonuses for time
 * and lives are stored here and added to the base time and mistakes on the next run.
 * ApplyBonusScore instead adds its score at once and closes the stage-end popup. OnEnable fills
 * the best-score and level-number labels from prefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoLevel : LevelSetup {

    public EquationType equationType;
	public GameType gameType;

    [Range(3, 8)]
    [SerializeField]
    int field_size;
    [SerializeField]
    int score;
    [SerializeField]
    int penalty;
    [SerializeField]
    int minAnswer;
    [SerializeField]
    int maxAnswer;
    [SerializeField]
    int levelTime; // Level time
    [SerializeField]
    int pairs = 1;                 ///< Item for Pair-Gamemode | Count of pairs

    [Header("Other")]
    [SerializeField]
	int tasksNum = 15;
    [SerializeField]
    int levelMistakes = 3;

	[SerializeField]
	bool fullRangeAnswer = true;

	private int bonusTime, bonusMistakes, bonusScore;

	public int myLevel{ get; set; }


	public Text bestLevelScoreT;
	public Text levelValueT;

	/// <summary>
	/// A bonus of 0 counts as unused, so these read true only after an Apply call with a non-zero
	/// amount.
	/// </summary>
	public bool hasBonusTime{
		get{ return bonusTime != 0; }
	}

	public bool hasBonusLife{
		get{ return bonusMistakes != 0; }
	}

	public bool hasAnyBonus{
		get{
			return bonusTime != 0 || bonusMistakes != 0;
		}
	}

	public override void Init(){
	}

	public void RunMyLevel(){
		Variables.mainLevel = myLevel;
		Variables.fullRangeAns = fullRangeAnswer;

		//Set amount of all lives for this level
		if (Variables.levelMistakes.Length > myLevel)
			Variables.levelMistakes [myLevel] = levelMistakes + bonusMistakes;
		else {
			// When myLevel is past the end of levelMistakes, the run stops here before tasks,
			// setup or GameStart, so no level starts.
			Debug.Log ("LevelMistakes array is out of range. length: " + Variables.levelMistakes.Length);
			return;
		}

		//Set amount of tasks for this level
		Variables.currentLevelTasks [myLevel] = tasksNum;

		//Setup level
		SetupLevel((int)equationType, ConvertGameType(), field_size, score, penalty, minAnswer, maxAnswer, levelTime + bonusTime);
		// Set after SetupLevel and before GameStart, so the pair count is in place when play
		// begins.
		Variables.numPairs = pairs;

		//Start level :D
		Variables.gManager.GameStart ();
	}

	internal void ApplyBonusScore(int amount){
		bonusScore = amount;

		// Unlike the time and life bonuses, the score goes into the running game at once instead
		// of waiting for the next run.
		Variables.gManager.AddScore (bonusScore, true); //call from 'stage Complete' PopUp

		Variables.gManager.popUp_stageEnd.SetActive (false);
	}

	/// <summary>
	/// Only the first non-zero amount sticks; a second call is logged and ignored, so 10 then 5
	/// keeps 10.
	/// </summary>
	internal void ApplyBonusTime(int amount){
		if (bonusTime == 0)
			bonusTime = amount;
		else
			Debug.Log ("Bonus Time already added here!");
	}

	internal void ApplyBonusMistakes(int amount){
		if (bonusMistakes == 0)
			bonusMistakes = amount;
		else
			Debug.Log ("Bonus Mistake already added here!");
	}

	void OnEnable(){
		//BestScore used
		string key = "score" + myLevel;
		// Labels are optional, and each is filled only if assigned; the level is shown 1-based, so
		// myLevel 0 displays "1".
		if (bestLevelScoreT != null)
			bestLevelScoreT.text = PlayerPrefs.GetInt (key).ToString ();

		//showing level
		if (levelValueT != null)
			levelValueT.text = (myLevel+1).ToString ();
	}

	#region StringConverters
	/// <summary>
	/// Maps an equation type to its symbol; an unlisted value logs a message and returns an empty
	/// string.
	/// </summary>
	string ConvertEquationType(EquationType et){
		string result = string.Empty;
		switch (et) {
		case EquationType.Addition:			result = "+"; 		break;
		case EquationType.Subtraction:		result = "-"; 		break;
		case EquationType.Multiplication:	result = "*"; 		break;
		case EquationType.Division:			result = "/"; 		break;
		case EquationType.Power:			result = "^2";		break;
		case EquationType.SquareRoot:		result = "^1/2";    break;
		case EquationType.Percentage:		result = "%"; 		break;
		case EquationType.Mix01:			result = "mix1";	break;
		case EquationType.Mix02:			result = "mix2";	break;
		case EquationType.Mix03:			result = "mix3";	break;
		default:												Debug.Log ("Unknown equation type"); break;
		}
		return result;
	}

	/// <summary>
	/// Returns the game-mode key passed to SetupLevel; an unlisted type logs a message and returns
	/// an empty string.
	/// </summary>
	string ConvertGameType(){
		string result = string.Empty;
			switch (gameType) {
			case GameType.Find_Answer:			result = "find_answer"; 		break;
			case GameType.Find_Equation:		result = "find_equation"; 		break;
			case GameType.Find_Pair:			result = "match_pair"; 		break;
			case GameType.True_or_False:		result = "true_or_false";		break;
			case GameType.More_less_or_Equals:	result = "more_less_equals";    break;
			default:															Debug.Log ("Not implemented gameType"); break;
			}
			return result;
	}	
	#endregion
}
