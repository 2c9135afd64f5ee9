/*
 * Lazily created shared instance; destroyHero hands the object to Unity's Destroy, which removes
 * it at the end of the frame.
 */
using UnityEngine;

// Removes co-op heroes from the scene.
public class mHeroManager
{
    private static mHeroManager instance;

    public static mHeroManager Instance()
    {
        if (instance == null)
        {
            instance = new mHeroManager();
        }
        return instance;
    }

    public void destroyHero(GameObject hero)
    {
        Object.Destroy(hero);
    }
}
