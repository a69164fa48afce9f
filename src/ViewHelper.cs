/*
 * Switches scene objects between a main-menu view and a level view, chosen by edView. The level
 * view applies the main-menu toggles first and then its own, so an object in both lists ends in
 * the level state. Finally only chaptersCore[chapterToView - 1] stays active; for example,
 * chapterToView 3 keeps index 2. If chaptersCore is shorter than chapterToView, no chapter stays
 * active.
 */
using UnityEngine;

public enum EditorView {
    Mainmenu, Level
}
public class ViewHelper : MonoBehaviour {
    [Range(1,10)]
    public int chapterToView;
    public EditorView edView;
    public GameObject[] toDisable;
    public GameObject[] toEnable;
    public GameObject[] disableToLevel;
    public GameObject[] enableToLevel;
    public GameObject[] chaptersCore;


    public void SetView () {
		if (edView == EditorView.Mainmenu) {
            GoToMainMenu();
        }else if (edView == EditorView.Level) {
            GoToLevel(chapterToView);
        }
	}
    void GoToMainMenu() {
        for (int i = 0; i < toDisable.Length; i++) {
            toDisable[i].SetActive(false);
        }
        for (int i = 0; i < toEnable.Length; i++) {
            toEnable[i].SetActive(true);
        }
    }
    void GoToLevel(int level) {
        GoToMainMenu();
        for (int i = 0; i < disableToLevel.Length; i++) {
            disableToLevel[i].SetActive(false);
        }
        for (int i = 0; i < enableToLevel.Length; i++) {
            enableToLevel[i].SetActive(true);
        }
        for (int i = 0; i < chaptersCore.Length; i++) {
            chaptersCore[i].SetActive(i == level - 1);
        }
        

    }
}
