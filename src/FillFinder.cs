/*
 * Holds star objects and their Images, given in matching order.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillFinder : MonoBehaviour {

	public GameObject[] starObj;
	public Image[] starFill;
}
