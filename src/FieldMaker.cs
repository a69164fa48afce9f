/*
 * Builds the play field for each round. DefineList uses Variables.gameType and
 * Variables.field_size to choose a pool of task objects, which becomes Variables.gameTasks, and
 * the array of slot transforms they are laid out on. SetPositions then moves the pool onto those
 * slots or parks it. SetEquations fills Variables.all_answers and asks each task's EquationMaker
 * to build an equation for its answer. Answers come from FillPairs for "pairs", "seq" and "san",
 * or from FillMleCompare and FillTfCompare for the two-value comparison types; all of them draw
 * numbers through FindUniqueAnswer. All state is shared through static Variables, so MakeField has
 * to run before SetEquations, which relies on the active flags and EquationMaker.pos values that
 * SetPositions sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FieldMaker : MonoBehaviour {

    [Header("Pairs")]
    public Transform[] list_1x2;
    public Transform[] list_2x2;
    public Transform[] list_2x3;
    public Transform[] list_3x3;
    public Transform[] list_3x4;
    public Transform[] list_4x4;

    [Header("Single Equation")]
    public Transform[] seq_list_1x2;
    public Transform[] seq_list_1x3;
    public Transform[] seq_list_1x4;
    public Transform[] seq_list_1x5;
    public Transform[] seq_list_1x6;

    [Header("Single Answer")]
    public Transform[] sa_list_1x2;
    public Transform[] sa_list_1x3;
    public Transform[] sa_list_1x4;

    [Header("True or False")]
    public Transform[] tf_list_2x2;

    [Header("More, Less or Equal")]
    public Transform[] mle_list_2x3;

    [Header("Pairs fields")]
    public GameObject[] tasks;
    public GameObject[] seqTasks;
    public GameObject[] saTasks;
    public GameObject[] tfTasks;
    public GameObject[] mleTasks;
    
    /// <summary>
    /// Parking point: tasks that are not on the field are moved here before being deactivated.
    /// </summary>
    public Transform resetPosition;

    /// <summary>
    /// Layout picked by DefineList and read by SetPositions. It keeps its previous value, which is
    /// null before the first successful pick, when the size or type is not recognised.
    /// </summary>
    private Transform[] currentList;
    private List<int> all_fields;
    
    /// <summary>
    /// Scratch list of comparison signs, rebuilt on every FillTfCompare call.
    /// </summary>
    private List<string> signList = new List<string>();

	void Start () {
        
    }
    

    /// <summary>
    /// Sets the parameters of the field and objects as well as their array (Variables.gameTasks) depending on the game type (Variables.gameType).
    /// </summary>
    void DefineList()
    {
        
        // Each case sets both Variables.gameTasks and currentList. An unknown type only logs, so
        // both keep whatever the previous call left. For "pairs", field_size values 3 to 8 each
        // select one layout; for example, 5 selects list_2x3.
        switch (Variables.gameType) {
            case "pairs":
                Variables.gameTasks = tasks;
                switch (Variables.field_size) {
                    case 3:
                        currentList = list_1x2;
                        break;
                    case 4:
                        currentList = list_2x2;
                        break;
                    case 5:
                        currentList = list_2x3;
                        break;
                    case 6:
                        currentList = list_3x3;
                        break;
                    case 7:
                        currentList = list_3x4;
                        break;
                    case 8:
                        currentList = list_4x4;
                        break;
                    default:
                        Debug.LogError("Invalid field size");
                        break;
                }
                break;
            case "seq":
                Variables.gameTasks = seqTasks;
                // Single-equation rounds use one pair. Sizes above 7 are clamped through Options
                // before the switch reads field_size, because the seq cases stop at 7.
                Variables.options.SetPairsNumber(1);
                if (Variables.field_size > 7) {
                    Variables.options.SetFieldSize(7);
                    Debug.Log("too large field_size, resizing");
                }
                switch (Variables.field_size) {
                    case 3:
                        currentList = seq_list_1x2;
                        break;
                    case 4:
                        currentList = seq_list_1x3;
                        break;
                    case 5:
                        currentList = seq_list_1x4;
                        break;
                    case 6:
                        currentList = seq_list_1x5;
                        break;
                    case 7:
                        currentList = seq_list_1x6;
                        break;
                    default:
                        Debug.LogError("Invalid field size");
                        break;
                }
                break;
            case "san":
                Variables.gameTasks = saTasks;
                Variables.options.SetPairsNumber(1);
                // Same clamping as "seq", but the san cases cover only sizes 3 to 5.
                if (Variables.field_size > 5) {
                    Variables.options.SetFieldSize(5);
                    Debug.Log("Too large field_size, resizing");
                }
                switch (Variables.field_size) {
                    case 3:
                        currentList = sa_list_1x2;
                        break;
                    case 4:
                        currentList = sa_list_1x3;
                        break;
                    case 5:
                        currentList = sa_list_1x4;
                        break;
                    default:
                        Debug.LogError("Invalid field size");
                        break;
                }
                break;
            case "tf":
                Variables.gameTasks = tfTasks;
                // The comparison types ignore the chosen size: tf is set to 4 and mle to 5, and
                // each has a single layout.
                Variables.options.SetFieldSize(4);
                currentList = tf_list_2x2;
                break;
            case "mle":
                Variables.gameTasks = mleTasks;
                Variables.options.SetFieldSize(5);
                currentList = mle_list_2x3;
                break;

            default:
                if (Variables.gameType == null) {
                    Debug.Log("Wrong gameType: null");
                }
                else {
                    Debug.Log("Wrong gameType: " + Variables.gameType);
                }
                break;

        }
    }
    /// <summary>
    /// Restores all equations goes back to default values (as on field creation).
    /// </summary>
    public void RemakeFields() {
        int pos;
        // Rebuilds only the tasks in Variables.lastPairedObjs and keeps the answer already stored
        // at their slot. pos is the index SetPositions wrote to the EquationMaker, so all_answers
        // must still hold this round's values. ReadEqType runs once per task, so in mixed types
        // the rebuilt equation may use a different operation. The task is then reactivated and its
        // colour reset through AnimFillReader.
        for (int i = 0; i < Variables.lastPairedObjs.Count; i++) {
            pos = Variables.lastPairedObjs[i].GetComponent<EquationMaker>().pos;
            ReadEqType();
            Variables.gameTasks[pos].GetComponent<EquationMaker>().SetEquation(Variables.all_answers[pos], pos);
            Variables.gameTasks[pos].SetActive(true);
            Variables.gameTasks[pos].GetComponent<AnimFillReader>().SetColNormal();
        }
    }

    public void ResizeGameField(int size) {
        // Only the upper bound of 8 is checked here; smaller unsupported sizes reach DefineList,
        // which logs them. MakeField runs before SetEquations so that the new layout's active
        // flags are already in place.
        if (size > 8) {
            Debug.Log("cant do that");
            return;
        }
        Variables.options.SetFieldSize(size);
        MakeField();
        SetEquations();
    }

    public void MakeField()
    {
        SetPositions(true);
    }
    /// <summary>
    /// Resets the position and all reletad variables of fields objects, that are curently on the field. If bool "isActive" is set to "true" - the fields go to their places, if "false" - "reset".
    /// </summary>
    /// <param name="isActive">If set to <c>true</c> is active.</param>
    public void SetPositions(bool isActive) {
        // Only the placing pass re-selects the pool and layout. The parking pass works on whatever
        // Variables.gameTasks already holds.
        if (isActive) {
            DefineList();
        }
        GameObject[] list = Variables.gameTasks;
        
        if (list == null) {
            return;
        }
        // Example: with a 4-slot layout and a 16-task pool, tasks 0 to 3 are placed and shown, and
        // tasks 4 to 15 are moved to resetPosition and hidden.
        for (int i = 0; i < list.Length; i++) {
            if (isActive) {
                if (i < currentList.Length) {
                    if (list[i].GetComponent<RectTransform>() != null) {

                        if (!list[i].activeSelf) {
                            list[i].SetActive(true);
                        }
                        list[i].GetComponent<RectTransform>().position = currentList[i].position;
                        list[i].GetComponent<RectTransform>().localScale = currentList[i].localScale;
                        // Records the slot index. RemakeFields later uses it to find this task's
                        // answer in all_answers.
                        list[i].GetComponent<EquationMaker>().pos = i;
                    }
                    else {

                        if (!list[i].activeSelf) {
                            list[i].SetActive(true);
                        }
                        // Tasks without a RectTransform take only the slot position; their scale
                        // and EquationMaker index are left as they were.
                        list[i].transform.position = currentList[i].position;
                    }
                    list[i].SetActive(isActive);
                }
                else {
                    if (!list[i].activeSelf) {
                        list[i].SetActive(true);
                    }
                    list[i].transform.position = resetPosition.position;
                    list[i].SetActive(false);
                }
            }
            else {
                // Parking pass: every task in the pool is moved to resetPosition and hidden,
                // whatever the layout.
                if (!list[i].activeSelf) {
                    list[i].SetActive(true);
                }
                list[i].transform.position = resetPosition.position;
                list[i].SetActive(isActive);
            }
        }
    }
    /// <summary>
    /// Sets the equations of the field objects no matter what game mode is used, but it also checks if objects are active - in other words if they are assigned to be used.
    /// </summary>
    public void SetEquations() {
        // Answers are generated first so that all_answers is complete before any EquationMaker
        // reads it. The loop runs field_size times and uses index i into both gameTasks and
        // all_answers.
        SetAnswers();
        for (int i = 0; i < Variables.field_size; i++) {
            // The comparison types have only two answers, from FillMleCompare. So only tasks 0 and
            // 1 get equations, and only if they carry an EquationMaker; their active flag is not
            // checked.
            if (Variables.gameType.Equals("tf") || Variables.gameType.Equals("mle")) {
                if (i < 2) {
                    if(Variables.gameTasks[i].GetComponent<EquationMaker>() != null) {
                        ReadEqType();
                        Variables.gameTasks[i].GetComponent<EquationMaker>().SetEquation(Variables.all_answers[i], i);
                    }
                }
            }
            else if (Variables.gameTasks[i].activeSelf) {
                ReadEqType();
                Variables.gameTasks[i].GetComponent<EquationMaker>().SetEquation(Variables.all_answers[i], i);
            }
        }
    }

    private void SetAnswers() {
        // Practice and Chapters produce answers the same way, since StoryMode just calls
        // ArcadeMode. Any other mode logs and leaves all_answers unchanged.
        switch (Variables.gameMode) {
            case GameMode.Practice:
                ArcadeMode();
                break;
            case GameMode.Chapters:
                StoryMode();
                break;
            default:
                Debug.Log("Unassigned gameMode");
                break;
        }
    }
    void ArcadeMode() {
        // "pairs", "seq" and "san" share FillPairs, which branches on the type internally.
        switch (Variables.gameType) {
            case "pairs":
            case "seq":
            case "san":
                FillPairs();
                break;

            case "tf":
                FillTfCompare();
                break;
            case "mle":
                FillMleCompare();
                break;
            default:
                Debug.Log("Wrong game type, cant do anything");
                break;
        }
    }
    void StoryMode() {
        ArcadeMode();
    }

    
   
    /// <summary>
    /// Sets the list of answers of no-repeat number of pairs.
    /// </summary>
    void FillPairs() {
        // allElementsList holds the slot indices that are still free. all_answers and all_parts
        // first get one placeholder per slot, so each later RemoveAt/Insert pair replaces one
        // slot's value without changing the list length. Because the placeholders are 0,
        // FindUniqueAnswer treats 0 as taken while any placeholder remains.
        List<int> allElementsList = new List<int>();
        Variables.unpairedObjs.Clear();
        Variables.all_answers.Clear();
        Variables.all_parts.Clear();
        int numOfElements = Variables.field_size;
        int answer = 0, num = 0;
        bool spawnAnswer = false;

        for (int i = 0; i < numOfElements; i++) {
            allElementsList.Add(i);
            Variables.all_answers.Add(0);
            Variables.all_parts.Add("null");
        }
        
        for (int i = 0; i < numOfElements; i++) {
            // num indexes into the n - i free slots still left, so it always picks a valid free
            // slot.
            num = Random.Range(0, numOfElements - i);

            // The first numPairs*2 steps alternate. An even step draws a new answer, and the next
            // step writes the same answer into a second free slot, so each pair shares one answer.
            // Later steps give each remaining slot its own answer and record that slot's task in
            // unpairedObjs.
            if (i < Variables.numPairs*2) {
                if (!spawnAnswer) {
                    // "seq" and "san" put the first copy of each answer in the lowest free slot
                    // instead of a random one. With numPairs set to 1 by DefineList, that is slot
                    // 0, and its partner lands in a random other slot.
                    if (Variables.gameType.Equals("seq") || Variables.gameType.Equals("san")) {
                        answer = FindUniqueAnswer();
                        Variables.all_answers.RemoveAt(allElementsList[0]);
                        Variables.all_answers.Insert(allElementsList[0], answer);
                        allElementsList.RemoveAt(0);
                        spawnAnswer = !spawnAnswer;

                    }
                    else {
                        answer = FindUniqueAnswer();
                        Variables.all_answers.RemoveAt(allElementsList[num]);
                        Variables.all_answers.Insert(allElementsList[num], answer);
                        allElementsList.RemoveAt(num);
                        spawnAnswer = !spawnAnswer;
                    }
                }
                else {
                    Variables.all_answers.RemoveAt(allElementsList[num]);
                    Variables.all_answers.Insert(allElementsList[num], answer);
                    allElementsList.RemoveAt(num);
                    spawnAnswer = !spawnAnswer;
                }
            }
            else {
                // Example for "pairs" with four slots and one pair: at i=0, num=2 puts A in slot
                // 2, leaving free slots [0,1,3]. At i=1, num=0 puts A in slot 0, leaving [1,3].
                // Steps i=2 and i=3 put the unpaired B and C into slots 1 and 3 in random order,
                // giving for example [A, C, A, B].
                answer = FindUniqueAnswer();
                Variables.all_answers.RemoveAt(allElementsList[num]);
                Variables.all_answers.Insert(allElementsList[num], answer);
                Variables.unpairedObjs.Add(Variables.gameTasks[allElementsList[num]]);
                allElementsList.RemoveAt(num);
            }
        }
    }
    void FillMleCompare() {
        // Produces exactly two answers plus two matching placeholders, and sets
        // Variables.compareTag to the actual relation between the two answers.
        Variables.all_answers.Clear();
        Variables.all_parts.Clear();
        Variables.all_parts.Add("null");
        Variables.all_parts.Add("null");
        Variables.all_answers.Add(FindUniqueAnswer());
        // Integer Random.Range excludes its upper bound, so this draws from 1 to 4, giving a
        // one-in-four chance of a forced equal pair. Otherwise the second value comes from
        // FindUniqueAnswer, which avoids the first value unless its retry limit runs out; that is
        // why the "=" fallback remains.
        if (Random.Range(1,5).Equals(1)) {
            Variables.all_answers.Add(Variables.all_answers[0]);
            Variables.compareTag = "=";
        }
        else {
            Variables.all_answers.Add(FindUniqueAnswer());
            if(Variables.all_answers[0] > Variables.all_answers[1]) {
                Variables.compareTag = ">";
            }
            else if(Variables.all_answers[0] < Variables.all_answers[1]) {
                Variables.compareTag = "<";
            }
            else {
                Variables.compareTag = "=";
            }
        }
        
    }
    void FillTfCompare() {
        FillMleCompare();
        // Builds the pair with FillMleCompare, then shows a sign in the Text under gameTasks[2].
        // Half the time it shows the true compareTag; otherwise it shows one of the other two
        // signs at random. compareTF records whether the shown sign is correct. If no Text is
        // found, only a log is written and compareTF is left as it was.
        signList.Clear();
        signList.Add(">");
        signList.Add("<");
        signList.Add("=");

        Text mainText = Variables.gameTasks[2].GetComponentInChildren<Text>();
        
        if (Random.Range(1,3).Equals(1)) {
            
            if (mainText != null) {
                mainText.text = Variables.compareTag;
                Variables.compareTF = true;
            }
            else {
                Debug.Log("unable to find text field");
            }
        }
        else {
            
            if (mainText != null) {
                // Removing the true sign leaves two, so for a true "<" the shown sign is ">" or
                // "=" with equal chance.
                signList.Remove(Variables.compareTag);
                mainText.text = signList[Random.Range(0, signList.Count)];
                Variables.compareTF = false;
            }
            else {
                Debug.Log("unable to find text field");
            }
        }
    }
    

    /// <summary>
    /// Finds a unique answer based on the current equation type and the allowed answer range.
    /// </summary>
    /// <returns>The unique answer.</returns>
    public static int FindUniqueAnswer() {
        
        // Draws a candidate, then redraws it in up to three stages, each duplicate check capped by
        // Variables.whileLoopLimit. When a cap runs out, the current candidate is returned even if
        // it repeats a value in all_answers.
        int _ans;
        if (Variables.equationsType == EquationType.Power) {
            _ans = CheckPowers();

        }
        else {
            // The +1 makes max_answer itself reachable, since integer Random.Range excludes its
            // upper bound.
            _ans = Random.Range(Variables.min_answer, Variables.max_answer + 1);
        }

        
        // ReadEqType re-rolls Variables.currentEquationType here as a side effect, and the checks
        // below use that roll.
        ReadEqType();
        int maxCount = Variables.whileLoopLimit;
        // For "^2" the candidate must be in powerList or power3List. The counter drops by one per
        // redraw, logs once when it reaches zero, and the loop stops there.
        if (Variables.currentEquationType == "^2") {
            while (!Variables.powerList.Contains(_ans) && !Variables.power3List.Contains(_ans)) {
                _ans = CheckPowers();
                maxCount--;
                if (maxCount == 0) {
                    Debug.Log("can`t find unique answer for Powers");
                }
                if (maxCount <= 0) {
                    break;
                }
            }
            maxCount = Variables.whileLoopLimit;
        }
        

        // Checks uniqueness against all_answers, and also rejects 0 unless allowZero is set. In
        // power mode the redraw goes through CheckPowers, so the candidate stays a power-list
        // entry.
        if (Variables.allowZero == false) {
            while ((Variables.all_answers.Contains(_ans) || _ans == 0) && maxCount > 0) {
                if (Variables.equationsType == EquationType.Power) {
                    _ans = CheckPowers();
                }
                else {
                    _ans = Random.Range(Variables.min_answer, Variables.max_answer + 1);
                }
                maxCount--;
                if (maxCount == 0) {
                    Debug.Log("can`t find unique answer with allowed answer 0");
                }
            }
        } else {
            while (Variables.all_answers.Contains(_ans) && maxCount > 0) {
                if (Variables.equationsType == EquationType.Power) {
                    _ans = CheckPowers();
                }
                else {
                    _ans = Random.Range(Variables.min_answer, Variables.max_answer + 1);
                }
                maxCount--;
                if (maxCount == 0) {
                    Debug.Log("infinite loop detected, cant find unique answer");
                }
            }
        }
        maxCount = Variables.whileLoopLimit;
        // For "%" and "^1/2", when min_answer is negative, a negative candidate is always redrawn
        // from Random.Range(1, max_answer), while the duplicate part of the check is capped again.
        // When min_answer is not negative, these types take no extra step.
        if (Variables.currentEquationType == "%")
        {
            if(Variables.min_answer < 0)
            {
                while ((Variables.all_answers.Contains(_ans) && maxCount > 0) || _ans < 0)
                {
                    _ans = Random.Range(1, Variables.max_answer);
                    maxCount--;
                }
            } 
        }
        else if (Variables.currentEquationType == "^1/2")
        {
            if(Variables.min_answer < 0)
            {
                while ((Variables.all_answers.Contains(_ans) && maxCount > 0) || _ans < 0)
                {
                    _ans = Random.Range(1, Variables.max_answer);
                    maxCount--;
                }
            }
        }
        return _ans;

    }

    static int CheckPowers() {
        

        // Returns an entry from power3List (only when fullRangeAns is set, on a coin flip) or
        // otherwise from powerList. A higher max_answer allows more leading entries: for example,
        // max_answer 70 allows powerList indices 0 to 7, or power3List indices 0 to 3.
        int max = Variables.max_answer;
        if (Variables.fullRangeAns && Random.Range(0, 2) == 0) {
            // Within each band a coin flip decides whether index 0 is excluded, so index 0 is
            // picked less often. With five entries, index 0 has probability 0.5 × 1/5 = 0.1, and
            // each other index 0.5 × 1/4 + 0.5 × 1/5 = 0.225.
            if (max >= 125) {
                //5
                if (Random.Range(0,2) == 0)
                    return Variables.power3List[Random.Range(1,5)];
                else return Variables.power3List[Random.Range(0, 5)];
            }
            else if (max >= 64) {
                //4
                if (Random.Range(0, 2) == 0)
                    return Variables.power3List[Random.Range(1, 4)];
                else return Variables.power3List[Random.Range(0, 4)];
            }
            else if (max >= 27) {
                //3
                if (Random.Range(0, 2) == 0)
                    return Variables.power3List[Random.Range(1, 3)];
                else return Variables.power3List[Random.Range(0, 3)];
            }
            else {
                // Below the lowest band only indices 0 and 1 are possible, with no coin flip.
                return Variables.power3List[Random.Range(0, 2)];
            }
        }
        else {
            if (max >= 100) {
                if(Random.Range(0,2) == 0)
                    return Variables.powerList[Random.Range(1, 10)];
                else
                    return Variables.powerList[Random.Range(0, 10)];
            }
            else if (max >= 81) {
                if (Random.Range(0, 2) == 0)
                    return Variables.powerList[Random.Range(1, 9)];
                else
                    return Variables.powerList[Random.Range(0, 9)];
            }
            else if (max >= 64) {
                if (Random.Range(0, 2) == 0)
                    return Variables.powerList[Random.Range(1, 8)];
                else
                    return Variables.powerList[Random.Range(0, 8)];
            }
            else if (max >= 49) {
                if (Random.Range(0, 2) == 0)
                    return Variables.powerList[Random.Range(1, 7)];
                else
                    return Variables.powerList[Random.Range(0, 7)];
            }
            else if (max >= 36) {
                if (Random.Range(0, 2) == 0)
                    return Variables.powerList[Random.Range(1, 6)];
                else
                    return Variables.powerList[Random.Range(0, 6)];
            }
            else if (max >= 25) {
                if (Random.Range(0, 2) == 0)
                    return Variables.powerList[Random.Range(1, 5)];
                else
                    return Variables.powerList[Random.Range(0, 5)];
            }
            else if (max >= 16) {
                if (Random.Range(0, 2) == 0)
                    return Variables.powerList[Random.Range(1, 4)];
                else
                    return Variables.powerList[Random.Range(0, 4)];
            }
            else if (max >= 9) {
                if (Random.Range(0, 2) == 0)
                    return Variables.powerList[Random.Range(1, 3)];
                else
                    return Variables.powerList[Random.Range(0, 3)];
            }
            else {
                return Variables.powerList[Random.Range(0, 2)];
            }
        }
    }

    public static void ReadEqType() {
        // The mixed types pick a random entry from the first 7, 2 or 5 entries of Variables.eqType
        // (Mix03, Mix01 and Mix02). Any other type uses the fixed index Variables.equationType.
        if (Variables.equationsType == EquationType.Mix03) {
            Variables.currentEquationType = Variables.eqType[Random.Range(0, 7)];
        }
        else if (Variables.equationsType == EquationType.Mix01) {
            Variables.currentEquationType = Variables.eqType[Random.Range(0, 2)];
        }else if(Variables.equationsType == EquationType.Mix02) {
            Variables.currentEquationType = Variables.eqType[Random.Range(0, 5)];
        }
        else{
            Variables.currentEquationType = Variables.eqType[Variables.equationType];
        }
    }


    /// <summary>
    /// Writes the answers in console. Used for debug only
    /// </summary>
    void WriteAnswersInConsole() {
        // Joins the answers with commas; for example, [3, 5, 3] logs "answers: 3, 5, 3".
        string answ = string.Empty;
        for (int i = 0; i < Variables.all_answers.Count; i++) {
            if (i.Equals(0)) {
                answ += Variables.all_answers[i];
            }
            else {
                answ += ", " + Variables.all_answers[i];
            }
        }
        Debug.Log("answers: " + answ);
    }

}
