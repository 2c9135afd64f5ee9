/*
 * Static calls, routed through the last awakened instance, fill a clone-count label and set the
 * star row. The row either shows the count alone with the star panel hidden, or shows a star score
 * in which missing stars swap to their backs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloneCountTextController : MonoBehaviour
{
	static private CloneCountTextController instance;

	[SerializeField]
	private RectTransform starsPanel;

	[SerializeField]
	private GameObject threeStarsShadow;

	[SerializeField]
	private GameObject oneStarShadow;

	[SerializeField]
	private GameObject cloneCountShadow;

	[SerializeField]
	private GameObject cloneCountNostarsShadow;

	[SerializeField]
	private GameObject star3;

	[SerializeField]
	private GameObject star2;

	[SerializeField]
	private GameObject back3;

	[SerializeField]
	private GameObject back2;

	void Awake()
	{
		instance = this;
	}

    public static void showOnlyCloneCount(string text)
    {
        instance.GetComponent<Text>().text = text;
        instance.starsPanel.gameObject.SetActive(false);
        instance.threeStarsShadow.SetActive(false);
        instance.oneStarShadow.SetActive(false);
        instance.cloneCountShadow.SetActive(false);
        instance.cloneCountNostarsShadow.SetActive(true);
    }

	public static void setCloneCount(string text, int stars, bool singleStarLevel = false)
	{
		instance.GetComponent<Text>().text = text;
		// Stars are only hidden here: for stars = 1 both checks pass, so stars 2 and 3 are
		// replaced by their backs.
		if(stars < 3)
		{
			instance.star3.SetActive(false);
			instance.back3.SetActive(true);
		}
		if(stars < 2)
		{
			instance.star2.SetActive(false);
			instance.back2.SetActive(true);
		}
		// A single-star level hides both backs and swaps the three-star shadow for the one-star
		// one.
		if(singleStarLevel)
		{
			instance.back2.SetActive(false);
			instance.back3.SetActive(false);
			instance.threeStarsShadow.SetActive(false);
			instance.oneStarShadow.SetActive(true);
		}

	}
}
