/*
 * Showroom UI whose exit button hands off to ShowroomController.
 */
using CnControls;
using UnityEngine;

public class ShowroomUiManager : BaseUiManager
{
    public void exitPressed()
    {
        ShowroomController.instance.exit();
    }
}
