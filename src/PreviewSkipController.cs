/*
 * Shows a skip button image for two seconds each time showSkipButton is called, counted down in
 * scaled time. When skipped, it closes the preview panel and runs the game at ten times normal
 * speed. With skippable false, both showing and skipping do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewSkipController : MonoBehaviour
{
    private bool skipButtonVisible = false;

    private float skipButtonTime;

    [SerializeField]
    private bool skippable = true;

    void Update()
    {
        checkSkipButton();
    }

    private void checkSkipButton()
    {
        if (skipButtonVisible)
        {
            skipButtonTime -= Time.deltaTime;
            if (skipButtonTime < 0)
            {
                hideSkipButton();
            }
        }
    }

    public void showSkipButton()
    {
        if (skippable)
        {
            GetComponent<Image>().enabled = true;
            skipButtonVisible = true;
            skipButtonTime = 2f;
        }
    }

    private void hideSkipButton()
    {
        GetComponent<Image>().enabled = false;
        skipButtonVisible = false;
    }

    public void skipPreview()
    {
        if (skippable)
        {
            hideSkipButton();
            UiManager.getInstance().togglePreviewPanel(false);
            Time.timeScale = 10f;
        }
    }
}
