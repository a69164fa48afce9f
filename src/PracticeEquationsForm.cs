/*
 * Adds a field-size label, which is filled after the base labels on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class PracticeEquationsForm : GeneralTextForm {

	[SerializeField] protected Text v_fieldSize;

	protected override void OnEnable()
	{
		base.OnEnable();
		SetText(v_fieldSize, Variables.getFieldSizeText);

	}
}
