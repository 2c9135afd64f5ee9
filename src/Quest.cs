/*
 * Base asset for quests, where a subclass subscribes to game events and calls incrementProgress
 * for each matching one. Progress for every quest type lives in one shared persisted slot, so only
 * one quest's count is held at a time, and questReceived resets it to zero. startTracking loads
 * the slot into currentProgress and stores the completion callback. incrementProgress then counts
 * up, writes the count back, and at maxProgress fires the callback and unsubscribes.
 */
using System;
using UnityEngine;

public abstract class Quest : ScriptableObject
{
    private Action<int, int> onQuestionProgress;
    [SerializeField] private string questName;
    [SerializeField] private string text;
    [SerializeField] private int reward;

    [SerializeField] private int maxProgress;
    private int currentProgress;

    private Action onQuestCompleted;

    public virtual void startTracking(Action onQuestCompleted)
    {
		this.onQuestCompleted = onQuestCompleted;
        currentProgress = PersistedValue.getPersistedInt("karentkvestprogr", 0).getValue();
    }

    public virtual void stopTracking()
    {
        
    }

    public virtual void questReceived()
    {
        PersistedValue.getPersistedInt("karentkvestprogr", 0).setValue(0);
    }

    public virtual bool isEligible()
    {
        return true;
    }

	/// <summary>
	/// This reads the stored value rather than currentProgress, so it answers correctly before
	/// startTracking has run.
	/// </summary>
	public bool isCompleted()
    {
        return PersistedValue.getPersistedInt("karentkvestprogr",0).getValue() >= maxProgress;
    }

	public string getName()
    {
        return questName;
    }

	public string getDescription()
    {
        return text;
    }

    public int getReward()
    {
        return reward;
    }

    public int getMaxProgress()
    {
        return maxProgress;
    }

    public int getCurrentProgress()
    {
        return PersistedValue.getPersistedInt("karentkvestprogr", 0).getValue();
    }

    protected void incrementProgress()
    {
        // Events that arrive after completion neither count nor fire the callback again.
        if (currentProgress == maxProgress)
        {
            return;
        }
        currentProgress++;
        // The save comes before the callback, so isCompleted and getCurrentProgress, which read the
        // stored value, already answer with the new count while the completion is announced.
        PersistedValue.getPersistedInt("karentkvestprogr",0).setValue(currentProgress);
        if (currentProgress == maxProgress)
        {
            // startTracking must have run first, otherwise onQuestCompleted is null and Invoke
            // throws.
            onQuestCompleted.Invoke();
            stopTracking();
        }
    }
}
