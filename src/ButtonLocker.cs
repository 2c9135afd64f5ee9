/*
 * Locks a button or toggle until a chosen stage of user progress is complete. Awake checks the
 * progress flag that matches lockType. If that stage is not done, a coroutine grays the image,
 * removes any existing Toggle and Button a frame apart, and adds a fresh Button. That Button's
 * click shows a toast naming the stage to complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonLocker : MonoBehaviour {

    [SerializeField]
    private ButtonLockType lockType;

    [SerializeField]
    private Material grayScaleShader;
    [SerializeField]
    private Image image;

    /// <summary>
    /// Set as soon as locking starts, before the coroutine has swapped components; isLocked reports
    /// it.
    /// </summary>
    private bool locked;

    private void Awake()
    {
        // A lockType outside the three handled cases leaves the button unlocked.
        switch (lockType)
        {
            case ButtonLockType.PROLOG_STAGE:
                if(!mUserProgressManager.Instance.isPrologCompleted())
                {
                    lockButton();
                }
                break;
            case ButtonLockType.FIRST_MISSION_STAGE:
                if (!mUserProgressManager.Instance.isTheAssaultCompleted())
                {
                    lockButton();
                }
                break;
            case ButtonLockType.SECOND_MISSION_STAGE:
                if (!mUserProgressManager.Instance.isTheBladefuryCompleted())
                {
                    lockButton();
                }
                break;

        }
    }


    private void lockButton()
    {
         locked = true;
         StartCoroutine(lockButtonRoutine());
    }

    public bool isLocked()
    {
        return locked;
    }

    IEnumerator lockButtonRoutine()
    {

           if (image != null)
           {
               image.material = grayScaleShader;
           }
        // Yields a frame after each step so a Destroy has taken effect before the next component
        // is added.
        yield return null;
        if ( GetComponent<Toggle>())
        {
            Destroy(GetComponent<Toggle>());
            yield return null;
        }


        if (GetComponent<Button>())
        {
            Destroy(GetComponent<Button>());
            yield return null;
        }

        // The new Button has none of the old listeners, so a click only shows the lock message.
        Button button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(showLockMessage);
    }

    private void showLockMessage()
    {
        switch (lockType)
        {
            case ButtonLockType.PROLOG_STAGE:
                ToastMessageManager.showMessage("locked\nComplete \"Prolog\" first");
                break;
            case ButtonLockType.FIRST_MISSION_STAGE:
                ToastMessageManager.showMessage("locked\nComplete \"The Assault\" mission");
                break;
            case ButtonLockType.SECOND_MISSION_STAGE:
                ToastMessageManager.showMessage("locked\nComplete \"The Bladefury\" mission");
                break;
        }
    }
}
