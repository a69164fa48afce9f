using UnityEngine;

public class StartSceneManager : MonoBehaviour {

	public GameObject newChapterDialogue;

	// A chapter that opened while this scene was hidden is told of when it shows again, a frame
	// later, so that at the game's start the chapters' buttons are set up first.
	void OnEnable() {
		if (AllPrefs.GetShowNewChapter)
			Invoke("ShowNewChapterDialogue", 0f);
	}

	public void ShowNewChapterDialogue() {
		newChapterDialogue.SetActive(true);
	}
}
