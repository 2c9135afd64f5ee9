/*
 * Shows a dialog with the missing coin count in its text field and plays a quiet error sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsMissingDialog : MonoBehaviour
{
    [SerializeField]
    private Text missingAmount;

    public void showDialog(int missingCoins)
    {
        gameObject.SetActive(true);
        missingAmount.text = missingCoins + "";
        mSfxManager.Instance.playClip(mSfxClip.ERROR, 0.05f);
    }
}
