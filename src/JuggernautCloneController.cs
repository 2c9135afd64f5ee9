/*
 * Clone controller with a separate gun object whose local z rotation, in degrees, can be set.
 */
using UnityEngine;

public class JuggernautCloneController : CloneController {

    [SerializeField]
    private GameObject juggernautGun;

    public void setJuggernautGunRotation(float rotation) {
        juggernautGun.transform.localRotation = Quaternion.Euler(0, 0, rotation);
    }
}
