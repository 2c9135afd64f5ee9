/*
 * Keeps a rewarded-video button in step with ad availability: checkVideo toggles the "ready" or
 * "not ready" objects and sets the button's interactability, first at start and then by frame
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoAd : MonoBehaviour {

	public int reward = 50;
	public GameObject[] whenReady;
	public GameObject[] whenNotReady;
	int x=0;
	int checkEveryX=120;
	
	void Start(){
		checkVideo();
	}
	
	void checkVideo(){
		if(Singleton<mAdsManager>.Instance.canPlayCoinRewardedVideo())
		{
			foreach (GameObject g in whenReady) 
			{
				g.SetActive(true);
			}
			
			foreach (GameObject g in whenNotReady) 
			{
				g.SetActive(false);
			}
			
			GetComponent<Button>().interactable = true;
		}
		else
		{
			foreach (GameObject g in whenNotReady) 
			{
				g.SetActive(true);
			}
			
			foreach (GameObject g in whenReady) 
			{
				g.SetActive(false);
			}
			
			GetComponent<Button>().interactable = false;
		}
	}
	
	public void pressed()
	{
		Singleton<mAdsManager>.Instance.showCoinRewardedVideo();
	}
	
	void Update () {
		x++;
		// x must exceed 120, so the check reruns every 121 frames whatever the frame rate.
		if(x>checkEveryX){
			x = 0;
			checkVideo();
		}
	}
}
