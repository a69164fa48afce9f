/*
 * Maps star-mode level indices to game settings and pushes them into the shared options object.
 * Start registers the instance in Variables.levSetup, caches the FieldMaker and flattens the stage
 * objects of Variables.starManager into levels. SetLevel picks game type, equation kind, field
 * size, score, penalty, answer range and time for levels 0 to 33 and passes them to SetupLevel.
 * SetNextLevel and ReplayLevel instead tell an AutoLevel in levels to run itself. The bonus
 * methods forward to the AutoLevel at Variables.mainLevel.
 */
using UnityEngine;

public class LevelSetup : MonoBehaviour {
    
    /// <summary>
    /// Last index passed to SetLevel, mirrored into Variables.mainLevel.
    /// </summary>
    private int currentLevel;


    /// <summary>
    /// Set in Start and null until then, which the checks before SetPositions allow for.
    /// </summary>
    private FieldMaker fMaker;

    [HideInInspector]	//it's weird but inspector somehow lost levels (dunno why)
    public AutoLevel[] levels;
    
    /// <summary>
    /// Working values for one level. They keep their values between SetLevel calls, so case 33,
    /// which assigns nothing, passes on whatever the previous level set, or "find_answer" and zeros
    /// on the first call.
    /// </summary>
    private string gType = "find_answer";
    private int eqType, fSize, scor, penal, minAn, maxAn, lTime;

    // Use this for initialization
    void Start() {
        // Registration comes before reading Variables.manager and filling levels; FillAutolevels
        // needs Variables.starManager to be set by then.
        Init();
        fMaker = Variables.manager.GetComponent<FieldMaker>();
        FillAutolevels();
    }

    // initialize script from within other scripts
    public virtual void Init() {
        // Public and virtual, so other scripts can register the instance and subclasses can extend
        // the step.
        Variables.levSetup = this;
    }

    private void FillAutolevels() {
        int current = 0;
        // Stage objects are flattened row by row, so levels[k] is the k-th stage across all rows:
        // rows of 9 and 10 stages put the second row's first stage at index 9. starsAvail must be
        // at least the total stage count.
        levels = new AutoLevel[Variables.starManager.starsAvail];
        AutoLevel setup;

        for (int i = 0; i < Variables.starManager.levelStages.Length; i++) {
            for (int j = 0; j < Variables.starManager.levelStages[i].Length; j++) {
                setup = Variables.starManager.levelStages[i][j].GetComponent<AutoLevel>();
                levels[current] = setup;
                current++;
            }
        }
    }

    public void GiveBonusLife(int amount) {
        // levels is null until Start fills it, so a bonus requested earlier is dropped; otherwise
        // it goes to the AutoLevel at Variables.mainLevel.
        if (levels != null) {
            levels[Variables.mainLevel].ApplyBonusMistakes(amount);
        }
    }

    public void GiveBonusTime(int amount) {
        if (levels != null) {
            levels[Variables.mainLevel].ApplyBonusTime(amount);
        }
    }

    public void GiveBonusScore(int amount) {
        if (levels != null) {
            levels[Variables.mainLevel].ApplyBonusScore(amount);
        } else {
            // Unlike the other two bonuses, a dropped score bonus is logged.
            Debug.Log("Bonus failed");
        }
    }

    public void SetNextLevel() {
        // SetPositions(false) is called only when FieldMaker is cached and a game type is set.
        if (fMaker != null && Variables.gameType != null) {
            fMaker.SetPositions(false);
        }

        // The next level runs only if its index lies inside levels and its slot is filled; past
        // the last level, GameStop and SwapGameToStart are called instead.
        if (Variables.mainLevel + 1 < levels.Length && levels[Variables.mainLevel + 1] != null) {
            levels[Variables.mainLevel + 1].RunMyLevel();
        } else {
            Debug.Log("null reference detected or out of levels");
            Variables.gManager.GameStop();
            Variables.gManager.SwapGameToStart();
        }
    }

