/*
 * Adds a pair-count label after the inherited field-size and base labels on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class PracticePairsForm : PracticeEquationsForm {

    [SerializeField] protected Text v_pairs;

    protected override void OnEnable() {
        base.OnEnable();
        SetText(v_pairs, Variables.numPairs.ToString());

    }
}
