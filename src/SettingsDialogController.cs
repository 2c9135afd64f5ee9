using UnityEngine;

public class SettingsDialogController : MonoBehaviour {
    private void Start()
    {
        SceneNavigator.Instance.setBackButtonLocked(true);
    }

    private void Update()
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