    public void SetLevel(int level) {
        // mainLevel is updated before the switch, so even an index the switch rejects becomes the
        // level that the bonuses and SetNextLevel refer to.
        currentLevel = level;
        Variables.mainLevel = currentLevel;

        // preset for star mode
        Variables.options.SetGameMode(2f);

        switch (level) {

            #region LEVEL_1
            // Levels 0–8 cycle find_answer, find_equation and match_pair over Addition,
            // Subtraction and Mix01. SetLevel(5) gives match_pair with Subtraction, 4 fields, 30
            // points, penalty 15, answers 1–6 and 60 seconds, which SetupLevel turns into
            // SetGameType(1f).
            case 0: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Addition; fSize = 3; scor = 25; penal = 10; minAn = 1; maxAn = 6; lTime = 60;
                    break;
                }
            case 1: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Addition; fSize = 3; scor = 25; penal = 10; minAn = 1; maxAn = 6; lTime = 60;
                    break;
                }
            case 2: {
                    gType = "match_pair";
                    eqType = (int)EquationType.Addition; fSize = 3; scor = 25; penal = 10; minAn = 1; maxAn = 6; lTime = 60;
                    break;
                }
            case 3: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Subtraction; fSize = 3; scor = 25; penal = 10; minAn = 1; maxAn = 6; lTime = 60;
                    break;
                }
            case 4: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Subtraction; fSize = 3; scor = 30; penal = 15; minAn = 1; maxAn = 6; lTime = 60;
                    break;
                }
            case 5: {
                    gType = "match_pair";
                    eqType = (int)EquationType.Subtraction; fSize = 4; scor = 30; penal = 15; minAn = 1; maxAn = 6; lTime = 60;
                    break;
                }
            case 6: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Mix01; fSize = 5; scor = 60; penal = 20; minAn = 6; maxAn = 15; lTime = 60;
                    break;
                }
            case 7: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Mix01; fSize = 4; scor = 60; penal = 20; minAn = 6; maxAn = 15; lTime = 60;
                    break;
                }
            case 8: {
                    gType = "match_pair";
                    eqType = (int)EquationType.Mix01; fSize = 5; scor = 60; penal = 20; minAn = 6; maxAn = 15; lTime = 60;
                    break;
                }
            #endregion

            #region LEVEL_2
            // Levels 9–18 add true_or_false, with answers 1–8 for Addition and Mix01, then Mix02
            // with answers 4–12 and 75 seconds across four game types.
            case 9: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Addition; fSize = 3; scor = 30; penal = 15; minAn = 1; maxAn = 8; lTime = 60;
                    break;
                }
            case 10: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Addition; fSize = 2; scor = 30; penal = 15; minAn = 1; maxAn = 8; lTime = 60;
                    break;
                }
            case 11: {
                    gType = "true_or_false";
                    eqType = (int)EquationType.Addition; fSize = 5; scor = 30; penal = 20; minAn = 1; maxAn = 8; lTime = 60;
                    break;
                }
            case 12: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Mix01; fSize = 4; scor = 30; penal = 15; minAn = 1; maxAn = 8; lTime = 60;
                    break;
                }
            case 13: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Mix01; fSize = 3; scor = 35; penal = 15; minAn = 1; maxAn = 8; lTime = 60;
                    break;
                }
            case 14: {
                    gType = "true_or_false";
                    eqType = (int)EquationType.Mix01; fSize = 5; scor = 30; penal = 20; minAn = 1; maxAn = 8; lTime = 60;
                    break;
                }
            case 15: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Mix02; fSize = 5; scor = 60; penal = 20; minAn = 4; maxAn = 12; lTime = 75;
                    break;
                }
            case 16: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Mix02; fSize = 4; scor = 60; penal = 20; minAn = 4; maxAn = 12; lTime = 75;
                    break;
                }
            case 17: {
                    gType = "match_pair";
                    eqType = (int)EquationType.Mix02; fSize = 6; scor = 60; penal = 20; minAn = 4; maxAn = 12; lTime = 75;
                    break;
                }
            case 18: {
                    gType = "true_or_false";
                    eqType = (int)EquationType.Mix02; fSize = 5; scor = 60; penal = 20; minAn = 4; maxAn = 12; lTime = 75;
                    break;
                }
            #endregion

            #region LEVEL_3
            // Levels 19–27 run Multiplication, Division and Mix02 under find_answer, find_equation
            // and more_less_equals, with answers 2–10 and times of 60, 75 and 90 seconds by
            // operation.
            case 19: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Multiplication; fSize = 5; scor = 40; penal = 15; minAn = 2; maxAn = 10; lTime = 60;
                    break;
                }
            case 20: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Multiplication; fSize = 5; scor = 40; penal = 15; minAn = 2; maxAn = 10; lTime = 60;
                    break;
                }
            case 21: {
                    gType = "more_less_equals";
                    eqType = (int)EquationType.Multiplication; fSize = 5; scor = 40; penal = 15; minAn = 2; maxAn = 10; lTime = 60;
                    break;
                }
            case 22: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Division; fSize = 6; scor = 45; penal = 20; minAn = 2; maxAn = 10; lTime = 75;
                    break;
                }
            case 23: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Division; fSize = 5; scor = 45; penal = 20; minAn = 2; maxAn = 10; lTime = 75;
                    break;
                }
            case 24: {
                    gType = "more_less_equals";
                    eqType = (int)EquationType.Division; fSize = 5; scor = 45; penal = 20; minAn = 2; maxAn = 10; lTime = 75;
                    break;
                }
            case 25: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Mix02; fSize = 6; scor = 45; penal = 20; minAn = 2; maxAn = 10; lTime = 90;
                    break;
                }
            case 26: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Mix02; fSize = 5; scor = 45; penal = 20; minAn = 2; maxAn = 10; lTime = 90;
                    break;
                }
            case 27: {
                    gType = "more_less_equals";
                    eqType = (int)EquationType.Mix02; fSize = 5; scor = 45; penal = 20; minAn = 2; maxAn = 10; lTime = 90;
                    break;
                }
            #endregion

            #region LEVEL_4
            // Levels 28–32 run all five game types on Mix01 with answers 6–15; match_pair gets 8
            // fields and 150 seconds, the rest 120.
            case 28: {
                    gType = "find_answer";
                    eqType = (int)EquationType.Mix01; fSize = 7; scor = 60; penal = 25; minAn = 6; maxAn = 15; lTime = 120;
                    break;
                }
            case 29: {
                    gType = "find_equation";
                    eqType = (int)EquationType.Mix01; fSize = 5; scor = 60; penal = 25; minAn = 6; maxAn = 15; lTime = 120;
                    break;
                }
            case 30: {
                    gType = "match_pair";
                    eqType = (int)EquationType.Mix01; fSize = 8; scor = 60; penal = 25; minAn = 6; maxAn = 15; lTime = 150;
                    break;
                }
            case 31: {
                    gType = "true_or_false";
                    eqType = (int)EquationType.Mix01; fSize = 5; scor = 60; penal = 25; minAn = 6; maxAn = 15; lTime = 120;
                    break;
                }
            case 32: {
                    gType = "more_less_equals";
                    eqType = (int)EquationType.Mix01; fSize = 5; scor = 60; penal = 25; minAn = 6; maxAn = 15; lTime = 120;
                    break;
                }
            #endregion

            // Assigns nothing, so SetupLevel repeats the values left by the previous SetLevel
            // call.
            case 33: {
                    break;
                }
            default: {
                    // Returns before SetupLevel, so the options keep their previous settings.
                    Debug.Log("level is out of range");
                    return;
                }
        }
        SetupLevel(eqType, gType, fSize, scor, penal, minAn, maxAn, lTime);
    }

    public void ReplayLevel() {
        // Re-runs the AutoLevel at Variables.mainLevel; levels must already have been filled by
        // Start.
        levels[Variables.mainLevel].RunMyLevel();
    }

    protected void SetupLevel(int equationType, string gameType, int fieldSize, int score, int penalty, int minAns, int maxAns, int levelTime) {
        // Pushes one level's settings into Variables.options and Variables, starting with the
        // star-mode game mode.
        Variables.options.SetGameMode(2f);

        if (Variables.gameType != null && fMaker != null) {
            fMaker.SetPositions(false);
        }

        Variables.options.SetEquationType(equationType);

        // Game type names map to option codes: match_pair 1, find_answer 2, find_equation 3,
        // true_or_false 4, more_less_equals 5. Any other name is only logged, and SetGameType is
        // not called.
        if (gameType.Equals("find_answer")) {
            Variables.options.SetGameType(2f);
        } else if (gameType.Equals("find_equation")) {
            Variables.options.SetGameType(3f);
        } else if (gameType.Equals("match_pair")) {
            Variables.options.SetGameType(1f);
        } else if (gameType.Equals("true_or_false")) {
            Variables.options.SetGameType(4f);
        } else if (gameType.Equals("more_less_equals")) {
            Variables.options.SetGameType(5f);
        } else {
            Debug.Log("cant find such game type");
        }

        Variables.options.SetFieldSize(fieldSize);
        // Score and penalty are written straight into Variables rather than through the options
        // object.
        Variables.scoreToAdd = score;
        Variables.scorePenalty = penalty;
        Variables.options.SetSliderPositions();
        Variables.options.SetMaxAnswer(maxAns);
        Variables.options.SetMinAnswer(minAns);
        Variables.options.SetLevelTime(levelTime);
    }
}
