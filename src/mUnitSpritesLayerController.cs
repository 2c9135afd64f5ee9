/*
 * Assigns sprite and particle render order so each unit draws as a block above earlier units. A
 * static counter shared by all instances offsets the sortingOrder of every renderer under this
 * object, and each unit then advances the counter by the number of renderers it touched. Player
 * units go to one sorting layer with an extra offset and clones to another. On final death, all
 * renderers move to a ground layer.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class mUnitSpritesLayerController : MonoBehaviour, Dieable
{
	[SerializeField] bool playerUnit;
	[SerializeField] bool playerClone;
	bool isLocalPlayer;
	/// <summary>
	/// Starts at short.MinValue, the bottom of the sortingOrder range, and is never reset.
	/// </summary>
	static int index = short.MinValue;

	int localIndex;

	void Start ()
	{
		if (playerUnit)
		{
			checkPlayer();
		}
		setChildrenIndexes(this.transform);
		index += localIndex;
	}

	void setChildrenIndexes(Transform parent)
	{
		// Depth-first, with children handled before their parent; the root's own renderer is not
		// visited.
		foreach (Transform child in parent)
		{
			setChildrenIndexes(child);
			SpriteRenderer spr = child.gameObject.GetComponent<SpriteRenderer>();
			ParticleSystem particle = child.gameObject.GetComponent<ParticleSystem>();
			if (spr != null)
			{
				setOrder(spr);
			}
			if (particle != null)
			{
				Renderer rend = particle.GetComponent<Renderer>();
				setOrder(rend);
			}
		}
	}

	void setOrder(Renderer rnd)
	{
		if (playerUnit)
		{
			rnd.sortingLayerName = "PlayerEnemy1";
			// Example: with index -32768, a player renderer of order 2 gets 2 - 32768 + 8192 =
			// -24574.
			rnd.sortingOrder += index + 8192;

		}
		else if (playerClone){
			rnd.sortingLayerName = "Player1";
			rnd.sortingOrder += index;
		}
		else
		{
			rnd.sortingOrder += index;
		}
		localIndex ++;
	}

	void checkPlayer()
	{
		isLocalPlayer = GetComponent<mNetworkBehaviour>().hasAuthority();
	}

	#region Dieable implementation

	public virtual void onDieFinal()
	{
		setChildrenIndexesAfterDeath(this.transform);
		// Advances the shared counter again by localIndex, the renderer count taken in Start.
		index += localIndex;
	}

	public void onDie()
	{
	}

	void setChildrenIndexesAfterDeath(Transform parent)
	{
		foreach (Transform child in parent)
		{
			setChildrenIndexesAfterDeath(child);
			SpriteRenderer spr = child.gameObject.GetComponent<SpriteRenderer>();
			ParticleSystem particle = child.gameObject.GetComponent<ParticleSystem>();
			if (spr != null)
			{
				spr.sortingLayerName = "Ground1";
			}
			if (particle != null)
			{
				Renderer rend = particle.GetComponent<Renderer>();
				rend.sortingLayerName = "Ground1";
			}
		}
	}

	#endregion
}
