/*
 * Locks and unlocks chapter buttons from the saved star count and shows how many stars each locked
 * chapter still needs. Start sizes parallel arrays to Variables.starManager.allStagesCore, and
 * PrepareButtons fills them per chapter from each stage's Button and ObjectPointer.
 * CalculateChapters then sets each button's state. AddStarAt checks whether the coming star
 * crosses a chapter threshold, then passes the star on to the shared star manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlocableChapters : StarManager {

	public string unlockedName { get; set; }
	private Button[] buttons;
	private StartSceneManager ssManager;

	private GameObject[] _lockObj;
	private GameObject[] _starsObj;
	private Text[] _lockText;

	public override void Initial() {
	}

	public override void InitStart() {
	}

	void Start () {
		buttons = new Button[Variables.starManager.allStagesCore.Length];
		_lockObj = new GameObject[buttons.Length];
		_lockText = new Text[buttons.Length];
		_starsObj = new GameObject[buttons.Length];
		ssManager = Variables.startScene.GetComponent<StartSceneManager>();
		// PrepareButtons must run first, since CalculateChapters and SetLockActive read the arrays
		// it fills.
		PrepareButtons();
		CalculateChapters();
	}

	public void CalculateChapters() {
		int filledStars = AllPrefs.GetStarsFilled;

		for (int i = 0; i < buttons.Length; i++) {
			if (buttons[i] == null || (i + 1) == buttons.Length) // checking also if there is a next level existing
				continue;

			// Chapter i+1 opens at 10*(i+1) stars, so 10 stars open chapter 1 and 20 open chapter
			// 2.
			if (filledStars >= Variables.starsToUnlockChapter * (i + 1)) {
				buttons[i + 1].interactable = true;
				SetLockActive(i + 1, false);
			}
			else {
				buttons[i + 1].interactable = false;
				SetLockActive(i + 1, true);
			}

			if (i == 0) { // if its default level, enable only the first button
				buttons[0].interactable = true;
				SetLockActive(0, false);
			}
		}
		LockUpdate();
	}
	
	// Test
	void Update() {
		if (Debug.isDebugBuild) {
			if (Input.GetKeyDown("space")) {
				AddStarAt(templvl);
			}

			if (Input.GetKeyDown("up")) {
				templvl++;
			}
			if (Input.GetKeyDown("down")) {
				templvl--;
			}
			if (Input.GetKeyDown(KeyCode.Return)) {
				Variables.starManager.DeleteStarsPrefs();
				CalculateChapters();
			}
		}
	}
	
	public override void AddStarAt(int level) {
		int filledStars = AllPrefs.GetStarsFilled;
		// The star goes in first, so that a dialogue shown at once finds the chapter it opens.
		Variables.starManager.AddStarAt(level);
		for (int i = 0; i < buttons.Length - 1; i++) // Not Counting last level button
		{
			// Stars are counted before the new one is added, so equality means this star reaches
			// the next multiple of ten; e.g. with 19 stars the loop matches at i=1 and stops at
			// i=2.
			if (filledStars < Variables.starsToUnlockChapter * (i + 1) - 1)
				break;
			if (filledStars == Variables.starsToUnlockChapter * (i + 1) - 1) {
				PrepareNewChapterDialogue();
			}
		}
		
		LockUpdate();
	}

	private void PrepareNewChapterDialogue() {
		// When the start scene is hidden the dialogue is not shown; a flag is saved in AllPrefs
		// instead.
		if (Variables.startScene.activeSelf)
			ssManager.ShowNewChapterDialogue();
		else
			AllPrefs.SetShowNewChapter(true);
	}

	public bool UnlockChapter(int chapter) {
		if (chapter < buttons.Length) {
			buttons[chapter].interactable = true;
			SetLockActive(chapter, false);
			return true;
		}
		return false;
	}

	private void PrepareButtons() {
		for (int i = 0; i < Variables.starManager.allStagesCore.Length; i++) {
			buttons[i] = Variables.starManager.allStagesCore[i].GetComponent<Button>();

			if (buttons[i] == null) {
				Debug.Log("Error: No button attached");
			}
			else {
				ObjectPointer objPointer = Variables.starManager.allStagesCore[i].GetComponent<ObjectPointer>();

				_lockObj[i] = objPointer.lockObj;
				_starsObj[i] = objPointer.starsObj;

				if(_lockObj[i] != null)
					_lockText[i] = _lockObj[i].GetComponentInChildren<Text>();
				else
					Debug.Log("Object not found");

				if(_lockText[i] == null)
					Debug.Log("Text not found");
			}
		}
	}
	
	private void LockUpdate() {
		if(_lockText == null) {
			Debug.Log("lockText is null");
			return;
		}
		for (int i = 0; i < _lockText.Length; i++) {
			// Each label shows 10*(i+1) minus the stars filled, so with 4 stars the label on
			// chapter 1 reads 6.
			if (i < _lockText.Length - 1 || i == 0)
				_lockText[i + 1].text = "" + (Variables.starsToUnlockChapter * (i + 1) - AllPrefs.GetStarsFilled);
		}
	}

	private void SetLockActive(int chapter, bool isActive) {
		if (chapter < _lockObj.Length) {
			_lockObj[chapter].SetActive(isActive);
			// The lock and the stars object are always set to opposite states.
			_starsObj[chapter].SetActive(!isActive);
		}
		else
			Debug.Log("Chapter is out of range");
	}

}
