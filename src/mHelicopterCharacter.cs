/*
 * Player character that on death also spawns the crashed helicopter prefab at its current position
 * and rotation.
 */
using UnityEngine;

public class mHelicopterCharacter : mPlayerCharacter
{
    [SerializeField]
    private GameObject crashedHeliPrefab;

    public override void onDie()
    {
        base.onDie();
        Instantiate(crashedHeliPrefab, transform.position, transform.rotation);
    }
}
