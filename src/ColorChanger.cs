/*
 * Does the same recolouring on this object's own Image, which Start fetches, replacing any
 * inspector value. SetColNormal restores that Image's colour as it was in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorChanger : MonoBehaviour {

	public Image normalCol;
	public Color colWaiting, colTrue, colFalse, colMore;

	private Color currentCol;

	void Start(){
		normalCol = GetComponent<Image> ();
		currentCol = normalCol.color;
	}

	public void SetColWaiting(){
		normalCol.color = colWaiting;
	}

	public void SetColTrue(){
		normalCol.color = colTrue;
	}

	public void SetColFalse(){
		normalCol.color = colFalse;
	}

	public void SetColNormal(){
		normalCol.color = currentCol;
	}

	public void SetColWantMore(){
		normalCol.color = colMore;
	}
}
