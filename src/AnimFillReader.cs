/*
 * Recolours a fill image for answer states (waiting, right, wrong, want more). Whenever the object
 * is disabled it restores the colour captured in Awake, so a reused button starts plain again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimFillReader : MonoBehaviour {
	public Image fillImage;
	public Image fillHider;
	public GameObject butText;
	public Color colWaiting, colTrue, colFalse, colMore;

	private Color currentCol;

	void Awake()
	{
		currentCol = fillImage.color;
	}

	void OnDisable()
	{
		SetColNormal ();
	}


	public void SetColWaiting(){
		fillImage.color = colWaiting;
	}

	public void SetColTrue(){
		fillImage.color = colTrue;
	}

	public void SetColFalse(){
		fillImage.color = colFalse;
	}

	public void SetColNormal(){
		fillImage.color = currentCol;
	}

	public void SetColWantMore(){
		fillImage.color = colMore;
	}
}
