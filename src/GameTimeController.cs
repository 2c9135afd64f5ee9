/*
 * Counts the current round's time in fixed steps and keeps a static total for the mission.
 * RoundStart adds the finished round to that total and restarts the round count at zero.
 */
using UnityEngine;

public class GameTimeController : MonoBehaviour {

	public static GameTimeController instance;

    [SerializeField]
	private float gameTime;

	static float wholeGameTime;



	protected virtual void MissionAwake(){
		wholeGameTime = 0;
		instance = this;
	}

    public void RoundStart()
    {
        wholeGameTime += getCurrentRoundTime();
        instance.gameTime = 0;
    }

	
	void FixedUpdate () {
		gameTime += Time.fixedDeltaTime;
	}

	public float getCurrentRoundTime(){
		return gameTime;
	}

	public float getCurrentMissionTime(){
		return wholeGameTime + getCurrentRoundTime();
	}
}
