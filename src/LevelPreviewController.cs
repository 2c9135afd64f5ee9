/*
 * Moves this object horizontally through a list of x positions to preview a level. showPreview
 * clamps the list to the camera bounds, jumps to the first point and shows the preview panel; the
 * objective appears 1.5 s later. Update then moves toward the current point and moves to the next
 * one on arrival. After the last point it calls the end callback and hides the panel.
 */
using System;
using UnityEngine;

public class LevelPreviewController : MonoBehaviour {

	public static LevelPreviewController instance;

	[SerializeField]
	private float[] levelPreviewCoordinates;


	private int currentPreviewIndex;

	private bool previewing;

	Action endedAction;

	bool showingObjective;

    /// <summary>
    /// Speed rises from 1.5 to 17 over the first 16 units after a point and falls back over the
    /// last 16 before the next; 8 units away gives 9.25.
    /// </summary>
    const float MAX_SPEED = 17f;
    const float SPEEDING_DISTANCE = 16f;
    float currentSpeed;

	void Awake(){
		instance = this;
	}

	protected void Update(){
		if(previewing){
			checkObjective();
			calculateSpeed();
			if(getCurrentDestination() > transform.position.x)
                moveRight();
			else
                moveLeft();
		}
	}

	void checkObjective(){
		// The objective is hidden once the last leg comes within 16 units of its end.
		if(showingObjective && isFinalDestination() && getCurrentDistanceToDestination() < SPEEDING_DISTANCE){
			objectiveOut();
		}
	}

    void calculateSpeed()
    {
        // Being close to the destination takes priority over just leaving a point. Between the two
        // 16-unit zones neither branch runs, so the speed keeps the value from the end of the
        // ramp-up, about 17.
        if(getCurrentDistanceToDestination() < SPEEDING_DISTANCE)
        {
            currentSpeed = Mathf.Lerp(1.5f, MAX_SPEED, getCurrentDistanceToDestination()/SPEEDING_DISTANCE);
        }
        else if(getCurrentDistanceTraveled() < SPEEDING_DISTANCE)
        {
            currentSpeed = Mathf.Lerp(1.5f, MAX_SPEED, getCurrentDistanceTraveled() / SPEEDING_DISTANCE);
        }
    }

    void moveRight()
    {
        setNewX(transform.position.x + currentSpeed * Time.deltaTime);
        // Any overshoot is snapped back onto the point before the index moves on.
        if (transform.position.x >= getCurrentDestination())
        {
            setNewX(getCurrentDestination());
            setCurrentPreviewIndex(currentPreviewIndex + 1);
        }
    }
	void moveLeft()
    {
        setNewX(transform.position.x - currentSpeed * Time.deltaTime);
        if (transform.position.x <= getCurrentDestination())
        {
            setNewX(getCurrentDestination());
            setCurrentPreviewIndex(currentPreviewIndex + 1);
        }
    }

    void setNewX(float x)
    {
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }

	float getCurrentDestination(){
		return levelPreviewCoordinates[currentPreviewIndex];
	}

    float getPreviousDestination()
    {
        return levelPreviewCoordinates[currentPreviewIndex - 1];
    }

    float getCurrentDistanceToDestination(){
        return Mathf.Abs(transform.position.x - getCurrentDestination());
    }

    float getCurrentDistanceTraveled(){
        return Mathf.Abs(transform.position.x - getPreviousDestination());
    }

    bool isFinalDestination()
    {
        if (currentPreviewIndex >= levelPreviewCoordinates.Length-1)
        {
            return true;
        }
        return false;
    }

	public void showPreview(Action endedAction){
		recalculateCoordinates();
		UiManager.getInstance().togglePreviewPanel(true);
		this.endedAction = endedAction;
		// The object is placed on point 0, so the first leg arrives at once and point 1 is the
		// first real target.
		setCurrentPreviewIndex(0);
		setNewX(levelPreviewCoordinates[0]);
		previewing = true;
		Invoke("objectiveIn" , 1.5f);
	}

	void objectiveIn(){
		showingObjective = true;
		UiManager.getInstance().showObjective();
	}

	void objectiveOut(){
		if(showingObjective){
			showingObjective = false;
			UiManager.getInstance().hideObjective();
		}
	}

	void setCurrentPreviewIndex(int index){
        // Speed resets to 0 at each point; calculateSpeed sets it again before the next move.
        currentSpeed = 0;
		currentPreviewIndex = index;
		// Going past the last index calls endedAction, so showPreview must have set it first.
		if(index >= levelPreviewCoordinates.Length){
			endedAction();
			UiManager.getInstance().togglePreviewPanel(false);
			previewing = false;
		}
	}

	/// <summary>
	/// Clamping rewrites the serialized array in place, so the clamped values stay for later
	/// previews.
	/// </summary>
	void recalculateCoordinates(){
		for(int i = 0; i < levelPreviewCoordinates.Length; i++){
			if(levelPreviewCoordinates[i] < CameraController.instance.getLeftBound()){
				levelPreviewCoordinates[i] = CameraController.instance.getLeftBound();
			}else if( levelPreviewCoordinates[i] > CameraController.instance.getRightBound()){
				levelPreviewCoordinates[i] = CameraController.instance.getRightBound();
			}
		}
	}
}
