/*
 * Animates a Text's font size and colour in two phases: from the start values to the phazeOne
 * values over startDuration, then on to endSize and endAlpha over duration. It then deactivates
 * its object with the timers reset, so enabling it again replays the effect. Sizes are lerped as
 * floats and truncated to int; for example, 40 to 60 at timer 0.5 gives 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFader : MonoBehaviour {
	[Range(1, 300)]
	public int startSize;

	[Range(1, 300)]
	public int phazeOneSize;

	public Color startAlpha, phazeOneAlpha;

	[Range(0, 300)]
	public int endSize;

	public Color endAlpha;
	public Text target;

	public float startDuration = 0.1f;
	public float duration = 1.0f;   
	private float timer, timer2;
	private bool firstStep = true, work = true;

	void Start(){
		target.fontSize = startSize;
		ResetValues ();
	}

	void Update () {
		if (work) {
			if (firstStep && (target.color != phazeOneAlpha || target.fontSize != phazeOneSize)) {
				timer += Time.deltaTime / startDuration;
				target.fontSize = (int)Mathf.Lerp(startSize, phazeOneSize, timer);
				target.color = Color.Lerp (startAlpha, phazeOneAlpha, timer);
			} else {
				firstStep = false;
				timer2 += Time.deltaTime / duration;
				target.fontSize = (int)Mathf.Lerp (phazeOneSize, endSize, timer2);
				target.color = Color.Lerp (phazeOneAlpha, endAlpha, timer2);
				if (timer2 > 1) {
					work = false;
					NextStep ();
				}
			}
		}
	}

	void NextStep(){
		ResetValues ();
		this.gameObject.SetActive (false);
	}

	public void ResetValues(){
		timer = 0;
		timer2 = 0;
		firstStep = true;
		work = true;
	}
}
