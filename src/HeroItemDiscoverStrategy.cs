/*
 * Base for asset-defined rules that decide when a hero item becomes discovered. trackDiscovery
 * stores the callback and lets the subclass subscribe. When the subclass calls discovered, the
 * callback runs and tracking stops.
 */
using System;
                        using UnityEngine;

public abstract class HeroItemDiscoverStrategy : ScriptableObject
{
    private Action onDiscovered;

    public abstract bool isDiscovered();
    public abstract string getDiscoveryMessage();
    protected abstract void startTrackingDiscovery();
    protected abstract void stopTrackingDiscovery();

    public void trackDiscovery(Action onDiscovered)
    {
        this.onDiscovered = onDiscovered;
        startTrackingDiscovery();
    }

    protected void discovered()
    {
        Debug.Log("DISCOVERED ITEM");
        // Only one callback is held, and a later trackDiscovery replaces it.
        onDiscovered();
        stopTrackingDiscovery();
    }
}
