/*
 * Holds two GameObject references assigned in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class ObjectPointer : MonoBehaviour {

    public GameObject lockObj;
    public GameObject starsObj;

}
