/*
 * On the first round only, shows the crash story cards with time frozen and restores time when
 * they close.
 */
using System.Collections;
using UnityEngine;

public class TheCrashController : MonoBehaviour {

    [SerializeField] private CardTipController[] storyCards;

    void Start () {
        if (SingleplayerGameController.getInstance().getCurrentRound() != 1)
            return;

        StartCoroutine(storyRoutine());
    }

    IEnumerator storyRoutine()
    {
        yield return null;

        Time.timeScale = 0;

        // A realtime wait, because a scaled wait would never finish with timeScale at 0.
        yield return new WaitForSecondsRealtime(1);
        CardTipsController.showTips(storyCards, () => {
            Time.timeScale = 1;
        });
    }
    
}
