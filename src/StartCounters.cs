/*
 * Each activation resets the timer and score, restarts the GameManager timer, then deactivates
 * itself as a one-shot trigger.
 */
using UnityEngine;

public class StartCounters : MonoBehaviour {

	void OnEnable () 
	{
		Variables.stopCounters = false;
		Variables.currentTime = 0f;
        Variables.currentScore = 0;
		
		Variables.manager.GetComponent<GameManager>().ResetTimer();
		gameObject.SetActive(false);
	}
}
