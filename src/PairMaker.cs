/*
 * Copies the shared task objects from Variables.gameTasks into a private list when ReadAnswers
 * runs; FindPair does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PairMaker : MonoBehaviour {
    List<GameObject> fields;

    public void FindPair() {

    }

    public void ReadAnswers() {
        fields = new List<GameObject>();
        for (int i = 0; i < Variables.gameTasks.Length; i++) {
            fields.Add(Variables.gameTasks[i]);
        }
    }
}
