/*
 * Shows the practice results screen. On enable it hides every result group, shows the one for
 * Variables.gameType, writes the correct, wrong and score counts, and turns on the particles and
 * the dark camera colour; on disable it turns these effects off. answerGroup and morelessGroup are
 * aliases of equationGroup and truefalseGroup, so "seq" and "san" share one group, and "tf" and
 * "mle" share another.
 */
using UnityEngine;
using UnityEngine.UI;

public class PracticeResultsDialogue : MonoBehaviour {
    [SerializeField]
    private GameObject equationGroup;
    [SerializeField]
    private GameObject pairsGroup;
    [SerializeField]
    private GameObject truefalseGroup;
    
    [SerializeField]
    private Text v_correct;
    [SerializeField]
    private Text v_wrong;
    [SerializeField]
    private Text v_yourSore;

    [SerializeField]
    private GameObject _particles;

    private GameObject answerGroup {
        get {
            return equationGroup;
        }
    }
    private GameObject morelessGroup {
        get {
            return truefalseGroup;
        }
    }

    private GameObject getGroup{
        get{
            // An unknown game type yields null, which SetActive only logs.
            switch (Variables.gameType) {
                case "san":
                    return answerGroup;
                case "pairs":
                    return pairsGroup;
                case "seq":
                    return equationGroup;
                case "tf":
                    return truefalseGroup;
                case "mle":
                    return morelessGroup;

                default:
                    Debug.Log("Couldnt define GameType");
                    return null;
            }
        }
    }


    void SetActive(GameObject obj, bool isActive) {
        if (obj != null) {
            obj.SetActive(isActive);
        }
        else {
            Debug.Log("obj is null");
        }
    }

    void OnEnable() {
        // Hiding comes first because groups are shared: hiding after showing would hide the group
        // just chosen.
        SetAllInactive();
        SetActive(getGroup, true);
        SetTexts();
        EnableEffects();
    }
    void OnDisable() {
        DisableEffects();
    }
    void EnableEffects () {
        _particles.SetActive(true);
        MainCameraScript.SetCamColor(true);
    }
    void DisableEffects () {
        _particles.SetActive(false);
        MainCameraScript.SetCamColor(false);
    }

    void SetTexts() {
        v_correct.text = Variables.answersCorrect.ToString();
        v_wrong.text = Variables.answersWrong.ToString();
        v_yourSore.text = Variables.score.ToString();
    }
    void SetAllInactive() {
        SetActive (equationGroup, false);
        SetActive (answerGroup, false);
        SetActive(pairsGroup, false);
        SetActive(truefalseGroup, false);
        SetActive(morelessGroup, false);
    }
}
