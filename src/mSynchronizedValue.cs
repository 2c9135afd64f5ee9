/*
 * A value kept in step between the two players. The side that owns it sets it (setValue) and the
 * refresh callback sends it, at most every minInterval seconds; unless only changes are sent, the
 * side with authority also sends it again every maxInterval seconds. The other side takes the
 * received value with updateValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mSynchronizedValue<T> {

    private T value;

    private mNetworkBehaviour owner;
    private Action refresh;

    private float minInterval;
    private float maxInterval;
    private bool onlyChanges;

    private bool changed;
    private float lastSent;

    public mSynchronizedValue(T value, mNetworkBehaviour owner, Action refresh, float minInterval, float maxInterval, bool onlyChanges) {
        this.value = value;
        this.owner = owner;
        this.refresh = refresh;
        this.minInterval = minInterval;
        this.maxInterval = maxInterval;
        this.onlyChanges = onlyChanges;

        lastSent = Time.realtimeSinceStartup;

        if (refresh != null) {
            owner.StartCoroutine(synchronizeRoutine());
        }
    }

    public T getValue() {
        return value;
    }

    /// <summary>
    /// Sets the value on the owning side; it is sent to the other player.
    /// </summary>
    public void setValue(T value) {
        if (!EqualityComparer<T>.Default.Equals(this.value, value)) {
            changed = true;
        }
        this.value = value;
        trySend();
    }

    /// <summary>
    /// Sets the value without marking it as changed (a received value, or a step of a running value).
    /// </summary>
    public void updateValue(T value) {
        this.value = value;
        trySend();
    }

    private IEnumerator synchronizeRoutine() {
        while (true) {
            yield return new WaitForSecondsRealtime(minInterval);
            trySend();
        }
    }

    private void trySend() {
        if (refresh == null) return;

        float now = Time.realtimeSinceStartup;
        if (changed && now - lastSent >= minInterval) {
            send(now);
        } else if (!onlyChanges && now - lastSent >= maxInterval && owner.hasAuthority()) {
            send(now);
        }
    }

    private void send(float now) {
        changed = false;
        lastSent = now;
        refresh();
    }
}
