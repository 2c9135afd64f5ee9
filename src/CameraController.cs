/*
 * Moves an orthographic camera horizontally, either following a target or clamped between a left
 * and a right bound, and can add a fading shake. Each LateUpdate first steps the shake, then moves
 * toward the target, then clamps to the bounds, then fires onChange. positionHolder holds the
 * position without shake, and setPosition adds the shake offsets only while shaking is true. The
 * bounds are stored already narrowed by half the view width, so they limit the camera centre
 * rather than the edges of the view.
 */
using System;
using UnityEngine;

public class CameraController : MonoBehaviour
{


	/// <summary>
	/// Set in Awake; if several cameras carry this component, the last one to wake is kept.
	/// </summary>
	public static CameraController instance;

    public event Action onChange;

	[SerializeField]
	private float leftBound;
	[SerializeField]
	private float rightBound;

	private Transform followTarget;

	Camera cam;

    bool smooth;

    float offsetX;
	float offsetY;

     Vector3 positionHolder;

    /// <summary>
    /// The factor is multiplied by deltaTime, so at 60 fps the camera closes about 1.3% of the gap
    /// each frame.
    /// </summary>
    const float smoothFollowLerp = 0.8f;

    bool shaking;
    float shakeTime;
    float shakeStrength;
    bool shakeDirectionRight;

    protected virtual void Awake () {
		instance = this;
		cam = gameObject.GetComponent<Camera>();
		recalculateBounds();
        positionHolder = transform.position;
        checkBounds();
	}

    private void Start()
    {
        checkBounds();
    }

    /// <summary>
    /// Half the view width is the aspect ratio times orthographicSize; at 16:9 with size 5 that is
    /// about 8.9, so a left bound of 0 becomes 8.9. The serialized values change in place, so each
    /// call narrows them again.
    /// </summary>
    void recalculateBounds(){
		float aspect = (float)Screen.width/Screen.height;
		float toSubtract = aspect*cam.orthographicSize;
		leftBound += toSubtract;
		rightBound -= toSubtract;
	}

    public void setFollowTarget(Transform target)
    {
        followTarget = target;
    }

    public void setSmoothFollowTarget(Transform target)
    {
        followTarget = target;
        smooth = true;
    }

    void LateUpdate()
    {
        if (shaking)
        {
            calculateShake();
        }
        if (followTarget != null)
        {
            if (smooth)
            {
                smoothFollow();
            }
            else
            {
                follow();
            }
        }
        checkBounds();
        onChange?.Invoke();
    }

    void follow()
    {
        positionHolder.x = followTarget.position.x;
        setPosition();
    }

    void smoothFollow()
    {
        positionHolder.x = Mathf.Lerp(transform.position.x, followTarget.position.x, smoothFollowLerp * Time.deltaTime);
        setPosition();
    }

    /// <summary>
    /// Only x is clamped; y and z keep whatever positionHolder already holds.
    /// </summary>
    void checkBounds()
    {
        if (transform.position.x < leftBound)
        {
            positionHolder.x = leftBound;
            setPosition();
        }
        else if (transform.position.x > rightBound)
        {
            positionHolder.x = rightBound;
            setPosition();
        }
    }

    void setPosition()
    {
        if (shaking)
        {
            transform.position = new Vector3(positionHolder.x + offsetX, positionHolder.y + offsetY, positionHolder.z);
        }
        else
        {
            transform.position = positionHolder;
        }
    }

    public float getLeftBound()
    {
        return leftBound;
    }

    /// <summary>
    /// Takes the world x of the view's right edge and stores it narrowed by half the view width,
    /// the same way recalculateBounds does.
    /// </summary>
    public void setRightBound(float x){
    	rightBound = x;
    	float aspect = (float)Screen.width/Screen.height;
		float toSubtract = aspect*cam.orthographicSize;
        rightBound -= toSubtract;
    }

    public float getRightBound()
    {
        return rightBound;
    }

    public float getTopBound()
    {
        return transform.position.y + cam.orthographicSize;
    }

    /// <summary>
    /// A weaker shake never replaces a stronger one that is still running. Beyond 10 units of
    /// horizontal distance, strength falls in proportion: a source 20 units away shakes at half
    /// strength.
    /// </summary>
    public void cameraShake(float str, Vector3 where, float time = 0.75f)
    {
        if (shaking && str < shakeStrength)
        {
            return;
        }
        shaking = true;
        shakeTime = time;
        shakeStrength = str;

        float distance = Mathf.Abs(where.x - gameObject.transform.position.x);
        if (distance > 10)
        {
            shakeStrength = shakeStrength * (10 / distance);
        }
    }

    private void calculateShake()
    {
        shakeTime -= Time.deltaTime;
        // Lerp clamps its factor to the range 0 to 1, so the amplitude stays full until less than
        // a second is left and then fades to zero; for example, 0.4 s left at strength 2 gives
        // 0.8.
        float strModified = Mathf.Lerp(0, shakeStrength, shakeTime);
        if (shakeDirectionRight)
        {            
            // The x offset swings back and forth and turns once it passes the current amplitude; y
            // moves 4.8 times as fast and turns at the same moment.
            offsetX += strModified * Time.deltaTime * 25;
            offsetY += strModified * Time.deltaTime * 120;
            if (offsetX >= strModified)
            {
                shakeDirectionRight = !shakeDirectionRight;
            }
        }
        else
        {
            offsetX -= strModified * Time.deltaTime * 25;
            offsetY -= strModified * Time.deltaTime * 120;
            if (offsetX <= -strModified)
            {
                shakeDirectionRight = !shakeDirectionRight;
            }
        }
        // The offsets keep their last values, but setPosition ignores them once shaking is false.
        if (shakeTime <= 0)
        {
            shaking = false;
        }
    }
   

}
