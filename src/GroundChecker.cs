/*
 * Tracks whether this trigger touches ground by counting how many colliders on three specific
 * layers are inside it. A counter rather than a flag keeps the result true while one of several
 * overlapping colliders leaves.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour
{

    private int onGroundCount;
    
 

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 16 ||
            other.gameObject.layer == 8 || 
            other.gameObject.layer == 18)
        {
            onGroundCount++;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {

        if (other.gameObject.layer == 16 ||
           other.gameObject.layer == 8 ||
           other.gameObject.layer == 18)
        {
            onGroundCount--;
        }
    }


    public bool isOnGround()
    {
        return onGroundCount > 0;
    }
}
