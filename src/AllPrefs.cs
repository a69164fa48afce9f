/*
 * Wraps PlayerPrefs reads, writes and deletes for the language, two display toggles, per-level
 * best score and stars, two star totals and the new-chapter flag. Booleans are stored as ints 1 or
 * 0. Every getter relies on PlayerPrefs returning 0 for a missing key, so an unset flag reads as
 * false and an unset count reads as 0. Per-level keys are the prefix plus the level index, so
 * level 3 uses "star3" and "score3".
 */
using UnityEngine;

public class AllPrefs 
{
	#region LANGUAGE
	//Set item
	public static void SetLanguage(bool isEnglish){
		PlayerPrefs.SetInt ("language", isEnglish ? 1 : 0);
		// The choice is also pushed into Variables.language at once, so code that reads that field
		// sees the change without reading prefs again.
		Variables.language = isEnglish ? GameLanguage.Eng : GameLanguage.Russ;
	}

	//Get item
	public static bool GetLanguage{
		get{
			// A missing key yields 0, so on a fresh install this reads false whatever
			// Variables.language currently holds.
			return PlayerPrefs.GetInt ("language") == 1;
		}
	}

	//Delete item
	public static void DeleteLanguage(){
		PlayerPrefs.DeleteKey ("language");
	}
	#endregion

	#region TOGGLE_FPS
	//Set item
	public static void SetToggleFPS(bool isActive){
		PlayerPrefs.SetInt ("toggleFPS", isActive ? 1 : 0);
	}

	//Get item
	public static bool GetToggleFPS{
		get{
			return PlayerPrefs.GetInt ("toggleFPS") == 1;
		}
	}

	//Delete item
	public static void DeleteToggleFPS(){
		PlayerPrefs.DeleteKey ("toggleFPS");
	}
	#endregion

	#region TOGGLE_PARTICLES
	//Set item
	public static void SetToggleParticles(bool isActive){
		PlayerPrefs.SetInt ("toggleParticles", isActive ? 1 : 0);
	}

	//Get item
	public static bool GetToggleParticles{
		get{
			return PlayerPrefs.GetInt ("toggleParticles") == 1;
		}
	}

	//Delete item
	public static void DeleteToggleParticles(){
		PlayerPrefs.DeleteKey ("toggleParticles");
	}
	#endregion

	#region SCORE
	//Get best score
	public static int getBestScore (int level)
	{
		// AutoLevel.OnEnable builds the same "score" + level key itself, so the key format has to
		// change in both places together.
		return PlayerPrefs.GetInt ("score" + level);
	}
	#endregion

	#region LEVEL STARS
	//Set stars of level
	public static void SetLevelStars(int level, int amount){
		// Per-level stars are stored apart from the starsAvail and starsFilled totals; setting
		// them here does not update either total.
		PlayerPrefs.SetInt ("star" + level, amount);
	}

	//Get stars of level
	public static int GetLevelStars(int level){
		return PlayerPrefs.GetInt ("star" + level);
	}

	//Delete stars of level
	public static void DeleteLevelStars(int level){
		PlayerPrefs.DeleteKey ("star" + level);
	}
	#endregion

	#region ALL STARS
	//Set stars count of all levels
	public static void SetStarsCount(int amount){
		PlayerPrefs.SetInt ("starsAvail", amount);
	}

	//Get stars count of all levels
	public static int GetStarsCount{
		get{
			return PlayerPrefs.GetInt ("starsAvail");
		}
	}

	//Delete stars count of all levels
	public static void DeleteStarsCount(){
		PlayerPrefs.DeleteKey ("starsAvail");
	}

	//Get count of filled stars
	public static int GetStarsFilled{
		get{
			return PlayerPrefs.GetInt ("starsFilled");
		}
	}

	//Set count of filled stars
	public static void SetStarsFilled(int amount){
		// NewChapterDialog divides this count by 10 to pick the chapter to unlock, so 20 filled
		// stars selects chapter 2.
		PlayerPrefs.SetInt ("starsFilled", amount);
	}

	//Delete count of filled stars
	public static void DeleteStarsFilled(){
		PlayerPrefs.DeleteKey ("starsFilled");
	}
	#endregion

	#region NEW CHAPTER
	//Set bool text of new chapter
	//if true - the dialog box will then pop up, will change when next needed
	public static void SetShowNewChapter(bool value){
		if (value) {
			PlayerPrefs.SetInt ("ShowNewChapter", 1);
		} else {
			PlayerPrefs.SetInt ("ShowNewChapter", 0);
		}
	}

	public static bool GetShowNewChapter{
		get{
			return PlayerPrefs.GetInt ("ShowNewChapter") == 1;
		}
	}

	public static void DeleteShowNewChapter(){
		PlayerPrefs.DeleteKey ("ShowNewChapter");
	}
	#endregion
}
