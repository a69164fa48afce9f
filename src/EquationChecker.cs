/*
 * Judges a player's click on a field against game state shared through Variables, for several
 * modes: a single answer against the first task, true/false against a stored flag, a comparison
 * sign against a stored tag, and multi-click matching where the first click records the answer to
 * match. Each check records the chosen objects in Variables.usedFields. SetAllTrue or SetAllFalse
 * then colours them, plays a sound and starts a coroutine that, after Variables.deactivationTime,
 * either hides the matched fields or restores their colour. When solved pairs reach
 * Variables.numPairs, the delayed step ends the level and rebuilds the field through FieldMaker.
 * Pair games first reshuffle answers in PrepareNewFields.
 */
using UnityEngine;
using System.Collections;

public class EquationChecker : MonoBehaviour {
    /// <summary>
    /// Cached in Awake; drives the waiting and normal colour states of this object's own field in
    /// CheckEquation.
    /// </summary>
    private AnimFillReader fillReader;
    /// <summary>
    /// This field's answer, reread from EquationMaker at every check and set back to 0 by
    /// ResetCheckers.
    /// </summary>
    private int ans;

	// Use this for initialization
	void Awake () {
        // Looks only on this GameObject, so the AnimFillReader has to be attached alongside this
        // checker.
        fillReader = GetComponent<AnimFillReader>();
	}
	
    private int GetEqual() {
        // Read fresh at each call, so a value reassigned by EquationMaker.SetEquation is picked up
        // without caching here.
        return GetComponent<EquationMaker>().equals;
    }

    public void CheckSingleEquation() {
        // Each single-click check starts from a clean selection: ResetCheckers drops earlier
        // state, then usedFields holds only this object, so SetAllTrue or SetAllFalse colour and
        // later hide or restore just this field.
        ResetCheckers();
        ans = GetEqual();
        Variables.usedFields.Clear();
        Variables.usedFields.Add(gameObject);
        //End of preparations, this is not equations creator now this is pair checking script
        //single answer and more less equal work similarly, 2d array will result only from equations check/single answer
        if (ans.Equals(Variables.gameTasks[0].GetComponent<EquationMaker>().equals)) {
            Variables.pairsDone++;
            SetAllTrue();
        } else {
            SetAllFalse();
        }
    }

    public void CheckSingleAnswer() {
        // this method in this realization equal with CheckSingleEquation()
        CheckSingleEquation();
    }

    public void CheckTrueOrFalse(bool isItTrue) {
        ResetCheckers();
        ans = GetEqual();
        Variables.usedFields.Clear();
        Variables.usedFields.Add(gameObject);

        // Correct whenever the player's choice agrees with Variables.compareTF, so pressing false
        // while compareTF is false also scores.
        if (isItTrue == Variables.compareTF) {
            Variables.pairsDone++;
            SetAllTrue();
        } else {
            SetAllFalse();
        }
    }

    public void CheckMoreLessEqual(int value) {
        ResetCheckers();
        ans = GetEqual();
        Variables.usedFields.Clear();
        Variables.usedFields.Add(gameObject);

        bool the_same;

        // Only the sign of value matters: below zero expects "<", above zero ">", zero "=". Value
        // -3 with compareTag "<" is correct; value 2 with "=" is a mistake.
        if (value < 0) {
            if (Variables.compareTag == "<") {
                the_same = true;
            } else {
                the_same = false;
            }
        } else if (value > 0) {
            if (Variables.compareTag == ">") {
                the_same = true;
            } else {
                the_same = false;
            }
        } else {
            if (Variables.compareTag == "=") {
                the_same = true;
            } else {
                the_same = false;
            }
        }

        if (the_same) {
            Variables.pairsDone++;
            SetAllTrue();
        } else {
            SetAllFalse();
        }
    }

    /// <summary>
    /// Multi-click matching through shared state. The first click (usedFields empty) stores this
    /// field's answer in Variables.checkNow and shows it waiting. Each later click clears the
    /// selection if it is the same object, joins it if the answer matches, or fails the whole
    /// selection if it does not.
    /// </summary>
    public void CheckEquation() {
        if (Variables.usedFields.Count.Equals(0)) {
            ResetCheckers();
            ans = GetEqual();
            Variables.checkNow = ans;
            Variables.usedFields.Add(gameObject);
            fillReader.SetColWaiting();
        } else {
            ans = GetEqual();
            if (ans.Equals(Variables.checkNow)) {
                Variables.attempt++;
                // Only the first entry is examined. If it is this object, the click deselects it
                // and returns; otherwise this object is appended and the loop breaks at once. Both
                // exits are needed because a List enumerator throws once the list is changed
                // during foreach.
                foreach (GameObject obj in Variables.usedFields) {
                    if (obj.Equals(gameObject)) {
                        obj.GetComponent<AnimFillReader>().SetColNormal();
                        Variables.usedFields.Remove(gameObject);
                        // An emptied selection is reset so the next click is handled as a first
                        // click again.
                        if (Variables.usedFields.Count < 1) {
                            ResetCheckers();
                        }
                        return;
                    } else {
                        Variables.usedFields.Add(gameObject);
                        break;
                    }
                }
                // attempt counts matching follow-up clicks, and the group completes when it
                // reaches Variables.sameAnswers. With sameAnswers 1, the second matching click
                // makes attempt 1, which is not below 1, so the pair is scored.
                if (Variables.attempt < Variables.sameAnswers) {
                    fillReader.SetColWantMore();
                    print("ill never be here yet");
                } else {
                    Variables.pairsDone++;
                    SetAllTrue();
                    // By this point SetAllTrue has already copied usedFields into the coroutine's
                    // array, so clearing the list does not change which objects get hidden.
                    ResetCheckers();
                }
            } else {
                // The mismatching field joins the selection first, so it and the earlier waiting
                // field both flash false.
                Variables.usedFields.Add(gameObject);
                SetAllFalse();
                ResetCheckers();
            }
        }
    }

