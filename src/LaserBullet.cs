using System;
using UnityEngine;

// A laser beam along the object's right: while shooting, each frame it casts the beam and reports
// what it hits, with the time the hit lasted.
public class LaserBullet : MonoBehaviour, RaycastedBullet
{
    [SerializeField]
    private float length = 20f;
    [SerializeField]
    private LayerMask hitLayers;
    [SerializeField]
    private GameObject beam;

    private bool shooting;

    private Action<RaycastHit2D, float> hitListener;

    public void setShooting(bool on)
    {
        shooting = on;
        beam.SetActive(on);
    }

    public void setHitListener(Action<RaycastHit2D, float> listener)
    {
        hitListener += listener;
    }

    public void unsetHitListener(Action<RaycastHit2D, float> listener)
    {
        hitListener -= listener;
    }

    private void Update()
    {
        if (!shooting)
        {
            return;
        }
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, length, hitLayers.value);
        if (hit.collider != null && hitListener != null)
        {
            hitListener(hit, Time.deltaTime);
        }
    }
}
