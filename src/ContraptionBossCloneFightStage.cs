/*
 * One boss phase in which the boss flies back and forth while timed bomb drops and enemy spawning
 * run. startStage removes gravity and starts two coroutines at once: a flight loop and a bombing
 * schedule. The flight loop ends the stage once round time reaches endTime. stopStage then
 * restores gravity, stops spawning and all coroutines, and disables the component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ContraptionBossCloneFightStage : BossStage {
	/// <summary>
	/// A bombardment waits interval seconds, then drops each listed bomb at x position once time
	/// seconds have passed since the bombardment began.
	/// </summary>
	[Serializable]
	public class ContraptionBombardment {
		[Serializable]
		public class ContraptionBombard {
			public float position;
			public float time;
		}

		public float interval;
		public List<ContraptionBombard> bombardments;
	}

	[SerializeField] private float endTime;
	[SerializeField] private float startTime;
	[SerializeField] private float flightHeight;
	[SerializeField] private float flightSpeed;
	[SerializeField] private float ascendSpeed;
	[SerializeField] private float leftBound;
	[SerializeField] private float rightBound;
	[SerializeField] private int cycles;

	private Rigidbody2D body;
	private UnitRotator rotator;

	[SerializeField] private ContraptionBombardment[] bombardments;
	[SerializeField] private GameObject bombardmentPrefab;

	public override void startStage() {
		// The component is re-enabled here because stopStage disables it.
		enabled = true;
		body = GetComponent<Rigidbody2D>();
		rotator = GetComponent<UnitRotator>();
		body.gravityScale = 0;
		ContraptionCinematicsController.instance.continueSpawningEnemies();
		StartCoroutine(cloneFightRoutine());
		StartCoroutine(bombardingRoutine());

	}

	protected override void stopStage () {
		// The base call asks the controller for the next stage before this stage's own cleanup
		// runs.
		base.stopStage();
		body.gravityScale = 1;
		animator.SetBool("flying", false);
		ContraptionCinematicsController.instance.stopSpawningEnemies();
		StopAllCoroutines();
		enabled = false;
	}

	/// <summary>
	/// Bombardments run one after another. Each one copies its bomb list, so removing spawned
	/// entries leaves the serialized data intact. Every frame, each bomb whose time has come is
	/// spawned at (position, 0, 0). The loop runs backwards so RemoveAt does not skip an entry. For
	/// example, offsets 0, 0.5 and 1 spawn on the first frame and about 0.5 s and 1 s later.
	/// </summary>
	private IEnumerator bombardingRoutine() {
		foreach(ContraptionBombardment bombardment in bombardments) {
			yield return new WaitForSeconds(bombardment.interval);
			float bombardmentTime = 0;
			List<ContraptionBombardment.ContraptionBombard> bombs = new List<ContraptionBombardment.ContraptionBombard>();
			foreach(ContraptionBombardment.ContraptionBombard bombard in bombardment.bombardments) {
				bombs.Add(bombard);
			}
			while(bombs.Count > 0) {
				for(int i = bombs.Count - 1; i >= 0; i--) {
					if(bombs[i].time <= bombardmentTime) {
						GameObject bomb = Instantiate(bombardmentPrefab);
						bomb.transform.position = new Vector3(bombs[i].position, 0, 0);
						bombs.RemoveAt(i);
					}
				}
				// The timer is advanced after the check, so bombs with time 0 spawn on the first
				// frame.
				bombardmentTime += Time.deltaTime;
				yield return null;
			}
		}
	}

	private IEnumerator cloneFightRoutine() {
		int cyclesFlown = 0;
		// One cycle is a flight to leftBound followed by a flight to rightBound.
		while(cyclesFlown < cycles) {
			yield return flyToPositionRoutine(leftBound);
			yield return flyToPositionRoutine(rightBound);
			cyclesFlown++;
		}		
		body.velocity = new Vector2(0, 0);

		// After the flights the boss hovers until the shared round time reaches endTime.
		while(GameTimeController.instance.getCurrentRoundTime() < endTime) {
			yield return null;
		}
		stopStage();
	}

	/// <summary>
	/// Disables the gun and pauses 0.5 s. It then faces the target x and climbs straight up at
	/// ascendSpeed until reaching flightHeight. It waits for round time to reach startTime, which
	/// passes at once after the first flight, and then flies with a vertical bob until it passes
	/// the target. Finally horizontal motion stops and the boss turns back.
	/// </summary>
	private IEnumerator flyToPositionRoutine(float position) {
		ContraptionBossController.instance.setGunDisabled();
		animator.SetBool("running", false);
		yield return new WaitForSeconds(0.5f);
		// The direction is fixed once from the current x, and the loop below uses it to decide
		// when the target has been passed.
		bool flyingRight = transform.position.x < position;
		animator.SetBool("flying", true);
		rotator.setFacingRight(flyingRight);
		while(transform.position.y < flightHeight) {
			body.velocity = new Vector2(0, ascendSpeed);
			yield return null;
		}
		body.velocity = new Vector2(0, 0);


		while(GameTimeController.instance.getCurrentRoundTime() < startTime) {
			yield return null;
		}


		float velocityY = 0;
		// The horizontal speed starts from the current one, normally zero after the hover.
		float velocityX = Mathf.Abs(body.velocity.x);
		bool flyingDown = true;
		while(flyingRight && transform.position.x < position || 
			!flyingRight && transform.position.x > position) {
			// velocityY changes by 1 per second, and its direction flips beyond ±0.7, so a full
			// swing from -0.7 to 0.7 takes about 1.4 s.
			velocityY += flyingDown ? -Time.deltaTime : Time.deltaTime;
			if(flyingDown && velocityY < -0.7f || !flyingDown && velocityY > 0.7f) {
				flyingDown = !flyingDown;
			}
			if(velocityX < flightSpeed) {
				// The speed gains flightSpeed/2.5 per second, so reaching flightSpeed from rest
				// takes about 2.5 s. The last step can overshoot slightly.
				velocityX += Time.deltaTime * (flightSpeed/2.5f);
			}
			body.velocity = new Vector2(flyingRight ? velocityX : -velocityX, velocityY);
			yield return null;
		}
		body.velocity = new Vector2(0, velocityY);
		rotator.setFacingRight(!flyingRight);
	}

}
