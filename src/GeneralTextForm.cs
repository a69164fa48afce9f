/*
 * Fills up to four UI labels from the shared Variables settings each time the component is
 * enabled: game type, equation type, answer range and level time. Subclasses override OnEnable,
 * call the base first, and then add their own labels through SetText. SetText skips a missing Text
 * reference and logs a message instead.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class GeneralTextForm : MonoBehaviour {

    [SerializeField] protected Text v_gameType;
    [SerializeField] protected Text v_equationType;
    [SerializeField] protected Text v_answers;
    [SerializeField] protected Text v_levelTime;

    /// <summary>
    /// Maps the short code in Variables.gameType to a two-line caption. An unknown code logs a
    /// message and returns an empty string, so the label is cleared.
    /// </summary>
    protected string getGameType
    {
        get
        {
            string s = Variables.gameType;
            switch (s)
            {
                case "san":
                    return "Find\nEquation";
                case "seq":
                    return "Find\nAnswer";
                case "pairs":
                    return "Match\nPairs";
                case "tf":
                    return "True\nor False";
                case "mle":
                    return "More, Less,\nEquals";
                default:
                    Debug.Log("Couldnt define GameType");
                    return string.Empty;
            }
        }
    }

    protected virtual void SetText(Text to, string text)
    {
        if (to != null)
        {
            to.text = text;
        }
        else
        {
            Debug.Log("Text object is null");
        }
    }

    private void SetBaseTexts()
    {
        if (v_gameType != null)
        {
            v_gameType.text = getGameType;
        }
        else
        {
            Debug.Log("null");
        }

        if (v_equationType != null)
        {
            v_equationType.text = Variables.getEquationTypeText;
        }
        else
        {
            Debug.Log("null");
        }

        if (v_answers != null)
        {
            // For example, a min of 1 and a max of 15 display as "1...15".
            v_answers.text = Variables.min_answer + "..." + Variables.max_answer;
        }
        else
        {
            Debug.Log("null");
        }

        if (v_levelTime != null)
        {
            v_levelTime.text = Variables.levelTime+" sec" ;
        }
        else
        {
            Debug.Log("null");
        }
    }

    protected virtual void OnEnable()
    {
        SetBaseTexts();
    }
}
