/*
 * Describes a buyable co-op unit: its id, price, card sprite, name and two prefabs. spawn creates
 * the full unit at a place and sets local authority on every network behaviour in it. spawnClone
 * creates the clone prefab at a position without any authority setup.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Coop/Units/Player unit")]
public class mPlayerUnit : ScriptableObject
{
    [SerializeField]
    private int unitId, price;
    [SerializeField]
    private Sprite card;
    [SerializeField]
    private string unitName;
    [SerializeField]
    private GameObject unitPrefab, clonePrefab;

    public virtual GameObject spawn(Transform spawnPlace, bool localAuthority)
    {
        // Each call makes a new instance.
        GameObject obj = Instantiate<GameObject>(unitPrefab);
        obj.transform.position = spawnPlace.position;
        setUnitObjectLocalAuthority(obj, localAuthority);
        return obj;
    }

    private void setUnitObjectLocalAuthority(GameObject obj, bool localAuthority)
    {
        // Covers the root object and its active children, so every networked part of the unit
        // agrees on who owns it.
        mNetworkBehaviour[] childrenBehaviours = obj.GetComponentsInChildren<mNetworkBehaviour>();
        foreach (mNetworkBehaviour behaviour in childrenBehaviours)
        {
            behaviour.setLocalAuthority(localAuthority);
        }
    }

    public virtual GameObject spawnClone(Vector3 spawnPlace)
    {
        // Clones get no authority flags set here.
        GameObject obj = Instantiate<GameObject>(clonePrefab);
        obj.transform.position = spawnPlace;
        return obj;
    }

    /// <summary>
    /// The properties below read and write the configured fields directly.
    /// </summary>
    public int Price
    {
        get
        {
            return price;
        }

        set
        {
            price = value;
        }
    }

    public int UnitId
    {
        get
        {
            return unitId;
        }

        set
        {
            unitId = value;
        }
    }

    public Sprite Card
    {
        get
        {
            return card;
        }

        set
        {
            card = value;
        }
    }

    public string UnitName
    {
        get
        {
            return unitName;
        }

        set
        {
            unitName = value;
        }
    }
}
