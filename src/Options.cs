/*
 * Sets the game's settings in Variables for the practice menus and LevelSetup, and saves them in
 * PlayerPrefs, from which ReadOptions loads them back.
 */
using UnityEngine;

public class Options : MonoBehaviour {

	void Awake() {
		Variables.options = this;
	}

	// The codes that Variables.m_gameType maps back to each GameType, in its order.
	public static void SetGameType(GameType type) {
		Variables.gameType = new string[] { "pairs", "seq", "san", "tf", "mle" }[(int)type - 1];
	}

	public void SetGameType(float value) {
		SetGameType((GameType)(int)value);
	}

	public void SetGameMode(float value) {
		Variables.gameMode = (GameMode)(int)value;
	}

	public void SetEquationType(int value) {
		Variables.equationType = value;
		PlayerPrefs.SetInt("equation_type", value);
	}

	public void SetFieldSize(int value) {
		Variables.field_size = value;
		PlayerPrefs.SetInt("field_size", Variables.field_size);
	}

	public void SetPairsNumber(int value) {
		Variables.numPairs = value;
		PlayerPrefs.SetInt("pairs", Variables.numPairs);
	}

	public void SetMaxAnswer(int value) {
		Variables.max_answer = value;
		PlayerPrefs.SetInt("max_answer", value);
	}

	public void SetMinAnswer(int value) {
		Variables.min_answer = value;
		PlayerPrefs.SetInt("min_answer", value);
	}

	public void SetLevelTime(int value) {
		Variables.levelTime = value;
		PlayerPrefs.SetInt("level_time", value);
	}

	public void ReadOptions() {
		Variables.equationType = PlayerPrefs.GetInt("equation_type");
		Variables.field_size = PlayerPrefs.GetInt("field_size");
		Variables.numPairs = PlayerPrefs.GetInt("pairs");
		Variables.max_answer = PlayerPrefs.GetInt("max_answer");
		Variables.min_answer = PlayerPrefs.GetInt("min_answer");
		Variables.levelTime = PlayerPrefs.GetInt("level_time");
	}

	// Shows the current values in the Variables component's inspector fields.
	public void SetSliderPositions() {
		Variables variables = GetComponent<Variables>();
		variables.game_type = Variables.gameType;
		variables.f_size = Variables.field_size;
		variables.min_ans = Variables.min_answer;
		variables.max_ans = Variables.max_answer;
		variables.equation_type = Variables.equationType;
	}
}
