/*
 * Special ability that throws medkits from throwPlace until kitCount runs out. For the player it
 * also starts the special button cooldown and records the use; otherwise it only spawns the kit.
 * When the count reaches zero, the throw point is hidden and, for the player, the special button
 * is disabled.
 */
using UnityEngine;

public class MedkitThrowingController : MonoBehaviour, Speciable
{
    [SerializeField]
    private Transform throwPlace;
    [SerializeField]
    private GameObject kitPrefab;
    [SerializeField]
    private float cooldown;
    [SerializeField]
    private int kitCount;
    [SerializeField]
    private bool isPlayer;

    private UnitRecorder recorder;

    protected void Awake()
    {
        recorder = GetComponent<UnitRecorder>();
    }
    

    public void doSpecialAbility()
    {
        if (isPlayer)
        {
            BaseUiManager.instance.getUnitControl().showSpecialCooldown(cooldown);
            // The player's kit is placed at z 0 whatever the throw point's depth.
            spawnKit(new Vector3(throwPlace.transform.position.x, throwPlace.transform.position.y, 0));
            recorder.recordSpecialAbility();
        }
        else
        {
            spawnKit(throwPlace.position);
        }

    }

    private void spawnKit(Vector3 position)
    {
        GameObject kit = Instantiate(kitPrefab);
        kit.transform.position = position;
        kitCount--;
        if (kitCount == 0)
        {
            throwPlace.gameObject.SetActive(false);
            if (isPlayer)
            {
                BaseUiManager.instance.getUnitControl().setSpecialButtonEnabled(false);
            }
        }
    }
}
