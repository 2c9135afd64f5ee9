/*
 * Base for overlay panels. Start raises onPanelOpened, locks the scene's back button and builds a
 * top bar whose back action is hide, and Escape also calls hide. hide runs a scene transition with
 * exit as its callback; exit raises onPanelExited, unlocks the back button and destroys the panel.
 * Subclasses that override these methods must call the base versions to keep the lock and unlock
 * paired.
 */
using System;
using UnityEngine;

public abstract class PanelNavigator : MonoBehaviour {
    public static Action onPanelOpened, onPanelExited;

    [SerializeField]
    private string panelName;
    [SerializeField]
    private RectTransform topBarContainer;

    protected TopBarController topBar;

    protected virtual void Start() {
        if(onPanelOpened != null) {
            onPanelOpened();
        }
        SceneNavigator.Instance.setBackButtonLocked(true);

        if(topBarContainer != null) {
            topBar = Resources.Load<GameObject>("prefabs/ui/TopBar").GetComponent<TopBarController>().instantiateTopBar(topBarContainer, panelName, hide);
        }
    }

    protected virtual void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            hide();
        }
    }

    public virtual void hide() {
        Singleton<SceneTransitionManager>.Instance.goToScene(-1, exit);
    }

    protected virtual void exit() {
        if (onPanelExited != null) {
            onPanelExited();
        }
        SceneNavigator.Instance.setBackButtonLocked(false);
        Destroy(gameObject);
    }
}
