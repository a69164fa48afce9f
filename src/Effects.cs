using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Effects : MonoBehaviour {

	// The colour a text had before its flashes, and the number of its latest flash.
	private readonly Dictionary<Text, Color> before = new Dictionary<Text, Color>();
	private readonly Dictionary<Text, int> flashes = new Dictionary<Text, int>();

	public void SetTextToColor(Text text, Color color, float duration) {
		if (!before.ContainsKey(text))
			before[text] = text.color;
		text.color = color;
		int flash;
		flashes.TryGetValue(text, out flash);
		flashes[text] = ++flash;
		StartCoroutine(GiveBack(text, flash, duration));
	}

	// Only the latest flash gives the colour back, so flashes that overlap end in the colour from before them.
	IEnumerator GiveBack(Text text, int flash, float duration) {
		yield return new WaitForSeconds(duration);
		if (flashes[text] == flash) {
			text.color = before[text];
			before.Remove(text);
		}
	}
}
