/*
 * Forwards the dialog's exit action to mUiManager's exitPressed handler.
 */
using UnityEngine;

public class mDisconnectedDialogManager : MonoBehaviour {
	public void exit (){
		mUiManager.instance.exitPressed ();
	}
}
