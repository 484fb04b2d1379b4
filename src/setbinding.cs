/*
 * Rebinds one input pref by capturing the next key pressed after its label is clicked. A click
 * starts RecordKey, which polls each frame for a typed character or a named non-character key.
 * SetBinding then stores the first code that ValidateBinding accepts and ends the capture.
 * record_key is static, so only one capture runs at a time across all instances.
 */
using UnityEngine;
using System.Collections;

public class setbinding : MonoBehaviour {

    public string pref;
    public TextMesh option;
    public string code_for_record = string.Empty;

    /// <summary>
    /// Shared by every binding: it is true while any of them is capturing, which blocks clicks on
    /// the others.
    /// </summary>
    private static bool record_key = false;

    /// <summary>
    /// Shows the stored binding in upper case and clears any leftover capture flag.
    /// </summary>
    private void OnEnable() {
        option.text = PlayerPrefs.GetString(pref).ToUpper();
        record_key = false;
    }

    /// <summary>
    /// Ends capture if the menu is hidden mid-recording, leaving the old binding stored.
    /// </summary>
    private void OnDisable() {
        record_key = false;
        StopAllCoroutines();
    }

    private void OnMouseDown() {
        if (!record_key) {
            record_key = true;
            option.text = "NEW KEY";
            StartCoroutine(RecordKey());
        }
    }
    
    private System.Collections.IEnumerator RecordKey() {
        while (record_key) {
            // Only the first character typed this frame is used. A typed space is renamed so it
            // matches the name the key branch below gives.
            if (Input.inputString.Length > 0) {
                string pref_code = Input.inputString[0].ToString();
                if (pref_code == " ") { pref_code = "space"; }

                if (ValidateBinding(pref_code)) {
                    SetBinding(pref_code);
                }
            } else {
                // Keys that type no character are matched by name instead; if none was pressed,
                // the code stays empty and nothing is saved.
                string pref_code = string.Empty;
                if (Input.GetKeyDown(KeyCode.LeftShift)) {
                    pref_code = "left shift";
                } else if (Input.GetKeyDown(KeyCode.RightShift)) {
                    pref_code = "right shift";
                } else if (Input.GetKeyDown(KeyCode.LeftControl)) {
                    pref_code = "left ctrl";
                } else if (Input.GetKeyDown(KeyCode.RightControl)) {
                    pref_code = "right ctrl";
                } else if (Input.GetKeyDown(KeyCode.Tab)) {
                    pref_code = "tab";
                } else if (Input.GetKeyDown(KeyCode.Space)) {
                    pref_code = "space";
                } else if (Input.GetKeyDown(KeyCode.UpArrow)) {
                    pref_code = "up";
                } else if (Input.GetKeyDown(KeyCode.DownArrow)) {
                    pref_code = "down";
                } else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
                    pref_code = "left";
                } else if (Input.GetKeyDown(KeyCode.RightArrow)) {
                    pref_code = "right";
                } else if (Input.GetKeyDown(KeyCode.LeftAlt)) {
                    pref_code = "left alt";
                } else if (Input.GetKeyDown(KeyCode.RightAlt)) {
                    pref_code = "right alt";
                } else if (Input.GetKeyDown(KeyCode.LeftCommand)) {
                    pref_code = "left cmd";
                } else if (Input.GetKeyDown(KeyCode.RightCommand)) {
                    pref_code = "right cmd";
                }

                if (pref_code != string.Empty && ValidateBinding(pref_code)) {
                    SetBinding(pref_code);
                }
            }
            yield return null;
        }
    }

    protected void SetBinding(string pref_code) {
        PlayerPrefs.SetString(pref, pref_code);
        option.text = pref_code.ToUpper();
        record_key = false;
        // Called from inside RecordKey, so this also ends the running coroutine.
        StopAllCoroutines();
    }

    /// <summary>
    /// Rejects a code already stored under another pref in input_manager.PREFS, while this pref's
    /// own code passes. The comparison is case-sensitive, so a shifted "W" isn't matched against a
    /// stored "w".
    /// </summary>
    protected bool ValidateBinding(string code) {
        for (int i = 0; i < input_manager.PREFS.Length; i++) {
            if (PlayerPrefs.GetString(input_manager.PREFS[i]).Equals(code) && !pref.Equals(input_manager.PREFS[i])) {
                return false;
            }
        }
        return true;
    }
}
