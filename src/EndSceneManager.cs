/*
 * Holds the end scene's score, best score and rank texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndSceneManager : MonoBehaviour {

	public Text endScore;
	public Text bestScore;
	public Text rankText;
}
