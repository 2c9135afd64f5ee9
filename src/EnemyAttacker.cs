/*
 * An asset describing one enemy type and how to spawn it. spawn creates the prefab at the given
 * place. It then either switches the enemy to global smart chasing, or attaches an
 * EnemyAttackerMovement, hooks it to the enemy's target seeker and passes it the movement values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Attacker", menuName = "Singleplayer/Units/Enemy attacker")]
public class EnemyAttacker : ScriptableObject {

	public GameObject enemyPrefab;

    [SerializeField] private bool smartChasing;

    /// <summary>
    /// The fields from here on are read only when smartChasing is false.
    /// </summary>
    [SerializeField]
    [Header("Movement values (if not smart chasing):")]
    private float speed;
    [SerializeField] private float[] jumpSpots;
    [SerializeField] private float destination;
    [SerializeField] private float jumpSpeed;
    [SerializeField] private float gravityScale;
    [SerializeField] private float startSeekingEnemyPosition;

    public GameObject spawn(Transform spawnPlace)
    {
        GameObject enemy = Instantiate(enemyPrefab);

        enemy.transform.position = spawnPlace.position;

        if (smartChasing)
            setupSmartChasing(enemy);
        else
            setMovement(enemy);

        return enemy;
    }

    private void setMovement(GameObject enemy)
    {
        // AddComponent runs Awake at once but Start only later, so init sets the values before
        // Start reads gravity, jump speed and destination.
        EnemyAttackerMovement move = enemy.AddComponent<EnemyAttackerMovement>();
        enemy.GetComponent<EnemyTargetSeeker>().addNewTargetListener(move);

        move.init(speed, jumpSpots, destination, jumpSpeed, gravityScale, startSeekingEnemyPosition);
    }

    private void setupSmartChasing(GameObject enemy)
    {
        enemy.GetComponentInChildren<EnemySmartChasing>().makeGlobalChasing();
    }

    public bool isSmartChasing()
    {
        return smartChasing;
    }
    
}
