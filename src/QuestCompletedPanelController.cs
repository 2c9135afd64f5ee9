/*
 * Fills the completed-quest panel with the current quest's name. It plays the completion sound
 * after one second and destroys the panel when done is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestCompletedPanelController : MonoBehaviour{
	[SerializeField]
	private Text questName;

	private void Start(){
		Invoker.InvokeDelayed(playSound, 1f);
		questName.text = Singleton<QuestsManager>.Instance.getCurrentQuest().getName();
	}

	public void done(){
		Destroy(gameObject);
	}

	private void playSound(){
		Singleton<mSfxManager>.Instance.playClip(mSfxClip.QUEST_COMPLETED, 1f);
	}
}
