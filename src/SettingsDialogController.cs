using UnityEngine;

public class SettingsDialogController : MonoBehaviour {
    private void Start()
    {
        SceneNavigator.Instance.setBackButtonLocked(true);
    }

    // After the navigator's Update, so the same Escape does not reach it once the back button is unlocked.
    private void LateUpdate()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            hide();
        }
    }
    public void hide()
    {
        SceneNavigator.Instance.setBackButtonLocked(false);
        Destroy(gameObject);
    }
}
