/*
 * Moves this object along one local axis at a time and keeps the other two coordinates. A move is
 * ignored until Start has cached the transform, because trans is null before then.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour {

	Transform trans;

	// Use this for initialization
	void Start () {
		trans = GetComponent<Transform>();
		if (trans.Equals(null))
		{
			Debug.Log("Couldn`t load transform");
		}
	}
	
	public void MoveTo (float end_point) 
	{
	}

	public void MoveX (float end_point)
	{
		if (trans != null)
			trans.localPosition = new Vector3(end_point, trans.localPosition.y, trans.localPosition.z);
	}

	public void MoveY (float end_point)
	{
		if (trans != null)
			trans.localPosition = new Vector3(trans.localPosition.x, end_point, trans.localPosition.z);
	}
}