    private bool IsItLast() {
        // Evaluated inside SetAllTrue, before the delay and after pairsDone was incremented. With
        // numPairs 3, the third solved pair makes it true, and the coroutine ends the level
        // instead of hiding fields.
        return Variables.pairsDone >= Variables.numPairs;
    }

    private void ResetPairs() {
        Variables.pairsDone = 0;
    }

    /// <summary>
    /// Clears the per-selection state shared through Variables; pairsDone is left alone so progress
    /// within the level survives.
    /// </summary>
    public void ResetCheckers() {
        ans = 0;
        Variables.checkNow = 0;
        Variables.attempt = 0;
        Variables.usedFields.Clear();
    }

    private void SetAllTrue() {
        // On the first solved pair of a round in a "pairs" game, both pair lists are emptied
        // before new entries arrive, so pairedObjs then holds only this round's matches for
        // PrepareNewFields.
        if (Variables.pairsDone.Equals(1)) {
            if (Variables.gameType == "pairs") { //i dont want to bother with filling both lists if its not pairs that also means No Undos
                Variables.pairedObjs.Clear();
                Variables.lastPairedObjs.Clear();
            }
        }
        for (int i = 0; i < Variables.usedFields.Count; i++) {
            Variables.usedFields[i].GetComponent<AnimFillReader>().SetColTrue();
            Variables.pairedObjs.Add(Variables.usedFields[i]);
            Variables.lastPairedObjs.Add(Variables.usedFields[i]);
        }
        // ToArray takes a copy, so later clearing of usedFields leaves the objects to hide
        // unchanged; whether this was the last pair is fixed now, before the wait.
        StartCoroutine(DisableAll(Variables.deactivationTime, Variables.usedFields.ToArray(),IsItLast()));
        PlayTrueSound();

    }

    private void SetAllFalse() {
        for (int i = 0; i < Variables.usedFields.Count; i++) {
            Variables.usedFields[i].GetComponent<AnimFillReader>().SetColFalse();
        }
        // The mistake is scored at once, while a correct answer is scored only after the delay in
        // DisableAll.
        StartCoroutine(SetAllNormal(Variables.deactivationTime, Variables.usedFields.ToArray()));
        PlayFalseSound();
        Variables.gManager.AddScore(false);
    }

