/*
 * Fades an image in two phases and then deactivates its own object. The first phase runs from
 * startAlpha to phazeOneAlpha over startDuration, and the second runs from phazeOneAlpha to
 * endAlpha, driven by duration. At the end it restores the colour captured in Start and resets its
 * timers, so the next SetActive(true) replays the whole fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageFader : MonoBehaviour {

	public Color startAlpha, phazeOneAlpha, endAlpha;
	public Image target;

	private Color startColor;

	public float startDuration = 0.1f;
	public float duration = 1.0f;   
	private float timer, timer2;
	private bool firstStep = true, work = true, doHalfSwap;
	public bool phazeSwitch;

	void Start(){
		startColor = target.color;
		if (phazeSwitch)
			doHalfSwap = true;
		ResetValues ();
	}

	void Update () {
		if (work) {
			if (firstStep && target.color != phazeOneAlpha) {
				timer += Time.deltaTime / startDuration;
				target.color = Color.Lerp (startAlpha, phazeOneAlpha, timer);
			} else {
				if (phazeSwitch) {
					PhazeSwap ();
					phazeSwitch = false;
				}
				firstStep = false;
				timer2 += Time.deltaTime / duration;
				target.color = Color.Lerp (phazeOneAlpha, endAlpha, timer2);
				if (timer2 > 1) {
					work = false;
					NextStep ();
				}
			}
		}
	}

	void PhazeSwap(){
		this.transform.GetChild (0).gameObject.SetActive (false);
	}

	void NextStep(){
		ResetValues ();
		target.color = startColor;
		this.gameObject.SetActive (false);
	}

	public void ResetValues(){
		timer = 0;
		timer2 = 0;
		firstStep = true;
		work = true;
		// doHalfSwap keeps the inspector's phazeSwitch from Start, because Update clears
		// phazeSwitch after one use; this re-arms it, so the first child is hidden again at each
		// replay.
		if (doHalfSwap)
			phazeSwitch = true;
		else
			phazeSwitch = false;
	}
}
