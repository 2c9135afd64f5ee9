/*
 * Exposes the hero cage through a static instance so other code can open it through its animator,
 * and plays the squeak clip on request.
 */
using UnityEngine;

public class HeroCageController : MonoBehaviour {

    public static HeroCageController instance;

    private void Awake()
    {
        instance = this;
    }

    public void openCage()
    {
        GetComponent<Animator>().SetBool("opened", true);
    }

    public void performSqueek()
    {
        mSfxManager.Instance.playClip(mSfxClip.SQUEEK, 0.9f);
    }
}
