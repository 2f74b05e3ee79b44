/*
 * Sets BallController's ZoneJump flag when the ball enters this trigger while the controller
 * reports that it can jump.
 */
using UnityEngine;

public class ForColliderJumpZone : MonoBehaviour {

	public BallController Controller;
	public GameObject Ball;
	
	void Awake () {
		Controller = GameObject.Find ("Controller").GetComponent<BallController>();
		Ball = GameObject.Find ("Ball");
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		// The Ball check is false once the ball object has been destroyed, so a destroyed ball
		// never sets ZoneJump.
		if (Ball && col.gameObject ==Ball && Controller.CanJump){
			Controller.ZoneJump = true;
		}
	}
	
	void OnTriggerExit2D (Collider2D col) {
		
	}
}
