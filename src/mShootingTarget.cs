/*
 * Registers this unit as a player target or a clone target with the co-op enemy targets manager,
 * and on death marks it inactive and refreshes the list.
 */
using UnityEngine;

public class mShootingTarget : MonoBehaviour, Dieable 
{

	// Private fields

	[SerializeField]
	public float height;

	[SerializeField]
	private bool isPlayer;

	private bool activeTarget = true;

	
	// Methods

	private void Start()
	{
		if (isPlayer)
		{
			mNetworkBehaviour nb = GetComponent<mNetworkBehaviour>();
			// True when authority and hosting agree: the host's own unit on the host, or a unit
			// the client does not own on the client.
			mCoopEnemyTargetsManager.instance.addPlayerTarget(this, (nb.hasAuthority() && ConnectionController.getInstance().isHost() || !nb.hasAuthority() && !ConnectionController.getInstance().isHost()));
		}
		else
		{
			mCoopEnemyTargetsManager.instance.addCloneTarget(this);
		}
	}

	public void activateTarget(bool on)
	{
		activeTarget = on;
		mCoopEnemyTargetsManager.instance.updateTargetsList();
	}

	public bool isActiveTarget()
	{
		return activeTarget;
	}

	public void onDie()
	{
		activateTarget(false);
	}

	public void onDieFinal()
	{
	}

}
