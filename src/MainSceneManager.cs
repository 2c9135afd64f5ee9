/*
 * Scene helpers. goToShop only stores the active scene's build index in ShopNavigator.from and
 * loads no scene itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainSceneManager {

    public static int getCurrentBuildIndex()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static void goToShop()
    {
        ShopNavigator.from = getCurrentBuildIndex();
       
    }
}
