/*
 * A coroutine dialog: setAds shows it and waits frame by frame until enableAds is called. It then
 * applies the choice to the ads manager, plays the exit animation and hides after one second of
 * unscaled time.
 */
using System.Collections;
using UnityEngine;

public class AdsEnablingDialogController : MonoBehaviour {

    bool adsSet, adsEnabled;
    
    public IEnumerator setAds() {
        gameObject.SetActive(true);
        while (!adsSet) {
            yield return null;
        }

        Singleton<mAdsManager>.Instance.setAdsOn(adsEnabled);

        GetComponent<Animator>().SetBool("out", true);

        yield return new WaitForSecondsRealtime(1f);
        gameObject.SetActive(false);
    }

    public void enableAds(bool enabled) {
        adsSet = true;
        adsEnabled = enabled;
    }
}
