/*
 * Holds the game's settings and round state as static fields that every script reads and writes,
 * along with the tables tasks draw from. A scene object sets manager and creates the answer and
 * object lists in Awake, so ResetAnswers and other list users need it to have woken first. Several
 * setters depend on each other: field_size caps by gameType and numPairs checks field_size, so
 * gameType must be set before field_size, and field_size before numPairs. Inspector fields with
 * ranges hold per-scene setup values.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Variables : MonoBehaviour {	// Variables for setup

	public static string compareTag = "";
	public const int comboForBonus = 10;
	public const int timePenalty = 5;
	public const int starsToUnlockChapter = 10;
	/// <summary>
	/// The header lists the codes that the switches on gameType below accept.
	/// </summary>
	[HeaderAttribute("pairs | seq | san | tf | mle")]
	public string game_type = "seq";
	public static bool allowZero = false;
	[RangeAttribute(1, 8)]
	public int f_size;
	public static int defaultTasksNum;
	[RangeAttribute(1, 50)]
	public int min_ans;
	[RangeAttribute(10, 100)]
	public int max_ans;
	[RangeAttribute(0, 6)]
	public int equation_type;
	public static int numQuads = 1;
	public static int sameAnswers = 1;
	public const int whileLoopLimit = 15;
	public static GameObject[] gameTasks;
    public static int equationParts = 2;
    public static int equationTypes = 4;
    public static bool stopCounters = true;
	public static int starManagerUsed = 0;
	public static GameObject manager;
	public static GameManager gManager;
	public static StarManager starManager;
    public static AudioManager audioManager;
    public static Options options;
    public static LevelSetup levSetup;
    public static UnityAdsManager unityAds;
    public static bool compareTF;
	public static Text scoreText;
    public static Text timeText;
	public static GameObject startScene;         
	public static GameObject gameScene;         
	public static GameObject endScene;         

	public static int uniqueAnswer = 999;
    public static string[] multiList = new string[] { "" };
    public static Color textColor = Color.white;
    public static int[] percListEasy = new int[] { 10, 20, 25, 50 };

	/// <summary>
	/// Each getter builds a new array; indexes 0 to 2 hold "null" because field_size never stays
	/// below 3.
	/// </summary>
	private static string[] fieldSizesPairs { get { return new string[] {"null", "null", "null", "1x2", "2x2", "2x3", "3x3", "3x4", "4x4"};}}
	private static string[] fieldSizesEq { get { return new string[] { "null", "null", "null", "1x2", "1x3", "1x4", "1x5", "1x6" }; } }
	private static string[] fieldSizesAn { get { return new string[] { "null", "null", "null", "1x2", "1x3", "1x4" }; } }
	public static string getFieldSizeText {
		get {
			// Looks up the grid label for the current size, e.g. "pairs" with field_size 5 gives
			// "2x3"; sizes past the table and unknown types give the string "null".
			switch(gameType) {
			case "seq": return field_size < fieldSizesEq.Length ? fieldSizesEq[field_size] : "null";
			case "san": return field_size < fieldSizesAn.Length ? fieldSizesAn[field_size] : "null";
			case "pairs": return field_size < fieldSizesPairs.Length ? fieldSizesPairs[field_size] : "null";
			case "tf": return "true_false";
			case "mle": return "more_less";
			default: return "null";
			}
		}
	}

    /// <summary>
    /// Jagged table read by row index; row 0 is empty, and the trailing comments mark the index of
    /// some rows, up to 100.
    /// </summary>
    public static int[][] percList = {
	  	new int[] { },//0
		new int[] { 5,10,20,25,50 },
		new int[] { 5,8,10,20,25,40,50 },
		new int[] { 5,6,10,12,15,20,25,30,50,60,75 },
		new int[] { 5,8,10,16,20,25,40,50,80 },//4
		new int[] { 5,10,20,25,50 },
		new int[] { 5,6,8,10,12,15,20,24,25,30,40,50,60,75 },
		new int[] { 5,7,10,14,20,25,28,35,50,70 },
		new int[] { 5,8,10,16,20,25,32,40,50,80 },
		new int[] { 5,6,9,10,12,15,18,20,25,30,36,45,50,60,75,90 },
		new int[] { 5,8,10,20,25,40,50 },
		new int[] { 5,10,11,20,22,25,44,50,55 },
		new int[] { 5,6,8,10,12,15,16,20,24,25,30,40,48,50,60,75,80 },
		new int[] { 5,10,13,20,25,26,50,52,65 },
	   	new int[] { 5,7,8,10,14,20,25,28,35,40,50,56,70 },//14
	   	new int[] { 5,6,10,12,15,20,25,30,50,60,75 },
	   	new int[] { 5,8,10,16,20,25,32,40,50,64,80 },
	   	new int[] { 5,10,17,20,25,34,50,68,85 },
	   	new int[] { 5,6,8,9,10,12,15,18,20,24,25,30,36,40,45,50,60,72,75,90 },
		new int[] { 5,10,19,20,25,38,50,76,95 },
		new int[] { 5,8,10,16,20,25,40,50,80 },
		new int[] { 5,6,7,10,12,14,15,20,21,25,28,30,35,42,50,60,70,75,84 },
		new int[] { 5,8,10,11,20,22,25,40,44,50,55,88 },
		new int[] { 5,10,20,23,25,46,50,92 },
		new int[] { 5,6,8,10,12,15,16,20,24,25,30,32,40,48,50,60,75,80,96 },
		new int[] { 5,10,20,25,50 },
		new int[] { 5,8,10,13,20,25,26,40,50,52,65 },
		new int[] { 5,6,9,10,12,15,18,20,25,27,30,36,45,50,54,60,75,90 },
		new int[] { 5,7,8,10,14,16,20,25,28,35,40,50,56,70,80 },
		new int[] { 5,10,20,25,29,50,58 },			// for 29
		new int[] { 5,6,8,10,12,15,20,24,25,30,40,50,60,75 },
		new int[] { 5,10,20,25,31,50,62 },			// for 31
		new int[] { 5,8,10,16,20,25,32,40,50,64,80 },
		new int[] { 5,6,10,11,12,15,20,22,25,30,33,44,50,55,60,66,75 },
		new int[] { 5,8,10,17,20,25,34,40,50,68,85 },
		new int[] { 5,7,10,14,20,25,28,35,50,70 },
		new int[] { 5,6,8,9,10,12,15,16,18,20,24,25,30,36,40,45,48,50,60,72,75,80,90 },
		new int[] { 5,10,20,25,37,50,74 },			// for 37
		new int[] { 5,8,10,19,20,25,38,40,50,76,95 },
		new int[] { 5,6,10,12,13,15,20,25,26,30,39,50,52,60,65,75,78 },
		new int[] { 5,8,10,16,20,25,32,40,50,80 },
		new int[] { 5,10,20,25,41,50,82 },			// for 41
		new int[] { 5,6,7,8,10,12,14,15,20,21,24,25,28,30,35,40,42,50,56,60,70,75,84 },
		new int[] { 5,10,20,25,43,50,86 },
		new int[] { 5,8,10,11,16,20,22,25,40,44,50,55,80,88 },
		new int[] { 5,6,9,10,12,15,18,20,25,30,36,45,50,60,75,90 },
		new int[] { 5,8,10,20,23,25,40,46,50,92 },
		new int[] { 5,10,20,25,47,50,94 },
		new int[] { 5,6,8,10,12,15,16,20,24,25,30,32,40,48,50,60,64,75,80,96 },
		new int[] { 5,7,10,14,20,25,28,35,49,50,70,98 },
		new int[] { 5,8,10,20,25,40,50 },
		new int[] { 5,6,10,12,15,17,20,25,30,34,50,51,60,68,75,85 },
		new int[]{ 5,8,10,13,16,20,25,26,40,50,52,65,80 },
		new int[]{ 5,10,20,25,50,53 },				// for 53
		new int[]{ 5,6,8,9,10,12,15,18,20,24,25,27,30,36,40,45,50,54,60,72,75,90 },
		new int[]{ 5,10,11,20,22,25,44,50,55 },
		new int[]{ 5,7,8,10,14,16,20,25,28,32,35,40,50,56,70,80 },
		new int[]{ 5,6,10,12,15,19,20,25,30,38,50,57,60,75,76,95 },
		new int[] { 5,8,10,20,25,29,40,50,58 },
		new int[]{ 5,10,20,25,50,59 },				// for 59
		new int[]{ 5,6,8,10,12,15,16,20,24,25,30,40,48,50,60,75,80 },//60
		new int[]{ 5,10,20,25,50,61 },				// for 61
		new int[]{ 5,8,10,20,25,31,40,50,62 },		// 62
		new int[]{ 5,6,7,9,10,12,14,15,18,20,21,25,28,30,35,36,42,45,50,60,63,70,75,84,90 },
		new int[]{ 5,8,10,16,20,25,32,40,50,64,80 },
		new int[]{ 5,10,13,20,25,26,50,52,65 },
		new int[]{ 5,6,8,10,11,12,15,20,22,24,25,30,33,40,44,50,55,60,66,75,88 },
		new int[]{ 5,10,20,25,50,67 },
		new int[]{ 5,8,10,16,17,20,25,34,40,50,68,80,85 },
		new int[]{ 5,6,10,12,15,20,23,25,30,46,50,60,69,75,92 },
		new int[]{ 5,7,8,10,14,20,25,28,35,40,50,56,70 },//70
		new int[]{ 5,10,20,25,50,71 },//71
		new int[]{ 5,6,8,9,10,12,15,16,18,20,24,25,30,32,36,40,45,48,50,60,72,75,80,90,96 },
		new int[]{ 5,10,20,25,50,73 },				// for 73
		new int[]{ 5,8,10,20,25,37,40,50,74 },		// 74
		new int[]{ 5,6,10,12,15,20,25,30,50,60,75 },// for 75
		new int[]{ 5,8,10,16,19,20,25,38,40,50,76,80,95 },//76
		new int[]{ 5,7,10,11,14,20,22,25,28,35,44,50,55,70,77 },
		new int[]{ 5,6,8,10,12,13,15,20,24,25,26,30,39,40,50,52,60,65,75,78 },
		new int[]{ 5,10,20,25,50,79 },				// for 79
		new int[]{ 5,8,10,16,20,25,32,40,50,64,80 },// on 80
		new int[]{ 5,6,9,10,12,15,18,20,25,27,30,36,45,50,54,60,75,81,90 },
		new int[]{ 5,8,10,20,25,40,41,50,82 },		// 82
		new int[]{ 5,10,20,25,50,83 },				// for 83
		new int[]{ 5,6,7,8,10,12,14,15,16,20,21,24,25,28,30,35,40,42,48,50,56,60,70,75,80,84 },
		new int[]{ 5,10,17,20,25,34,50,68,85 },
		new int[]{ 5,8,10,20,25,40,43,50,86 },		// 86
		new int[]{ 5,6,10,12,15,20,25,29,30,50,58,60,75,87 },
		new int[]{ 5,8,10,11,16,20,22,25,32,40,44,50,55,80,88 },
		new int[]{ 5,10,20,25,50,89 },				// for 89
		new int[]{ 5,6,8,9,10,12,15,18,20,24,25,30,36,40,45,50,60,72,75,90 },
		new int[]{ 5,7,10,13,14,20,25,26,28,35,50,52,65,70,91 },
		new int[]{ 5,8,10,16,20,23,25,40,46,50,80,92 },
		new int[]{ 5,6,10,12,15,20,25,30,31,50,60,62,75,93 },
		new int[]{ 5,8,10,20,25,40,47,50,94 },
		new int[]{ 5,10,19,20,25,38,50,76,95 },// 95
		new int[]{ 5,6,8,10,12,15,16,20,24,25,30,32,40,48,50,60,64,75,80,96 },
		new int[]{ 5,10,20,25,50,97 },// for 97
		new int[]{ 5,7,8,10,14,20,25,28,35,40,49,50,56,70,98 },//98	6x7, 2 holes
		new int[]{ 5,6,9,10,11,12,15,18,20,22,25,30,33,36,44,45,50,55,60,66,75,90,99 },//99 for 11x9,9x11,11x99,99x11
		new int[] { 5,8,10,16,20,25,40,50,80 }, //100
	};

	public static float darkness;
	
	private static int _fieldSize;
	public static int field_size {
		get{return _fieldSize;}
		set{
			// Caps the size per mode: seq at 7, san at 6 and pairs at 8, while tf is fixed at 4
			// and mle at 5; e.g. pairs set to 10 stores 8.
			switch(gameType) {
			case "seq":
				if(value <= 7) {
					_fieldSize = value;
				} else {
					_fieldSize = 7;
				}
				break;
			case "san":
				if(value <= 6) {
					_fieldSize = value;
				} else {
					_fieldSize = 6;
				}
				break;
			case "pairs":
				if(value <= 8) {
					_fieldSize = value;
				} else {
					_fieldSize = 8;
				}
				break;
			case "tf":
				_fieldSize = 4;
				break;
			case "mle":
				_fieldSize = 5;
				break;
			default:
				_fieldSize = value;
				break;
			}
			// This tests the capped value, so tf and mle keep their fixed sizes.
			if(_fieldSize < 3) {
				Debug.Log("Too low field size!");
				_fieldSize = 3;
			}
		}
	}
    public static bool fullRangeAns { get; set; }
	public static int max_answer;
	public static int min_answer;
	public static int saved_min;
	public static int allowDots = 0;	//1 true | 0 false

    public static GameMode gameMode;
    public static string gameType;          // "seq" , "pairs", "null"
    /// <summary>
    /// Any string other than the first four codes, null included, maps to More_less_or_Equals.
    /// </summary>
    public static GameType m_gameType {
        get {
            if (gameType == "pairs") {
                return GameType.Find_Pair;
            }
            else if (gameType == "seq") {
                return GameType.Find_Answer;
            }
            else if (gameType == "san") {
                return GameType.Find_Equation;
            }
            else if (gameType == "tf")
                return GameType.True_or_False;
            else 
                return GameType.More_less_or_Equals;
        }
    }

	private static int _numPairs;		// pairs pairing

	public static int numPairs {
		get{return _numPairs;}
		set{
			// In pairs mode the grid needs two cells per pair; outside Practice, too many pairs
			// are cut to field_size/2, e.g. field_size 5 and value 3 store 2. Other modes always
			// store 1.
			if(gameType == "pairs") {
				if(value*2 > field_size) {
                    if (gameMode == GameMode.Practice) {
                        _numPairs = value;
                    } else {
                        Debug.Log("Incorrect pairsNum for this fieldSize, fixing..");
                        _numPairs = field_size / 2;
                    }
				}
				else
					_numPairs = value;
			} else
				_numPairs = 1;
		}
	}

    public static int pairsDone;
	public static int numTriples;			// for triples in pairing

    //data about currentLevel:
    public static int currentLevel;
	public static int mainLevel;
	public static int[] currentLevelTasks;	// load from file ( Levels[currentLevel] )
    public static int answersCorrect;
	public static int answersWrong;
	public static int[] levelMistakes;
	public static GameLanguage language;
	public static bool percEasyBool;	//"PercEasy"
	public static int comboAnswer;
    /// <summary>
    /// Ten operator codes in the same order as equationText; each get builds a new array.
    /// </summary>
    public static string[] eqType { get { return new string[] { "+", "-", "*", "/", "^2", "^1/2", "%", "mix1", "mix2", "mix3" }; } }
	public static int equationType = 0;
    private static string[] equationText {
        get {
            return new string[] { "Addition", "Subtraction", "Multiplication", "Division", "Power", "Root", "Percentage", "Mix 01", "Mix 02", "Mix 03" };
        }
	}
    public static string getEquationTypeText {
        get {
            // Indexes equationText with equationType directly, e.g. 3 gives Division; values of 10
            // or more give "null".
            return equationType < equationText.Length ? equationText[equationType] : "null";
        }
    }
	public static string currentEquationType;
	public static float currentTime;
	public static int currentScore;
	public static int[] checkAnswer;
	public static List<int> all_answers;	// as number
	public static List<string> all_parts;	// as string
	public static List<GameObject> usedFields;
	public static List<GameObject> pairedObjs;
	public static List<GameObject> lastPairedObjs;
	public static List<GameObject> unpairedObjs;
	public static List<int> usedAnswers;

	public static int checkNow = 0;
	public static int attempt = 0;
	public static float deactivationTime = 0f;	//time to spend after last right action

	// endscene
	public static int score;
	public static int scoreToAdd = 0;
	public static int scorePenalty = 0;
	public static int comboBonus {
		get {
			// Reports the penalty as a positive number whatever its sign.
			return Mathf.Abs(scorePenalty);
		}
	}
	public static int prevBestScore = 0;
	/// <summary>
	/// Builds a new list of the squares of 1 to 10 on each get, so a caller's changes never reach
	/// other callers.
	/// </summary>
	public static List<int> powerList {
		get {
			List<int> MyList = new List<int>();
			MyList.Add(1);
			MyList.Add(4);
			MyList.Add(9);
			MyList.Add(16);
			MyList.Add(25);
			MyList.Add(36);
			MyList.Add(49);
			MyList.Add(64);
			MyList.Add(81);
			MyList.Add(100);
			return MyList;
		}
	}
	/// <summary>
	/// Builds a new list of the cubes of 1 to 5 on each get.
	/// </summary>
	public static List<int> power3List {
		get {
			List<int> MyList = new List<int>();
			MyList.Add(1);
			MyList.Add(8);
			MyList.Add(27);
			MyList.Add(64);
			MyList.Add(125);
			return MyList;
		}
	}
	public static EquationType equationsType {
		get{ return (EquationType)equationType;	}
	}

	/// <summary>
	/// Keeps the last bonus computed, which is returned while currentTime is not positive.
	/// </summary>
	private static int _timeBonusScore { get; set; }
	public static int timeBonusScore { get{

			if (currentTime > 0) {
				// The cast truncates the elapsed time before scaling, so levelTime 60 and
				// currentTime 42.7 give 17*10 = 170.
				_timeBonusScore = (int)(levelTime - currentTime) * 10;
			return _timeBonusScore;
			}
			return _timeBonusScore;
		}
	}
	public static int levelTime;
	public static Text levelText;
    #region Awake, Start, Update methods
    /// <summary>
    /// Creates the shared lists and records this object as manager; code that uses all_answers,
    /// usedFields or the paired lists relies on this having run.
    /// </summary>
    void Awake() {
		usedFields = new List<GameObject>();
		pairedObjs = new List<GameObject>();
		all_answers = new List<int>();
		all_parts = new List<string>();
		lastPairedObjs = new List<GameObject>();
		unpairedObjs = new List<GameObject>();
		manager = gameObject;
	}

	void Start() {
	}
	#endregion

	public void UpdateValues() {
		// equationType is 1-based here: 0, or a value above ten, picks a random operator, while 1
		// gives "+" and 10 gives "mix3".
		if (equationType.Equals(0) || equationType > eqType.Length) {
			currentEquationType = eqType[Random.Range(0, eqType.Length)];
		} else
			currentEquationType = eqType[equationType - 1];
    }

	/// <summary>
	/// Starts a fresh round: clears answers and used fields, zeroes the counters and reactivates
	/// every task object, skipping null entries.
	/// </summary>
	public void ResetAnswers() {
		all_answers.Clear();
		usedFields.Clear();
		checkNow = 0;
		attempt = 0;
		answersCorrect = 0;
		answersWrong = 0;
		if (gameTasks != null) {
			for (int i = 0; i < gameTasks.Length; i++) {
				if (gameTasks[i] != null)
					gameTasks[i].SetActive(true);
			}
		}
    }

    /// <summary>
    /// Replaces currentLevelTasks with a new array of amount entries, each set to defaultValue; an
    /// amount of 0 gives an empty array.
    /// </summary>
    public static void SetDefaultCurrentLevelTasks(int amount, int defaultValue) {
        currentLevelTasks = new int[amount];
        for (int i = 0; i < currentLevelTasks.Length; i++) {
            currentLevelTasks[i] = defaultValue;
        }
    }
}
