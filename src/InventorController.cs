/*
 * Plays the beep clip through the shared sound effect manager, passing 0.2.
 */
using UnityEngine;

public class InventorController : MonoBehaviour
{
	public void performBeep()
	{
		Singleton<mSfxManager>.Instance.playClip (mSfxClip.BEEP, 0.2f);
	}
}
