/*
 * Binds a settings panel's sliders to the shared Variables for one game type. Each value is saved
 * in PlayerPrefs under a key prefixed with the integer value of gameType; for example, a type
 * whose value is 2 stores "2maxAnswer". On enable the panel loads those values, or writes defaults
 * first if no equation type was saved yet. Each slider setter updates Variables and its label,
 * moves related sliders so the answer range, field size and pair count stay consistent, and then
 * saves. The reset button locks all controls and passes this panel to a reset dialogue.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class SetSliderText : MonoBehaviour {
	
	public GameType gameType;

	[Header ("Sliders")]
	[SerializeField] private Slider eqTypeSlider;
	[SerializeField] private Slider minAnsSlider;
	[SerializeField] private Slider maxAnsSlider;
	[SerializeField] private Slider levelTimeSlider;
	[SerializeField] private Slider fieldSizeSlider;
	[SerializeField] private Slider pairsSlider;

	[Header ("Text values")]
	[SerializeField] private Text eqTypeText;
	[SerializeField] private Text minAnsText;
	[SerializeField] private Text maxAnsText;
	[SerializeField] private Text levelTimeText;
	[SerializeField] private Text fieldSizeText;
	[SerializeField] private Text pairsText;
	
	[Header ("Other")]
	public Dropdown dropEqType;
	[SerializeField] private Text gameTypeText;
	private int defEqType;
	/// <summary>
	/// This array is indexed by Variables.equationType, not by the slider position, so in pairs
	/// mode the label names the mapped type.
	/// </summary>
	private string[] a_equationType = new string [] {"addition", "subtraction", "multiplication", "division", "power", "square root", "percentage", "mix 01", "mix 02", "mix 03 (full mix)"};

	/// <summary>
	/// a_fieldSize is used for Find_Pair and b_fieldSize for every other type. Both are indexed by
	/// field size minus one, so a field size of 4 shows "2x2" or "1x3".
	/// </summary>
	private string[] a_fieldSize = new string[] {"1x0", "1x1", "1x2", "2x2", "2x3", "3x3", "3x4", "4x4"};
	private string[] b_fieldSize = new string[] {"1x0", "1x1", "1x2", "1x3", "1x4", "1x5", "1x6", "1x7"};

	private int defMaxAns = 15;
	private int defMinAns = 1;
	private int defLevelTime = 12;
	private int defPairs = 1;
	private int defFieldSize = 3;
	private Button[] allButtons;

	/// <summary>
	/// Builds a new array on every read. Slider slots that were never assigned stay null, and
	/// SetInteractables skips them.
	/// </summary>
	private Slider[] allSliders 
	{
		get 
		{ 
			return new Slider[] {eqTypeSlider, minAnsSlider, maxAnsSlider, levelTimeSlider, fieldSizeSlider, pairsSlider};
		}
	}

	void Start () {
		// allButtons is only filled here, so SetInteractables depends on Start having already run.
		allButtons = gameObject.GetComponentsInChildren<Button>();
	}


	void OnEnable(){
		Options.SetGameType(gameType);
		// Only the equation-type key is checked as the sign that this game type has saved
		// settings. Any other key that is missing reads back as 0 in ReadPrefs.
		if (PlayerPrefs.HasKey(((int)gameType) + "equationType"))
		{
			ReadPrefs();
		}
		else
		{
			SetDefaultPrefs();
		}
	}

	public void SetDefaultPrefs() 
	{
		PlayerPrefs.SetInt(((int)gameType)+"equationType", defEqType);
		PlayerPrefs.SetInt(((int)gameType)+"maxAnswer", defMaxAns);
		PlayerPrefs.SetInt(((int)gameType)+"minAnswer", defMinAns);
		PlayerPrefs.SetInt(((int)gameType)+"levelTime", defLevelTime);

		// Only these three game types store a field size, and only Find_Pair stores a pair count.
		// Any other type leaves those keys unset.
		switch (gameType)
		{
			case GameType.Find_Answer:
				PlayerPrefs.SetInt(((int)gameType) + "fieldSize", defFieldSize);
				break;
			case GameType.Find_Equation:
				PlayerPrefs.SetInt(((int)gameType) + "fieldSize", defFieldSize);
				break;
			case GameType.Find_Pair:
				PlayerPrefs.SetInt(((int)gameType)+"fieldSize", defFieldSize);
				PlayerPrefs.SetInt(((int)gameType)+"pairs", defPairs);
				break;
		}

		// Reading the values back at once pushes the defaults through the setters, so sliders,
		// labels and Variables all match what was saved.
		ReadPrefs();
	}

	private void ReadPrefs()
	{
		int tempEqType = PlayerPrefs.GetInt(((int)gameType)+"equationType");
		int tempMinAns = PlayerPrefs.GetInt(((int)gameType)+"minAnswer");
		int tempMaxAns = PlayerPrefs.GetInt(((int)gameType)+"maxAnswer");	
		int tempLevelTime = PlayerPrefs.GetInt(((int)gameType)+"levelTime");
		int tempFieldSize = PlayerPrefs.GetInt(((int)gameType)+"fieldSize");
		int tempPairs = PlayerPrefs.GetInt(((int)gameType)+"pairs");

		// Each slider is set before its setter is called, and the explicit call updates Variables
		// and the label even when the slider value did not change. The order matters: SetFieldSize
		// re-checks the answer range against the min and max already loaded.
		eqTypeSlider.value = tempEqType;
		SetEqType(tempEqType);
		minAnsSlider.value = tempMinAns;
		SetMinAnswer(tempMinAns);
		maxAnsSlider.value = tempMaxAns;
		SetMaxAnswer(tempMaxAns);
		levelTimeSlider.value = tempLevelTime;
		SetLevelTime(tempLevelTime);
		fieldSizeSlider.value = tempFieldSize;
		SetFieldSize(tempFieldSize);
		pairsSlider.value = tempPairs;
		SetPairsNumber(tempPairs);

	}

	public void SetInteractables (bool isTrue)
	{
		for (int i = 0; i < allSliders.Length; i++) 
		{
			if(allSliders[i] != null)
				allSliders[i].interactable = isTrue;
		}

		for (int i = 0; i < allButtons.Length; i++) 
		{
			if(allButtons[i] != null)
				allButtons[i].interactable = isTrue;
		}
	}

	public void ResetButton()
	{
		SetInteractables(false);
		// The controls stay locked until something calls SetInteractables(true). The dialogue
		// receives this panel through superSlider.
		Variables.gManager.resetSettingsDialogue.SetActive(true);
		ResetSettingsDialogue tempDiag = Variables.gManager.resetSettingsDialogue.GetComponent<ResetSettingsDialogue>();
		if(tempDiag != null)
		{
			tempDiag.superSlider = this;
		}
		else
		{
			Debug.Log("GetDiag didnt actually work");
		}
	}



	public void SetEqType (float value)
	{
		// In pairs mode, slider positions 4 and above skip two equation types, so position 4 maps
		// to type 6, and the result is capped at the last enum value. For example, with 10
		// equation types, position 8 gives 10, which is capped to 9.
		if (Variables.gameType == "pairs")
		{
			int equationTypesCount = System.Enum.GetValues(typeof(EquationType)).Length;
			if ((int)value >= 4)
			{
				if (((int)value + 2) < equationTypesCount)
				{
					Variables.equationType = (int)value + 2;
				}
				else
				{
					Variables.equationType = equationTypesCount - 1;
				}
			}
			else
			{
				Variables.equationType = (int)value;
			}
		}
		else
		{
			Variables.equationType = (int)value;
		}

		// The label shows the mapped type, but the pref stores the raw slider position, so the
		// mapping is applied again on reload.
		eqTypeText.text = a_equationType[Variables.equationType];
			PlayerPrefs.SetInt(((int)gameType) + "equationType",(int)eqTypeSlider.value);
	}

	public void SetMaxAnswer(float value)
	{
		Variables.max_answer = (int)value;
		// value is re-read from the int so that the comparisons below use the truncated number.
		value = Variables.max_answer;
		maxAnsText.text = "" + Variables.max_answer;
		// The field size may not exceed the max answer, and min is pulled down so that min plus
		// field_size never passes max. For example, max 10, field 4 and min 8 set min to 6.
		if (fieldSizeSlider.value > value)
		{
			fieldSizeSlider.value = value;
		}
		if (value < (Variables.min_answer + Variables.field_size))
		{
			Variables.min_answer = Variables.max_answer - Variables.field_size;
			minAnsSlider.value = Variables.min_answer;
		}
		PlayerPrefs.SetInt(((int)gameType) + "maxAnswer",Variables.max_answer);
	}

	public void SetMinAnswer(float value)
	{
		Variables.min_answer = (int)value;
		value = Variables.min_answer;
		minAnsText.text = "" + Variables.min_answer;
		// This mirrors the max rule: raising min pushes max up to min plus field_size. For
		// example, min 12, field 4 and max 15 set max to 16.
		if (value > (Variables.max_answer - Variables.field_size))
		{
			Variables.max_answer = (int)value + Variables.field_size;
			maxAnsSlider.value = Variables.max_answer;
		}
		PlayerPrefs.SetInt(((int)gameType) + "minAnswer",Variables.min_answer);
	}

	public void SetLevelTime (float value)
	{
		// The slider counts 5-second steps. The pref keeps the step, while Variables and the label
		// hold seconds, so the default step of 12 gives 60.
		Variables.levelTime = (int)value * 5;
		levelTimeText.text = "" + Variables.levelTime;
		PlayerPrefs.SetInt(((int)gameType) + "levelTime",(int)value);
	}

	public void SetFieldSize (float value)
	{
		Variables.field_size = (int)value;
		value = Variables.field_size;
		if (gameType == GameType.Find_Pair)
		{
			// The field size must be between 1 and 8 to index the label arrays.
			fieldSizeText.text = a_fieldSize[(int)value - 1];
		}
		else
		{
			fieldSizeText.text = b_fieldSize[(int)value - 1];
		}
		// Pairs are capped at half the field, rounded down, so a field of 5 allows 2 pairs.
		int maxPairs = (int)value / 2;
		if (pairsSlider.value > maxPairs)
		{
			pairsSlider.value = maxPairs;
		}
		// The max-answer slider is raised to at least the field size. SetMinAnswer then re-applies
		// the range rule using the new field size.
		if (value > maxAnsSlider.value)
		{
			maxAnsSlider.value = value;
		}
		SetMinAnswer(Variables.min_answer);
		PlayerPrefs.SetInt(((int)gameType) + "fieldSize",Variables.field_size);
	}

	public void SetPairsNumber(float value)
	{
		Variables.numPairs = (int)value;
		pairsText.text = "" + Variables.numPairs;
		// Each pair needs two cells, so the field slider is raised to twice the pair count; for
		// example, 3 pairs force a field of at least 6.
		int fieldPairs = Variables.numPairs * 2;
		if (fieldPairs > fieldSizeSlider.value)
		{
			fieldSizeSlider.value = fieldPairs;
		}
		PlayerPrefs.SetInt(((int)gameType) + "pairs",Variables.numPairs);
	}
}
