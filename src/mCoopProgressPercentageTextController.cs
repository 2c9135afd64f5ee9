/*
 * Writes the co-op star progress, truncated to a whole percent, into the attached Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class mCoopProgressPercentageTextController : MonoBehaviour {
    private void Start() {
        GetComponent<Text>().text = "" + (int)(mCoopLevelsProgressManager.getCoopLevelsPercentageProgress() * 100) + "%";
    }
}
