/*
 * Gives each unit its own draw depth. On Start it walks all descendants of the object, not the
 * object itself. Every sprite and particle renderer's sortingOrder is offset by a counter shared
 * by all instances, which then advances by the number of renderers touched. Player units go to
 * "PlayerEnemy1" with an extra 8192, clones go to "Player1", and others keep their layer. On final
 * death the renderers move to "Ground1".
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UnitSpritesLayerController : MonoBehaviour, Dieable {
	[SerializeField] private bool playerUnit;
	[SerializeField] private bool playerClone;
	/// <summary>
	/// Counts the renderers this unit adjusted, and is used to advance the shared counter.
	/// </summary>
	private int localIndex = 0;
	// this is needed so that newly spawned enemies would appear infront of previous
	private static int index = short.MinValue;

	private void Start() {
		setChildrenIndexes(transform);

		index += localIndex;
	}

	private void setChildrenIndexes(Transform parent) {
		foreach(Transform child in parent) {
			setChildrenIndexes(child);
			SpriteRenderer renderer = child.gameObject.GetComponent<SpriteRenderer>();
			ParticleSystem particleSystem = child.gameObject.GetComponent<ParticleSystem>();
			if(renderer != null) {
				setOrder(renderer);
			}
			if(particleSystem != null) {
				Renderer particleSystemRenderer = particleSystem.GetComponent<Renderer>();
				setOrder(particleSystemRenderer);
			}
		}
	}

	private void setOrder(Renderer rnd) {
		if(playerUnit) {
			rnd.sortingLayerName = "PlayerEnemy1";
			// The extra 8192 lifts player renderers above other offsets in this layer.
			rnd.sortingOrder += index + 8192;
		} else if(playerClone) {
			rnd.sortingLayerName = "Player1";
			// All renderers of one unit get the same offset, so their order relative to each other
			// is kept.
			rnd.sortingOrder += index;
		} else {
			rnd.sortingOrder += index;
		}
		// Example: the first unit with 3 renderers offsets each by short.MinValue (-32768), and
		// Start then moves the counter to -32765, so the next unit draws 3 orders higher.
		localIndex++;
	}


	/// <summary>
	/// Only the sorting layer changes, and the orders set on Start stay as they were.
	/// </summary>
	private void setChildrenIndexesAfterDeath(Transform parent) {
		foreach(Transform child in parent) {
			setChildrenIndexesAfterDeath(child);
			SpriteRenderer renderer = child.gameObject.GetComponent<SpriteRenderer>();
			ParticleSystem particleSystem = child.gameObject.GetComponent<ParticleSystem>();
			if(renderer != null) {
				renderer.sortingLayerName = "Ground1";
			}
			if(particleSystem != null) {
				Renderer particleSystemRenderer = particleSystem.GetComponent<Renderer>();
				particleSystemRenderer.sortingLayerName = "Ground1";
			}
		}
	}

	public virtual void onDieFinal() {
		setChildrenIndexesAfterDeath(transform);
		// localIndex is not reset, so the counter advances again by the same renderer count.
		index += localIndex;
	}

	public void onDie() {
		//do nothing
	}
}
