using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Effects : MonoBehaviour {

	public void SetTextToColor(Text text, Color color, float duration) {
		StartCoroutine(ColorFor(text, color, duration));
	}

	IEnumerator ColorFor(Text text, Color color, float duration) {
		Color before = text.color;
		text.color = color;
		yield return new WaitForSeconds(duration);
		text.color = before;
	}
}
