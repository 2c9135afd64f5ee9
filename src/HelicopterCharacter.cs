using UnityEngine;

/// <summary>
/// Player helicopter that, on death, spawns a crashed wreck prefab at its own position and
/// rotation.
/// </summary>
public class HelicopterCharacter : PlayerCharacter {

    [SerializeField]
    private GameObject crashedHeliPrefab;

    public override void onDie() {
        base.onDie();
        Instantiate(crashedHeliPrefab,transform.position, transform.rotation);
    }

}
