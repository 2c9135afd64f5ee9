/*
 * Clone whose death, after the base handling, leaves a crashed-helicopter object at its position
 * and rotation.
 */
using UnityEngine;

[DisallowMultipleComponent]  
public class HeliCloneController : CloneController {
    
	[SerializeField] private GameObject helicopterCrashedPrefab;
    public override void die()
    {
        base.die();
        Instantiate(helicopterCrashedPrefab, transform.position, transform.rotation);
    }
}
