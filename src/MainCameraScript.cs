using UnityEngine;

public class MainCameraScript : MonoBehaviour {

    public static Camera mainCamera;

    // Use this for initialization
    void Start () {
        //this script is neccessary to acess camera`s background color
        mainCamera = GetComponent<Camera>();
    }

    public static void SetCamColor(bool enabled) {
        if (mainCamera == null) {
            Debug.Log("camera is null");
            return;
        }
        if (enabled == false) {
            mainCamera.backgroundColor = new Color(0.14509805f, 0.2509804f, 0.35686275f, 1f);
        } else {
            mainCamera.backgroundColor = new Color(0.09803922f, 0.15686275f, 0.21568628f, 1f);
        }
    }
}
