/*
 * Spawns an enemy unit as a child of this object and gives it the movement behaviour that this
 * object carries. spawnAttacker instantiates the prefab at this position and copies each
 * mSpawnedAttackerMovement component from this object onto the new unit by reflection. It then
 * disables the unit's own movement components, links any melee manager to the copied movement, and
 * resizes this object's box collider to match the unit's scaled collider. The copy has to come
 * before the disabling step, because that step looks up the copied mSpawnedAttackerMovement.
 */
using UnityEngine;
using System.Reflection;

public class mAttackerEnemyController : MonoBehaviour {

	[SerializeField]
	private GameObject enemyUnitPrefab;
	private GameObject spawnedAttacker;

	public void spawnAttacker() {
		spawnedAttacker = Instantiate (enemyUnitPrefab);
		spawnedAttacker.transform.position = transform.position;
		spawnedAttacker.transform.parent = transform;
		addMovementToSpawnedEnemy (spawnedAttacker);
		disableMovementComponents (spawnedAttacker);
		prepareSecondCollider ();
	}

	private void disableMovementComponents(GameObject enemy) {
		foreach (mEnemyUnitMovement movement in enemy.GetComponents<mEnemyUnitMovement>()) {
			movement.enabled = false;
		}
		if (enemy.GetComponent<mEnemyMeeleeManager> () != null) {
			if (enemy.GetComponent<mEnemyUnitChasing> ()) {
                enemy.GetComponent<mEnemyUnitChasing>().enabled = false;
			}
            enemy.GetComponent<mEnemyTargetSeeker>().enabled = false;
			// GetComponent finds the mSpawnedAttackerMovement that addMovementToSpawnedEnemy added
			// just before this call.
			enemy.GetComponent<mSpawnedAttackerMovement> ().setMeeleeAttack (enemy.GetComponent<mEnemyMeeleeManager> ());
		}
	}

	private void addMovementToSpawnedEnemy(GameObject enemy) {
		foreach (mSpawnedAttackerMovement attackerMovement in GetComponents<mSpawnedAttackerMovement>()) {
			CopyComponent (attackerMovement, enemy);
		}
	}

	private void prepareSecondCollider() {
		Vector2 size = spawnedAttacker.GetComponent<BoxCollider2D>().size;
		Vector2 offset = spawnedAttacker.GetComponent<BoxCollider2D>().offset;
		// Scale multiplies component by component. For example, size (1, 2) with localScale (2, 2)
		// gives (2, 4), so this object's collider matches the child's scaled box.
		size.Scale (spawnedAttacker.transform.localScale);
		offset.Scale (spawnedAttacker.transform.localScale);
		GetComponent<BoxCollider2D>().offset = offset;
		GetComponent<BoxCollider2D>().size = size;
	}

	/// <summary>
	/// Adds a component of the original's runtime type and copies only fields declared on that
	/// exact type (DeclaredOnly), so base-class fields keep the new component's defaults. Reference
	/// fields are assigned as references, so arrays such as jumpSpots are shared with the original.
	/// </summary>
	void CopyComponent(Component original, GameObject destination) {
		System.Type type = original.GetType();
		Component copy = destination.AddComponent(type);
		BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Default | BindingFlags.DeclaredOnly;
		FieldInfo[] fields = type.GetFields(flags);
		foreach (FieldInfo field in fields)
		{
			field.SetValue(copy, field.GetValue(original));
		}
	}	
}
