/*
 * Shows only the inherited base labels and adds no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class PracticeTrueFalseForm : GeneralTextForm {

}
