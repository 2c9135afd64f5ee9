/*
 * Switches between the prolog's cinematic and gameplay objects through a static instance.
 */
using UnityEngine;

public class PrologObjectsController : MonoBehaviour {

    public static PrologObjectsController instance;

    [SerializeField] private GameObject[] cinematicsObjects;
    [SerializeField] private GameObject[] gameplayObjects;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// true turns cinematic objects off and gameplay objects on; false does the reverse.
    /// </summary>
    public void disableObjects(bool cinematicsShown)
    {
        foreach (GameObject go in cinematicsObjects)
            go.SetActive(!cinematicsShown);
        foreach (GameObject go in gameplayObjects)
            go.SetActive(cinematicsShown);

    }
}
