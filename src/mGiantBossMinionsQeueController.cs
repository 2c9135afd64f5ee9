/*
 * Keeps a queue of minion carriers for a boss. FixedUpdate cycles through the minions array once
 * per interval of round time, and only the authority sends an 'S' message with the index. The
 * handler instantiates that prefab at this object's position, appends it and moves the first three
 * queued carriers to fixed x positions. throwNextMinion throws and removes the front carrier.
 */
using System.Collections.Generic;
using UnityEngine;

public class mGiantBossMinionsQeueController : mNetworkBehaviour
{
	[SerializeField]
	mMinionThrowContainer[] minions;

	List<mMinionThrowContainer> minionQeue = new List<mMinionThrowContainer>();

	/// <summary>
	/// Index into minions for the next spawn; it wraps back to 0 after the last entry.
	/// </summary>
	int currentMinion;
	[SerializeField]
	float interval;
	[SerializeField]
	float firstMinionPosition;
	[SerializeField]
	float secondMinionPosition;
	[SerializeField]
	float thirdMinionPosition;
	
	float lastSpawnTime;

	void FixedUpdate ()
	{
		if (mGameTimeController.instance.getCurrentRoundTime() > lastSpawnTime + interval)
		{
			lastSpawnTime = mGameTimeController.instance.getCurrentRoundTime();
			spawnMinion(currentMinion);
			currentMinion++;
			if (currentMinion == minions.Length)
			{
				currentMinion = 0;
			}
		}
	}

	void spawnMinion(int minionIndex)
	{
		if (!hasAuthority()|| minions[minionIndex] == null)
		{
			return;
		}
		// The index is sent rather than the object, so every receiver must hold the minions array
		// in the same order.
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('S').addUShorts((ushort)minionIndex), true, true);
	}

	void performSpawnMinion (mMinionThrowContainer prefab)
	{
		GameObject minion = Instantiate(prefab.gameObject);

		minionQeue.Add(minion.GetComponent<mMinionThrowContainer>());
		minion.transform.position = this.transform.position;
		pushMinionsForward();
	}

	void pushMinionsForward ()
	{
		int index = 0;
		foreach (mMinionThrowContainer minion in minionQeue)
		{
			if (index == 0)
			{
				minion.goToPosition(firstMinionPosition);
			}
			else if (index == 1)
			{
				minion.goToPosition(secondMinionPosition);
			}
			else if (index == 2)
			{
				minion.goToPosition(thirdMinionPosition);
			}
			else break;
			index ++;
		}
	}

	public int getMinionsToThrowCount()
	{
		int count = minionQeue.Count;

		// Early in the round the newest carrier is held back: before 1 second it returns one fewer
		// than the queue size, and before 4 seconds it does the same while fewer than 4 are
		// queued. Example: lastSpawnTime 2 with 3 queued returns 2.
		if (lastSpawnTime < 1)
		{
			return count - 1;
		}
		if (lastSpawnTime < 4)
		{
			if (count < 4)
			{
				return count - 1;
			}
		}

		return count;
	}

	public void throwNextMinion ()
	{
		// Indexing an empty queue throws ArgumentOutOfRangeException.
		minionQeue[0].throwMinion();
		minionQeue.Remove(minionQeue[0]);
		pushMinionsForward();
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
		switch (message.getCategory())
		{
			case 'S':
				// An index outside the minions array throws here.
				performSpawnMinion(minions[message.getNextUShort()]);
				break;
		}
	}
}
