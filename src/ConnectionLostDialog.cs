/*
 * Dialog shown on server timeout that lets the user retry the connection. reconnect disables the
 * button and shows a connecting indicator while ConnectionController connects. The checkStatus
 * callback restores the timeout state and hides the dialog only if the controller now reports
 * connected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectionLostDialog : MonoBehaviour {

    [SerializeField]
    private Button reconnectButton;
    [SerializeField]
    private GameObject balls;
    [SerializeField]
    private Text label;

    private void Start ()
    {
        reconnectButton.interactable = true;
        label.text = "Server timeout";
        balls.SetActive(false);
    }
    public void reconnect()
    {
        ConnectionController.getInstance().connect(checkStatus);
        reconnectButton.interactable = false;
        label.text = "Connecting";
        balls.SetActive(true);
    }
    private void checkStatus()
    {

        reconnectButton.interactable = true;
        label.text = "Server timeout";
        balls.SetActive(false);
        if (ConnectionController.getInstance().isConnected())
        {
            hide();
        }

    }
    private void hide()
    {
        gameObject.SetActive(false);
    }
}
