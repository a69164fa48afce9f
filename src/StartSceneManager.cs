using UnityEngine;

public class StartSceneManager : MonoBehaviour {

	public GameObject newChapterDialogue;

	// A chapter that opened while this scene was hidden is told of when it shows again.
	void OnEnable() {
		if (AllPrefs.GetShowNewChapter)
			ShowNewChapterDialogue();
	}

	public void ShowNewChapterDialogue() {
		newChapterDialogue.SetActive(true);
	}
}
