/*
 * Unity component with one public Assign method that takes no action.
 */
using UnityEngine;

public class AssignEquation : MonoBehaviour {

    public void Assign() {
    }
}
