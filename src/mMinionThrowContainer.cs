/*
 * A carrier that holds an inert minion until it is thrown. Awake instantiates the minion as a
 * child at the carrier's origin, faces it in the throw direction and disables its behaviours
 * except BoxCollider2D and Animator, pausing its health counters. goToPosition makes the carrier
 * run to an x position after a one-second delay, and throwMinion launches it with throwSpeed. On
 * landing the carrier disables its own scripts and turns the minion fully on.
 */
using UnityEngine;

public class mMinionThrowContainer : MonoBehaviour
{
	[SerializeField]
	GameObject minionPrefab;
	[SerializeField]
	Vector2 throwSpeed;
	[SerializeField]
	float runSpeed;

	GameObject carriedMinion;

	Rigidbody2D body;

	bool thrown;

	/// <summary>
	/// Starts at 0, so goToPosition(0) is ignored until another position has been set.
	/// </summary>
	float currentDestination;
	[SerializeField]
	float landingYPosition = 4;
	bool running;
	bool runningRight;

	void Awake ()
	{
		body = GetComponent<Rigidbody2D>();
		spawnMinion();
		disableMinion();
	}

	void spawnMinion ()
	{
		carriedMinion = Instantiate(minionPrefab);
		carriedMinion.transform.SetParent(this.transform);
		carriedMinion.transform.localPosition = new Vector3(0, 0, 0);
		carriedMinion.transform.localRotation = Quaternion.Euler(0, 0, 0);
		carriedMinion.GetComponent<UnitRotator>().setFacingRight(throwSpeed.x > 0, UnitRotator.rotatePriority);
	}

	void disableMinion ()
	{
		Behaviour[] scripts = carriedMinion.GetComponents<Behaviour>();

		foreach (Behaviour script in scripts)
		{
			// Only exact BoxCollider2D and Animator types stay on, so any other collider type is
			// disabled.
			if (script.GetType() != typeof(BoxCollider2D) && script.GetType() != typeof(Animator) )
				script.enabled = false;
		}

		foreach (mHealthCounter counter in carriedMinion.GetComponents<mHealthCounter>())
		{
			counter.setCounting(false);
		}
	}

	public void goToPosition (float position)
	{
		if (position == currentDestination)
		{
			return;
		}
		currentDestination = position;
		if (transform.position.x > currentDestination)
		{
			runningRight = false;
		}
		else
		{
			runningRight = true;
		}

		// Each new destination queues another startRunning call, by name, after 1 second.
		Invoke("startRunning", 1);
	}

	void startRunning ()
	{
		running = true;
		carriedMinion.GetComponent<Animator>().SetBool("running", true);
	}

	public void throwMinion ()
	{
		body.velocity = throwSpeed;
		thrown = true;
		carriedMinion.GetComponent<Animator>().SetBool("jumping", true);
	}

	void FixedUpdate()
	{
		// Throwing takes priority, so a running carrier stops walking once it is thrown.
		if (thrown)
		{
			checkForLanding();
		}
		else if (running)
		{
			if (runningRight)
			{
				moveRight();
			}
			else
			{
				moveLeft();
			}
		}
	}

	void moveRight ()
	{
		// Moves by transform, not physics: a runSpeed of 2 advances 2 units per second, and the
		// step that passes the destination snaps onto it.
		transform.position = new Vector3(transform.position.x + Time.fixedDeltaTime * runSpeed, transform.position.y, 0);
		if (transform.position.x >= currentDestination)
		{
			transform.position = new Vector3(currentDestination, transform.position.y, 0);
			running = false;
			carriedMinion.GetComponent<Animator>().SetBool("running", false);
		}
	}

	void moveLeft ()
	{
		transform.position = new Vector3(transform.position.x - Time.fixedDeltaTime * runSpeed, transform.position.y, 0);
		if (transform.position.x <= currentDestination)
		{
			transform.position = new Vector3(currentDestination, transform.position.y, 0);
			running = false;
			carriedMinion.GetComponent<Animator>().SetBool("running", false);
		}
	}

	void checkForLanding ()
	{
		// Landing needs a vertical speed of exactly 0 while below landingYPosition; a stop above
		// that height leaves the carrier in the thrown state.
		if (body.velocity.y == 0)
		{
			if (transform.position.y < landingYPosition)
			{
				thrown = false;
				body.velocity = new Vector2(0,0);
				carriedMinion.GetComponent<Animator>().SetBool("jumping", false);
				enableMinion();
			}
		}
	}

	void enableMinion ()
	{
		body.bodyType = RigidbodyType2D.Static;
		// Disables every script on the carrier, this one included, so its FixedUpdate stops after
		// landing.
		MonoBehaviour[] scripts = this.GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour script in scripts)
		{
			script.enabled = false;
		}
		// Re-enables every Behaviour on the minion, including those disabled in disableMinion.
		Behaviour[] minionScripts = carriedMinion.GetComponents<Behaviour>();
		foreach (Behaviour script in minionScripts)
		{
			script.enabled = true;
		}
		foreach (mHealthCounter counter in carriedMinion.GetComponents<mHealthCounter>())
		{
			counter.setCounting(true);
		}
	}
}
