/*
 * Deactivates the ToDisable objects and then activates the ToEnable objects. This happens at Start
 * by default, or on this object's enable or disable when those flags are set. Setting either flag,
 * or remoteEvent directly, skips the switch at Start. Switch runs the same pair on demand.
 */
using UnityEngine;

public class Switcher : MonoBehaviour {

	public GameObject[] ToDisable;
	public GameObject[] ToEnable;

	public bool remoteEvent;
	public bool onEnable;
	public bool onDisable;
	// Use this for initialization
	void Awake () {
		if (onEnable || onDisable) {
			remoteEvent = true;
		}
	}

	void Start () {

		if (remoteEvent == false) {
			Disable();
			Enable();
		}
	}

	void OnEnable () {

		if (onEnable) {
			Disable();
			Enable();
		}
	}

	void OnDisable () {
		if (onDisable) {
			Disable();
			Enable();
		}
	}

	public void Disable () {
		for (int i = 0; i < ToDisable.Length; i++) {
			if (ToDisable[i].activeSelf) {
				ToDisable[i].gameObject.SetActive (false);
			}
		}

	}

	public void Enable () {
		for (int i = 0; i < ToEnable.Length; i++) {
			if (ToEnable[i].activeSelf == false) {
				ToEnable[i].gameObject.SetActive(true);
			}
		}
	}

	public void Switch () {
		Disable();
		Enable();
	}
}
