/*
 * Keeps a pulsing notification on the quests button in step with the current quest. It re-checks
 * on each of four quest events and once at Start for the initial state, and it unsubscribes from
 * the same four events in OnDestroy.
 */
using UnityEngine;

public class QuestsButtonController : MonoBehaviour {

    [SerializeField]
    private GameObject notification;

    private void Awake() {
        Singleton<GlobalCallbacksManager>.Instance.onNewQuest += onQuestCallback;
        Singleton<GlobalCallbacksManager>.Instance.onQuestRewardCollected += onQuestCallback;
        Singleton<GlobalCallbacksManager>.Instance.onQuestCompleted += onQuestCallback;
        Singleton<GlobalCallbacksManager>.Instance.onQuestViewed += onQuestCallback;
    }

    private void Start() {
        onQuestCallback();
    }

    /// <summary>
    /// The badge shows only when a quest exists, that quest is unviewed or completed, and the
    /// button is not locked; a missing ButtonLocker counts as unlocked. The default argument lets
    /// Start call this directly.
    /// </summary>
    void onQuestCallback(string questName = "") {
        if (Singleton<QuestsManager>.Instance.hasQuest() && 
            (!Singleton<QuestsManager>.Instance.isQuestViewed() || Singleton<QuestsManager>.Instance.getCurrentQuest().isCompleted()) &&
            (GetComponent<ButtonLocker>() == null || !GetComponent<ButtonLocker>().isLocked())) {
            notification.SetActive(true);
            GetComponent<Animator>().SetBool("Pulsing", true);
        } else {
            notification.SetActive(false);
            GetComponent<Animator>().SetBool("Pulsing", false);
        }
    }

    private void OnDestroy() {
        Singleton<GlobalCallbacksManager>.Instance.onNewQuest -= onQuestCallback;
        Singleton<GlobalCallbacksManager>.Instance.onQuestCompleted -= onQuestCallback;
        Singleton<GlobalCallbacksManager>.Instance.onQuestRewardCollected -= onQuestCallback;
        Singleton<GlobalCallbacksManager>.Instance.onQuestViewed -= onQuestCallback;
    }
}
