/*
 * Keeps at most ten bodies. Once the list is full, each new body destroys the one in the next
 * slot, going round the slots in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeadBodiesManager : MonoBehaviour
{
	public static DeadBodiesManager instance;

	List<GameObject> bodies = new List<GameObject>(MAX_BODY_COUNT);

	protected int currentBody;

	const int MAX_BODY_COUNT = 10;

	void Awake(){
		instance = this;
	}

	public void buryBody(GameObject body){
		if(bodies.Count == MAX_BODY_COUNT){
			changeBody(body);
		}else{
			bodies.Add(body);
		}
	}

	void changeBody(GameObject body){
		
		// The slot index wraps to 0 after the tenth replacement. If a slot's object was already
		// destroyed, the slot is simply overwritten.
		if(currentBody >= bodies.Count){
			currentBody = 0;
		}
		if(bodies[currentBody] != null){
			Destroy(bodies[currentBody]);
		}
		bodies[currentBody] = body;
		currentBody++;
	}


}