    private IEnumerator SetAllNormal(float waitTime, GameObject[] objs) {
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < objs.Length; i++) {
            objs[i].GetComponent<AnimFillReader>().SetColNormal();
        }
    }

    private IEnumerator DisableAll(float waitTime, GameObject[] objs, bool end_level) {
        yield return new WaitForSeconds(waitTime);
        // At the level end the fields are not hidden, because EndLevel rebuilds them instead.
        Variables.gManager.AddScore(true);
        if (end_level) {
            EndLevel();
        } else {

            for (int i = 0; i < objs.Length; i++) {
                objs[i].SetActive(false);
            }
        }
    }

    private void EndLevel() {
        // In chapter mode each finished level counts as a correct answer and triggers the
        // GameManager's difficulty change before the new field is built.
        if(Variables.gameMode == GameMode.Chapters) {
            Variables.answersCorrect++;
            Variables.manager.GetComponent<GameManager>().DifficultyChange();
        }
        // Non-pair games regenerate equations in place and bring this field back from its true
        // colour. Pair games first rewrite the answer list with PrepareNewFields, then have
        // FieldMaker remake the fields from it.
        if (!Variables.gameType.Equals("pairs")) {
            Variables.manager.GetComponent<FieldMaker>().SetEquations();
            gameObject.GetComponent<AnimFillReader>().SetColNormal();
        } else {
            PrepareNewFields();
            Variables.manager.GetComponent<FieldMaker>().RemakeFields();
        }
        // pairsDone returns to 0 only after the new field is set up, so counting starts fresh for
        // the next level.
        ResetPairs();
    }

    /// <summary>
    /// Refills li with 0 to length-1: length 3 gives [0, 1, 2], and length 0 leaves it empty.
    /// </summary>
    private void FillNums(System.Collections.Generic.List<int> li, int length) {
        li.Clear();
        for (int i = 0; i < length; i++) {
            li.Add(i);
        }
    }

    /// <summary>
    /// Positions at or beyond the end are ignored instead of throwing.
    /// </summary>
    private void RemoveNum(System.Collections.Generic.List<int> li, int pos) {
        if (pos < li.Count) {
            li.RemoveAt(pos);
        }
    }

    /// <summary>
    /// Rewrites Variables.all_answers at the matched objects' positions so the remade field holds
    /// new pairs; each of the listOffset steps takes one random entry out of pairedObjs. With wide
    /// false, a position gets a random leftover's answer, pairing with it; without leftovers, two
    /// consecutive steps share one fresh unique answer; once numChanged reaches numPairs, positions
    /// get unique answers and their objects become unpaired. After numPairs leftover steps, wide
    /// turns true: each position then gets a unique answer and its task joins unpairedObjs, and
    /// after numPairs such steps wide turns false.
    /// </summary>
    private void PrepareNewFields() {
        int pairCounter = 0;
        int position, rand, unpairedIndex;
        bool answered = false;
        bool wide = false;
        int numChanged = 0;
        // Carries one unique answer across the two steps of a new pair; it is always assigned from
        // FindUniqueAnswer before being written.
        int same = 777;
        int listOffset = Variables.pairedObjs.Count;
        // With numPairs 2, four matched objects and three leftovers: steps 1–2 reuse two leftover
        // answers and turn wide on, then steps 3–4 give unique answers and add two tasks to
        // unpairedObjs, leaving three leftovers.
        for (int iterator = 0; iterator < listOffset; iterator++) {
            if (!wide) {
                if(Variables.unpairedObjs.Count > 0 && numChanged < Variables.numPairs) {
                    rand = Random.Range(0, Variables.pairedObjs.Count);
                    unpairedIndex = Random.Range(0, Variables.unpairedObjs.Count);
                    position = Variables.pairedObjs[rand].GetComponent<EquationMaker>().pos;
                    // RemoveAt followed by Insert at the same index replaces the value in place,
                    // keeping every other answer at its index.
                    Variables.all_answers.RemoveAt(position);
                    Variables.all_answers.Insert(position, Variables.unpairedObjs[unpairedIndex].GetComponent<EquationMaker>().equals);
                    numChanged++;
                    Variables.unpairedObjs.RemoveAt(unpairedIndex);
                    Variables.pairedObjs.RemoveAt(rand);
                    // pairCounter counts steps in the current phase; when it would reach numPairs,
                    // the phase flips and the count restarts.
                    if ((pairCounter + 1) >= Variables.numPairs) {
                        wide = !wide;
                        pairCounter = 0;
                    } else {
                        pairCounter += 1;
                    }
                } else if(numChanged < Variables.numPairs) { //pairs swap
                    if (!answered) {
                        same = FieldMaker.FindUniqueAnswer();
                        rand = Random.Range(0, Variables.pairedObjs.Count);
                        position = Variables.pairedObjs[rand].GetComponent<EquationMaker>().pos;
                        Variables.all_answers.RemoveAt(position);
                        Variables.all_answers.Insert(position, same);
                        Variables.pairedObjs.RemoveAt(rand);
                        answered = !answered;
                    } else {
                        rand = Random.Range(0, Variables.pairedObjs.Count);
                        position = Variables.pairedObjs[rand].GetComponent<EquationMaker>().pos;
                        Variables.all_answers.RemoveAt(position);
                        Variables.all_answers.Insert(position, same);
                        numChanged += 1;
                        Variables.pairedObjs.RemoveAt(rand);
                        answered = !answered;
                    }
                } else { //pairs change
                    same = FieldMaker.FindUniqueAnswer();
                    rand = Random.Range(0, Variables.pairedObjs.Count);
                    position = Variables.pairedObjs[rand].GetComponent<EquationMaker>().pos;
                    Variables.all_answers.RemoveAt(position);
                    Variables.all_answers.Insert(position, same);
                    Variables.unpairedObjs.Add(Variables.pairedObjs[rand]);
                    Variables.pairedObjs.RemoveAt(rand);

                }

            } else {
                if (Variables.pairedObjs.Count > 0) {
                    rand = Random.Range(0, Variables.pairedObjs.Count);
                    position = Variables.pairedObjs[rand].GetComponent<EquationMaker>().pos;
                    Variables.all_answers.RemoveAt(position);
                    Variables.all_answers.Insert(position, FieldMaker.FindUniqueAnswer());
                    numChanged++;
                    // The task at that answer index joins unpairedObjs, so a later rebuild can
                    // pair it again.
                    Variables.unpairedObjs.Add(Variables.gameTasks[position]);
                    Variables.pairedObjs.RemoveAt(rand);
                    if ((pairCounter + 1) >= Variables.numPairs) {
                        wide = !wide;
                        pairCounter = 0;
                    } else {
                        pairCounter += 1;
                    }
                }else {
                    Debug.Log("hm.. what am i doing here?");
                }

            }

            
        }
    }

    void PlayTrueSound() {
        GameManager.Sounds.PlaySoundTrue();
    }

    void PlayFalseSound() {
        GameManager.Sounds.PlaySoundFalse();
    }
}
