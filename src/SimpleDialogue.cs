/*
 * Base class for dialogs that hide the play menu and darken the camera while shown, and restore
 * both when hidden. Subclasses can clear hidePlayMenu or makeDarker to skip either step.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Кнопка "Retry" отправляет сообщение в GameManager, чтобы тот заново обнулил все переменные.
/// 
/// </summary>
public class SimpleDialogue : MonoBehaviour {
    [SerializeField]
    protected GameObject playMenuObj;
    [SerializeField]
    protected Text valueText;
    protected bool hidePlayMenu = true;
    protected bool makeDarker = true;
    

    protected virtual void OnEnable() {
        if (hidePlayMenu) {
            SwitchPlayMenu(false);
        }
        if (makeDarker) {
            MainCameraScript.SetCamColor(true);
        }
    }
    protected virtual void OnDisable() {
        if (hidePlayMenu) {
            SwitchPlayMenu(true);
        }
        if (makeDarker) {
            MainCameraScript.SetCamColor(false);
        }
    }

    protected virtual void SwitchPlayMenu(bool isActive) {
        playMenuObj.SetActive(isActive);
    }
    public virtual void SetValueText(string text) {
        valueText.text = text;
    }

    /// <summary>
    /// Deactivating the dialog runs OnDisable, which restores the play menu and camera colour
    /// before the level is replayed and the game restarts.
    /// </summary>
    public void Retry() {
        Variables.gManager.GameButsSwitch(true);
        gameObject.SetActive(false);
        Variables.levSetup.ReplayLevel();
        Variables.gManager.GameStart();
    }
}
