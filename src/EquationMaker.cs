/*
 * Builds the text of one equation whose value equals a given answer, and shows either that
 * equation or the bare answer on a UI Text. SetEquation stores the answer in equals, adjusts the
 * drawn operation, and calls MakeEquation with limits held in Variables. It redraws until the
 * joined string is not already in Variables.all_parts, then records it at this field's position.
 * MakeEquation hands each operation string to a builder that fills res with a sign or value in
 * slot 0 and operands after it. WriteText places slot 0 after slot 1, and the game type and
 * position decide whether the equation or the number appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class EquationMaker : MonoBehaviour {
    /// <summary>
    /// Operands of the last build; as floats they can hold fractional values from division and
    /// square roots.
    /// </summary>
    private float part1;
    private float part2;
    private float part3;
    private string sign;

    /// <summary>
    /// Copies of MakeEquation's arguments, so the builder methods can read the limits without
    /// parameters.
    /// </summary>
    private int m_min;
    private int m_max;
    private bool allow_zero;
    private int dots;

    private string _eqType;
    private int _parts;

    public Text eqText;
    /// <summary>
    /// The answer this field stands for; EquationChecker compares it and PrepareNewFields reads it
    /// when reassigning answers.
    /// </summary>
    public int equals;
    /// <summary>
    /// Index of this field's answer in Variables.all_answers, used by PrepareNewFields.
    /// </summary>
    public int pos;
    /// <summary>
    /// Builders write into res and MakeEquation assigns it to result, so after a build both name
    /// the same array.
    /// </summary>
    string[] res;
    public string[] result;

    public string[] MakeEquation(int answer, string eqType, int parts, int min, int max, bool zero, int allow_dots) {
        m_max = max;
        m_min = min;
        allow_zero = zero;
        dots = allow_dots;
        // A parts value below 2 is raised to 2, giving binary operations at least three slots.
        // Builders fill only slots 0–2; any further slot stays null and adds nothing when the
        // strings are joined.
        if(parts < 2) {
            parts = 2;
        }
        // An eqType outside these seven cases leaves result as it was before the call.
        switch (eqType) {
            case "+": {
                    ResetResults(parts+1);
                    result = MakePlus(answer, parts);
                    break;
                }

            case "-": {
                    ResetResults(parts+1);
                    result = MakeMinus(answer, parts);
                    break;
                }

            case "*": {
                    ResetResults(parts+1);
                    result = MakeMultiply(answer, parts);
                    break;
                }

            case "/": {
                    ResetResults(parts+1);
                    result = MakeDivision(answer, parts);
                    break;
                }

            // Squares and roots take parts slots, at least two: the symbol or value in slot 0 and
            // an operand in slot 1.
            case "^2": {
                    ResetResults(parts);
                    result = MakePower(answer);
                    break;
                }

            case "^1/2": {
                    ResetResults(parts);
                    result = MakeRootSquare(answer);
                    break;
                }

            case "%": {
                    ResetResults(parts+1);
                    result = MakePercent(answer);
                    break;
                }
        }
        return result;
    }

    public void SetEquation(int ans, int position) {
        
            // ans is this field's answer, and position is its index in Variables.all_parts, where
            // the joined equation text is recorded.
            equals = ans;
            FitEqType(ans);
            result = MakeEquation(equals, Variables.currentEquationType, Variables.equationParts, Variables.min_answer, Variables.max_answer,
                                  Variables.allowZero, Variables.allowDots);
            string strEq = string.Empty;
            foreach (string elem in result) {
                strEq += elem;
            }
            int catcher = Variables.whileLoopLimit;
            // Squares and roots skip the uniqueness loop. Their text follows from the answer,
            // apart from the random power choice for 1, so redrawing could not produce a different
            // string.
            if (!(Variables.currentEquationType == "^2") && !(Variables.currentEquationType == "^1/2")) {
                // Redraws while the text already appears in all_parts, re-reading the operation
                // through FieldMaker.ReadEqType each time. catcher caps the attempts at
                // whileLoopLimit, after which the duplicate is kept.
                while (Variables.all_parts.Contains(strEq) && catcher > 0) {
                    strEq = string.Empty;
                    FieldMaker.ReadEqType();
                    FitEqType(equals);
                    result = MakeEquation(equals, Variables.currentEquationType, Variables.equationParts, Variables.min_answer, Variables.max_answer,
                                          Variables.allowZero, Variables.allowDots);
                    foreach (string str in result) {
                        strEq += str;
                    }
                    catcher--;
                    if (catcher == 1) {
                        Debug.Log("unable to make unique equation look");
                    }
                }
            }
            // Replaces the entry at position, so all_parts must already hold at least position + 1
            // entries.
            Variables.all_parts.RemoveAt(position);
            Variables.all_parts.Insert(position, strEq);






            #region TEXT_STUFF
            // Find_Answer shows the equation on field 0 and answers elsewhere; Find_Equation does
            // the reverse. In comparison and true/false games, square, root and percent operations
            // outside Mix03 show the equation on field 0 and the answer on field 1, while
            // positions from 2 up keep their previous text. Every other case shows the equation.
            if (Variables.m_gameType == GameType.Find_Answer) {
                if (position != 0) {
                    WriteText(ans);
                } else {
                    WriteText();
                }
            } else if (Variables.m_gameType == GameType.Find_Equation) {
                if (position == 0) {
                    WriteText(ans);
                } else {
                    WriteText();
                }
            } else if (Variables.m_gameType == GameType.More_less_or_Equals || Variables.m_gameType == GameType.True_or_False) {
                if (Variables.currentEquationType == "^1/2" || Variables.currentEquationType == "%" || Variables.currentEquationType == "^2") {
                    if (Variables.equationsType != EquationType.Mix03) {
                        if (position == 0) {
                            WriteText();
                        } else if (position == 1) {
                            WriteText(ans);
                        }
                    }else {
                        WriteText();
                    }
                } else {
                    WriteText();
                }
            } else {
                WriteText();
            }
        #endregion
    }

    // A mix draws its operation apart from the answer, and x² is written only for a square (or a
    // cube in the full range), so another operation is drawn for any other answer.
    void FitEqType(int ans) {
        // Re-checked before each redraw: it stops once the operation is not "^2" or the answer is
        // in an allowed list, and gives up after whileLoopLimit redraws.
        for (int tries = Variables.whileLoopLimit; tries > 0 && Variables.currentEquationType == "^2" && !Variables.powerList.Contains(ans)
                && !(Variables.fullRangeAns && Variables.power3List.Contains(ans)); tries--) {
            FieldMaker.ReadEqType();
        }
    }

    /// <summary>
    /// Every entry whose absolute value equals an's is set to an, so an -4 turns both 4 and -4 into
    /// -4.
    /// </summary>
    public void InvertAnswer(int an) {
        for (int i = 0; i < Variables.all_answers.Count; i++) {
            if(Mathf.Abs(Variables.all_answers[i]).Equals(Mathf.Abs(an))) {
                Variables.all_answers[i] = an;
            }
        }
    }

    /// <summary>
    /// Prints slot 1, then slot 0, then slots 2 onward: ["+","3","2"] gives "3+2", ["²","3"] gives
    /// "3²", ["16","√"] gives "√16", and [" of ","25%","20"] gives "25% of 20".
    /// </summary>
    void WriteText() {
        bool change = false;
        eqText.text = string.Empty;
        for (int i = 1; i < result.Length; i++) {
            eqText.text += result[i];
            if (!change) {
                eqText.text += result[0];
                change = true;
            }
        }
    }

    void WriteText(int answer) {
        eqText.text = string.Empty + answer;
    }

    /// <summary>
    /// Non-negative answers split into part1 from 1 to ans plus the remainder, so ans 5 with part1
    /// 3 gives 3+2, and ans 0 draws from 1 to 1, giving 1+(-1). Negative answers draw part1 from
    /// m_min to m_max inclusive; a negative part2 is wrapped in parentheses.
    /// </summary>
    private string[] MakePlus(int ans, int parts) {
        if(ans < 0) {
            part1 = Random.Range(m_min, m_max + 1);
            part2 = ans - part1;
        } else {
            part1 = Random.Range(1, ans + 1); //i dont want to make more parts here
            part2 = ans - part1;
        }
        sign = "+";
        res[0] = sign;
        res[1] = part1.ToString();
        if(part2 < 0) {
            res[2] = "(" + part2 + ")";
        } else {
            res[2] = part2.ToString();
        }
        return res;
    }

    /// <summary>
    /// part2 is part1 - ans, so part1 - part2 always equals ans. With m_min of 0 or more, part1
    /// runs from ans to ans + m_max - 1, keeping part2 between 0 and m_max - 1; ans 4 with part1 7
    /// gives 7-3.
    /// </summary>
    private string[] MakeMinus(int ans, int parts) {
        if(m_min < 0) {
            part1 = Random.Range(m_min, m_max + 1);
        } else {
            part1 = Random.Range(ans, m_max + ans);
        }
        part2 = part1 - ans;
        sign = "-";
        res[1] = string.Empty + part1;
        if (part2 < 0) {
            res[2] = "(" + part2 + ")";
        } else {
            res[2] = string.Empty + part2;
        }
        res[0] = sign;
        return res;
    }

    /// <summary>
    /// Collects candidate second factors: divisors of ans from 2 to m_max - 1 other than ans
    /// itself; 0 only when zero is allowed and ans is 0; and 1 as a fallback when none is found by
    /// the last i. ans 12 with m_max 10 yields 2, 3, 4, 6, and choosing 4 gives 3*4.
    /// </summary>
    private string[] MakeMultiply(int ans, int parts) {
        List<float> facts = new List<float>();

        //making list with suitable multipliers 
        for (int i = 0; i < m_max; i++) {
            if (i == 1) {
                continue; //multiply by 1 is kinda boring
            }
            if (i == 0) {
                if (allow_zero && ans == 0) {
                    facts.Add(0f);
                }
            } else {
                if (ans % i == 0 && i != ans) {
                    facts.Add(i);
                }
                if (i == (m_max - 1) && facts.Count < 1) {
                        facts.Add(1);
                }
            }
        }
        part2 = facts[Random.Range(0, facts.Count)];
        // A zero factor makes any first factor valid, so part1 is drawn from the answer range
        // instead of dividing.
        if (part2 == 0) {
            part1 = Random.Range(m_min, m_max + 1);
        } else {
            part1 = ans / part2;
        }
        
        sign = "*";
        res[1] = string.Empty + part1;
        res[2] = string.Empty + part2;
        res[0] = sign;
        return res;
    }

    /// <summary>
    /// pow is 10 to the power dots and scales both operands down equally, so part1 / part2 stays
    /// ans. With dots 0, ans 6 and part2 3, this gives 18/3. An answer of 0 becomes 0 divided by a
    /// number from 1 to m_max.
    /// </summary>
    private string[] MakeDivision(int ans, int parts) {
        int pow = (int)Mathf.Pow(10f, dots);
        if(ans != 0) {
            part2 = Random.Range(1, ans + 1); //from 1 to answer to avoid zero devision
            part1 = (part2 / pow * ans);
            part2 = (part2 / pow);
        } else {
            part1 = ans;
            part2 = Random.Range(1, m_max + 1);
        }
        

        // Keeps the printed divisor from being 0.
        if(part2 == 0) {
            part2 = 1;
        }
        sign = "/";
        res[1] = string.Empty + part1;
        res[2] = string.Empty + part2;
        res[0] = sign;
        return res;
    }

    /// <summary>
    /// Answer 1 becomes 1², or at random 1³ in the full range. Other positive answers use the
    /// square root in the normal range, so 9 gives 3². In the full range, the base is the answer's
    /// index in power3List (checked first) or powerList, plus one. Zero and negative answers are
    /// only logged.
    /// </summary>
    private string[] MakePower(int ans) {
        if(ans == 1) {
            part1 = 1;
            if (Variables.fullRangeAns == false) {
                res[0] = "²";
            } else {
                res[0] = (Random.Range(0, 2) == 0) ? "³" : "²";
            }
            
        } else if(ans > 0) {
            if(Variables.fullRangeAns == false) {
                part1 = Mathf.Sqrt(ans);
                res[0] = "²";
            } else if(Variables.power3List.Contains(ans)) {
                part1 = (Variables.power3List.IndexOf(ans) + 1);
                res[0] = "³";
            } else {
                part1 = (Variables.powerList.IndexOf(ans) + 1);
                res[0] = "²";
            }
            
        } else if(ans == 0) {
            Debug.Log("Can't make Power of 0");
        } else {
            Debug.Log("Can't make Power of negative number");
        }
        res[1] = string.Empty + part1;
        return res;
    }

    /// <summary>
    /// Slot 0 holds ans squared and slot 1 the root sign, so 4 is shown as √16.
    /// </summary>
    private string[] MakeRootSquare(int ans) {
        res[0] = string.Empty + Mathf.Pow(ans, 2);
        res[1] = "√";
        return res;
    }
    /// <summary>
    /// Draws a percentage part1 and sets part2 = ans * 100 / part1, so part1 percent of part2
    /// equals ans: ans 5 with 25 gives 25% of 20. The full range picks from the row percList[ans],
    /// the easy range from percListEasy. ans must lie between 1 and percList.Length - 1, or only a
    /// log line is written.
    /// </summary>
    private string[] MakePercent(int ans) {       
        int ind = 0;
        if (ans > 0 && ans < Variables.percList.Length) {
            if (Variables.fullRangeAns) {
                ind = Random.Range(0, Variables.percList[ans].Length);
                part1 = Variables.percList[ans][ind];
            } else {
                ind = Random.Range(0, Variables.percListEasy.Length);
                part1 = Variables.percListEasy[ind];
            }          
            part2 = (ans * 100) / part1;
        } else {
            Debug.Log("Can`t calculate percents: out of calc range or ans < 0");
        }
        res[1] = part1 + "%";
        res[0] = " of ";
        res[2] = string.Empty + part2;
        return res;
    }

    /// <summary>
    /// Both arrays are newly allocated, so an array returned by an earlier build is not overwritten
    /// by this one.
    /// </summary>
    private void ResetResults(int length) {
        res = new string[length];
        result = new string[length];
    }
}
