/*
 * Confirmation dialog for resetting one game type's settings. On enable it darkens the camera and
 * names the current type in its prompt. YesButton asks the assigned SetSliderText to restore
 * default prefs. On disable the camera colour is restored and the slider's controls are made
 * interactable again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetSettingsDialogue : MonoBehaviour {
    [SerializeField]
    private Text gameTypeText;
    /// <summary>
    /// Hidden from the Inspector, so it has to be assigned from code before YesButton is used.
    /// </summary>
    [HideInInspector]
    public SetSliderText superSlider;
    public void YesButton() {
        if (superSlider != null) {
            superSlider.SetDefaultPrefs();
        }
        else {
            Debug.Log("superSlider is not set!");
        }
    }

    void OnEnable() {
        MainCameraScript.SetCamColor(true);

        // An unknown type only logs, leaving the previous prompt text in place.
        switch (Variables.gameType) {
            case "pairs":
                gameTypeText.text = "Match pairs\nsettings?";
                break;
            case "seq":
                gameTypeText.text = "Find answer\nsettings?";
                break;
            case "san":
                gameTypeText.text = "Find equation\nsettings?";
                break;
            case "tf":
                gameTypeText.text = "True or false\nsettings?";
                break;
            case "mle":
                gameTypeText.text = "More or less\nsettings?";
                break;
            default:
                Debug.Log("Unknown gameType");
                break;
        }
    }

    void OnDisable() {
        MainCameraScript.SetCamColor(false);
        if (superSlider != null) {
            superSlider.SetInteractables(true);
        }
    }
}
