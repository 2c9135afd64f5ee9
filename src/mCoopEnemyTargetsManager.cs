/*
 * Keeps the list of targets enemies can shoot in coop. Every registration rebuilds the list from
 * scratch: clones first, then the peer, then the host, keeping only non-null, active targets. A
 * target id is its position in that list, so ids shift whenever it is rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;

public class mCoopEnemyTargetsManager : MonoBehaviour {
	public static mCoopEnemyTargetsManager instance;

	private mShootingTarget hostCharacter = null;
	private mShootingTarget peerCharacter = null;
	private List<mShootingTarget> cloneTargets = new List<mShootingTarget>(64);
	public List<mShootingTarget> targetsList = new List<mShootingTarget>(128);

	protected void Awake() {
		instance = this;
	}

	public List<mShootingTarget> getTargets() {
		return targetsList;
	}

	public mShootingTarget getTarget(short targetId) {
		// Ids past the end return null; the activity filter only applies again on the next
		// rebuild.
		if (targetId >= targetsList.Count) {
			return null;
		}
		return targetsList[targetId];
	}

	public void updateTargetsList() {
		// Clearing and re-adding keeps the id order stable for a given set of registered targets.
		targetsList.Clear();
		foreach (mShootingTarget target in cloneTargets) {
			addTargetToList(target);
		}
		addTargetToList(peerCharacter);
		addTargetToList(hostCharacter);
	}

	private void addTargetToList(mShootingTarget target) {
		if (target != null && target.isActiveTarget()) {
			targetsList.Add (target);
		}
	}

	public void addPlayerTarget(mShootingTarget target, bool host) {
		if (host) {
			// Assigning replaces any earlier host or peer target rather than adding another.
			hostCharacter = target;
		} else {
			peerCharacter = target;
		}
		updateTargetsList();
	}

	public void addCloneTarget(mShootingTarget target) {
		cloneTargets.Add(target);
		updateTargetsList();
	}
}
