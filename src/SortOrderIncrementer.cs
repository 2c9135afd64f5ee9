using UnityEngine;

/// <summary>
/// Increments sort order by sortOrderDelta on awake
/// </summary>
public class SortOrderIncrementer : MonoBehaviour {

	[SerializeField]
	private int sortOrderDelta;

    void Awake() {
        GetComponent<Renderer>().sortingOrder += sortOrderDelta;
    }
}
