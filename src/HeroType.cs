/*
 * Asset that describes one hero type: its genotype id, prefabs for single-player and cooperation
 * play, default items, base stats, speed coefficient and blue coin price. Each spawn method
 * creates its prefab, places it and initialises it. Each then scales x and y by heroScale while
 * leaving z at 1.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Hero Type", menuName = "Hero/Type")]
public class HeroType : ScriptableObject {

    /// <summary>
    /// The genotype is stored as an integer id and converted through GenoType.getGenotype whenever
    /// it is read.
    /// </summary>
    [SerializeField]
    private int genotype;
    [SerializeField]
    private HeroUnitController ingamePrefab;
    [SerializeField]
    private GameObject clonePrefab;
    [SerializeField]
    private mHeroUnitController coopIngamePrefab;
    [SerializeField]
    private HeroCloneController coopClonePrefab;
    [SerializeField]
    private Sprite selectionImage;
    [SerializeField]
    private float heroScale;
    [SerializeField]
    private HeadItem defaultHeadItem;
    [SerializeField]
    private BodyItem defaultBodyItem;
    [SerializeField]
    private LegsItem defaultLegsItem;
    [SerializeField]
    private WeaponItem defaultWeaponItem;
    [SerializeField]
    private int defaultAttack;
    [SerializeField]
    private int defaultDefense;
    [SerializeField]
    private int defaultSpeed;
    [SerializeField]
    private int blueCoinPrice;
    /// <summary>
    /// This coefficient defaults to 1 unless the asset overrides it.
    /// </summary>
    [SerializeField]
    private float speedCoeficient = 1;

    public int getDefaultAttack ()
    {
        return defaultAttack;
    }

    public int getDefaultDefense ()
    {
        return defaultDefense;
    }

    public int getDefaultSpeed()
    {
        return defaultSpeed;
    }

    public GenoType getGenoType()
    {
        return GenoType.getGenotype(genotype);
    }

    public int getBlueCoinPrice ()
    {
        return blueCoinPrice;
    }

    public HeadItem getDefaultHeadItem ()
    {
        return defaultHeadItem;
    }
    public BodyItem getDefaultBodyItem()
    {
        return defaultBodyItem;
    }
    public LegsItem getDefaultLegsItem()
    {
        return defaultLegsItem;
    }
    public WeaponItem getDefaultWeaponItem()
    {
        return defaultWeaponItem;
    }

    public Sprite getSelectionImage ()
    {
        return selectionImage;
    }

    public float getSpeedCoeficient ()
    {
        return speedCoeficient;
    }

    public GameObject spawn(Transform spawnPlace)
    {

        // onSpawn runs right after instantiation, before the unit's Start, so the hero data is set
        // before Start applies health and speed.
        GameObject instance = Instantiate(ingamePrefab.gameObject);
        instance.transform.position = spawnPlace.position;
        instance.GetComponent<HeroUnitController>().onSpawn();
        instance.transform.localScale = new Vector3(heroScale, heroScale, 1);
        return instance;
    }

    public GameObject spawnClone(Vector3 spawnPlace)
    {
        GameObject instance = Instantiate(clonePrefab.gameObject);
        instance.transform.position = spawnPlace;
        // The clone is composed straight away with the flag set to true, like the single-player
        // unit in HeroUnitController.onSpawn.
        instance.GetComponent<HeroComposer>().composeHero(true);
        instance.transform.localScale = new Vector3(heroScale, heroScale, 1);
        return instance;
    }

    public GameObject coopSpawn(Transform spawnPlace, Hero hero, bool localAuthority)
    {
        GameObject instance = Instantiate(coopIngamePrefab.gameObject);
        // The first call covers the network components present after instantiation, so
        // initialiseHero runs with authority already set.
        setUnitObjectLocalAuthority(instance, localAuthority);
        instance.transform.position = spawnPlace.position;
        instance.GetComponent<mHeroUnitController>().initialiseHero(hero);
        instance.transform.localScale = new Vector3(heroScale, heroScale, 1);
        setUnitObjectLocalAuthority(instance, localAuthority);   //2nd time to make sure it set all totalAuthorities properly
        return instance;
    }

    public GameObject coopSpawnClone(Vector3 spawnPlace, Hero hero)
    {
        GameObject instance = Instantiate(coopClonePrefab.gameObject);
        instance.transform.position = spawnPlace;
        instance.GetComponent<mHeroComposer>().composeHero(hero);
        instance.transform.localScale = new Vector3(heroScale, heroScale, 1);
        return instance;
    }

    private void setUnitObjectLocalAuthority (GameObject obj, bool localAuthority)
    {
        // GetComponentsInChildren includes the object itself and its active children.
        foreach (mNetworkBehaviour script in obj.GetComponentsInChildren<mNetworkBehaviour>())
        {
            script.setLocalAuthority(localAuthority);
        }
    }
}
