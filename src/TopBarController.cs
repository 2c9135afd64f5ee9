/*
 * Controls the top bar of each scene. instantiateTopBar is called on the prefab to create a copy
 * under a given parent with a header and a back action. The buttons route back, settings and coins
 * through the stored action and SceneNavigator.Instance, and another button opens an external
 * page. The header font shrinks on narrow screens, and refreshLayout turns the object off and on
 * again a frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TopBarController : MonoBehaviour
{

    [SerializeField]
    private Image backButton;

    [SerializeField]
    private Sprite backImage;

    [SerializeField]
    private Sprite exitImage;

    [SerializeField]
    private Text headerText;

    [SerializeField]
    private GameObject facebookButton;

    [SerializeField]
    private Button shopRedirection;

    private System.Action backButtonAction;

    private float HEADER_FONT_SIZE = 63f;

    void Start()
    {
        refreshLayout();
    }

    public void refreshLayout()
    {
        checkScale();
        StartCoroutine(renderRoutine());
    }

    public TopBarController instantiateTopBar(RectTransform parent, string header, System.Action backButtonAction)
    {
        TopBarController instance = GameObject.Instantiate(gameObject, parent, false).GetComponent<TopBarController>();
        
        // Setup is applied to the new copy, not to the prefab this method runs on.
        instance.checkScale();
        instance.backButtonAction = backButtonAction;

        instance.headerText.text = header;

        return instance;
    }

    void checkScale()
    {
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        // Shrinking applies only below 16:9 with money of 100 or more; for example, 4:3 gives 63 *
        // 1.333 / 1.777, about 47.
        if (aspectRatio < 1.777f && CurrencyManager.GetCurrentMoney() > 99)
        {
            headerText.fontSize = (int)(HEADER_FONT_SIZE * (aspectRatio / 1.777f));
        }
        else
        {
            headerText.fontSize = (int)HEADER_FONT_SIZE;
        }
    }

    IEnumerator renderRoutine()
    {
        yield return null;

        gameObject.SetActive(false);
        gameObject.SetActive(true);

    }

    public void showBackButton()
    {
        backButton.sprite = backImage;
    }

    public void showExitButton()
    {
        backButton.sprite = exitImage;
    }

    public void backPressed()
    {
        // The action is set only in instantiateTopBar, so a bar not created there has no action to
        // invoke.
        backButtonAction.Invoke();
    }

    public void settingsPressed()
    {
        SceneNavigator.Instance.openSettings();
    }

    public void showFacebookButton()
    {
        facebookButton.SetActive(true);
    }

    public void disableShopRedirection()
    {
        shopRedirection.interactable = false;
    }

    public void facebookButtonPressed()
    {
        Application.OpenURL("fb://page/100000000000000");
    }

    public void coinsPressed()
    {
        // Coin presses are ignored until mUserProgressManager reports the whole shop accessible.
        if (mUserProgressManager.Instance.isWholeShopAccesible())
        {
            SceneNavigator.Instance.GoToShopCoins();
        }
    }

}
