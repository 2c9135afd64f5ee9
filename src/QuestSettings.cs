/*
 * Asset holding the ordered quest list, loaded from Resources at Settings/Quests. getNextQuest
 * advances a persisted index in a cycle, and getCurrentQuestId reads that same index.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestSettings : ScriptableObject {
	[SerializeField]
	private List<QuestStruct> quests;

	public Quest getNextQuest(){
		PersistedValue currentQuest = PersistedValue.getPersistedInt("karentkvestik", 0);
		currentQuest.setValue(currentQuest.getValue() + 1);
		if(currentQuest.getValue() >= quests.Count){
			currentQuest.setValue(0);
		}
		// An entry is skipped if it is not eligible or if Random.Range(0, 100) falls below its
		// skipChance. With skipChance 30, results 0 to 29 skip it. The index wraps to 0 past the
		// end.
		while(Random.Range(0, 100) < quests[currentQuest.getValue()].skipChance 
			|| !quests[currentQuest.getValue()].quest.isEligible()){
			currentQuest.setValue(currentQuest.getValue() + 1);
			if(currentQuest.getValue() >= quests.Count){
				currentQuest.setValue(0);
			}
		}

		Quest result = quests[currentQuest.getValue()].quest;
		result.questReceived();
		return result;
	}

	public int getCurrentQuestId(){
		return PersistedValue.getPersistedInt("karentkvestik", 0).getValue();
	}

	public Quest getQuest(int id){
		return quests[id].quest;
	}

	public static QuestSettings getSettings(){
		return Resources.Load<QuestSettings>("Settings/Quests");
	}
}
