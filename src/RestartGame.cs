/*
 * Restarts a round in three steps. It raises Variables.stopCounters, then restores each task's
 * normal colour and deactivates it, then asks FieldMaker to lay out positions again.
 */
using UnityEngine;

public class RestartGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	public void GameRestart () {

		GameReset();
		ResetColors();

		Variables.manager.GetComponent<FieldMaker>().SetPositions(false);

	}

	public void ResetColors()
	{
		// There is nothing to reset while no task array exists yet.
		if(Variables.gameTasks == null)
			return;
		for (int i = 0; i < Variables.gameTasks.Length; i++) 
		{
			
			AnimFillReader fillReader = Variables.gameTasks[i].GetComponent<AnimFillReader>();
			if (fillReader != null)
			{
				fillReader.SetColNormal();
			}
			
			Variables.gameTasks[i].SetActive(false);

		}
	}
	
	private void GameReset()
	{
		Variables.stopCounters = true;
	}
}
