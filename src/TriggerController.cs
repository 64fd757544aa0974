/*
 * Slides this object sideways once enabled, and keeps the global GS.isCanKick flag true while it
 * overlaps a trigger.
 */
using UnityEngine;

public class TriggerController : MonoBehaviour {

	private int dir = -1;
	private float speed;
	private bool isCanMove;
	void OnTriggerEnter(Collider col){
		GS.isCanKick = true;
		// Colliders named "L" and "R" set the direction to -1 and 1.
		if(col.name == "L"){
			dir = -1;
			}
		if(col.name == "R"){
			dir = 1;
		}

	}

	void OnTriggerStay(Collider col){
		GS.isCanKick = true;

	}

	void OnTriggerExit(Collider col){
		GS.isCanKick = false;

	}

	// Use this for initialization
	void Start () {
		// Kick mode uses 3.5 times PointerSpeed, other modes 0.8 times; PointerSpeed 1 gives 3.5
		// or 0.8.
		speed = GS.curGameMode == GameMode.Kick ? GS.PointerSpeed*3.5f : GS.PointerSpeed*0.8f;
	}
	
	// Update is called once per frame
	void Update () {

		if(!isCanMove)
			return;

		transform.Translate(transform.right* Time.deltaTime*speed*dir);
	
	}

	public void YellowBarMovement(){

		isCanMove = true;
	}

	public void IncreaseSpeed(){
		// Below 3 the speed gains 0.3, so 2.9 becomes 3.2; from 3 or more it is set to 3.
		speed = speed<3f?speed+0.3f:3f;
	}
}
